/*
 * Tells the LeafFrictionController on the parent of any Leaf-tagged collider when it enters and
 * when it leaves this trigger zone.
 */
using UnityEngine;

public class ShieldRuinCollider : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.CompareTag("Leaf"))
		{
			other.transform.parent.GetComponent<LeafFrictionController>().EnterShieldZone();
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if(other.CompareTag("Leaf"))
		{
			other.transform.parent.GetComponent<LeafFrictionController>().LeaveShieldZone();
		}
	}
}
