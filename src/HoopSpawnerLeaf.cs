/*
 * Like HoopSpawner, but it places the hoop in world space at the spawner's x and at a random
 * height around the leaf's current y, with z 0. The spread widens with run distance.
 */
using UnityEngine;

public class HoopSpawnerLeaf : MonoBehaviour
{
    GameObject _Hoop;
    HoopManager _Manager;
    float _DistanceProgress;
    Leaf _Leaf;

    float _MinOffset;

    public float RandScale = 1.0f;
    float _MaxDistance = 2000;
    float _MaxOffset = 12;


    void Start()
    {
        _Leaf = Leaf.Instance;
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
        if (_Manager != null && _Hoop == null)
        {
            _Hoop = _Manager.GetHoop();
            _Hoop.transform.parent = transform;
          
            Vector3 pos = transform.position;
            // With the leaf at y 5 and progress 1, the range is 12. Random.value 0.75 gives
            // -0.25·12 = -3, so the hoop sits at y 2.
            Vector3 posRand = new Vector3(pos.x, _Leaf.transform.position.y + (0.5f - Random.value) * Mathf.Lerp(_MinOffset, _MaxOffset, _DistanceProgress) * RandScale, 0f);
            _Hoop.transform.position = posRand;
            _Hoop.GetComponent<Hoop>().OnHoopCollected += OnHoopCollected;
            // BasePos must equal the placed position, or the first bob tick would move the hoop.
            _Hoop.GetComponent<Hoop>().BasePos = posRand;

        }
    }


    /// <summary>
    /// Distance is mapped to 0 to 1 over 2000 units.
    /// </summary>
    void OnRunUpdate(Game.RunData runData)
    {
        _DistanceProgress = Mathf.Clamp01(runData.Distance / _MaxDistance);
    }

    void OnHoopCollected(Hoop hoop, bool collected)
    {
        // Removing the handler ensures a reused hoop never calls back into this spawner.
        hoop.OnHoopCollected -= OnHoopCollected;
        _Hoop = null;
    }
}
