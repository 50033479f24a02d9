/*
 * Each frame it sets the trail material's "_Alpha" to the leaf's speed divided by
 * MaximumWindSpeed, clamped to 0–1. At half the maximum speed the alpha is 0.5.
 */
using UnityEngine;

public class LeafTrail : MonoBehaviour {

	private Leaf LeafInstance;
	private Material _Material;

	// Use this for initialization
	void Start () {
		LeafInstance = this.transform.parent.GetComponentInParent <Leaf>();
		_Material = this.GetComponent <Renderer>().material;
	}

	void Update () {
		float v = LeafInstance.Speed / LeafInstance.MaximumWindSpeed;
		v = Mathf.Clamp01 (v);
		_Material.SetFloat ("_Alpha", v);
	}
}
