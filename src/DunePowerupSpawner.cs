/*
 * Spawner for pooled wisps. When a pooled object is first initialized, its Wisp, WispPatterns and
 * Transform are cached in dictionaries keyed by that GameObject, and recycle events are hooked. A
 * reset switches the wisp to this spawner's WispType. Spawning places the wisp at a random x ahead
 * of the spawner, Height above the dune surface, and then starts it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DunePowerupSpawner:Spawner 
{
	public AnimationCurve Variance;

	public DuneMesh Dune;

    private Dictionary<GameObject,WispPatterns> _WispFall = new Dictionary<GameObject, WispPatterns>();
    private Dictionary<GameObject,Wisp> _Wisp = new Dictionary<GameObject, Wisp>();
	private Dictionary<GameObject, Transform> _WispTransform = new Dictionary<GameObject, Transform>();
    
	public Wisp.WispType WispType;

    protected override void InitializePowerup (GameObject gObj)
    {
		gObj.GetComponent<Wisp>().OnRecycle+=OnRecycle;
        _Wisp[gObj]=gObj.GetComponent<Wisp>();
        _WispFall[gObj]=gObj.GetComponent<WispPatterns>();
		_WispTransform[gObj]=gObj.GetComponent<Transform>();

		// The component is added to this spawner's own object, not to the wisp, so each
		// initialized powerup adds one more PowerUpExplode here.
		PowerUpExplode pue = gameObject.AddComponent<PowerUpExplode> ();
		pue.SetWisp (gObj.GetComponent<Wisp>());
		pue.WispExplosion = GetComponent<WispExplosions> ();
    }

	protected override void ResetPowerup (GameObject gObj)
    {
		_Wisp[gObj].ChangeType(WispType);        
    }

	protected override void SpawnPowerup (GameObject gObj)
	{
		Vector3 pos = _Transform.position;
		// randX falls in the range from pos.x + Width/2 up to pos.x + 1.5·Width; with Width 10 and
		// pos.x 0, that is 5 to 15.
		float randX = pos.x+UnityEngine.Random.value*Width+Width/2.0f;
		float y = Dune.SamplePosition(randX);
		_WispTransform[gObj].position = new Vector3(randX,y+Height,0.0f);
		// World z is set to 0 first, then local z is forced to 0 as well, so any parent offset in
		// z is cancelled.
		_WispTransform[gObj].localPosition=new Vector3(_WispTransform[gObj].localPosition.x,_WispTransform[gObj].localPosition.y,0.0f);
		_Wisp[gObj].enabled=true;
		_Wisp[gObj].Spawn();
	}

}
