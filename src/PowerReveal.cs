/*
 * Plays a power-reveal sequence as coroutines. Fire runs _Fire, which slides a dark background in
 * from the left while fading the overlay up, slides the leaf to the centre, then sends a green
 * wisp from the right edge to the centre five times. _Outro slides the background back out, fades
 * the overlay, hides the pieces, clears the power's active flag and raises OnPowerRevealEnd. _Fire
 * never calls Outro, so a subclass must call it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PowerReveal : MonoBehaviour
{
    public LeafPower Power;
    public AnimationCurve BlendCurve;
    public GameObject Leaf;
    public GameObject[] GreenWisps;
    public GameObject[] BlackWisps;
    public GameObject BlackBackGround;
    public GameObject WispCollectorMeter;
    public GameObject BlackOverlay;
    public SetPower.PowerType PowerType;
    public System.Action OnPowerRevealStart;
    public System.Action OnPowerRevealEnd;

    /// <summary>
    /// Default half-screen offsets. _Fire recomputes both from the camera width.
    /// </summary>
    protected Vector3 Left = new Vector3(-5.12f, 0, 0);
    protected Vector3 Right = new Vector3(5.12f, 0, 0);

    /// <summary>
    /// The shared vertical line for the leaf and the wisps during the reveal.
    /// </summary>
    protected float _BaseY = -0.3901136f;
    
    /// <summary>
    /// The starting local position of the leaf and of every wisp, captured in Awake and keyed by
    /// object.
    /// </summary>
    Dictionary<GameObject, Vector3> _SavedPositions = new Dictionary<GameObject, Vector3>();

    void Awake()
    {
        _SavedPositions[Leaf] = Leaf.transform.localPosition;
        for (int i = 0; i < GreenWisps.Length; ++i)
        {
            _SavedPositions[GreenWisps[i]] = GreenWisps[i].transform.localPosition;
        }
        for (int i = 0; i < BlackWisps.Length; ++i)
        {
            _SavedPositions[BlackWisps[i]] = BlackWisps[i].transform.localPosition;
        }
    }

    [ContextMenu("Fire")]
    public virtual Coroutine Fire()
    {
        return StartCoroutine(_Fire());
    }

    protected virtual IEnumerator _Fire()
    {
        // Half the screen width on either side of the centre. For example, a width of 10.24 gives
        // -5.12 and 5.12.
        Left = new Vector3(-tk2dCamera.Instance.ScreenExtents.width / 2.0f, 0, 0);
        Right = new Vector3(tk2dCamera.Instance.ScreenExtents.width / 2.0f, 0, 0);

        if(OnPowerRevealStart != null)
        {
            OnPowerRevealStart();
        }

        // Waits one frame after the start event before showing anything.
        yield return 0;

        BlackBackGround.SetActive(true);
        WispCollectorMeter.SetActive(true);
        BlackOverlay.SetActive(true);

        // Starts the background fully off screen to the left: its centre sits half its width
        // beyond the left edge. For example, Left.x -5.12 and a width of 10.24 give -10.24.
        Vector3 fromPos = new Vector3(Left.x - BlackBackGround.GetComponent<Renderer>().bounds.size.x / 2.0f,
                                        BlackBackGround.transform.localPosition.y, BlackBackGround.transform.localPosition.z);
        BlackBackGround.transform.localPosition = fromPos;
        Vector3 toPos = fromPos;
        toPos.x = 0;

        float fromAlpha = 0.0f;
        float toAlpha = 0.5f;

        var blackOverlaySprite = BlackOverlay.GetComponent<tk2dBaseSprite>();
        blackOverlaySprite.color = new Color(blackOverlaySprite.color.r, blackOverlaySprite.color.g, blackOverlaySprite.color.b, fromAlpha);
        // Over 0.5 s the background moves to x 0 while the overlay alpha rises from 0 to 0.5. Both
        // follow BlendCurve.
        yield return InterpolationHelper.StartInterpolation(this, 0.5f, (float t) =>
        {
            float blend = BlendCurve.Evaluate(t);
            Vector3 position = Vector3.Lerp(fromPos, toPos, blend);
            BlackBackGround.transform.localPosition = position;
            float alpha = Mathf.Lerp(fromAlpha, toAlpha, blend);
            blackOverlaySprite.color = new Color(blackOverlaySprite.color.r, blackOverlaySprite.color.g, blackOverlaySprite.color.b, alpha);
        }, null);

        WispCollectorMeter.SetActive(true);
        Leaf.SetActive(true);
        // The leaf enters from the left edge on the base line and stops at x 0.
        fromPos = new Vector3(Left.x, _BaseY, Leaf.transform.localPosition.z);
        toPos = fromPos;
        toPos.x = 0;
        Leaf.transform.localPosition = fromPos;
        yield return InterpolationHelper.StartInterpolation(this, 0.5f, (float t) =>
        {
            float blend = BlendCurve.Evaluate(t);
            Vector3 position = Vector3.Lerp(fromPos, toPos, blend);
            Leaf.transform.localPosition = position;
        }, null);

        // Five passes of 0.5 s travel plus a 0.25 s pause, about 3.75 s in total, reusing the
        // first green wisp each time.
        for (int i = 0; i < 5; ++i)
        {
            GreenWisps[0].SetActive(true);
            // Starts 0.1 beyond the right edge, so the wisp appears from just off screen.
            fromPos = new Vector3(Right.x + 0.1f, _BaseY, GreenWisps[0].transform.localPosition.z);
            GreenWisps[0].transform.localPosition = fromPos;
            toPos = fromPos;
            toPos.x = 0;
            // Hides the wisp if its Wisp component recycles it during the slide.
            System.Action<GameObject> recycle = delegate (GameObject gObj)
            {
                GreenWisps[0].SetActive(false);
            };
            GreenWisps[0].GetComponent<Wisp>().OnRecycle += recycle;
            yield return InterpolationHelper.StartInterpolation(this, 0.5f, (float t) =>
            {
                float blend = BlendCurve.Evaluate(t);
                Vector3 position = Vector3.Lerp(fromPos, toPos, blend);
                GreenWisps[0].transform.localPosition = position;
            }, null);
            // Removing the same delegate instance on each pass keeps handlers from piling up on
            // the wisp.
            GreenWisps[0].GetComponent<Wisp>().OnRecycle -= recycle;
            // Puts the wisp back at its start for the next pass.
            GreenWisps[0].transform.localPosition = fromPos;
            yield return new WaitForSeconds(0.25f);
        }                
        GreenWisps[0].SetActive(false);
    }

    protected IEnumerator _Outro()
    {
        Vector3 fromPos = new Vector3(BlackBackGround.transform.localPosition.x, BlackBackGround.transform.localPosition.y, BlackBackGround.transform.localPosition.z);
        Vector3 toPos = fromPos;
        // The target is the same off-screen x the intro started from, so the background leaves the
        // way it came.
        toPos.x = Left.x - BlackBackGround.GetComponent<Renderer>().bounds.size.x / 2.0f;

        float fromAlpha = 0.5f;
        float toAlpha = 0.0f;

        var blackOverlaySprite = BlackOverlay.GetComponent<tk2dBaseSprite>();
        // Alpha restarts from 0.5, the level the intro ended on.
        blackOverlaySprite.color = new Color(blackOverlaySprite.color.r, blackOverlaySprite.color.g, blackOverlaySprite.color.b, fromAlpha);
        yield return InterpolationHelper.StartInterpolation(this, 0.5f, (float t) =>
        {
            float blend = BlendCurve.Evaluate(t);
            Vector3 position = Vector3.Lerp(fromPos, toPos, blend);
            BlackBackGround.transform.localPosition = position;
            float alpha = Mathf.Lerp(fromAlpha, toAlpha, blend);
            blackOverlaySprite.color = new Color(blackOverlaySprite.color.r, blackOverlaySprite.color.g, blackOverlaySprite.color.b, alpha);
        }, null);

        Leaf.SetActive(false);
        BlackBackGround.SetActive(false);
        BlackOverlay.SetActive(false);
        // Cleared before OnPowerRevealEnd, so handlers see the power as inactive.
        Power.ActivePower = false;

        if (OnPowerRevealEnd != null)
        {
            OnPowerRevealEnd();
        }
    }

    protected Coroutine Outro()
    {
        return StartCoroutine(_Outro());
    }

}
