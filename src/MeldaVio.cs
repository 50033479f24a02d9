/*
 * Runs the splash sequence as one coroutine. After Delay it plays the attached clip and slides and
 * fades in Interactive, waits again, shows Tutorial and fades in Loading, then shows a spinner and
 * loads the Common level asynchronously. Each step waits for the previous interpolation to finish,
 * and the callbacks map progress t through MotionCurve and AlphaCurve.
 */
using System.Collections;
using UnityEngine;

public class MeldaVio : MonoBehaviour {

    public tk2dSprite Interactive;
    public tk2dSprite MeldaVioSprite;
    public tk2dBaseSprite BG;
    AudioSource _AudioSource;

    public AnimationCurve MotionCurve;
    public AnimationCurve AlphaCurve;

    public float Delay = 1;
    public float DelayOut = 1;

    public float DingTime = 0.5f;

    public tk2dTextMesh Loading;

    public float StartY = 0.21f;
    public float EndY = -0.21f;
    public GameObject LoadingSpinner;
    public GameObject Tutorial;

    void Start () {

        // The coroutine's first step waits Delay seconds, so _AudioSource is assigned before it is
        // read.
        StartCoroutine(_Fire());
        _AudioSource = GetComponent<AudioSource>();
    }

    void OnUpdate(float t) {

        var blend = MotionCurve.Evaluate(t);
        var alpha = Mathf.Lerp(0, 1, AlphaCurve.Evaluate(t));
        // Example: with blend 0.5 and the default StartY 0.21 and EndY -0.21, y is 0.
        var y = Mathf.Lerp(StartY, EndY, blend);

        Interactive.transform.localPosition = new Vector3(Interactive.transform.localPosition.x, y, Interactive.transform.localPosition.z);

        Color c = new Color(1f, 1f, 1f, alpha);
        Interactive.color = c;
    }

    void FadeOut(float t) {

        var alpha = Mathf.Lerp(1, 0, AlphaCurve.Evaluate(t));

        Color c = new Color(1f, 1f, 1f, alpha);
        Interactive.color = c;
        MeldaVioSprite.color = c;

        c = BG.color;
        c.a = alpha;
        BG.color = c;
    }

    void OnUpdateTextMesh(float t) {

        var alpha = Mathf.Lerp(0, 1, AlphaCurve.Evaluate(t));

        Color c = new Color(1f, 1f, 1f, alpha);
        Loading.color = c;
    }

    IEnumerator _Fire() {

        yield return new WaitForSeconds(Delay);

        tk2dUIAudioManager.Instance.Play(_AudioSource.clip);

        yield return InterpolationHelper.StartInterpolation(this, 0.5f, OnUpdate);

        yield return new WaitForSeconds(Delay);

        Tutorial.SetActive(true);

        yield return InterpolationHelper.StartInterpolation(this, 0.5f, OnUpdateTextMesh);

        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        this.LoadingSpinner.SetActive(true);

        yield return new WaitForSeconds(0);

        var op = Application.LoadLevelAsync("Common");
        yield return op;
        // Waits one more frame after loading completes before hiding the spinner and tutorial.
        yield return null;

        this.LoadingSpinner.SetActive(false);
        this.Tutorial.SetActive(false);
    }
}
