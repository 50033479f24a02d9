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
		// Saved names are matched against each entry's enum name; with no saved key, the default
		// names are used, and with no match nothing loads.
		string skinName = PlayerPrefs.GetString("Skin", "DefaultSkin");
		string trailName = PlayerPrefs.GetString("Trail", "DefaultTrail");
		for (int i = 0; i < Costumes.Data.Length; i++)
		{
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
			string path = "Costumes/Skin/" + costumeName;
			// Destroy is deferred to the end of the frame, so childCount does not shrink during
			// this loop.
			for (int i = 0; i < BatParent.childCount; i++)
			{
				UnityEngine.Object.Destroy(BatParent.GetChild(i).gameObject);
			}
			// The enum name must match a prefab under Resources/Costumes/Skin, or Resources.Load
			// gives null.
			GameObject skin = UnityEngine.Object.Instantiate(Resources.Load(path)) as GameObject;
			skin.transform.parent = BatParent;
			skin.transform.localPosition = Vector3.zero;
			skin.transform.localRotation = Quaternion.identity;
			PlayerPrefs.SetString("Skin", costume.CostumeTypeUnlocked.ToString());
		}
		else if (costume.ModType == Costume.CostumeModType.Trail)
		{
			string path = "Costumes/Trails/" + costumeName;
			for (int i = 0; i < TrailParent.childCount; i++)
			{
				UnityEngine.Object.Destroy(TrailParent.GetChild(i).gameObject);
			}
			GameObject trail = UnityEngine.Object.Instantiate(Resources.Load(path)) as GameObject;
			trail.transform.parent = TrailParent;
			trail.transform.localPosition = Vector3.zero;
			trail.transform.localRotation = Quaternion.identity;
			PlayerPrefs.SetString("Trail", costume.CostumeTypeUnlocked.ToString());
		}
		// Releases the assets of the prefab just replaced.
		Resources.UnloadUnusedAssets();
		if (OnCostumeLoaded != null)
		{
			OnCostumeLoaded(costume);
		}
		// Writes the new choice to disk now.
		PlayerPrefs.Save();
	}
}
