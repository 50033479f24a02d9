/*
 * Spawns pickups while the leaf is flying and this spawner is active, at a rate measured either in
 * time or in distance, and reuses spawned objects through a free list. It ticks from the global
 * FastUpdate dispatcher rather than Update. It listens to LeafFlying for the start and end of a
 * flight and to Game run updates for activation. A spawner becomes active once per flight, when
 * the run distance passes ActivateDistance, and goes inactive when a sibling PowerupSpawner
 * component activates. Subclasses override the create, initialize, reset and spawn hooks.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spawner : MonoBehaviour 
{
	public LeafFlying LeafFlyingInstance;
	
	public GameObject Prefab;
	
	public float SpawnRate = 1.0f;

	protected float _FlyingTimer = 0.0f;
	
	public GameObject Anchor;
	public float Height = 1.0f;
	public float Width = 1.0f;
	
	public int Precache = 10;
	protected List<GameObject> _AvailableWisps = new List<GameObject>();
	
	//assuming spawner is left of leaf
	public Game GameInstance;
	
	public float BaseMaxSpeed = 1.75f;
	
	public float ActivateDistance = 0.0f;
	
	public bool ResetProgressOnStart = true;
	
	protected bool _Active = false;
	protected bool _Activated = false;
	
	public float Yoffset = 0.0f;
	
	protected PowerupSpawner[] _Peers;
	public TutorialController TutorialInstance;
	
	public System.Action OnBecomeActive = null;
	
	protected float _TimeActivated = 0.0f;
	
	protected Transform _Transform;
	
	protected float _LastPositionX = 0.0f;
	
	protected float _DistanceTravelled = 0.0f;
	
	public float ConstSpawnRate = 0.0f;
	public bool TimeBased = false;
	
	protected FastUpdate.Interpolation _Index;
	
	void Awake()
	{
		
		_Transform = GetComponent<Transform>();
		// Global instances, when present, replace the inspector references.
		if(GlobalGameObject.GGO<LeafFlying>.Exists()) LeafFlyingInstance = GlobalGameObject.GGO<LeafFlying>.Instance;
		if(LeafFlyingInstance != null)
		{
			LeafFlyingInstance.StartFlying += StartFlying;
			LeafFlyingInstance.EndFlying += EndFlying;
		}
		
		if(GlobalGameObject.GGO<Game>.Exists()) GameInstance = GlobalGameObject.GGO<Game>.Instance;
		if(GameInstance != null)
		{
			GameInstance.OnRunUpdate += OnRunUpdate;
		}
		
		for(int i = 0; i < Precache; i++)
		{
			//create WispPowerup
			var powerup = CreatePowerup();
			//do not set active
			InitializePowerup(powerup);
		}
		
		// Subscribes to the other PowerupSpawner components on this GameObject, skipping itself.
		_Peers = GetComponents<PowerupSpawner>();
		
		for(int i = 0; i < _Peers.Length; i++)
		{
			if(_Peers[i] != this)
			{
				_Peers[i].OnBecomeActive += OnPeerBecomeActive;
			}
		}
		
		if(GlobalGameObject.GGO<FastUpdate>.Exists())
			_Index = GlobalGameObject.GGO<FastUpdate>.Instance.Subscribe(FastUpdate);
			
		if(GlobalGameObject.GGO<TutorialController>.Exists())
			TutorialInstance = GlobalGameObject.GGO<TutorialController>.Instance;
	}
	
	
	void OnDestroy()
	{
		if(LeafFlyingInstance != null)
		{
			LeafFlyingInstance.StartFlying -= StartFlying;
			LeafFlyingInstance.EndFlying -= EndFlying;
		}
		
		if(GameInstance != null)
		{
			GameInstance.OnRunUpdate -= OnRunUpdate;
		}
		
		if(GlobalGameObject.GGO<FastUpdate>.Exists())
			GlobalGameObject.GGO<FastUpdate>.Instance.Unsubscribe(_Index);
	}
	
	
	void FastUpdate()
	{
		if(LeafFlyingInstance.IsFlying && _Active)
		{
			if(TutorialInstance.Done || !TutorialInstance.Active)
			{
				// Leaf x movement since the last tick, scaled by 10 into the units SpawnRate uses.
				var deltaX = LeafFlyingInstance.transform.position.x - _LastPositionX;
				deltaX *= 10.0f;
				
				//time based
				_TimeActivated += Time.deltaTime;
				_FlyingTimer += Time.deltaTime;
				
				_DistanceTravelled += deltaX;
				
				// ConstSpawnRate overwrites SpawnRate on every tick.
				SpawnRate = ConstSpawnRate;
				
				// Example in distance mode with SpawnRate 5: a tick that moves 7 units spawns one
				// pickup and carries 2 toward the next. At most one spawn happens per tick, even
				// after a large jump.
				if( (_FlyingTimer > SpawnRate && TimeBased) ||
					(_DistanceTravelled > SpawnRate && !TimeBased) )
				{
					_FlyingTimer = 0.0f;
					_DistanceTravelled -= SpawnRate;
					
					var wisp = GetWisp();
					SpawnPowerup(wisp);
				}
			}
		}
		// This updates on every tick, including inactive ones, so distance covered while not
		// spawning is not counted later.
		_LastPositionX = LeafFlyingInstance.transform.position.x;
	}
	
	
	//this is called by the LeafFlyingInstance
	void EndFlying()
	{
		if(ResetProgressOnStart)
		{
			_FlyingTimer = 0.0f;
		}
		_Active = false;
		_Activated = false;
	}
	
	//this is called by the LeafFlyingInstance
	void StartFlying()
	{		
		// With ResetProgressOnStart false, the timer and distance carry over between flights.
		if(ResetProgressOnStart)
		{
			_DistanceTravelled = 0.0f;
		}
		_LastPositionX = 0.0f;
		if(ResetProgressOnStart)
		{
			_FlyingTimer = 0.0f;
		}
		_Active = false;
		_Activated = false;
		_TimeActivated = 0.0f;
	}
	
	
	/// <summary>
	/// Pops the most recently freed object, creating one first if the list is empty, then activates
	/// and resets it.
	/// </summary>
	public virtual GameObject GetWisp()
	{
		if(_AvailableWisps.Count == 0)
		{
			var powerup = CreatePowerup();
			InitializePowerup(powerup);
		    _AvailableWisps.Add(powerup);
		}
		
		var wisp = _AvailableWisps[_AvailableWisps.Count-1];
		wisp.SetActive(true);
		
		_AvailableWisps.RemoveAt(_AvailableWisps.Count-1);
		
		ResetPowerup(wisp);
		
		return wisp;
	}
	
	/// <summary>
	/// Returns an object to the free list so GetWisp can reuse it.
	/// </summary>
	protected void OnRecycle(GameObject gObj)
	{
		_AvailableWisps.Add(gObj);
	}
	
	//overloaded
	protected virtual GameObject CreatePowerup()
	{
		var gObj = (GameObject)GameObject.Instantiate(Prefab);
		
		gObj.transform.parent = Anchor.transform;
		gObj.transform.localPosition = Vector3.zero;
		
		return gObj;
	}
	
	protected virtual void InitializePowerup(GameObject gObj) { }
	
	protected virtual void ResetPowerup(GameObject gObj) { }
	protected virtual void SpawnPowerup(GameObject gObj) { }
	

	void OnRunUpdate(Game.RunData runData)
	{
		// _Activated stays true until the flight starts or ends, so a spawner activates at most
		// once per flight, even after a peer deactivates it.
		if(!_Active && !_Activated && runData.Distance > ActivateDistance)
		{
			_Active = true;
			_Activated = true;
			if(OnBecomeActive != null)
				OnBecomeActive();
		}
	}
	
	void OnPeerBecomeActive()
	{
		_Active = false;
	}
	
	/// <summary>
	/// The FastUpdate subscription follows the component's enabled state.
	/// </summary>
	void OnEnable()
	{
		_Index.Enabled = enabled;
	}
	
	void OnDisable()
	{
		_Index.Enabled = false;
	}
}
