/*
 * Exposes a flag that is false until a camera first sees the object.
 */
using UnityEngine;

public class Visible : MonoBehaviour
{
	public bool IsVisible { get; private set; }

	void OnBecameVisible ()
	{
		IsVisible = true;
	}

	void OnBecameInvisible ()
	{
		IsVisible = false;
	}
}
