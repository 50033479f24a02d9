using UnityEngine;

/// <summary>
/// A Leaf whose Start and ForceFixedUpdate do nothing.
/// </summary>
public class FakeLeaf : Leaf
{
	private void Start()
	{
	}

	public void ForceFixedUpdate()
	{
	}
}
