/*
 * Shows this object only during runs started while the "Doubler" preference is above zero, the
 * same test BankManager uses for doubling. It is hidden at start-up and at each run's end.
 */
using UnityEngine;

public class CoinDoublerText : MonoBehaviour
{
	public Game GameInstance;
	
	void Start ()
	{
		GameInstance.EndRun += EndRun;
		GameInstance.StartRun += StartRun;
		gameObject.SetActive(false);
	}

	public void StartRun()
	{
		int doubleValue = PlayerPrefs.GetInt("Doubler", 0);
		if (doubleValue > 0)
		{
			gameObject.SetActive(true);
		}
	}

	private void EndRun(Game.RunData data)
	{
		gameObject.SetActive(false);
	}
}
