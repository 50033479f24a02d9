/*
 * Login button: a click calls LogIn on the global SocialManager. Only the Google type stays
 * visible, and it subscribes before any deactivation.
 */
using UnityEngine;

public class SocialButton : MonoBehaviour {
	public enum LoginType { Google, Apple }
	
	public LoginType SocialLoginType = LoginType.Google;
	
	// Use this for initialization
	void Start () {
		GetComponent<tk2dUIItem>().OnClick += OnClick;
		
		if(SocialLoginType != LoginType.Google)
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnClick()
	{
		GlobalGameObject.GGO<SocialManager>.Instance.LogIn();
	}
}
