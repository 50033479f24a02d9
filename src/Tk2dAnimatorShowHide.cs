/*
 * Pauses the tk2dSpriteAnimator while the object is off-screen and resumes it when the object is
 * seen again.
 */
using UnityEngine;

public class tk2dAnimatorShowHide : MonoBehaviour
{
    tk2dSpriteAnimator _Animator;

    void Start ()
    {
        _Animator = GetComponent<tk2dSpriteAnimator>();
    }

    void OnBecameVisible ()
    {
        _Animator.enabled = true;
    }

    void OnBecameInvisible ()
    {
        _Animator.enabled = false;
    }
}
