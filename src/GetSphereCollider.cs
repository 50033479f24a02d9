/*
 * Borrows a pooled collider through its base class, then resizes its sphere to this component's
 * Center and Radius.
 */
using UnityEngine;

public class GetSphereCollider : GetPhysicsCollider {
    public Vector3 Center;
    public float Radius;
    private SphereCollider _SphereCollider;

	protected override void CustomizeCollider () {
        base.CustomizeCollider();

        _SphereCollider = _Collider.GetComponent<SphereCollider>();
	    _SphereCollider.center = Center;
        _SphereCollider.radius = Radius;
	}
}
