/*
 * Runs the tutorial across game runs: each run start resets the child tutorials and requests
 * StartingTutorial. The tutorial ends when the run ends, and is marked done when every child has
 * run, when run distance passes 850, or when skipped. Its events drive the backdrop, skip button
 * and child tutorials, and the enabled flag is kept in PlayerPrefs.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

	public System.Action OnTutorialStart;
	public System.Action OnTutorialEnd;
	public System.Action OnTutorialDone;
	public System.Action OnTutorialReset;
	public System.Action OnTutorialKill;
	public System.Action OnTutorialSkip;

	public Game GameInstance;

	Tutorial[] _ChildTutorials;

	public Tutorial StartingTutorial;

	public bool Active {get;private set;}
	public bool Done {get;set;}
	public bool Started {get;private set;}

	public int Enabled {get;set;}

	void Awake () {

		GameInstance.StartRun += StartRun;
		GameInstance.EndRun += EndRun;
		GameInstance.OnRunUpdate += OnRunUpdate;

		// Inactive children are not collected here, so they never count in the all-ran check.
		_ChildTutorials = GetComponentsInChildren<Tutorial>();

		for (int i = 0; i < _ChildTutorials.Length;i++){
			_ChildTutorials[i].OnTutorialStart += OnChildTutorialStart;
			_ChildTutorials[i].OnTutorialEnd += OnChildTutorialEnd;
		}

		// Defaults to 1 until a completed or skipped tutorial writes 0.
		Enabled = PlayerPrefs.GetInt("TutorialEnabled",1);
	}

	void StartRun(){
		if(!Done && Enabled == 1){
            Started = false;
            // Active is set before the reset and request because RequestTutorial refuses to start
            // unless Active is true.
            Active = true;
            if (OnTutorialReset != null) {
                OnTutorialReset();
            }
            StartingTutorial.RequestTutorial();
        }
	}

	void EndRun(Game.RunData runData){
        if (Active)
        {
            if (OnTutorialEnd != null)
            {
                OnTutorialEnd();
            }
            Active = false;
            
        }
	}

	void OnRunUpdate(Game.RunData runData){
		if(runData.Distance > 850 && !Done){

			if(Active){
                if (OnTutorialEnd != null)
                {
                    OnTutorialEnd();
                }
				Active = false;
			}

			// Reaching this distance marks Done only in memory; PlayerPrefs is left as it is.
			Done = true;

			GA.API.Design.NewEvent("OnTutorialDone");

            if (OnTutorialDone != null)
            {
                OnTutorialDone();
			}
		}
	}

	void OnChildTutorialStart(Tutorial t){
		// Started makes OnTutorialStart fire once per run, on the first child to begin.
		if(!Started){
			GA.API.Design.NewEvent("OnChildTutorialStart");
			Started = true;
			if(OnTutorialStart != null)OnTutorialStart();
		}
	}

	void OnChildTutorialEnd(Tutorial t){
		bool allRan = true;

		for(int i = 0; i < _ChildTutorials.Length;i++){
			// Killed children count as run, since OnTutorialKill sets Ran.
			if(!_ChildTutorials[i].Ran)allRan = false;
		}

		if(allRan && Active){
            PlayerPrefs.SetInt("TutorialEnabled",0);
            if (OnTutorialEnd != null)
            {
                OnTutorialEnd();
            }
            Active = false;
            this.Done = true;

            GA.API.Design.NewEvent("OnTutorialDone");
            if (OnTutorialDone != null)
            {
                OnTutorialDone();
            }
        }

	}

	[ContextMenu("Skip Tutorial")]
	public void SkipTutorial(){

        GA.API.Design.NewEvent("SkipTutorial");

		if(OnTutorialSkip != null)OnTutorialSkip();

		PlayerPrefs.SetInt("TutorialEnabled",0);
		Enabled = 0;

		// Kill reaches the children before the end event, so running direction tutorials stop at
		// their next fixed-update check.
		if(OnTutorialKill != null)OnTutorialKill();

		if(Active){
            if (OnTutorialEnd != null)
            {
                OnTutorialEnd();
            }
            Active = false;
		}

		Done = true;

        if (OnTutorialDone != null)
        {
            OnTutorialDone();
        }
	}
}
