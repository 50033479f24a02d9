using UnityEngine;

/// <summary>
/// Drives the sibling KeyHorizontalMovement speed along a sine between MinSpeed and MaxSpeed. With
/// the defaults, sin 0 gives a speed of 1.0.
/// </summary>
public class KeySinusoidalSpeed : MonoBehaviour
{
	public float MinSpeed = 0.5f;	
	public float MaxSpeed = 1.5f;
	public float TimeMultiply = 1;
	KeyHorizontalMovement _KeyHorizontalMovement;
	void Awake()
	{
		_KeyHorizontalMovement = GetComponent<KeyHorizontalMovement>();
	}
	
	void Update ()
	{
		
		_KeyHorizontalMovement.Speed = (Mathf.Sin(Time.time * TimeMultiply ) + 1) / 2 * (MaxSpeed - MinSpeed) + MinSpeed;
	}
}
