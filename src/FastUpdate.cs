/*
 * Runs many per-frame callbacks from a single Unity Update, using a list of active Interpolation
 * entries and a pool of spare ones. Subscribe takes an entry from the pool, binds the callback and
 * appends it to the active list. Unsubscribe takes an entry out of the active list and returns it
 * to the pool. Update calls each enabled entry's callback in list order, and callers switch
 * Enabled to pause their callback without giving up their entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FastUpdate : MonoBehaviour
{
  private List<FastUpdate.Interpolation> _Interpolations = new List<FastUpdate.Interpolation>();
  private List<FastUpdate.Interpolation> _CachedInterpolations = new List<FastUpdate.Interpolation>();

  public void Awake()
  {
    // The active list reserves room for 1024 entries, and the pool is filled with the same number
    // of new entries up front.
    this._Interpolations.Capacity = 1024;
    for (int index = 0; index < this._Interpolations.Capacity; ++index)
      this._CachedInterpolations.Add(new FastUpdate.Interpolation());
  }

  private FastUpdate.Interpolation GetInterpolation()
  {
    // The pool must not be empty: once all entries are taken, index is -1 and the list indexer
    // throws.
    int index = this._CachedInterpolations.Count - 1;
    FastUpdate.Interpolation cachedInterpolation = this._CachedInterpolations[index];
    this._CachedInterpolations.RemoveAt(index);
    return cachedInterpolation;
  }

  /// <summary>
  /// The index is a position in the active list, and it shifts whenever an earlier entry is
  /// removed.
  /// </summary>
  public void Unsubscribe(int index)
  {
    FastUpdate.Interpolation interpolation = this._Interpolations[index];
    this._Interpolations.RemoveAt(index);
    this._CachedInterpolations.Add(interpolation);
  }

  public void Unsubscribe(FastUpdate.Interpolation interpolation)
  {
    // Removes by reference, so callers such as Game keep the entry returned by Subscribe as their
    // handle.
    this._Interpolations.Remove(interpolation);
    this._CachedInterpolations.Add(interpolation);
  }

  public void Update()
  {
    // The count is read once, so entries that callbacks subscribe during this loop do not run
    // until the next frame.
    int count = this._Interpolations.Count;
    for (int index = 0; index < count; ++index)
    {
      FastUpdate.Interpolation interpolation = this._Interpolations[index];
      if (interpolation.Enabled)
        interpolation.Update();
    }
  }

  public FastUpdate.Interpolation Subscribe(Action update)
  {
    FastUpdate.Interpolation interpolation = this.GetInterpolation();
    interpolation.Init(update);
    this._Interpolations.Add(interpolation);
    return interpolation;
  }

  /// <summary>
  /// A reusable handle that pairs one callback with an Enabled flag. Pooled instances are handed
  /// out again after they are unsubscribed.
  /// </summary>
  public class Interpolation
  {
    public Action Update = null;

    public Interpolation()
    {
      this.Enabled = true;
    }

    public bool Enabled { get; set; }

    public void Init(Action update)
    {
      // Enabled is reset here, so an entry that was disabled before it went back to the pool
      // starts out enabled.
      this.Update = update;
      this.Enabled = true;
    }
  }
}
