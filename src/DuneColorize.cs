/*
 * Passes each colour raised by the WorldColorize on the same GameObject to the assigned DuneMesh,
 * skipping colours that are nearly the same as the last one applied.
 */
using UnityEngine;

public class DuneColorize : MonoBehaviour
{
  public DuneMesh Dune;
  private WorldColorize _WorldColorize;
  public float MaxS = 0.3f;
  public float MaxDistance = 100f;
  public float MinH;
  public Color WorldColor;
  private float _H;
  private float _StartS;
  private HSBColor _HSBColor = new HSBColor(0.0f, 0.0f, 1f, 1f);
  public float MaxH = 1f;
  private Color _LastColor = Color.white;
  public float B = 1f;

  private void Awake()
  {
    this._WorldColorize = this.GetComponent<WorldColorize>();
    this._WorldColorize.OnWorldColorize += this.SetColor;
  }

  private void OnDestroy()
  {
  }

  private void SetColor(Color c)
  {
    // _LastColor starts white, so the first colour close to white is skipped and the dune keeps
    // its existing colour.
    if (c.Similar(this._LastColor))
      return;
    this._LastColor = c;
    this.Dune.DuneColor = c;
  }
}
