/*
 * Converts the total distance flown over all runs into a fractional player level, and saves that
 * level in PlayerPrefs. Awake samples XPCurve at each whole distance below MAX_DISTANCE to build
 * _LevelToDistance, the distance at which each level starts. EndRun turns the saved level back
 * into a stored distance, adds the run's distance, maps the total back to a level and raises
 * OnLevelIncreased.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XPCalc : MonoBehaviour
{
  private List<int> _LevelToDistance = new List<int>();
  private int MAX_LEVEL = 15;
  private int MAX_DISTANCE = 55000;
  private int level;
  public Game GameInstance;
  public Action<float> OnLevelIncreased;
  public AnimationCurve XPCurve;

  public float CurrentLevel { get; private set; }

  private void Awake()
  {
    // Reads the same "CurrentLevel" key that EndRun writes.
    this.CurrentLevel = PlayerPrefs.GetFloat(nameof (CurrentLevel), 0.0f);
    this.GameInstance.EndRun += this.EndRun;
    this._LevelToDistance.Add(0);
    int levelsFound = 0;
    for (float time = 0.0f; time < this.MAX_DISTANCE; ++time)
    {
      // At most one threshold is added per step. If the curve jumps two levels at distance 120,
      // the thresholds become 120 and 121.
      int curveLevel = (int) this.XPCurve.Evaluate(time);
      if (curveLevel > levelsFound)
      {
        ++levelsFound;
        this._LevelToDistance.Add((int) time);
      }
    }
    // Repeats the last threshold so the top level has a zero-width span, and a level at the top
    // converts back to exactly that distance.
    this._LevelToDistance.Add(this._LevelToDistance[this._LevelToDistance.Count - 1]);
  }

  private void EndRun(Game.RunData runData)
  {
    // With thresholds 0, 100, 300 and 600, a level of 2.5 uses the span from 300 to 600 and
    // becomes a stored distance of 450, truncated to an int.
    int index = Mathf.FloorToInt(this.CurrentLevel);
    float fraction = this.CurrentLevel - Mathf.Floor(this.CurrentLevel);
    if (index < this._LevelToDistance.Count)
    {
      int spanStart = this._LevelToDistance[index];
      int spanEnd = this._LevelToDistance[index];
      if (index + 1 < this._LevelToDistance.Count)
        spanEnd = this._LevelToDistance[index + 1];
      int storedDistance = spanStart + (int) ((spanEnd - spanStart) * fraction);
      int totalDistance = storedDistance + runData.Distance;
      // MAX_LEVEL is kept only when the total is beyond every span. Otherwise the loop overwrites
      // it.
      this.CurrentLevel = this.MAX_LEVEL;
      for (int span = 0; span < this._LevelToDistance.Count - 1; ++span)
      {
        // Level is the span index plus its fraction: a total of 250 in the span at index 1, from
        // 100 to 300, gives 1.25. The first span also holds its lower bound, so a total of 0 is 0.
        if ((totalDistance > this._LevelToDistance[span] || span == 0) && totalDistance <= this._LevelToDistance[span + 1])
        {
          int spanWidth = this._LevelToDistance[span + 1] - this._LevelToDistance[span];
          int intoSpan = totalDistance - this._LevelToDistance[span];
          this.CurrentLevel = span + (float) intoSpan / spanWidth;
        }
      }
      // Raised after every processed run, even when the level has not changed.
      if (this.OnLevelIncreased != null)
        this.OnLevelIncreased(this.CurrentLevel);
    }
    // The level is saved even when the index falls outside the table and nothing was recomputed.
    PlayerPrefs.SetFloat("CurrentLevel", this.CurrentLevel);
  }
}
