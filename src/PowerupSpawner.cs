/*
 * Spawner variant whose objects are wisps. Setup caches each object's Wisp, WispPatterns and
 * Transform and attaches an explosion hook. On reset the wisp takes the configured type. On spawn
 * it is placed at a random point in an area ahead of the spawner with a randomized fall speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerupSpawner : Spawner {
    public AnimationCurve Variance;
    public Wisp.WispType WispType;

    private Dictionary<GameObject, WispPatterns> _WispFall = new Dictionary<GameObject, WispPatterns>();
    private Dictionary<GameObject, Wisp> _Wisp = new Dictionary<GameObject, Wisp>();
    private Dictionary<GameObject, Transform> _WispTransform = new Dictionary<GameObject, Transform>();

    protected override void InitializePowerup(GameObject gObj)
    {
		gObj.GetComponent<Wisp>().OnRecycle += OnRecycle;

        _Wisp[gObj] = gObj.GetComponent<Wisp>();
        _WispFall[gObj] = gObj.GetComponent<WispPatterns>();
        _WispTransform[gObj] = gObj.GetComponent<Transform>();

		// Each object adds its own PowerUpExplode component to this spawner, and all of them share
		// its WispExplosions.
		PowerUpExplode explode = gameObject.AddComponent<PowerUpExplode>();
		explode.SetWisp(gObj.GetComponent<Wisp>());
		explode.WispExplosion = GetComponent<WispExplosions>();
    }

    protected override void ResetPowerup(GameObject gObj)
    {
        _Wisp[gObj].ChangeType(WispType);
    }

    protected override void SpawnPowerup(GameObject gObj)
    {
        // X falls between Width/2 and 1.5*Width ahead of the spawner, and Y within Height/2 of
        // Yoffset.
        _WispTransform[gObj].position = _Transform.position + new Vector3(UnityEngine.Random.value * Width + Width / 2, UnityEngine.Random.value * Height - Height / 2 + Yoffset, 0);
        _WispTransform[gObj].localPosition = new Vector3(_WispTransform[gObj].localPosition.x, _WispTransform[gObj].localPosition.y, 0);

        float ratio = Variance.Evaluate(_TimeActivated);
        // Speed varies by up to ±ratio of BaseMaxSpeed; with ratio 0.2 and base 10, for example,
        // it lies in [8, 12].
        float newSpeed = BaseMaxSpeed + BaseMaxSpeed * (UnityEngine.Random.value * ratio * 2 - ratio);
        _WispFall[gObj].MaxSpeed = newSpeed;

        _Wisp[gObj].enabled = true;
        _Wisp[gObj].Spawn();
    }
}
