/*
 * Hides this object's renderer as soon as it wakes.
 */
using UnityEngine;

public class DebugText : MonoBehaviour {



	void Awake () {
		GetComponent<Renderer>().enabled = false;
	}

}
