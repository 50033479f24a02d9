/*
 * Pool of hoop GameObjects. Awake creates PrecacheCount hoops, and Start, called again on every
 * StartRun, moves every active hoop back into the inactive cache. GetHoop reuses a cached hoop or
 * creates one and marks it active. Three seconds after any hoop reports a hit or miss, it is
 * recycled.
 */
using UnityEngine;
using System.Collections.Generic;

public class HoopManager : MonoBehaviour
{
    public GameObject HoopPrefab;
    public int PrecacheCount;

    public HoopGhost Ghost;

    /// <summary>
    /// Each hoop sits in exactly one list: the cache holds inactive hoops and the active list holds
    /// those handed out.
    /// </summary>
    private List<GameObject> _CachedHoops = new List<GameObject>();
    private List<GameObject> _ActiveHoops = new List<GameObject>();
    private Dictionary<GameObject, Hoop> _CachedHoopComponents = new Dictionary<GameObject, Hoop>();

    public List<GameObject> ActiveHoops
    {
        get
        {
            return _ActiveHoops;
        }
    }

    void Awake()
    {
        if (GlobalGameObject.GGO<Game>.Exists())
        {
            GlobalGameObject.GGO<Game>.Instance.StartRun += StartRun;
        }


        for (int i = 0; i < PrecacheCount; i++)
        {
            GameObject gObj = CreateHoop();
            // Listed as active only so that Start's Recycle, which accepts only active hoops, can
            // move them into the cache.
            _ActiveHoops.Add(gObj);
        }


    }

    void Start()

    {
        // Walks backwards because Recycle removes entries from this list.
        for (int i = _ActiveHoops.Count - 1;  i >= 0; --i)
        {
            GameObject gObj = _ActiveHoops[i];
            Recycle(gObj);
        }
    }

    void OnDestroy()
    {
        if (GlobalGameObject.GGO<Game>.Exists())
        {
            GlobalGameObject.GGO<Game>.Instance.StartRun -= StartRun;
        }
    }

    void StartRun()
    {
        // Re-running Start returns every hoop still in use, including those parented under
        // spawners.
        Start();
    }

    public GameObject GetHoop()
    {
        GameObject gObj = GetCachedHoop();
        if (gObj == null)
        {
            gObj = CreateHoop();
        }

        _ActiveHoops.Add(gObj);

        return gObj;
    }

    GameObject GetCachedHoop()
    {
        GameObject gObj = null;
        if (_CachedHoops.Count > 0)
        {
            // Takes from the end, so the most recently recycled hoop is reused first.
            gObj = _CachedHoops[_CachedHoops.Count - 1];
            _CachedHoops.RemoveAt(_CachedHoops.Count - 1);
            gObj.SetActive(true);
        }

        return gObj;
    }

    GameObject CreateHoop()
    {
        // Create in scene
        GameObject gObj = (GameObject)Instantiate(HoopPrefab);
        gObj.transform.parent = transform;

        _CachedHoopComponents[gObj] = gObj.GetComponent<Hoop>();
        // The subscription is made once, at creation, so reusing a pooled hoop never adds it
        // twice.
        _CachedHoopComponents[gObj].OnHoopCollected += OnHoopCollected;

        return gObj;
    }

    public void Recycle(GameObject gObj)
    {
        // A hoop that is already cached is ignored, for example one returned by StartRun before
        // its 3 second callback fires.
        if (_ActiveHoops.Contains(gObj))
        {
            // Reparented because spawners move hoops under themselves.
            gObj.transform.parent = transform;
            _ActiveHoops.Remove(gObj);
            _CachedHoops.Add(gObj);
            gObj.SetActive(false);
        }
    }

    void OnHoopCollected(Hoop hoop, bool collected)
    {
        System.Action callback = () =>
        {
            Recycle(hoop.gameObject);
        };

        // Passes the recycle as the callback of a 3 second interpolation that has no per-step
        // update.
        InterpolationHelper.StartInterpolationFast(this, 3, null, callback);
    }
}
