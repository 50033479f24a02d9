/*
 * Blinks the sliced sprite and Finger together in a 0.6666 s cycle: alpha 0 before 0.23 s, then
 * 0.5.
 */
using UnityEngine;

public class TouchPulse : MonoBehaviour {

	public tk2dSprite Finger;
	
	// Use this for initialization
	void Start () 
	{
		_Sprite = GetComponent<tk2dSlicedSprite>();
	}
	
	private float _Timer;
	private tk2dSlicedSprite _Sprite;
	// Update is called once per frame
	void Update () 
	{
		_Timer += Time.deltaTime;
		
		var col = _Sprite.color;
		
		if(_Timer < 0.23f)
			col.a = 0;
		else if(_Timer > 0.6666f)
			{col.a = 0; _Timer -= 0.6666f;}
		else
			col.a = 0.5f;
		_Sprite.color = col;
		Finger.color = col;
	}
	
	public void StartPulse()
	{
		if(_Sprite == null) _Sprite = GetComponent<tk2dSlicedSprite>();
		// Begins 0.13 s before the visible phase and applies at once.
		_Timer = 0.1f;
		Update();
	}
}
