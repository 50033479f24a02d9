/*
 * Serializable fields shared by every store entry: image, cost, consumable flag, name and
 * description.
 */
using UnityEngine;

[System.Serializable]
public class CommonStoreData {
	public string ImageName;
	public int Cost;
	public bool Consumable;
	public string Name;
	public string Description;
}
