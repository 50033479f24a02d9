/*
 * Store entry that unlocks a skin or trail costume. Unity serializes these enums by their integer
 * values, so renumbering a member changes what stored assets refer to.
 */
using UnityEngine;

[System.Serializable]
public class Costume : CommonStoreData {
	public CostumeType CostumeTypeUnlocked;
	public CostumeModType ModType;

	public enum CostumeModType{
		Skin = 0,
		Trail = 1
	}

	public enum CostumeType{
		DefaultSkin = 0,
		GoldenSkin = 1,
		BlackSkin = 2,
		YellowSkin = 3,
		RedSkin = 4,
		DigitalSkin = 5,
		DefaultTrail = 6,
		RainbowTrail = 7,
		MechSkin = 8,
		SparkleTrail = 9,
		DigitalTrail = 10,
		DragonSkin = 11,
		SmokeTrail = 12,
		DemonSkin = 13,
	}
}
