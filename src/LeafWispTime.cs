/*
 * Stores in LastHit the time of the latest green wisp hit on this object's Leaf; other wisp types
 * leave it unchanged.
 */
using UnityEngine;

public class LeafWispTime : MonoBehaviour {

	public float LastHit { get; private set; }

	// Use this for initialization
	void Start () {
		this.GetComponent <Leaf>().OnWispHit += OnWispHit;
	}

	private void OnWispHit (Wisp wisp, bool hit) {
		if (wisp.Type == Wisp.WispType.Green) {
			LastHit = Time.time;
		}
	}
}
