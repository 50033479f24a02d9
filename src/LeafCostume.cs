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
		string @string = PlayerPrefs.GetString("Skin", "DefaultSkin");
		string string2 = PlayerPrefs.GetString("Trail", "DefaultTrail");
		for (int i = 0; i < Costumes.Data.Length; i++)
		{
			if (Costumes.Data[i].CostumeTypeUnlocked.ToString() == @string)
			{
				LoadCostume(Costumes.Data[i]);
			}
			if (Costumes.Data[i].CostumeTypeUnlocked.ToString() == string2)
			{
				LoadCostume(Costumes.Data[i]);
			}
		}
	}

	public void LoadCostume(Costume costume)
	{
		string text = costume.CostumeTypeUnlocked.ToString();
		if (costume.ModType == Costume.CostumeModType.Skin)
		{
			string path = "Costumes/Skin/" + text;
			int num;
			// Destroy is deferred to the end of the frame, so childCount does not shrink during
			// this loop.
			for (num = 0; num < BatParent.childCount; num++)
			{
				UnityEngine.Object.Destroy(BatParent.GetChild(num).gameObject);
			}
			// The enum name must match a prefab under Resources/Costumes/Skin, or Resources.Load
			// gives null.
			GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(path)) as GameObject;
			gameObject.transform.parent = BatParent;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.identity;
			PlayerPrefs.SetString("Skin", costume.CostumeTypeUnlocked.ToString());
		}
		else if (costume.ModType == Costume.CostumeModType.Trail)
		{
			string path2 = "Costumes/Trails/" + text;
			int num2;
			for (num2 = 0; num2 < TrailParent.childCount; num2++)
			{
				UnityEngine.Object.Destroy(TrailParent.GetChild(num2).gameObject);
			}
			GameObject gameObject2 = UnityEngine.Object.Instantiate(Resources.Load(path2)) as GameObject;
			gameObject2.transform.parent = TrailParent;
			gameObject2.transform.localPosition = Vector3.zero;
			gameObject2.transform.localRotation = Quaternion.identity;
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
