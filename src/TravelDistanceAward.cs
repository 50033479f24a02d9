/*
 * Always grants the award and formats its text with the last run's distance.
 */
using UnityEngine;

public class TravelDistanceAward : Award 
{
	public override bool HasAward(Game.RunData runData)
	{
		_RunData = runData;
		return true;
	}

	private Game.RunData _RunData;
  public override string AwardText()
  {
    return string.Format(AwardString, _RunData.Distance);
  }
}
