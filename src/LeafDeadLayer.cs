/*
 * Moves the listed physics objects to the LeafDead layer when a run ends and back to this object's
 * own layer, read in Awake, when a run starts. Every listed object gets that one layer, whatever
 * layer it had before.
 */
using UnityEngine;

public class LeafDeadLayer : MonoBehaviour
{
    public Game GameInstance;
    private int _DeadLayer;
    private int _SourceLayer;
    public GameObject[] PhysicGameObjects;

    void Awake()
    {
        _SourceLayer = gameObject.layer;
        _DeadLayer = LayerMask.NameToLayer("LeafDead");

        GameInstance.StartRun += StartRun;
        GameInstance.EndRun += EndRun;
    }

    private void StartRun()
    {
        for(int i = 0; i < PhysicGameObjects.Length; ++i)
        {
            PhysicGameObjects[i].layer = _SourceLayer;
        }
    }

    private void EndRun(Game.RunData runData)
    {
        for (int i = 0; i < PhysicGameObjects.Length; ++i)
        {
            PhysicGameObjects[i].layer = _DeadLayer;
        }
    }
}
