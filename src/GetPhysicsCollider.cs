/*
 * Borrows a collider object from a PhysicsCache, found by the name held in Tag, while enabled and
 * hands it back when disabled. On enable, the borrowed object takes this object's tag, layer and
 * trigger setting, is parented here at zero offset, and subclasses then adjust its shape through
 * CustomizeCollider.
 */
using UnityEngine;

public class GetPhysicsCollider : MonoBehaviour {
    public string Tag;
    private PhysicsCache _Cache;
    protected GameObject _Collider;
    public bool IsTrigger;

    // Use this for initialization
    void Awake()
    {
        _Cache = (PhysicsCache)(GameObject.Find(Tag).GetComponent<PhysicsCache>());
	}

    void OnEnable()
    {
        _Collider = _Cache.GetCollider();
        _Collider.tag = this.tag;
        _Collider.layer = gameObject.layer;
        _Collider.transform.parent = this.transform;
        _Collider.transform.localPosition = Vector3.zero;
        _Collider.GetComponent<Collider>().isTrigger = IsTrigger;

        CustomizeCollider();
	}

    void OnDisable()
    {
        _Cache.Recycle(_Collider);
    }

    /// <summary>
    /// Called after the shared setup, so overrides see the collider already placed and configured.
    /// </summary>
    protected virtual void CustomizeCollider()
    {
    }
}
