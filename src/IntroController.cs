/*
 * Starts the game on the first press made while the logo intro, social window and any menu are
 * absent. It raises OnGameStart, then disables itself so the event fires once.
 */
using UnityEngine;
using System;
public class IntroController : MonoBehaviour 
{
	public Leaf LeafInstance;
	public tk2dTextMesh StartText;
	public Action OnGameStart;
	public GameObject SocialWindow;
	public GameObject LogoIntro;
	public GameObject Menus;
	void Start () 
	{
	}
	
	void Update()
	{

		if (Input.GetMouseButtonDown(0) && LogoIntro.activeSelf== false && SocialWindow.activeSelf == false && Menus.transform.childCount == 0)
		
		{
			if  (OnGameStart != null)
				OnGameStart();
			this.enabled = false;
		}
		
	}
}
