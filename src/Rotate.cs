using UnityEngine;

public class Rotate : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
}
