/*
 * Adds a 2.85-second upward segment and waits one second before the base tutorial.
 */
using UnityEngine;
using System.Collections;

public class TutorialWave : TutorialDirection {
	
	protected override void Awake(){
		base.Awake();
		DirectionDataList.Add( new DirectionData(2.85f,Direction.Up) );
	}

	protected override void OnParentTutorialEnd (Tutorial T)
	{
		base.OnParentTutorialEnd (T);
		// Busy is still false here even if the tutorial just started, since the coroutine is
		// paused at its first wait.
		if(!Ran && !Busy && !Kill){
			LeafControllerInstance.Pressing = false;
			LeafControllerInstance.enabled = false;
		}
	}

	protected override IEnumerator _DoTutorial (){
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine(base._DoTutorial());
	}
}
