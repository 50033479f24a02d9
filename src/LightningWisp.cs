/*
 * Spins two wisps on opposite sides of a circle of radius Radius and fires lightning at the end
 * wisp every LightningTimer seconds. Awake subscribes FastUpdate to the shared FastUpdate service,
 * OnEnable and OnDisable toggle that subscription, and each tick counts _Timer down and places
 * both wisps and the collider from Time.time.
 */
using UnityEngine;

public class LightningWisp : MonoBehaviour
{
	public Lightning LightningInstance;

	private FastUpdate.Interpolation _Index;

	private float _Timer;
	public float LightningTimer = 0.45f;

	public GameObject StartWisp;
	public GameObject EndWisp;
	public GameObject ColliderRoot;

	public float SpinSpeed = 1f;
	public float Radius = 1.5f;

	private void Awake()
	{		
		
		if(GlobalGameObject.GGO<FastUpdate>.Exists())
		{
			_Index = GlobalGameObject.GGO<FastUpdate>.Instance.Subscribe(FastUpdate);
		}
	}

	private void OnDestroy()
	{
		if(GlobalGameObject.GGO<FastUpdate>.Exists())
		{
			GlobalGameObject.GGO<FastUpdate>.Instance.Unsubscribe(_Index);
		}
	}

	private void FastUpdate()
	{
		_Timer -= Time.deltaTime;

		if(_Timer < 0f)
		{
			// Adding rather than resetting keeps the interval steady when a frame overshoots;
			// _Timer starts at 0, so the first tick fires at once.
			_Timer += LightningTimer;
			LightningInstance.Fire(EndWisp.transform.position, EndWisp.transform);
		}

		float x = Radius * Mathf.Cos(SpinSpeed * Time.time);
		float y = Radius * Mathf.Sin(SpinSpeed * Time.time);

		StartWisp.transform.localPosition = new Vector3(x, y, 0f);

		// Adding PI puts the end wisp directly opposite the start wisp.
		x = Radius * Mathf.Cos(SpinSpeed * Time.time + Mathf.PI);
		y = Radius * Mathf.Sin(SpinSpeed * Time.time + Mathf.PI);

		EndWisp.transform.localPosition = new Vector3(x, y, 0f);

		// Turns the collider by the same angle, converted to degrees, so it rotates in step with
		// the wisps.
		ColliderRoot.transform.localRotation = Quaternion.Euler(0f, 0f, SpinSpeed * Time.time * Mathf.Rad2Deg);
	}

	private void OnEnable()
	{
		// Needs Awake to have subscribed; otherwise _Index is null and this throws.
		_Index.Enabled = true;
	}

	private void OnDisable()
	{
		_Index.Enabled = false;
	}
}
