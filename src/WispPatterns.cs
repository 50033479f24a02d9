using UnityEngine;

/// <summary>
/// Moves its wisp while enabled: it falls ever faster, by Acceleration each second, up to
/// MaxSpeed. Enabling it restarts the fall.
/// </summary>
public class WispPatterns : MonoBehaviour
{
	public float MaxSpeed = 1.75f;
	public float Acceleration = 2f;

	float _Speed;

	void OnEnable()
	{
		_Speed = 0f;
	}

	void Update()
	{
		_Speed = Mathf.Min(_Speed + Acceleration * Time.deltaTime, MaxSpeed);
		transform.position += new Vector3(0f, -_Speed * Time.deltaTime, 0f);
	}
}
