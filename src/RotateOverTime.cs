using UnityEngine;

public class RotateOverTime : MonoBehaviour {
	
	public float Speed = 1.0f;//speed in radians/second
	
	void Start () 
	{
		
	}
	
	void Update ()
	{
		// EulerAngles takes radians, unlike Euler, which takes degrees.
		Quaternion DeltaRotation = Quaternion.EulerAngles(0,0,Speed*Time.deltaTime);//get delta rotation with a certain speed
		// Multiplying on the right turns about the object's own z-axis.
		this.transform.localRotation *= DeltaRotation;// add delta to original rotation
	}
}
