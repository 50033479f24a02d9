/*
 * Marks the power active before the base reveal, then sends a black wisp and then a green wisp
 * from just right of Right to Left. Each slide lasts 2.5 seconds and is eased by BlendCurve. Each
 * wisp hides itself if recycled, and that handler is removed by the slide's completion callback.
 */
using UnityEngine;
using System.Collections;

public class FireBatPowerReveal : PowerReveal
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
		toPos.x = Left.x;

		System.Action<GameObject> recycle = delegate(GameObject obj) {
			BlackWisps[0].SetActive(false);
		};
		BlackWisps [0].GetComponent<Wisp>().OnRecycle += recycle;
		InterpolationHelper.StartInterpolation (this, 2.5f, delegate(float t) {
			float ct = BlendCurve.Evaluate (t);
			Vector3 v = Vector3.Lerp (fromPos, toPos, ct);
			BlackWisps [0].transform.localPosition = v;
		}, delegate {
			BlackWisps [0].GetComponent<Wisp>().OnRecycle -= recycle;
		});
		BlackWisps [0].transform.localPosition = fromPos;

		// The black wisp is hidden after 1 second, before its 2.5-second slide ends, and its slide
		// delegate keeps running until it completes.
		yield return new WaitForSeconds (1.0f);

		BlackWisps [0].SetActive (false);

		// green wisp
		GreenWisps [0].SetActive (true);
		// C# lambdas capture variables, not values. Reassigning fromPos and toPos here also
		// changes what the still-running black wisp delegate reads.
		fromPos = new Vector3 (Right.x + 0.1f, _BaseY, GreenWisps [0].transform.localPosition.z);
		GreenWisps [0].transform.localPosition = fromPos;
		toPos = fromPos;
		toPos.x = Left.x;

		System.Action<GameObject> greenRecycle = delegate(GameObject obj) {
			GreenWisps[0].SetActive(false);
		};
		GreenWisps [0].GetComponent<Wisp>().OnRecycle += greenRecycle;
		InterpolationHelper.StartInterpolation (this, 2.5f, delegate(float t) {
			float ct = BlendCurve.Evaluate (t);
			Vector3 v = Vector3.Lerp (fromPos, toPos, ct);
			GreenWisps [0].transform.localPosition = v;
		}, delegate {
			GreenWisps [0].GetComponent<Wisp>().OnRecycle -= greenRecycle;
		});
		GreenWisps [0].transform.localPosition = fromPos;

		yield return new WaitForSeconds (4.0f);

		GreenWisps [0].SetActive (false);

		yield return Outro ();
	}
}
