/*
 * Runs a tap-through tutorial that shows the Tutorials objects one at a time and advances on each
 * click of the attached tk2dUIItem, with leaf control switched off while it runs. Start must run
 * first: it fetches the click item and collider and disables them until the coroutine needs them.
 * DoTutorial starts the coroutine, which raises OnTutorialStart and OnTutorialEnd around the pages
 * and sets Ran and Busy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ControlTutorial : Tutorial
{
    public Leaf LeafInstance = null;
    public LeafController LeafControllerInstance = null;
    public float Delay = 1.0f;

    public GameObject[] Tutorials;
	
	private tk2dUIItem _tk2dUIItem;
	private BoxCollider _BoxCollider;
	
	// Use this for initialization
	void Start () 
    {
		for(int i = 0; i < Tutorials.Length; i++)
		{
			Tutorials[i].SetActive(false);
		}
		_tk2dUIItem = GetComponent<tk2dUIItem>();
		_tk2dUIItem.enabled = false;
		
		_BoxCollider = GetComponent<BoxCollider>();
		_BoxCollider.enabled = false;
	}

    IEnumerator _DoTutorial()
    {
        LeafControllerInstance.enabled = false;

        yield return new WaitForSeconds(Delay);
        LeafInstance.enabled = false;

        if (!Kill)
        {
            if (OnTutorialStart != null)
                OnTutorialStart(this);
            Busy = true;

			// Page 0 is shown directly, so Tutorials needs at least one entry here.
			Tutorials[0].SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }
		
		int activeIndex = 0;
		
		_tk2dUIItem.enabled = true;
		_BoxCollider.enabled = true;
		
		bool touched = false;
		// The handler only raises a flag, and the coroutine reads it on its next fixed step. A tap
		// during the half-second pause after a page change is kept and handled after the pause.
		System.Action onClick = () => { touched = true; }; 
		
		_tk2dUIItem.OnClick += onClick;
		
        

        while (!Kill)
        {
            yield return new WaitForFixedUpdate();
            if (Kill)
                break;
	
			if(touched)
			{
				touched = false;
				
				Tutorials[activeIndex].SetActive(false);
				activeIndex++;
				
				// A tap on the last page hides it, steps past the end and leaves the loop.
				if(activeIndex >= Tutorials.Length)
				{
					break;
				}
				
				Tutorials[activeIndex].SetActive(true);
				
				yield return new WaitForSeconds(0.5f);
			}
        }
		
		// This runs whether the loop ended by Kill or by the last tap, so input, pages and leaf
		// control are restored either way.
		_tk2dUIItem.OnClick -= onClick;
		
		
		_tk2dUIItem.enabled = false;
		_BoxCollider.enabled = false;
		
		for(int i = 0; i < Tutorials.Length; i++)
		{
			Tutorials[i].SetActive(false);
		}
		

        LeafInstance.enabled = true;
        LeafControllerInstance.enabled = true;

        Ran = true;
        Busy = false;
        if (OnTutorialEnd != null)
            OnTutorialEnd(this);
    }

    protected override void DoTutorial()
    {
        StartCoroutine(_DoTutorial());
    }
}
