using UnityEngine;

/// <summary>
/// A Leaf stepped by its owner: ForceFixedUpdate moves it once by Time.fixedDeltaTime, as Leaf
/// moves itself.
/// </summary>
public class FakeLeaf : Leaf
{
	private void Start()
	{
	}

	public void ForceFixedUpdate()
	{
		Move(Time.fixedDeltaTime);
	}
}
