/*
 * Turns every object in Sign on while a collider tagged Leaf is inside this trigger, and turns
 * them off again when it leaves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WarningArea : MonoBehaviour {
	
	public List<GameObject> Sign = new List<GameObject>();

	private IEnumerator Start() {
		yield return new WaitForFixedUpdate();
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		
		if(other.CompareTag("Leaf")) {
			for(int i=0;i<Sign.Count;i++) {
				Sign[i].SetActive(true);
				
			}     
		}
	}
	
	void OnTriggerExit2D(Collider2D other) {
		
		if(other.CompareTag("Leaf")) {
			for(int i=0;i<Sign.Count;i++) {
				Sign[i].SetActive(false);
			}     
		}
	}
}
