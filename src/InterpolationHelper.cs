using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs update(t) with t going from 0 to 1 over the given seconds, then update(1) and done.
/// </summary>
public static class InterpolationHelper
{
	class Fast
	{
		public MonoBehaviour Owner;
		public float Seconds, Elapsed;
		public Action<float> Update;
		public Action Done;
	}

	static readonly List<Fast> _Fast = new List<Fast>();

	/// <summary>
	/// Drops the fast interpolations whose owner is gone.
	/// </summary>
	public static void Init()
	{
		_Fast.RemoveAll(f => f.Owner == null);
	}

	/// <summary>
	/// As a coroutine on owner, stepped by Time.deltaTime; the returned coroutine can be yielded.
	/// </summary>
	public static Coroutine StartInterpolation(MonoBehaviour owner, float seconds, Action<float> update, Action done = null)
	{
		return owner.StartCoroutine(Run(seconds, update, done));
	}

	static IEnumerator Run(float seconds, Action<float> update, Action done)
	{
		for (float time = 0f; time < seconds; time += Time.deltaTime)
		{
			if (update != null) update(time / seconds);
			yield return null;
		}
		if (update != null) update(1f);
		if (done != null) done();
	}

	/// <summary>
	/// Without a coroutine: ticked by Update(dt), from the scene's InterpolationTicker. It stops,
	/// without done, when its owner is destroyed.
	/// </summary>
	public static void StartInterpolationFast(MonoBehaviour owner, float seconds, Action<float> update, Action done = null)
	{
		var f = new Fast { Owner = owner, Seconds = seconds, Update = update, Done = done };
		_Fast.Add(f);
		Step(f, 0f);
	}

	public static void Update(float dt)
	{
		foreach (Fast f in _Fast.ToArray())
		{
			if (f.Owner == null)
				_Fast.Remove(f);
			else
				Step(f, dt);
		}
	}

	static void Step(Fast f, float dt)
	{
		f.Elapsed += dt;
		if (f.Elapsed < f.Seconds)
		{
			if (f.Update != null) f.Update(f.Elapsed / f.Seconds);
			return;
		}
		_Fast.Remove(f);
		if (f.Update != null) f.Update(1f);
		if (f.Done != null) f.Done();
	}
}
