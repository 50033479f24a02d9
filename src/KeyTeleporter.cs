/*
 * Jumps the object between TopY and BottomY every TeleportTimer seconds, starting at the top, and
 * fires lightning at the spot it leaves. Start also fires one bolt at the bottom position.
 */
using UnityEngine;

public class KeyTeleporter : MonoBehaviour
{
	float _Timer;
	public Lightning LightningInstance;
	public float TopY = 5;
	public float BottomY = 4;
	public float TeleportTimer = 1;
	bool _Top = true;
	
	void Start()
	{
		_Timer = TeleportTimer;
		transform.position = new Vector3(transform.position.x, TopY, transform.position.z);
		_Top = true;	
		{
			var dest = new Vector3(transform.position.x, BottomY, transform.position.z);	
			LightningInstance.Fire(dest, null);
			
		}
	}
	
	void Update()
	{
		_Timer -= Time.deltaTime;
		if (_Timer < 0)
		{
			var from = transform.position;
			// Resets to the full period instead of carrying the overshoot, so each jump comes
			// slightly later than a whole period.
			_Timer = TeleportTimer;
			if (_Top == true)
			{
				transform.position = new Vector3(transform.position.x, BottomY, transform.position.z);
			}
			else
			{
				transform.position = new Vector3(transform.position.x, TopY, transform.position.z);	
			}
			_Top = !_Top;
			LightningInstance.Fire(from, null);
		}
	}
}
