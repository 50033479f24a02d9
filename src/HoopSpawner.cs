/*
 * Each time the attached Respawnable respawns, and if it holds no hoop, takes one from HoopManager
 * and parents it under itself. The hoop gets a random vertical offset whose range widens with run
 * distance. The held hoop is released when it reports a hit or miss.
 */
using UnityEngine;

public class HoopSpawner : MonoBehaviour
{
    
    GameObject _Hoop;
    HoopManager _Manager;
    float _DistanceProgress;

    float _MinOffset;
    public float RandScale = 1.0f;
    float _MaxDistance = 2000;
    float _MaxOffset = 12;


    void Start()
    {
        GameObject managerGO = GameObject.Find("HoopManager");
        if (managerGO != null)
        {
            _Manager = managerGO.GetComponent<HoopManager>();
        }

        if (GlobalGameObject.GGO<Game>.Exists())
        {
            GlobalGameObject.GGO<Game>.Instance.OnRunUpdate += OnRunUpdate;
        }

        GetComponent<Respawnable>().OnRespawn += OnRespawn;
    }

    void OnDestroy()
    {
        if (GlobalGameObject.GGO<Game>.Exists())
        {
            GlobalGameObject.GGO<Game>.Instance.OnRunUpdate -= OnRunUpdate;
        }
    }


    void OnRespawn()
    {
        // A hoop the manager took back at the start of a run is no longer this spawner's.
        if (_Hoop != null && _Hoop.transform.parent != transform)
            OnHoopCollected(_Hoop.GetComponent<Hoop>(), false);
        if (_Manager != null && _Hoop == null)
        {
            _Hoop = _Manager.GetHoop();
            _Hoop.transform.parent = transform;
            // With _MinOffset at its default 0 and a distance of 1000, progress is 0.5 and the
            // range is 6. Random.value 0.2 then gives 0.3·6 = 1.8 units up. Offsets span ±3.
            Vector3 posRand = new Vector3(0, (0.5f - Random.value) * Mathf.Lerp(_MinOffset, _MaxOffset, _DistanceProgress) * RandScale, 0);
            _Hoop.transform.localPosition = Vector3.zero + posRand;
            _Hoop.GetComponent<Hoop>().OnHoopCollected += OnHoopCollected;
            // The world-space BasePos matches the local offset, because the hoop's bob overwrites
            // its position from BasePos.
            _Hoop.GetComponent<Hoop>().BasePos = transform.position + posRand;

        }
    }
    

    void OnRunUpdate(Game.RunData runData)
    {
        // Progress runs from 0 to 1 over the first 2000 units of distance and then stays at 1.
        _DistanceProgress = Mathf.Clamp01(runData.Distance / _MaxDistance);
    }

    void OnHoopCollected(Hoop hoop, bool collected)
    {
        // Unsubscribes so that a later reuse of this hoop elsewhere cannot clear this spawner's
        // slot.
        hoop.OnHoopCollected -= OnHoopCollected;
        _Hoop = null;
    }
}
