/*
 * Shows Touch once more than 5 seconds have passed since the game started, and hides this object
 * when the intro raises game start.
 */
using UnityEngine;

public class StartTextGameStart : MonoBehaviour {

	public IntroController IntroControllerInstance;
	public GameObject Touch;
	// Use this for initialization
	void Start () 
	{
		IntroControllerInstance.OnGameStart += OnGameStart;	
	}
	
	void Update()
	{
		if(!Touch.activeSelf && Time.time > 5.0f)
			Touch.SetActive(true);
	}
	
	void OnGameStart()
	{
		gameObject.SetActive(false);
	}
}
