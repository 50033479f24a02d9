/*
 * Does nothing at runtime: its only method, Start, is empty.
 */
using UnityEngine;

public class RecalculateSpineBounds : MonoBehaviour {
	
	void Start () {
	
	}
}
