// Stand-in for the GameAnalytics SDK: design events are printed and queued, and a forced submit sends (prints) the queue.
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
	public static readonly GA_API API = new GA_API();
}

public class GA_API
{
	public readonly GA_Design Design = new GA_Design();
}

public class GA_Design
{
	public void NewEvent(string eventName) => NewEvent(eventName, null);

	public void NewEvent(string eventName, float? eventValue)
	{
		string e = eventValue.HasValue ? eventName + " = " + eventValue.Value : eventName;
		GA_Queue.Pending.Add(e);
		Debug.Log("GA event: " + e);
	}
}

public static class GA_Queue
{
	internal static readonly List<string> Pending = new List<string>();

	public static void ForceSubmit()
	{
		Debug.Log("GA submit: " + Pending.Count + " event(s)");
		Pending.Clear();
	}
}
