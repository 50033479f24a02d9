/*
 * Pools collider objects built from a prefab and parented under this object. GetCollider hands out
 * the most recently cached one, or instantiates a new one when the pool is empty, and Recycle
 * takes one back. A returned object waits in a pending list and only becomes available again in
 * the next Update. At start, PrecacheCount colliders are created, kept for two frames, then
 * recycled to fill the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PhysicsCache : MonoBehaviour {
    public GameObject ColliderPrefab;
    public int PrecacheCount;

    /// <summary>
    /// _CachedColliders is a stack of ready objects, _ActiveColliders holds those handed out, and
    /// _Recycle holds those returned since the last Update.
    /// </summary>
    private List<GameObject> _CachedColliders = new List<GameObject>();
    private List<GameObject> _ActiveColliders = new List<GameObject>();
    private List<GameObject> _Recycle = new List<GameObject>();

    void Awake()
    {
    }

    IEnumerator Start()
    {
        List<GameObject> warmUp = new List<GameObject>();
        // Pre-initialize all the colliders
        for (int i = 0; i < PrecacheCount; i++)
        {
            GameObject gObj = CreateCollider();

            _ActiveColliders.Add(gObj);
            warmUp.Add(gObj);
        }

        // Waiting two frames keeps the warm-up objects alive for a while before they enter the
        // pool.
        yield return null;
        yield return null;

        // I know we create them and kill them, this step is vital is optimizing and is otherwise non-important
        for (int i = warmUp.Count - 1; i >= 0; i--)
        {
            Recycle(warmUp[i]);
        }
    }

    public GameObject GetCollider()
    {
        // Try to get it from the cache
        GameObject gObj = GetCachedCollider();
        if (gObj == null)
        {
            // If we fail, create a new collider
            gObj = CreateCollider();
        }

        // Activate it
        _ActiveColliders.Add(gObj);
        return gObj;
    }

    GameObject GetCachedCollider()
    {
        GameObject gObj = null;
        if (_CachedColliders.Count > 0)
        {
            // Taking from the end keeps removal cheap and reuses the most recently returned
            // collider first.
            gObj = _CachedColliders[_CachedColliders.Count - 1];
            _CachedColliders.RemoveAt(_CachedColliders.Count - 1);
        }
        return gObj;
    }

    GameObject CreateCollider()
    {
        GameObject gObj = GameObject.Instantiate(ColliderPrefab) as GameObject;
        gObj.transform.parent = this.transform;
        return gObj;
    }

    public void Recycle(GameObject gObj)
    {
        // The layer is reset to this cache's own layer; tag and trigger setting keep their last
        // values until the next borrower sets them.
        gObj.layer = gameObject.layer;

        _ActiveColliders.Remove(gObj);
        _Recycle.Add(gObj);
    }

    void Update()
    {
        // Recycle these items
        for (int i = 0; i < _Recycle.Count; i++)
        {
            _CachedColliders.Add(_Recycle[i]);

            // Reparenting here detaches the collider from its previous owner, so it stops
            // following that object.
            _Recycle[i].transform.parent = transform;
        }

        _Recycle.Clear();
    }
}
