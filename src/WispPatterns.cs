using UnityEngine;

/// <summary>
/// Moves its wisp while enabled: it falls ever faster, by Acceleration each second, up to
/// MaxSpeed, swaying sideways by up to Sway units Frequency times a second. Enabling it restarts
/// the fall.
/// </summary>
public class WispPatterns : MonoBehaviour
{
	public float MaxSpeed = 1.75f;
	public float Acceleration = 2f;
	public float Sway = 0f;
	public float Frequency = 0.5f;

	float _Speed;
	float _Time;

	void OnEnable()
	{
		_Speed = 0f;
		_Time = 0f;
	}

	void Update()
	{
		float dt = Time.deltaTime;
		_Speed = Mathf.Min(_Speed + Acceleration * dt, MaxSpeed);
		float w = 2f * Mathf.PI * Frequency;
		float dx = Sway * (Mathf.Sin(w * (_Time + dt)) - Mathf.Sin(w * _Time));
		_Time += dt;
		transform.position += new Vector3(dx, -_Speed * dt, 0f);
	}
}
