/*
 * Adds a single 0.75-second upward segment and, before running the base tutorial, disables the
 * leaf controller and waits 0.75 seconds.
 */
using UnityEngine;
using System.Collections;

public class TutorialSurface : TutorialDirection {


	protected override void Awake(){
		base.Awake();
		DirectionDataList.Add( new DirectionData(0.75f,Direction.Up) );
	}

	protected override IEnumerator _DoTutorial(){
		LeafControllerInstance.enabled = false;
		yield return new WaitForSeconds(0.75f);
		yield return StartCoroutine(base._DoTutorial());
	}
}
