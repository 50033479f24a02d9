/*
 * Hides SocialWindow when this object's tk2dUIItem is clicked.
 */
using UnityEngine;

public class SocialWindowClose : MonoBehaviour {

	public GameObject SocialWindow;	
	// Use this for initialization
	void Start () {
		GetComponent<tk2dUIItem>().OnClick += OnClick;
	}
	
	void OnClick()
	{
		SocialWindow.SetActive(false);
	}
}
