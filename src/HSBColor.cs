/*
 * Converts between Unity's RGB Color and hue, saturation and brightness: the constructor goes one
 * way and ToColor the other, and alpha passes through unchanged.
 */
using UnityEngine;

/// <summary>
/// A colour as hue, saturation and brightness, each from 0 to 1, with alpha.
/// </summary>
public struct HSBColor
{
	public float h;
	public float s;
	public float b;
	public float a;

	public HSBColor(float h, float s, float b, float a)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	public HSBColor(Color col)
	{
		float max = Mathf.Max(col.r, Mathf.Max(col.g, col.b));
		float min = Mathf.Min(col.r, Mathf.Min(col.g, col.b));
		float d = max - min;
		h = 0f;
		if (d > 0f)
		{
			if (max == col.r)
				h = (col.g - col.b) / d;
			else if (max == col.g)
				h = (col.b - col.r) / d + 2f;
			else
				h = (col.r - col.g) / d + 4f;
			// The offsets 0, 2 and 4 set red, green and blue a third apart: for blue (0,0,1), h is
			// 0/1 + 4 = 4, and 4/6 gives 0.667.
			h = Mathf.Repeat(h / 6f, 1f);
		}
		s = max > 0f ? d / max : 0f;
		b = max;
		a = col.a;
	}

	public Color ToColor()
	{
		float hue = Mathf.Repeat(h, 1f) * 6f;
		// The % 6 turns a hue of exactly 6 back into sector 0. For h 0.5 with s and b 1, sector 3
		// with f 0 gives (0,1,1), cyan.
		int sector = Mathf.FloorToInt(hue) % 6;
		float f = hue - Mathf.Floor(hue);
		float p = b * (1f - s), q = b * (1f - s * f), t = b * (1f - s * (1f - f));
		switch (sector)
		{
			case 0: return new Color(b, t, p, a);
			case 1: return new Color(q, b, p, a);
			case 2: return new Color(p, b, t, a);
			case 3: return new Color(p, q, b, a);
			case 4: return new Color(t, p, b, a);
			default: return new Color(b, p, q, a);
		}
	}
}
