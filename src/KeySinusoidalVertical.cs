/*
 * Bobs the object by Magnitude around the y it had at Start, leaving x and z free for other
 * movers.
 */
using UnityEngine;

public class KeySinusoidalVertical : MonoBehaviour {
	
	public float Magnitude = 1;	
	float BaseY = 5;
	public float TimeScale = 1;
	
	void Start ()
	{
		// Replaces the default of 5 with the actual starting height.
		BaseY = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () 
	{
		var y = Mathf.Sin(Time.time * TimeScale) * Magnitude;
		transform.position = new Vector3(transform.position.x, BaseY + y, transform.position.z);
	}
}
