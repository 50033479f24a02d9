/*
 * Moves the listed physics objects to the GhostLeaf layer while the ghost power runs. They return
 * to this object's starting layer when the power ends or this object is destroyed.
 */
using UnityEngine;

public class LeafGhostCollider : MonoBehaviour
{
	public LeafGhost LeafGhostInstance;

	private int _GhostLayer;

	private int _SourceLayer;

	public GameObject[] PhysicGameObjects;

	private void Awake()
	{
		_SourceLayer = base.gameObject.layer;
		_GhostLayer = LayerMask.NameToLayer("GhostLeaf");
		LeafGhostInstance.OnPowerStart += OnPowerStart;
		LeafGhostInstance.OnPowerEnd += OnPowerEnd;
	}

	private void OnDestroy()
	{
		OnPowerEnd();
	}

	private void OnPowerStart()
	{
		for (int i = 0; i < PhysicGameObjects.Length; i++)
		{
			PhysicGameObjects[i].layer = _GhostLayer;
		}
	}

	private void OnPowerEnd()
	{
		for (int i = 0; i < PhysicGameObjects.Length; i++)
		{
			PhysicGameObjects[i].layer = _SourceLayer;
		}
	}
}
