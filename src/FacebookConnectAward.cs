/*
 * Award granted on every run, whatever the run data holds.
 */
using UnityEngine;



public class FacebookConnectAward : Award
{
	public override bool HasAward(Game.RunData runData)
	{
		return true;
	}
}
