using UnityEngine;

/// <summary>
/// Has no behaviour of its own and only holds a LeafController reference.
/// </summary>
public class ControlTouchAlpha : MonoBehaviour 
{
	public LeafController LeafControllerInstance;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	

}
