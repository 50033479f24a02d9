/*
 * Sets off a wisp explosion at a wisp's position whenever that wisp is recycled. SetWisp detaches
 * from the old wisp, so only one wisp drives it at a time.
 */
using UnityEngine;

public class PowerUpExplode : MonoBehaviour {
	public Wisp WispInstance;

	public WispExplosions WispExplosion;

	// Use this for initialization
	void Awake () {
		if(WispInstance != null)
		{
			WispInstance.OnRecycle += OnRecycle;
		}
	}

	void OnRecycle(GameObject gObj)
	{
		WispExplosion.Explode(gObj.transform.position);
	}

	public void SetWisp(Wisp wisp)
	{
		if(WispInstance != null)
		{
			WispInstance.OnRecycle -= OnRecycle;
		}

		WispInstance = wisp;
		WispInstance.OnRecycle += OnRecycle;
	}
}
