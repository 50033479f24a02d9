/*
 * Hides every renderer under this object when the leaf stops flying and shows them again when the
 * game resets. The list is gathered once in Awake, so renderers added later are not affected.
 */
using UnityEngine;

public class HideBug : MonoBehaviour
{
	private Renderer[] _Renderers;

	public LeafFlying LeafInstance;

	public Game GameInstance;

	private void Awake()
	{
		_Renderers = GetComponentsInChildren<Renderer>();
		GameInstance.Reset += Reset;
		LeafInstance.EndFlying += EndFlying;
	}

	private void Reset()
	{
		for (int i = 0; i < _Renderers.Length; i++)
		{
			_Renderers[i].enabled = true;
		}
	}

	private void EndFlying()
	{
		for (int i = 0; i < _Renderers.Length; i++)
		{
			_Renderers[i].enabled = false;
		}
	}
}
