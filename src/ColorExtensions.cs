/*
 * Treats two colours as alike when each of the four channels differs by less than Epsilon (about
 * 0.0039).
 */
using UnityEngine;

public static class ColorExtensions
{
  private const float Epsilon = 0.003921569f;

  public static bool Similar(this Color myColor, Color other)
  {
    bool similar = true;
    // The Color indexer maps 0 to 3 onto r, g, b and a, so alpha is compared too.
    for (int channel = 0; channel < 4; ++channel)
    {
      float difference = myColor[channel] - other[channel];
      if (difference < 0.0)
        difference *= -1f;
      similar = similar && difference < Epsilon;
    }
    return similar;
  }
}
