/*
 * Store entry for a premium purchase, naming the purchase it unlocks. IsPremium defaults to false.
 */
using UnityEngine;

[System.Serializable]
public class Premium : CommonStoreData {
	public PremiumPurchases PremiumTypeUnlocked;
	public bool IsPremium = false;

	public enum PremiumPurchases{
		WatchAds = 0,
		Coins20k = 1,
		Coins50k = 2,
		Coins100k = 3,
		Coins250k = 4,
		Doubler = 5,
	}
}
