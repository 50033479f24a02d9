/*
 * Hides its GameObject at Start and shows it only between a run's start and end.
 */
using UnityEngine;

public class OnGameStartEnable : MonoBehaviour 
{
	public Game GameInstance;

	// Use this for initialization
	void Start () 
	{
		GameInstance.StartRun += StartRun;
		GameInstance.EndRun += EndRun;
		
		gameObject.SetActive(false);
	}
	
	void StartRun()
	{
		gameObject.SetActive(true);
	}

	void EndRun(Game.RunData runData)
	{
		gameObject.SetActive(false);
	}
}
