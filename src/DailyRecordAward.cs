/*
 * Keeps a per-day distance record in player preferences. A run earns the award when it is the
 * first run of a new day or beats that day's stored distance.
 */
using System;
using UnityEngine;


public class DailyRecordAward : Award
{

	public override bool HasAward(Game.RunData runData)
	{
		System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		System.DateTime now = System.DateTime.Now;
		// ts.Days is the whole-day count since 1970 and serves as the day key.
		System.TimeSpan ts = now.Subtract(epochStart);
		int recordDay = PlayerPrefs.GetInt("RecordDay", 0);

		int record = PlayerPrefs.GetInt("DailyDistanceRecord", 0);
		// A new day resets the record to this run, so the day's first run always wins.
		if(recordDay != ts.Days)
		{
			PlayerPrefs.SetInt("RecordDay", ts.Days);
			PlayerPrefs.SetInt("DailyDistanceRecord", runData.Distance);
			return true;
		}else if(runData.Distance > record)
		{
			PlayerPrefs.SetInt("DailyDistanceRecord", runData.Distance);
			return true;
		}

		return false;

	}


}
