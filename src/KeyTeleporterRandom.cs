/*
 * Fires lightning every TeleportTimer seconds at a random point on a circle of Radius around the
 * object; the transform itself is not moved here.
 */
using UnityEngine;

public class KeyTeleporterRandom : MonoBehaviour
{
	float _Timer;
	Vector3 _BasePosition;
	public Lightning LightningInstance;
	public float Radius = 1;
	public float TeleportTimer = 0.45f;
	public bool ForceRadius = false;
	void Start()
	{
		_Timer = TeleportTimer;
		_BasePosition = transform.localPosition;
		// This first shot uses the inspector Radius, before it is replaced below.
		var dest = transform.position + new Vector3(Radius, 0, 0);	
		LightningInstance.Fire(dest, null);
		if (ForceRadius == false)
		{
			// Unless ForceRadius is set, the radius becomes twice the world x scale.
			Radius = transform.lossyScale.x * 2;
		}
	}
	
	void Update()
	{
		_Timer -= Time.deltaTime;
		if (_Timer < 0)
		{
			_Timer = TeleportTimer;
			
			float angle = UnityEngine.Random.Range(0,2 * Mathf.PI);
			var dest = transform.position + new Vector3(Radius * Mathf.Cos(angle), Radius * Mathf.Sin(angle),0);
			LightningInstance.Fire(dest, null);


		}
	}
}
