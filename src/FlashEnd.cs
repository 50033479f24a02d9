/*
 * Flashes a sprite when a run ends and when the ghost power starts or ends. Trigger activates the
 * object and resets the timer to 0. Update then sets the sprite alpha from AlphaCurve until Length
 * seconds pass, and deactivates the object. A _Timer of -1 means no flash has been triggered yet.
 */
using UnityEngine;

public class FlashEnd : MonoBehaviour 
{

	public Game GameInstance;
	
	public AnimationCurve AlphaCurve;
	
	private tk2dSlicedSprite _Sprite;
	
	public LeafGhost LeafGhostInstance;

	private float _Timer = -1.0f;
	public float Length = 2.0f;
	
	void Start () 
	{
		GameInstance.EndRun+=EndRun;
		// Start has already run, so the subscriptions remain active while the object is hidden.
		gameObject.SetActive(false);
		_Sprite = GetComponent<tk2dSlicedSprite>();

		LeafGhostInstance.OnPowerStart+=OnPowerStart;
		LeafGhostInstance.OnPowerEnd+=OnPowerEnd;

	}
	
	void Update () 
	{
		if (_Timer>=0.0f)
		{
			_Timer+=Time.deltaTime;

			var alpha = AlphaCurve.Evaluate(_Timer);
			var c = _Sprite.color;
			c.a=alpha;
			_Sprite.color = c;
			
			if (_Timer>Length)
			{
				// After deactivation Update no longer runs, so the timer stays past Length until
				// Trigger sets it back to 0.
				gameObject.SetActive (false);
			}
		}
	}

	void Trigger ()
	{
		gameObject.SetActive(true);
		_Timer = 0.0f;
	}

	void EndRun (Game.RunData runData)
	{
		Trigger();
	}

	void OnPowerEnd ()
	{
		Trigger();
	}

	void OnPowerStart ()
	{
		Trigger();
	}
}
