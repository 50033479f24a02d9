/*
 * Swaps the shared material's shader to TargetShader while the ghost power is on, and back to the
 * recorded original when the power ends. The global LeafGhost instance is used in place of the
 * assigned one whenever it exists.
 */
using UnityEngine;

public class GhostEffect : MonoBehaviour
{
	public LeafGhost LeafGhostInstance;

	public Shader TargetShader;

	private Shader _SourceShader;

	private Renderer _Renderer;

	private void Awake()
	{
		_SourceShader = GetComponent<Renderer>().sharedMaterial.shader;
		if (GlobalGameObject.GGO<LeafGhost>.Exists())
		{
			LeafGhostInstance = GlobalGameObject.GGO<LeafGhost>.Instance;
		}
		if (LeafGhostInstance != null)
		{
			LeafGhostInstance.OnPowerStart += OnPowerStart;
			LeafGhostInstance.OnPowerEnd += OnPowerEnd;
		}
		_Renderer = GetComponent<Renderer>();
	}

	private void OnDestroy()
	{
		if (LeafGhostInstance != null)
		{
			LeafGhostInstance.OnPowerStart -= OnPowerStart;
			LeafGhostInstance.OnPowerEnd -= OnPowerEnd;
		}
		// Restoring on destroy matters because changes to sharedMaterial reach every renderer that
		// uses that material.
		OnPowerEnd();
	}

	private void OnPowerStart()
	{
		_Renderer.sharedMaterial.shader = TargetShader;
	}

	private void OnPowerEnd()
	{
		_Renderer.sharedMaterial.shader = _SourceShader;
	}
}
