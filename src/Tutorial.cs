/*
 * Runs a tutorial step when requested: at once if it has no parent or the parent has already run,
 * otherwise when the parent's end event arrives. Ran, Busy, Request and Kill gate both paths; the
 * controller's reset clears them and its kill blocks any further start.
 */
using UnityEngine;
public class Tutorial : MonoBehaviour {

	public bool Ran {get;protected set;}
	public bool Busy {get;protected set;}
	public bool Request {get;protected set;}
	public bool Kill {get;protected set;}

	public System.Action<Tutorial> OnTutorialStart;
	public System.Action<Tutorial> OnTutorialEnd;

	public enum TutorialTypeEnum{Surface,Dive}
	public TutorialTypeEnum TutorialType;

	public Tutorial ParentTutorial;
	public TutorialController TutorialControllerInstance;

	protected virtual void Awake(){
		if(ParentTutorial != null)
		ParentTutorial.OnTutorialEnd += OnParentTutorialEnd;
		TutorialControllerInstance.OnTutorialReset += OnTutorialReset;
		TutorialControllerInstance.OnTutorialKill += OnTutorialKill;
	}

	public virtual void RequestTutorial(){

		if( !Ran
			&& !Busy
			&& !Request
			&& !Kill 
			&& TutorialControllerInstance.Enabled == 1
            && TutorialControllerInstance.Active)
        {

			Request = true;

			if(ParentTutorial == null || ParentTutorial.Ran){
				DoTutorial();
			}
		}
	}

	protected virtual void DoTutorial(){
		if(OnTutorialStart != null)OnTutorialStart(this);
		// Ran is set before the end event because the controller checks every child's Ran in its
		// handler.
		Ran = true;
		if(OnTutorialEnd != null)OnTutorialEnd(this);
	}

	protected virtual void OnParentTutorialEnd(Tutorial T){
		if(!Ran
			&& !Busy
			&& Request
			&& !Kill){
			DoTutorial();
		}
	}

	protected virtual void OnTutorialReset(){
		Ran = false;
		Busy = false;
		Request = false;
		Kill = false;
	}

	protected virtual void OnTutorialKill(){
		Kill = true;
		Ran = true;
		Request = true;
	}
}
