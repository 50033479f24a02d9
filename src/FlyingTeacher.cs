/*
 * Watches the leaf's motion each frame and raises start and end events that ask for a surface hint
 * or a dive hint. Each event fires only when its state changes, so listeners get matched start and
 * end calls. Start subscribes to the run events and then deactivates the object. StartRun turns it
 * back on, and EndRun turns it off and closes any open hint.
 */
using UnityEngine;

public class FlyingTeacher : MonoBehaviour {

	public Leaf LeafInstance;
	public System.Action OnRequestDiveStart;
	public System.Action OnRequestSurfaceStart;
	
	public System.Action OnRequestDiveEnd;
	public System.Action OnRequestSurfaceEnd;
	
	private bool _Surfacing;
	private bool _Diving;
	
	public Game GameInstance;
	
	
	// Use this for initialization
	void Start () 
	{
		GameInstance.EndRun += EndRun;
		GameInstance.StartRun += StartRun;
		
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		var vel = LeafInstance.Velocity;
	    
		// Falling with speed above 5 asks for the surface hint, and rising with speed below 7 asks
		// for the dive hint. Any other motion, such as falling at speed 4, closes both.
		if(vel.y < 0 && LeafInstance.Speed > 5)
		{
			if(!_Surfacing)
			{
				_Surfacing = true;
				if(OnRequestSurfaceStart != null)
					OnRequestSurfaceStart();
			}
			if(_Diving)
			{
				_Diving = false;
				if(OnRequestDiveEnd != null)
					OnRequestDiveEnd();
			}
		}
		else if(LeafInstance.Velocity.y > 0 && LeafInstance.Speed < 7)
		{
			if(_Surfacing)
			{
				_Surfacing = false;
				if(OnRequestSurfaceEnd != null)
					OnRequestSurfaceEnd();
			}
			if(!_Diving)
			{
				_Diving = true;
				if(OnRequestDiveStart != null)
					OnRequestDiveStart();
			}
		}
		else
		{
			TurnOffAll();
		}
	}
	
	void TurnOffAll()
	{
		if(_Surfacing)
		{
			_Surfacing = false;
			if(OnRequestSurfaceEnd != null)
				OnRequestSurfaceEnd();
		}
		
		if(_Diving)
		{
			_Diving = false;
			if(OnRequestDiveEnd != null)
				OnRequestDiveEnd();
		}
	}
	
	void EndRun(Game.RunData runData)
	{
		gameObject.SetActive(false);
		TurnOffAll();
	}
	
	void StartRun()
	{
		gameObject.SetActive(true);
	}

}
