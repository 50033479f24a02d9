/*
 * Grants the award when a run beats the stored all-time distance record, then saves the new
 * record.
 */
using UnityEngine;


public class RecordDistanceAward : Award
{
	public override bool HasAward(Game.RunData runData)
	{
		int record = PlayerPrefs.GetInt("DistanceRecord", 0);
		if(runData.Distance > record)
		{
			PlayerPrefs.SetInt("DistanceRecord", runData.Distance);
			return true;
		}
		return false;
	}
}
