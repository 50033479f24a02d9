/*
 * Steps the rotation by -30 degrees about z per twelfth of a second, catching up with several
 * steps on long frames.
 */
using UnityEngine;

public class LoaderSpin : MonoBehaviour {

	const float DegreeRotation = 30;

	float _Time = 0;

	float SecondsPerStep = 1f/12f;

	void Update () {
		_Time += Time.deltaTime;
		while(_Time > SecondsPerStep){
			transform.Rotate(0,0,-DegreeRotation);
			_Time -= SecondsPerStep;
		}
	}
}
