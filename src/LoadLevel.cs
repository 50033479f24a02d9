/*
 * Clicking this UI item loads Level through the LevelManager, if one exists, and then asks Layer
 * to pop its menu.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour {

	public LevelManager.Level Level;
	public MenuStackManager.Layer Layer;

	// Use this for initialization
	void Start () {
		GetComponent<tk2dUIItem>().OnClick += LoadLevel_OnClick;
	}

	void LoadLevel_OnClick ()
	{
		if(GlobalGameObject.GGO<LevelManager>.Exists()){
			GlobalGameObject.GGO<LevelManager>.Instance.LoadLevel(this.Level);
			Layer.RequestMenuPop();
		}
	}
}
