/*
 * Plays SFX when the layer starts and again when it asks to be popped, giving a sound on open and
 * on close.
 */
using UnityEngine;

public class PopPlaySFX : MonoBehaviour
{
    MenuStackManager.Layer _Layer;
    public AudioClip SFX;

	void Start ()
    {
        _Layer = GetComponent<MenuStackManager.Layer>();

        _Layer.RequestMenuPop += RequestMenuPop;

        tk2dUIAudioManager.Instance.Play(SFX);
	}

    void RequestMenuPop()
    {
        tk2dUIAudioManager.Instance.Play(SFX);
    }
}
