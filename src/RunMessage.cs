/*
 * Pushes a message to the MessagePump when a run starts and when it ends, the latter showing the
 * final distance. Each message is passed a fresh TimedWait enumerator that waits 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class RunMessage : MonoBehaviour
{
	public Game GameInstance;
	public MessagePump MessagePumpInstance;

	// Use this for initialization
	void Start ()
	{
		GameInstance.StartRun += StartRun;
		GameInstance.EndRun += EndRun;
	}

	IEnumerator TimedWait()
	{
		yield return new WaitForSeconds(1.5f);
	}

	private void StartRun()
	{
		MessagePumpInstance.PushMessage("Go!", TimedWait());
	}

	private void EndRun(Game.RunData runData)
	{
		string msg = "Final Distance: " + runData.Distance.ToString();
		MessagePumpInstance.PushMessage(msg, TimedWait());
	}
}
