using UnityEngine;

/// <summary>
/// Carries no behaviour; Start has an empty body.
/// </summary>
public class VisibleParticles : MonoBehaviour {

	void Start () {
	
	}
}
