using UnityEngine;

public static class ColorExtensions
{
  private const float Epsilon = 0.003921569f;

  /// <summary>
  /// True when all four RGBA channels differ by less than Epsilon.
  /// </summary>
  public static bool Similar(this Color myColor, Color other)
  {
    bool flag = true;
    for (int index = 0; index < 4; ++index)
    {
      float num = myColor[index] - other[index];
      if ((double) num < 0.0)
        num *= -1f;
      flag = flag && num < Epsilon;
    }
    return flag;
  }
}
