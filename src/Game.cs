/*
 * Records each flight of the leaf as a run and reports game state through public Action fields.
 * The StartFlying and EndFlying events from LeafFlying begin and end a run. While a run is active,
 * a callback registered with the global FastUpdate adds frame time and measures distance from the
 * start X, and it raises OnRunUpdate only when that distance changes. Ending a run stores it in
 * the history, raises EndRun and sends analytics events. Pause, Resume, RequestReset and SetMode
 * update state and raise their own events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Game : MonoBehaviour
{
  public float GameHeight = 20f;
  public Action Reset;
  public Action StartRun;
  public Action<Game.RunData> EndRun;
  public Action<Game.RunData> OnRunUpdate;
  public Action OnGamePause;
  public Action OnGameResume;
  public GameObject Leaf;
  /// <summary>
  /// Runs are only ever appended to this list, once per EndFlying.
  /// </summary>
  private List<Game.RunData> RunDataHistory = new List<Game.RunData>();
  private Game.RunData _CurrentRun = new Game.RunData(0, 0.0f);
  private bool _Paused;
  private float _StartX;
  private bool _RunStarted;
  /// <summary>
  /// Handle from FastUpdate, used to pause the per-frame callback and to unsubscribe it.
  /// </summary>
  private FastUpdate.Interpolation _Index;
  private float _FlyingTimeStart;
  public Action<Game.Mode> OnSetMode;

  public bool Paused
  {
    get
    {
      return this._Paused;
    }
  }

  public bool Started { get; private set; }

  public float StartX
  {
    get
    {
      return this._StartX;
    }
  }

  public bool RunStarted
  {
    get
    {
      return this._RunStarted;
    }
  }

  public Game.Mode CurrentMode { get; private set; }

  private void Awake()
  {
    this._StartX = this.Leaf.transform.position.x;
    this.Leaf.GetComponent<LeafFlying>().StartFlying += this.StartFlying;
    this.Leaf.GetComponent<LeafFlying>().EndFlying += this.EndFlying;
    // Subscribing in Awake ensures _Index is set before OnEnable uses it, because Unity calls
    // Awake first.
    this._Index = GlobalGameObject.GGO<FastUpdate>.Instance.Subscribe(this.FastUpdate);
  }

  private void OnDestroy()
  {
    // Exists is checked so that Instance is not read when the global FastUpdate is gone.
    if (!GlobalGameObject.GGO<FastUpdate>.Exists())
      return;
    GlobalGameObject.GGO<FastUpdate>.Instance.Unsubscribe(this._Index);
  }

  private void FastUpdate()
  {
    if (!this._RunStarted)
      return;
    // RunData is a struct, so a ref local is needed for the addition to change the stored field
    // rather than a copy.
    ref Game.RunData currentRun = ref this._CurrentRun;
    currentRun.TimeLength = currentRun.TimeLength + Time.deltaTime;
    // Distance is counted in tenths of a world unit and truncated. For example, a start of 10 and
    // a leaf at 12.37 give 23.
    int distance = (int) (((double) this.Leaf.transform.position.x - (double) this._StartX) * 10.0);
    // TimeLength has already grown by this point, so time is counted every frame even when no
    // event is raised.
    if (distance == this._CurrentRun.Distance)
      return;
    this._CurrentRun.Distance = distance;
    // Positions behind the start X report a distance of 0.
    if (this._CurrentRun.Distance < 0)
      this._CurrentRun.Distance = 0;
    if (this.OnRunUpdate == null)
      return;
    this.OnRunUpdate(this._CurrentRun);
  }

  private void StartFlying()
  {
    this.Started = true;
    // Distance is measured from where this flight begins, not from the position read in Awake.
    this._StartX = this.Leaf.transform.position.x;
    this._CurrentRun.Distance = 0;
    this._RunStarted = true;
    if (this.StartRun != null)
      this.StartRun();
    GA.API.Design.NewEvent("StartFlying", new float?());
    this._FlyingTimeStart = Time.time;
  }

  private void EndFlying()
  {
    GC.Collect();
    this._RunStarted = false;
    // Stores a copy of the finished run before _CurrentRun is replaced with a fresh zeroed run a
    // few lines below.
    this.RunDataHistory.Add(this._CurrentRun);
    if (this.EndRun != null)
      this.EndRun(this._CurrentRun);
    GA.API.Design.NewEvent("FlyingScore", new float?(this._CurrentRun.Distance));
    this._CurrentRun = new Game.RunData(0, 0.0f);
    // Flight time in seconds is the difference between the current Time.time and the value saved
    // in StartFlying.
    GA.API.Design.NewEvent("EndFlying", new float?(Time.time - this._FlyingTimeStart));
    GA_Queue.ForceSubmit();
  }

  public void RequestReset()
  {
    if (this.Reset == null)
      return;
    this.Reset();
  }

  public void Pause()
  {
    // Repeated Pause calls return early, so OnGamePause is raised once per pause. Resume guards
    // the same way.
    if (this._Paused)
      return;
    GC.Collect();
    this._Paused = true;
    if (this.OnGamePause == null)
      return;
    this.OnGamePause();
  }

  public void Resume()
  {
    if (!this._Paused)
      return;
    this._Paused = false;
    if (this.OnGameResume == null)
      return;
    this.OnGameResume();
  }

  private void OnEnable()
  {
    this._Index.Enabled = true;
  }

  private void OnDisable()
  {
    // While disabled, FastUpdate skips the callback, so neither run time nor distance is updated.
    this._Index.Enabled = false;
  }

  /// <summary>
  /// Sets the mode and always raises OnSetMode, even when the mode has not changed.
  /// </summary>
  public void SetMode(Game.Mode mode)
  {
    this.CurrentMode = mode;
    if (this.OnSetMode == null)
      return;
    this.OnSetMode(mode);
  }

  /// <summary>
  /// Distance is in tenths of a world unit along x. TimeLength is the sum of frame deltaTime
  /// values, in seconds.
  /// </summary>
  public struct RunData
  {
    public int Distance;
    public float TimeLength;

    public RunData(int _distance, float _length)
    {
      this.Distance = _distance;
      this.TimeLength = _length;
    }
  }

  public enum Mode
  {
    Normal,
    Hoops,
  }
}
