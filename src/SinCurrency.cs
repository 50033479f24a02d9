/*
 * Moves a coin rightward at Velocity units per second while its y follows a sine wave around the
 * height given to Spawn. It also spins about the y axis. All movement runs from a FastUpdate
 * subscription that follows this component's enabled state.
 */
using UnityEngine;

public class SinCurrency : MonoBehaviour {

	FastUpdate.Interpolation _Index;
	FastUpdate _FastUpdate;
	Vector3 _BasePosition;
	public float Velocity = 1f;
	public float SinHeight = 1f;
	public float SinSpeed = 1f;
	public float RotationSpeed = 360f;

	void Awake()
	{
		if (GlobalGameObject.GGO<FastUpdate>.Exists()) {
			_FastUpdate = GlobalGameObject.GGO<FastUpdate>.Instance;
		}
		
		if (_FastUpdate!=null) {
			_Index = _FastUpdate.Subscribe( FastUpdate );
		}
	}

	void OnDestroy()
	{
		if (_Index!=null) {
			_FastUpdate.Unsubscribe(_Index);
		}
	}
	
	void OnEnable()
	{
		if (_Index!=null) {
			_Index.Enabled = enabled;
		}
	}
	
	void OnDisable()
	{
		if (_Index!=null) {
			_Index.Enabled = false;
		}
	}

	void FastUpdate()
	{
		float x = transform.position.x + Velocity*Time.deltaTime;
		// y depends only on time, not on x. Example: a base y of 4 with SinHeight 1 keeps y
		// between 3 and 5.
		float y = Mathf.Sin(Time.time*SinSpeed)*SinHeight + _BasePosition.y;

		transform.position = new Vector3(x, y, transform.position.z);
		transform.rotation = Quaternion.EulerAngles(0, Time.time*RotationSpeed,0);
	}

	public void Spawn(Vector3 position)
	{
		transform.position = position;
		// Base height for the sine wave. It stays zero until Spawn is called.
		_BasePosition = transform.position;
	}

	[ContextMenu("TestSpawn")]
	public void TestSpawn()
	{
		Spawn(transform.position);
	}
}
