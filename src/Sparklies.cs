/*
 * Keeps a fixed pool of Sparkle sprites scattered below the dune surface around the camera's view.
 * On each camera move, every sparkle gets the camera x and the screen edges. A sparkle that
 * recycles itself is placed again at once at a random spot, so the pool never shrinks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Sparklies : MonoBehaviour {

	/// <summary>
	/// Sparkles per unit of Width. The default 10.24 gives (int)102.4 = 102 sparkles.
	/// </summary>
	private const float Resolution = 10;
	public float Width = 10.24f;
	public DuneMesh Dune;
	private List<Sparkle> _Sparkles = new List<Sparkle>();
	private GameObject _Camera;
	public GameObject Prefab;
	private float _PreviousX = 0;

	void Start () 
	{
		if (Camera.main!=null) {
			_Camera = Camera.main.gameObject;
		}
		
		if (_Camera!=null)
		{
			_Camera.GetComponent<CameraFollowLeaf>().OnUpdatePosition += OnUpdatePosition;
		}
			
		int count = (int)(Width * Resolution);

		for (int i=0; i<count; ++i) 
		{
			GameObject gObj = Instantiate(Prefab) as GameObject;
			gObj.transform.parent = transform;
			gObj.transform.localPosition = new Vector3(0,0,0);

			Sparkle sp = gObj.GetComponent<Sparkle>();
			sp.OnRecycle += OnRecycle;

			_Sparkles.Add(sp);
		}

		// Init
		Init();
	}

	private void Init()
	{
		for (int i=0; i<_Sparkles.Count; ++i) {
			// Sending every sparkle through the recycle path gives each one a position and trigger
			// before the first camera update.
			OnRecycle(_Sparkles[i]);
		}
	}

	void OnDestroy()
	{
		if (_Camera!=null)
		{
			_Camera.GetComponent<CameraFollowLeaf>().OnUpdatePosition -= OnUpdatePosition;
		}
	}

	void OnUpdatePosition()
	{
		Vector3 screenLeft = Camera.main.ViewportToWorldPoint(new Vector3(0,0,0));
		Vector3 screenRight = Camera.main.ViewportToWorldPoint(new Vector3(1,0,0));
		float x = _Camera.transform.position.x;

		for (int i=0; i<_Sparkles.Count; ++i) {
			_Sparkles[i].UpdatePosition(x, screenLeft.x, screenRight.x);
		}
	}

	private void Spawn(Sparkle sp, float x, float trigger)
	{
		float y = Dune.SamplePosition(x);

		// y is random between the dune's Bottom and 0.1 below its surface at x.
		float bottomPos = UnityEngine.Random.Range(Dune.Bottom, y-0.1f);

		sp.Spawn(x, bottomPos, trigger);
	}

	private void OnRecycle(Sparkle sparkle)
	{
		Vector3 screenLeft = Camera.main.ViewportToWorldPoint(new Vector3(0,0,0));
		Vector3 screenRight = Camera.main.ViewportToWorldPoint(new Vector3(1,0,0));
		float width = screenRight.x - screenLeft.x;
		// Spawn x ranges from the left screen edge to one screen width past the right edge.
		// Example: edges at 0 and 20 give x in 0..40 and a trigger within 10 of that x.
		float spawnX = UnityEngine.Random.Range(screenLeft.x, screenRight.x+width );
		float triggerPoint = UnityEngine.Random.Range(spawnX-width/2, spawnX+width/2);

		Spawn(sparkle, spawnX, triggerPoint);
	}
}
