/*
 * Raises OnTriggerPassed whenever a collider tagged Leaf enters this trigger.
 */
using UnityEngine;

public class RuinsSpawnCollider : MonoBehaviour
{
	public System.Action OnTriggerPassed;

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.CompareTag("Leaf"))
		{
			if(OnTriggerPassed != null)
				OnTriggerPassed();
		}
	}
}
