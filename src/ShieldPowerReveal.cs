/*
 * The shield variant of the reveal. It marks the power active, runs the base reveal, then sends a
 * black wisp from the right edge toward the left, and finishes with the shared outro.
 */
using UnityEngine;
using System.Collections;

public class ShieldPowerReveal : PowerReveal
{    
    protected override IEnumerator _Fire()
    {
        // Set before the base reveal starts. _Outro clears it again.
        Power.ActivePower = true;
        yield return StartCoroutine(base._Fire());

        BlackWisps[0].SetActive(true);
        Vector3 fromPos = new Vector3(Right.x + 0.1f, _BaseY, BlackWisps[0].transform.localPosition.z);
        BlackWisps[0].transform.localPosition = fromPos;
        Vector3 toPos = fromPos;
        toPos.x = Left.x;
        System.Action<GameObject> recycle = delegate (GameObject gObj)
        {
            BlackWisps[0].SetActive(false);
        };
        BlackWisps[0].GetComponent<Wisp>().OnRecycle += recycle;
        // Not awaited: the 4.5 s slide runs alongside the 3 s wait below.
        InterpolationHelper.StartInterpolation(this, 4.5f, (float t) =>
        {
            float blend = BlendCurve.Evaluate(t);
            Vector3 position = Vector3.Lerp(fromPos, toPos, blend);
            BlackWisps[0].transform.localPosition = position;
        }, null);

        yield return new WaitForSeconds(3.0f);

        // After 3 s the wisp is unhooked, returned to its start and hidden, before the slide's own
        // 4.5 s have passed.
        BlackWisps[0].GetComponent<Wisp>().OnRecycle -= recycle;
        BlackWisps[0].transform.localPosition = fromPos;
        BlackWisps[0].SetActive(false);

        yield return Outro();
    }
}
