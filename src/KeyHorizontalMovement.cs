using UnityEngine;

/// <summary>
/// Moves its key along x at Speed units a second (to the right when positive).
/// </summary>
public class KeyHorizontalMovement : MonoBehaviour
{
	public float Speed = 1f;

	void Update()
	{
		transform.position += new Vector3(Speed * Time.deltaTime, 0f, 0f);
	}
}
