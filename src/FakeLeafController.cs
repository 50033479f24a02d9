/*
 * On each ForceUpdate call, rotates the object about z by the stored direction times the leaf
 * controller's RotatingSpeed curve read at a fixed time of 1. Reset sets that direction.
 */
using UnityEngine;

public class FakeLeafController : MonoBehaviour
{
	public LeafController LeafControllerInstance;

	private float _Time = 1f;

	private float _Direction;

	private void Start()
	{
	}

	public void ForceUpdate()
	{
		float rotatingSpeed = LeafControllerInstance.RotatingSpeed.Evaluate(_Time);
		base.transform.rotation = Quaternion.Euler(0f, 0f, _Direction * rotatingSpeed) * base.transform.rotation;
	}

	public void Reset(float direction)
	{
		_Direction = direction;
	}
}
