/*
 * On any trigger entry raises OnRuinsCollide with itself, then, if the other collider's parent has
 * a LeafFlying, tells it that it hit the ground.
 */
using UnityEngine;

public class RuinsCollide : MonoBehaviour
{
	public System.Action<RuinsCollide> OnRuinsCollide;

	// Use this for initialization
	void Start ()
	{
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(OnRuinsCollide != null)
			OnRuinsCollide(this);

		if(other.transform.parent != null && other.transform.parent.GetComponent<LeafFlying>())
		{
			other.transform.parent.GetComponent<LeafFlying>().HitGround();
		}
	}
}
