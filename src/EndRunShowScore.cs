/*
 * Listens for the game's end-of-run event. One second later it stops Everyplay recording and
 * pushes the end-of-run menu with the run data. The handler is unsubscribed when this object is
 * destroyed.
 */
using System.Collections;
using UnityEngine;

public class EndRunShowScore : MonoBehaviour
{
  public Game GameInstance;
  public MenuStackManager.Manager ManagerInstance;
  public GameObject Prefab;

  void Awake()
  {
    GameInstance.EndRun += EndRun;
  }

  void OnDestroy()
  {
    GameInstance.EndRun -= EndRun;
  }

  IEnumerator _ShowEndRun(Game.RunData runData)
  {
    yield return new WaitForSeconds(1.0f);
    //Show the end of run menu
    Everyplay.StopRecording();
    ManagerInstance.PushMenu(Prefab, null, null, runData);

  }

  void EndRun(Game.RunData runData)
  {
    StartCoroutine(_ShowEndRun(runData));
  }
}
