/*
 * Shows a Spine-animated tutorial overlay until the player clicks, with leaf control off while it
 * runs. Awake hides the child renderers and stops the animation. The coroutine starts from
 * DoTutorial, or from the end of a parent tutorial if this one has not run. It raises
 * OnTutorialStart and OnTutorialEnd around the visible part and sets Ran and Busy.
 */
using UnityEngine;
using System.Collections;

public class SpineTutorial : Tutorial 
{
    public string AnimationName;
    public Leaf LeafInstance = null;
    public LeafController LeafControllerInstance = null;

    public float Delay = 1.0f;

    private SkeletonAnimation _SkeletonAnimation;

    protected override void Awake() 
    {
        _SkeletonAnimation = GetComponent<SkeletonAnimation>();
        
        base.Awake();
        // The renderers are gathered here because SetVisible needs them, and it is first called on
        // the next line.
        _Renderers = GetComponentsInChildren<Renderer>();
        SetVisible(false);

        if (_SkeletonAnimation != null)
        {
            _SkeletonAnimation.enabled = false;
        }
    }


    IEnumerator _DoTutorial()
    {
        LeafControllerInstance.enabled = false;
		if(_SkeletonAnimation != null)
		{
        	_SkeletonAnimation.enabled = true;
		}
        yield return new WaitForSeconds(Delay);
        LeafInstance.enabled = false;

        if (!Kill)
        {
            if (OnTutorialStart != null)
                OnTutorialStart(this);
            Busy = true;

            SetVisible(true);
            yield return new WaitForSeconds(0.5f);
        }

        // Checked each frame: a left mouse button press or Kill ends the wait, and the cleanup
        // below runs in both cases.
        while (!Kill)
        {
            yield return null;
            if (Kill)
                break;

            if (Input.GetMouseButtonDown(0))
                break;
        }

        LeafInstance.enabled = true;
        LeafControllerInstance.enabled = true;

        Ran = true;
        Busy = false;

        SetVisible(false);

		if(_SkeletonAnimation != null)
		{
        	_SkeletonAnimation.enabled = false;
		}

        if (OnTutorialEnd != null)
            OnTutorialEnd(this);
    }

    protected override void DoTutorial()
    {
        StartCoroutine(_DoTutorial());
    }
	
	protected override void OnParentTutorialEnd(Tutorial T)
	{
	    // Starts only if this tutorial has never run, is not running and has not been killed.
	    if (!Ran && !Busy && !Kill) 
	        DoTutorial();
	}
	
	private Renderer[] _Renderers;
    void SetVisible(bool val)
    {
        for (int i = 0; i < _Renderers.Length; ++i)
        {
            _Renderers[i].enabled = val;
        }
    }
	
}
