/*
 * Tracks a row of counter sprites that light up one by one as green wisps hit the leaf, and pulses
 * them toward blue while a leaf power is active. Awake subscribes to the leaf, power and game
 * events. _PowerCounter is the index of the next counter to light. Any non-green wisp clears the
 * count unless blue mode is on. Power end resets the count and colours, and run end also hides the
 * object.
 */
using System;

using UnityEngine;

public class WispCounter : MonoBehaviour {
	public Leaf LeafInstance = null;
	
	public Color OffColor;
	public Color OnColor;
	public Color BlueColor;
	
	public tk2dSprite[] Counters = null;
	public LeafPower[] Powers = null;
	
	private int _PowerCounter = 0;
	private bool _BlueMode = false;
	
	public tk2dSlicedSprite[] Bars = null;
	
	private int _CurrentCollectWisp = 0;
	public CollectWisps CollectWisps = null;
	
	public Game GameInstance = null;
	
	void Awake() {
		// Awake dereferences LeafInstance and Powers, and TurnOff uses CollectWisps, Counters and
		// Bars, so all of these must be assigned; only GameInstance is null-checked.
		LeafInstance.OnWispHit += OnWispHit;
		for(int i = 0; i < Powers.Length; ++i) {
			Powers[i].OnPowerStart += OnPowerStart;
			Powers[i].OnPowerEnd += OnPowerEnd;
		}
		TurnOff();
		
		if(GameInstance != null) {
			GameInstance.EndRun += EndRun;
			GameInstance.StartRun += StartRun;
		}
	}
	
	// Use this for initialization
	void Start () {
		// The event handlers attached in Awake stay attached while the object is hidden, so
		// StartRun can show it again.
		gameObject.SetActive(false);
	}
	
	void OnWispHit(Wisp wisp, bool hit) {
		if(wisp.Type == Wisp.WispType.Green) {
			// add a new wisp
			if(_PowerCounter < Counters.Length) {
				CollectWisps flyingWisp = GetNextWisp();
				// The leaf position is converted into this object's local space, so both points
				// passed to Fire share the counters' local space.
				Vector3 dest = transform.InverseTransformPoint(LeafInstance.transform.position);
				flyingWisp.Fire(dest, Counters[_PowerCounter].transform.localPosition);
				SetPower(_PowerCounter, true);
				++_PowerCounter;
			}
		} else {
			// In blue mode, other wisps cannot clear the count.
			if(!_BlueMode) {
				_PowerCounter = 0;
				TurnOff();
			}
		}
	}
	
	void OnFireDone() {
		
	}
	
	void OnPowerStart() {
		_BlueMode = true;
	}
	
	public void OnPowerEnd() {
		_PowerCounter = 0;
		_BlueMode = false;
		CollectWisps.SetColor(OnColor);
		TurnOff();
	}
	
	void TurnOff() {
		CollectWisps.gameObject.SetActive(false);
		for(int i = 0; i < Counters.Length; ++i) {
			SetPower(i, false);
		}
		for(int i = 0; i < Counters.Length; ++i) {
			Counters[i].color = Color.white;
		}
		for(int i = 0; i < Bars.Length; ++i) {
			Bars[i].color = Color.white;
		}
	}
	
	void SetPower(int index, bool on) {
		Color color = OffColor;
		string sprite = "SilverLeaf-Combo2-1";
		if(on) {
			color = OnColor;
			sprite = "SilverLeaf-Combo2-2";
		}
		Counters[index].SetSprite(sprite);
	}
	
	// Update is called once per frame
	void Update () {
		if(_BlueMode) {
			// The sine is remapped from -1..1 to 0..1. At 4 radians per second, one blue-to-white
			// cycle lasts about 1.57 s.
			float v = (Mathf.Sin(Time.time*4.0f)+1.0f)/2.0f;
			Color col = Color.Lerp(BlueColor, Color.white, v);
			for(int i = 0; i < Counters.Length; ++i) {
				Counters[i].color = col;
			}
			for(int i = 0; i < Bars.Length; ++i) {
				Bars[i].color = col;
			}
			CollectWisps.SetColor(col);
		}
	}
	
	CollectWisps GetNextWisp() {
		return CollectWisps;
	}
	
	void EndRun(Game.RunData runData) {
		// This is the same reset as OnPowerEnd, plus hiding the object until the next StartRun.
		_BlueMode = false;
		_PowerCounter = 0;
		CollectWisps.SetColor(OnColor);
		TurnOff();
		gameObject.SetActive(false);
	}
	
	void StartRun() {
		gameObject.SetActive(true);
	}
}
