/*
 * Detects a barrel roll by sampling the z rotation every 0.2 seconds into a ten-slot buffer of
 * running sums. It raises DidABarrelRoll when more than 270 degrees build up within about two
 * seconds, subject to alignment, speed and cooldown limits.
 */
using UnityEngine;

public class BarrelRollDetector : MonoBehaviour 
{

	public System.Action DidABarrelRoll;
	Quaternion _LastSample;
	float _Accumulator;
	float _TimePerSample;
	
	const float TIME_ROLL_DELAY  = 10;
	
	Leaf _Leaf;
	float[] _Deltas = new float[10];
	float _SampleTime = 2;
	float _LastBarrelRoll = -1;
	void Start () 
	{
		_Leaf = GetComponent<Leaf>();
		
		_TimePerSample = (1f / _Deltas.Length) * _SampleTime;
		print(_TimePerSample);
		for (int i = 0; i < _Deltas.Length; i++)
		{
			_Deltas[i] = 0;	
		}
		_LastSample = transform.rotation;
	}
	
	void FixedUpdate ()
	{
		_Accumulator += Time.fixedDeltaTime;
		while (_Accumulator > _TimePerSample)
		{
			
			for (int i = _Deltas.Length - 1; i > 0; i--)
			{
				_Deltas[i] = _Deltas[i - 1];
				
			}
			_Deltas[0] = 0;
			
			var rotation = transform.rotation;
			
			
			// Wraps the change into (-180, 180]. Going from 350 to 10 gives 20, while going from
			// 10 to 350 gives 700, then 340, then -20.
			var dz = rotation.eulerAngles.z - _LastSample.eulerAngles.z + 360;
			while(dz >= 360)
			{
				dz-= 360;
			}
			if (dz > 180) 
			{
				dz -= 360;
			}

			// After the shift, slot i holds the sum of the last i+1 samples, so the last slot
			// covers ten samples, or two seconds.
			for (int i = 0; i < _Deltas.Length; i++)
			{
				_Deltas[i] += dz;	
			}
			

			
			var align = Vector3.Dot(Vector3.right, transform.right);
			// Requires the transform's right axis near world right, speed above 6 and ten seconds
			// since the last roll. Because _LastBarrelRoll starts at -1, the first roll also needs
			// Time.time above 9.
			if (align > 0.8f && _Deltas[_Deltas.Length - 1] > 270f && _Leaf.Speed > 6f && ( Time.time -  _LastBarrelRoll )> TIME_ROLL_DELAY)
			{
				_LastBarrelRoll = Time.time;
				for (int i = 0; i < _Deltas.Length; i++)
				{
					_Deltas[i] =0;	
				}
				if (DidABarrelRoll != null)
					DidABarrelRoll();
			}

		
			_LastSample = transform.rotation;
			
			_Accumulator -= _TimePerSample;
		}
	}
}
