/*
 * Shows one localized tip each time this starts, cycling through TipIDs with a counter kept in
 * PlayerPrefs, and wraps the text to the camera width less 2.
 */
using UnityEngine;
using System;
using TMPro;

public class Tips : MonoBehaviour {

	public String[] TipIDs;

	TextMeshPro _Text;

	public tk2dCamera Cam;

	void Start () {
		int ti = PlayerPrefs.GetInt("TipIndex", 0);
		// TipIDs must not be empty, because the stored counter is taken modulo its length.
		int index = ti % TipIDs.Length;
		_Text = GetComponent<TextMeshPro>();
		_Text.text = Language.Get(TipIDs[index]);
		_Text.ForceMeshUpdate();
		ti++;
		PlayerPrefs.SetInt("TipIndex", ti);
		PlayerPrefs.Save();
		float length = Cam.ScreenExtents.size.x - 2;
		_Text.lineLength = length;
	}

}
