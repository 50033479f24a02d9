/*
 * Tints a set of world sprites with a colour whose saturation grows with run distance, and passes
 * every colour it applies to OnWorldColorize listeners. It hooks into Game's run events. StartRun
 * resets the colour to white and picks a random hue between MinH and MaxH. Each distance update
 * raises saturation from 0 towards MaxS over MaxDistance. EndRun fades saturation back to 0
 * through InterpolationHelper. Sprites are recoloured only when the colour changes noticeably, but
 * listeners such as DuneColorize receive every call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class WorldColorize : MonoBehaviour
{
  public float MaxS = 0.3f;
  public float MaxDistance = 100f;
  public float MinH;
  public Color WorldColor;
  public tk2dSprite[] WorldSprites;
  public Game GameInstance;
  private float _H;
  private float _StartS;
  private HSBColor _HSBColor = new HSBColor(0.0f, 0.0f, 1f, 1f);
  public float MaxH = 1f;
  private Color _LastColor = Color.white;
  private HashSet<Material> _Materials = new HashSet<Material>();
  private Action<Color> _OnWorldColorize;

  public event Action<Color> OnWorldColorize
  {
    // The Synchronized accessors lock on this instance while a handler is added or removed.
    [MethodImpl(MethodImplOptions.Synchronized)] add
    {
      this._OnWorldColorize += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove
    {
      this._OnWorldColorize -= value;
    }
  }

  private void Start()
  {
    // Prefers the global Game when one exists over any value set in the inspector.
    if (GlobalGameObject.GGO<Game>.Exists())
      this.GameInstance = GlobalGameObject.GGO<Game>.Instance;
    if (this.GameInstance != null)
    {
      this.GameInstance.StartRun += this.StartRun;
      this.GameInstance.OnRunUpdate += this.OnRunUpdate;
      this.GameInstance.EndRun += this.EndRun;
    }
    for (int index = 0; index < this.WorldSprites.Length; ++index)
      this._Materials.Add(this.WorldSprites[index].GetComponent<Renderer>().sharedMaterial);
  }

  private void OnDestroy()
  {
    if (this.GameInstance == null)
      return;
    this.GameInstance.StartRun -= this.StartRun;
    this.GameInstance.OnRunUpdate -= this.OnRunUpdate;
    this.GameInstance.EndRun -= this.EndRun;
  }

  private void StartRun()
  {
    this.SetColor(Color.white);
    this._H = UnityEngine.Random.Range(this.MinH, this.MaxH);
    this._HSBColor.h = this._H;
  }

  private void OnRunUpdate(Game.RunData runData)
  {
    // The int distance is divided as a float. For example, 50 over a MaxDistance of 100 gives t =
    // 0.5 and a saturation of 0.15 when MaxS is 0.3. Distances of 100 or more stay at MaxS.
    float t = Mathf.Clamp01(runData.Distance / this.MaxDistance);
    this._HSBColor.s = Mathf.Lerp(0.0f, this.MaxS, t);
    Color color = this._HSBColor.ToColor();
    this.SetColor(color);
    // WorldColor keeps the last colour of a run, because StartRun and the end fade do not update
    // it.
    this.WorldColor = color;
  }

  private void SetColor(Color c)
  {
    if (!c.Similar(this._LastColor))
    {
      this._LastColor = c;
      for (int index = 0; index < this.WorldSprites.Length; ++index)
        this.WorldSprites[index].color = c;
    }
    // Listeners are notified even when the sprites were left unchanged as too similar.
    if (this._OnWorldColorize == null)
      return;
    this._OnWorldColorize(c);
  }

  private void OnEndRunUpdate(float t)
  {
    // Hue and brightness are kept. With _StartS at 0.3, a t of 0.5 gives a saturation of 0.15.
    this._HSBColor.s = Mathf.Lerp(this._StartS, 0.0f, t);
    this.SetColor(this._HSBColor.ToColor());
  }

  private void EndRun(Game.RunData runData)
  {
    // Saves the current saturation so the fade starts from where the run ended.
    this._StartS = this._HSBColor.s;
    InterpolationHelper.StartInterpolation(this, 0.25f, this.OnEndRunUpdate, null);
  }
}
