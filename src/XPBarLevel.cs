/*
 * Shows the level number one above the floor of the XP value, so 2.4 shows 3, and updates it with
 * a particle burst on each bar rollover.
 */
using UnityEngine;

public class XPBarLevel : MonoBehaviour {

	public XPCalc XPCalculator;
	public tk2dTextMesh Text;
	public ParticleSystem Explosion;
	
	private void Start() {
		Text.text = (Mathf.FloorToInt(XPCalculator.CurrentLevel) + 1).ToString();
		GetComponent<XPBar>().OnXPBarRollOver += OnXPBarRollOver;
	}

	private void OnXPBarRollOver(float level) {
		Text.text = (Mathf.FloorToInt(level) + 1).ToString();
		Explosion.Play();
	}
}
