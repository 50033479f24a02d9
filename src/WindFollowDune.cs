/*
 * Keeps this object one unit above the dune surface, sampled at its current x each frame.
 */
using UnityEngine;

public class WindFollowDune : MonoBehaviour {

	public DuneMesh DuneMeshInstance;

	private const float OffsetY = 1f;

	private void Update() {
		float duneY = DuneMeshInstance.SamplePosition(transform.position.x);
		transform.position = new Vector3(transform.position.x, duneY + OffsetY, transform.position.z);
	}
}
