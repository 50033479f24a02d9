/*
 * Moves a worm along repeated parabolic arcs that rise out of and fall back into the dune, each
 * arc starting at _BaseX. Every frame it advances x by _Speed and computes y and its slope, aiming
 * the worm along that slope. Once an arc ends, the next start point is placed just ahead of the
 * current run distance. Height and speed are then retuned from the leaf's height and speed. Run
 * events from Game keep _RunDistance current and reset the start at each new run.
 */
using UnityEngine;

public class DuneWorm : MonoBehaviour 
{
	public Transform Worm;
	public Game GameInstance;
	private float _BaseX;
	private float _RunDistance;
	public GameObject DuneWormPlane;
	
	public float VX = 5.0f;
	public float FirstX = 10.0f;
	
	private float _TargetY = 15.0f;

	private float _Speed = 5.0f;
	public AudioClip SpawnSFX;

	void Start () 
	{
		_BaseX = FirstX;
		_Speed = VX;
		
		if (GlobalGameObject.GGO<Game>.Exists())
		{
			GameInstance=GlobalGameObject.GGO<Game>.Instance;
		}
		if (GameInstance!=null)
		{
			GameInstance.OnRunUpdate+=OnRunUpdate;
			GameInstance.StartRun+=StartRun;
		}
	}

	void OnDestroy () 
	{
		if (GameInstance!=null)
		{
			GameInstance.OnRunUpdate-=OnRunUpdate;
			GameInstance.StartRun-=StartRun;
		}
	}
	
	void Update () 
	{
		float a = _TargetY+2.0f;
		float p = 40.0f;

		float dt  = _Speed*Time.deltaTime;

		float x = Worm.position.x+dt;
		float dx = x-_BaseX;

		// The parabola is -2 at dx 0 and at dx p, and peaks at dx p/2 with height a/2 − 2; with
		// the default _TargetY of 15, a is 17 and the peak is 6.5.
		float y = ( (-2.0f*a)/Mathf.Pow(p,2.0f) )*(Mathf.Pow(dx,2.0f)-dx*p)-2.0f;
		// This is the derivative of y with respect to dx, so the direction vector (1, yp) is
		// tangent to the path.
		float yp = (-2.0f*a)/Mathf.Pow(p,2.0f)*(2.0f*dx-p);

		Worm.position = new Vector3(x,y,Worm.position.z);
		Vector3 dir = new Vector3(1.0f,yp,0.0f);
		dir.Normalize();
		Worm.right=dir;

		// The worm is allowed 10 units past the end of the arc, at dx 50, before it respawns.
		if (dx>p+10.0f)
		{
			float df = 4.0f;
			if (_RunDistance>FirstX)
				_BaseX=_RunDistance+_Speed*0.25f+df-df/2.0f*Random.value;
			else
				_BaseX=FirstX;

			if (GameInstance!=null && GameInstance.Leaf!=null)
			{
				// The arc height is scaled from the leaf's height by a factor of 1.5 to 2.5, but
				// is never lower than 15.
				_TargetY = Mathf.Max(15.0f,GameInstance.Leaf.transform.position.y*(1.5f+Random.value));
				float chaseSpeed = GameInstance.Leaf.GetComponent<Leaf>().Speed*1.1f;
				// The worm chases at 1.1 times the leaf's speed, but always between VX and 1.5·VX.
				_Speed = Mathf.Clamp(Mathf.Max(VX,chaseSpeed),VX,VX*1.5f);
			}

			if (_RunDistance>FirstX-25)
			{
				tk2dUIAudioManager.Instance.Play(SpawnSFX);
			}

			Worm.position = new Vector3(_BaseX,0.0f,Worm.position.z);
		}
	}

	private void OnRunUpdate (Game.RunData runData)
	{
		// The run distance is stored divided by 10, which puts it in the units that FirstX and
		// _BaseX are compared against.
		_RunDistance = runData.Distance/10.0f;
	}

	private void StartRun ()
	{
		_BaseX=FirstX;
	}
}
