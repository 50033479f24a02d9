/*
 * Marks the power active and runs the base reveal. It then waits while a black wisp eases from
 * just right of Right to x = 0.25 over 2.5 seconds. After that it resets the wisp, removes its
 * hide-on-recycle handler, waits 2 seconds, hides the wisp and runs the outro.
 */
using UnityEngine;
using System.Collections;

public class LightningPowerReveal : PowerReveal
{
	protected override IEnumerator _Fire ()
	{
		this.Power.ActivePower = true;

		yield return StartCoroutine (base._Fire ());

		// black wisp
		BlackWisps [0].SetActive (true);
		Vector3 fromPos = new Vector3 (Right.x + 0.1f, _BaseY, BlackWisps [0].transform.localPosition.z);
		BlackWisps [0].transform.localPosition = fromPos;
		Vector3 toPos = fromPos;
		toPos.x = 0.25f;

		System.Action<GameObject> recycle = delegate(GameObject obj) {
			BlackWisps[0].SetActive(false);
		};
		BlackWisps [0].GetComponent<Wisp>().OnRecycle += recycle;
		yield return InterpolationHelper.StartInterpolation (this, 2.5f, delegate(float t) {
			float ct = BlendCurve.Evaluate (t);
			Vector3 v = Vector3.Lerp (fromPos, toPos, ct);
			BlackWisps [0].transform.localPosition = v;
		});
		BlackWisps [0].transform.localPosition = fromPos;
		BlackWisps [0].GetComponent<Wisp>().OnRecycle -= recycle;

		yield return new WaitForSeconds (2.0f);

		BlackWisps [0].SetActive (false);

		yield return Outro ();
	}
}
