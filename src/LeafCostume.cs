/*
 * Applies the player's saved skin and trail at start, and lets other code switch costumes.
 * LoadCostume replaces the prefab under the bat or trail parent according to the costume's type
 * name and saves that name to PlayerPrefs. It then unloads unused assets, notifies OnCostumeLoaded
 * and writes the preferences to disk.
 */
using System;
using UnityEngine;

public class LeafCostume : MonoBehaviour
{
	public Transform BatParent;

	public Transform TrailParent;

	public Action<Costume> OnCostumeLoaded;

	public CostumeData Costumes;

	private void Start()
	{
		string skinName = PlayerPrefs.GetString("Skin", "DefaultSkin");
		string trailName = PlayerPrefs.GetString("Trail", "DefaultTrail");
		for (int i = 0; i < Costumes.Data.Length; i++)
		{
			// Saved names are compared with the enum names, so each entry whose name matches the
			// saved skin or trail is loaded.
			if (Costumes.Data[i].CostumeTypeUnlocked.ToString() == skinName)
			{
				LoadCostume(Costumes.Data[i]);
			}
			if (Costumes.Data[i].CostumeTypeUnlocked.ToString() == trailName)
			{
				LoadCostume(Costumes.Data[i]);
			}
		}
	}

	public void LoadCostume(Costume costume)
	{
		string costumeName = costume.CostumeTypeUnlocked.ToString();
		if (costume.ModType == Costume.CostumeModType.Skin)
		{
			Replace(BatParent, "Costumes/Skin/" + costumeName);
			PlayerPrefs.SetString("Skin", costumeName);
		}
		else if (costume.ModType == Costume.CostumeModType.Trail)
		{
			Replace(TrailParent, "Costumes/Trails/" + costumeName);
			PlayerPrefs.SetString("Trail", costumeName);
		}
		Resources.UnloadUnusedAssets();
		if (OnCostumeLoaded != null)
		{
			OnCostumeLoaded(costume);
		}
		PlayerPrefs.Save();
	}

	/// <summary>Destroys the parent's children and puts an instance of the prefab at path in their place.</summary>
	void Replace(Transform parent, string path)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			// Destroy is deferred to the end of the frame, so childCount stays stable during this
			// loop, and the new instance sits beside the old children until they are destroyed.
			UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
		}
		GameObject instance = UnityEngine.Object.Instantiate(Resources.Load(path)) as GameObject;
		instance.transform.parent = parent;
		instance.transform.localPosition = Vector3.zero;
		instance.transform.localRotation = Quaternion.identity;
	}
}
