/*
 * Draws an arc with an arrowhead around the leaf to show recent turning. Rotation deltas from
 * LeafController are smoothed into _DeltaAngle. Each physics step redraws the arc from the heading
 * plus 10 times that delta to the heading plus 60 times it, then decays the delta by 10 percent.
 * The renderer is hidden once the delta falls below 0.1 degree.
 */
using UnityEngine;

public class LeafRotatePath : MonoBehaviour {

	private MeshGraphic _MeshGraphic;

	public float Radius;

	public LeafController LeafControllerInstance;

	private float _DeltaAngle;

	public GameObject ArrowHead;

	private Renderer _Renderer;

	// Use this for initialization
	void Start () {
		_MeshGraphic = this.GetComponent <MeshGraphic>();
		LeafControllerInstance.OnRotateDelta += OnRotateDelta;
		_Renderer = this.GetComponent <Renderer> ();
	}

	void FixedUpdate () {
		this.transform.rotation = Quaternion.identity;
		Redraw (LeafControllerInstance.transform.rotation.eulerAngles.z + _DeltaAngle * 10.0f, LeafControllerInstance.transform.rotation.eulerAngles.z + _DeltaAngle * 60.0f);
		_DeltaAngle *= 0.9f;
		if (Mathf.Abs (_DeltaAngle) < 0.1f) {
			_Renderer.enabled = false;
		} else {
			_Renderer.enabled = true;
		}
	}

	public void Redraw (float r0, float r1) {
		float deltaAngle = r1 - r0;
		for (int i = 0; i < _MeshGraphic.meshPointSize; i++) {
			// t runs from 0 at the first point to 1 at the last. For example, with 5 points t is
			// 0, 0.25, 0.5, 0.75 and 1.
			float t = (float)i / (_MeshGraphic.meshPointSize - 1);
			float angle = Mathf.Lerp (r0, r1, t);
			float x = Mathf.Cos (Mathf.Deg2Rad * angle) * Radius;
			float y = Mathf.Sin (Mathf.Deg2Rad * angle) * Radius;
			_MeshGraphic.SetIndexPosition (i, new Vector3 (x, y, 0.0f));
		}
		ArrowHead.transform.localPosition = new Vector3 (Mathf.Cos (Mathf.Deg2Rad * r1) * Radius, Mathf.Sin (Mathf.Deg2Rad * r1) * Radius, ArrowHead.transform.localPosition.z);
		// A negative span means the arc runs clockwise, so the arrowhead is turned 180 degrees to
		// point along it.
		if (deltaAngle < 0.0f) {
			ArrowHead.transform.rotation = Quaternion.Euler (0.0f, 0.0f, r1 + 180.0f);
		} else {
			ArrowHead.transform.rotation = Quaternion.Euler (0.0f, 0.0f, r1);
		}
	}

	private void OnRotateDelta (float deg) {
		// Each event moves _DeltaAngle only 2 percent of the way toward deg. For example, starting
		// from 0 with deg 10 gives 0.2.
		_DeltaAngle = Mathf.Lerp (_DeltaAngle, deg, 0.02f);
	}
}
