/*
 * Marks the power active and runs the base reveal. It then waits while the obstacle eases from
 * just right of Right to Left over 4.5 seconds. Finally it resets and hides the obstacle and runs
 * the outro.
 */
using UnityEngine;
using System.Collections;

public class GhostPowerReveal : PowerReveal
{
	public GameObject Obstacle;
  public SkeletonAnimation LeafInstance;

	protected override IEnumerator _Fire ()
	{
		this.Power.ActivePower = true;

		yield return StartCoroutine (base._Fire ());

		// obstacle
		Obstacle.SetActive (true);
		Vector3 fromPos = new Vector3 (Right.x + 0.2f, Obstacle.transform.localPosition.y, Obstacle.transform.localPosition.z);
		Obstacle.transform.localPosition = fromPos;
		Vector3 toPos = fromPos;
		toPos.x = Left.x;
		yield return InterpolationHelper.StartInterpolation (this, 4.5f, delegate(float t) {
			float ct = BlendCurve.Evaluate (t);
			Vector3 v = Vector3.Lerp (fromPos, toPos, ct);
			Obstacle.transform.localPosition = v;
		});
		Obstacle.transform.localPosition = fromPos;
		Obstacle.SetActive (false);

		yield return Outro ();
	}
}
