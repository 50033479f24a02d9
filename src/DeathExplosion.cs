/*
 * When the leaf stops flying, shows this object and sweeps it for 1.5 seconds along a Hermite
 * path. The path runs from the leaf's position to a point 10 units left and 3.5 units below it,
 * and the object is hidden when the sweep ends.
 */
using System.Collections;
using UnityEngine;

public class DeathExplosion : MonoBehaviour
{
	public LeafFlying LeafFlyingInstance;

	public Leaf LeafInstance;

	private Vector3 _StartLoc;

	private Vector3 _EndLoc;

	private void Start()
	{
		LeafFlyingInstance.EndFlying += EndFlying;
	}

	private IEnumerator _Splode()
	{
		GetComponent<Renderer>().enabled = true;
		base.transform.position = LeafFlyingInstance.transform.position;
		_StartLoc = LeafInstance.transform.position;
		// The end point is fixed when the sweep starts, so later leaf movement does not shift the
		// path.
		_EndLoc = _StartLoc - new Vector3(10f, 3.5f, 0f);
		yield return InterpolationHelper.StartInterpolation(this, 1.5f, HermiteToLeaf, null);
		GetComponent<Renderer>().enabled = false;
	}

	private void HermiteToLeaf(float t)
	{
		Vector3 position = Vector3.zero;
		position.x = Mathfx.HermiteDelta(_StartLoc.x, _StartLoc.x, _EndLoc.x, _EndLoc.x - 20f, t);
		position.y = Mathfx.HermiteDelta(_StartLoc.y - 30f, _StartLoc.y, _EndLoc.y, _EndLoc.y + 30f, t);
		position.z = _EndLoc.z;
		base.transform.position = position;
	}

	private void EndFlying()
	{
		StartCoroutine(_Splode());
	}
}
