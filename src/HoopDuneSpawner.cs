/*
 * Spawner that hands out pooled hoops from HoopManager instead of powerups and places each one on
 * a DuneMesh surface.
 */
using UnityEngine;

public class HoopDuneSpawner : Spawner
{
    public HoopManager Manager;
    public DuneMesh Dune;

    // Use this for initialization
    void Start ()
    {
        
    }

    public override GameObject GetWisp()
    {
        return Manager.GetHoop();
    }

    protected override GameObject CreatePowerup()
    {
        return null;
    }


    protected override void SpawnPowerup(GameObject gObj)
    {
        // x is floored to a whole unit, and the dune height sampled there places the hoop Yoffset
        // above the ground. BasePos gets the same point so the bob centres on it.
        float x = Mathf.Floor(_Transform.position.x);
        float y = Dune.SamplePosition(x);
        Vector3 pos = new Vector3(x, y + Yoffset, _Transform.position.z);
        gObj.transform.position = pos;
        gObj.GetComponent<Hoop>().BasePos = pos;
    }
}
