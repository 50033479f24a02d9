/*
 * A wind gust that, once fired, moves along x at Speed, pushes a leaf inside its trigger by Factor
 * and fades out its trails. Its motion runs through a FastUpdate subscription that is enabled only
 * while a gust is live. When a gust ends, it disables itself and its rotators and returns to its
 * starting local position, ready to be fired again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Wind : MonoBehaviour {

	public float Speed;
	public float Factor;
	public float Alpha = 0.18F;

	private Vector3 _Origin;

	public float Life = 1;

	private bool _Stop;

	public TrailRenderer[] Trails;
	private Material[] TrailMaterials;

	private Leaf _Leaf;

	public bool Stop {
		get {
			return _Stop;
		}
	}
	
	private float _FadeTimer;

	private float _KillTimer;
	
	public AudioSource[] WindSound;

	private Dictionary<float, WaitForSeconds> _WaitDictionary = new Dictionary<float, WaitForSeconds>();

	private WindRotate[] _WindRotate;

	private void Awake() {
		_WindRotate = GetComponentsInChildren<WindRotate>();
		_Origin = transform.localPosition;
		// Every trail is given the first trail's material instance, so setting _Alpha on one entry
		// of TrailMaterials changes every trail; Trails must not be empty.
		Material mat = Trails[0].material;
		TrailMaterials = new Material[Trails.Length];
		for (int i = 0; i < Trails.Length; i++) {
			Trails[i].sharedMaterial = mat;
			TrailMaterials[i] = Trails[i].sharedMaterial;
			TrailMaterials[i].SetFloat("_Alpha", 0);
		}

		// The gust starts idle, with invisible trails and its rotators, this component and the
		// subscription off; only Fire brings it to life.
		_Stop = true;

		_WaitDictionary[2] = new WaitForSeconds(2);
		_WaitDictionary[1] = new WaitForSeconds(1);

		for (int i = 0; i < _WindRotate.Length; i++) {
			_WindRotate[i].enabled = false;
		}
		enabled = false;

		if (GlobalGameObject.GGO<FastUpdate>.Exists()) {
			_Index = GlobalGameObject.GGO<FastUpdate>.Instance.Subscribe(FastUpdate);
			_Index.Enabled = false;
		}
	}

	private FastUpdate.Interpolation _Index;

	private void OnDestroy() {
	    if (GlobalGameObject.GGO<FastUpdate>.Exists()) {
	        GlobalGameObject.GGO<FastUpdate>.Instance.Unsubscribe(_Index);
	    }
	}

	private void FastUpdate() {
		if (!_Stop) {
	        transform.position += new Vector3(Speed * Time.deltaTime, 0, 0);

	        _FadeTimer += Time.deltaTime;

	        // A gust runs at full strength for 2 seconds and then fades over Life seconds; with
	        // Life 1, alpha is 0.5 at 2.5 seconds and the gust stops at about 3.
	        if (_FadeTimer > 2) {
	            _KillTimer += Time.deltaTime;
	            float t = Mathf.Clamp01(_KillTimer / Life);

	            OnUpdate(t);

	            if (_KillTimer > Life) {

	                for (int i = 0; i < _WindRotate.Length; i++) {
	                    _WindRotate[i].enabled = false;
	                }
	                _Stop = true;
	                enabled = false;
	                _Index.Enabled = false;
	                transform.localPosition = _Origin;

	                // Clearing the leaf's wind here covers a gust that ends while the leaf is
	                // still inside its trigger.
	                if (_Leaf != null) {
	                    _Leaf.Wind = new Vector3(0, 0, 0);
	                }
	            }
	        }
		}
	}

	private void OnTriggerEnter2D(Collider2D other) {
		if (other.CompareTag("Leaf")) {
				// The Leaf-tagged collider sits on a child, so the Leaf component is read from its
				// parent.
				_Leaf = other.transform.parent.GetComponent<Leaf>();

				_Leaf.Wind = new Vector3(Factor, 0, 0);
		}
	}

	private void OnTriggerExit2D(Collider2D other) {
		if (other.CompareTag("Leaf")) {
				_Leaf = other.transform.parent.GetComponent<Leaf>();
				
				_Leaf.Wind = new Vector3(0, 0, 0);
		}
	}

	/// <summary>
	/// Resetting both timers means firing a live gust restarts it at full strength from its current
	/// position, not from its origin.
	/// </summary>
	[ContextMenu("Fire")]
	public void Fire() {
			for (int i = 0; i < Trails.Length; i++) {
				TrailMaterials[i].SetFloat("_Alpha", 1);
			}

		for (int i = 0; i < _WindRotate.Length; i++) {
			_WindRotate[i].enabled = true;
		}
		_Stop = false;
		enabled = true;
			if (_Index != null) {
				_Index.Enabled = true;
			}
			_FadeTimer = 0;
			_KillTimer = 0;
	}
	
	private void OnUpdate(float t) {
		for (int i = 0; i < Trails.Length; i++) {
			TrailMaterials[i].SetFloat("_Alpha", 1-t);
		}
	}		
	
	private IEnumerator _Fire() {
		yield return _WaitDictionary[1];
		yield return 0;
	}
}
