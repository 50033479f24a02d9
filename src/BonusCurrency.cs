/*
 * Credits the bank with a bonus's Value whenever a child Bonus found at Start triggers.
 */
using UnityEngine;

public class BonusCurrency : MonoBehaviour 
{
	public BankManager Bank;
	
	void Start()
	{
		// Without includeInactive, bonuses on inactive children are not subscribed.
		Bonus[] blist = GetComponentsInChildren<Bonus>();
		foreach (var b in blist)
		{
			b.OnBonusTriggered += OnBonusTriggered;
		}
	}
	
	void OnBonusTriggered(Bonus bonus)
	{
		Bank.Credit(bonus.Value);
	}
}
