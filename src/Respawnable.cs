/*
 * Respawn invokes any handlers attached to OnRespawn and does nothing when none are.
 */
using UnityEngine;

public class Respawnable : MonoBehaviour
{
	public System.Action OnRespawn;

	public void Respawn()
	{
		if(OnRespawn != null)
			OnRespawn();
	}
}
