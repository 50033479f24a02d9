/*
 * Adds a single 0.75-second downward segment to the direction tutorial.
 */
using UnityEngine;

public class TutorialDive : TutorialDirection {


	protected override void Awake(){
		base.Awake();
		DirectionDataList.Add( new DirectionData(0.75f,Direction.Down) );
	}
}
