/*
 * Reports a close call to an entering Leaf only while the linked Wisp is Black or Red.
 */
using UnityEngine;

public class WispCloseCall : MonoBehaviour {

	public Wisp Wisp;

	void OnTriggerEnter2D(Collider2D other){
	
		if(other.CompareTag("Leaf")){
		
			if(Wisp.Type == Wisp.WispType.Black || Wisp.Type == Wisp.WispType.Red){
				other.transform.parent.GetComponent<Leaf>().CloseCall(this, Wisp);
			}
	
		}
	
	}

}
