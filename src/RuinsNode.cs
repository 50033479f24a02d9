using UnityEngine;

public class RuinsNode : MonoBehaviour
{

	public int Score;

	// Use this for initialization
	void Start ()
	{
	}	

}
