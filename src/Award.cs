/*
 * Base award that grants nothing by default and returns its configured text.
 */
using UnityEngine;

public class Award : MonoBehaviour
{
	public string AwardString;


	public virtual bool HasAward(Game.RunData runData)
	{
		return false;
	}

	public virtual string AwardText()
	{
		return AwardString;
	}
}
