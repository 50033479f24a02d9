/*
 * Builds a vertical column of black wisps once at startup, each parented under this object with
 * physics and pattern movement switched off. Each wisp gets its own warning sign, which is also
 * registered with the shared warning area. The wisp count comes from a fixed span divided by
 * Distance, and the second loop stacks the cached wisps upward, Distance apart.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlackWispSpawner : MonoBehaviour {
    public GameObject WispObject;
    public GameObject Warning;
    public WarningArea WarningAreaInstance;

    public float Distance = 1.0f;

    private List<GameObject> _CachedWarnings = new List<GameObject>();
    private List<GameObject> _CachedWisps = new List<GameObject>();

    void Awake()
    {
        // The span is 20.48 units; with Distance 1.0 that gives 20.48 desired wisps, which the
        // loop rounds up to 21.
        float totalDistance = 2048.0f / 100.0f;
        float desiredWisps = totalDistance / Distance;

        for (int i = 0; i < Mathf.CeilToInt(desiredWisps); i++)
        {
            // Instantiate wisp
            GameObject wisp = GameObject.Instantiate(WispObject) as GameObject;
            wisp.transform.parent = this.transform;
            // A kinematic body stops physics from moving the wisp, and its pattern component is
            // disabled too, so the local positions set below decide where it sits.
            wisp.GetComponent<Rigidbody2D>().isKinematic = true;
            wisp.GetComponent<WispPatterns>().enabled = false;
            wisp.GetComponent<Wisp>().ChangeType(Wisp.WispType.Black);

            _CachedWisps.Add(wisp);

            // Instantiate warning
            GameObject warning = GameObject.Instantiate(Warning) as GameObject;
            // Parenting to the wisp and zeroing the local position makes the warning sit on its
            // wisp and move with it.
            warning.transform.parent = wisp.transform;
            warning.transform.localPosition = new Vector3(0, 0, 0);

            // Add warning to list
            WarningAreaInstance.Sign.Add(warning);
        }

        for (int i = 0; i < _CachedWisps.Count; i++)
        {
            // Wisp i sits i*Distance above this object's origin, for example 0, 1, 2 ... 20 with
            // the default spacing.
            _CachedWisps[i].transform.localPosition = new Vector3(0, i * Distance, 0);
        }
    }
}
