/*
 * Plays the echo power reveal after the base reveal finishes. It plays a sound, clears the power
 * flag and ends the echo controller's power, then slides one black wisp from just right of Right
 * toward Left. The echo controller fires half a second later, and after about four more seconds
 * the wisp is hidden and the outro runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class EchoPowerReveal : PowerReveal
{
	public AudioSource EchoSFX;
	public EchoController EchoControllerInstance;

	protected override IEnumerator _Fire ()
	{
		yield return StartCoroutine (base._Fire ());

		EchoSFX.Play ();

		this.Power.ActivePower = false;

		EchoControllerInstance.OnPowerEnd ();

		BlackWisps [0].SetActive (true);
		Vector3 fromPos = new Vector3 (Right.x + 0.1f, _BaseY, BlackWisps [0].transform.localPosition.z);
		BlackWisps [0].transform.localPosition = fromPos;
		Vector3 toPos = fromPos;
		toPos.x = Left.x;
		System.Action<GameObject> recycle = delegate(GameObject obj) {
			BlackWisps[0].SetActive(false);
		};
		BlackWisps [0].GetComponent<Wisp>().OnRecycle += recycle;
		// The slide is started but not awaited, so it keeps moving the wisp for 5 seconds while
		// this coroutine goes on with its own waits.
		InterpolationHelper.StartInterpolation (this, 5.0f, delegate(float t) {
			float ct = BlendCurve.Evaluate (t);
			Vector3 v = Vector3.Lerp (fromPos, toPos, ct);
			BlackWisps [0].transform.localPosition = v;
		});
		BlackWisps [0].transform.localPosition = fromPos;

		yield return new WaitForSeconds (0.5f);

		// This fires 0.5 seconds after the slide begins, while the wisp is still travelling.
		EchoControllerInstance.Fire ();

		yield return new WaitForSeconds (2.0f);

		BlackWisps [0].GetComponent<Wisp>().OnRecycle -= recycle;

		yield return new WaitForSeconds (2.0f);

		EchoControllerInstance.OnPowerEnd ();

		BlackWisps [0].SetActive (false);

		yield return Outro ();
	}
}
