using UnityEngine;

/// <summary>
/// Draws numbers into the picture Out (made Width x Height when not set) with a 3x5 pixel font,
/// each font pixel Scale pixels wide, in Ink.
/// </summary>
public class BitmapDrawScore : MonoBehaviour
{
	public Texture2D Out;
	public int Width = 512;
	public int Height = 320;
	public int Scale = 4;
	public Color Ink = Color.white;

	// Glyph rows top to bottom, three bits each, left bit first; the last is '-'.
	static readonly int[] _Glyphs = { 31599, 11415, 29671, 29647, 23497, 31183, 31215, 29257, 31727, 31695, 448 };

	/// <summary>
	/// Writes value centred on pixel (x, y), y counted up from the bottom row as textures do.
	/// </summary>
	public void WriteNumber(int value, int x, int y)
	{
		if (Out == null)
			Out = new Texture2D(Width, Height);
		string digits = value.ToString();
		int left = x - (digits.Length * 4 - 1) * Scale / 2;
		int top = y + 5 * Scale / 2 - 1;
		for (int i = 0; i < digits.Length; i++)
		{
			int glyph = _Glyphs[digits[i] == '-' ? 10 : digits[i] - '0'];
			for (int bit = 0; bit < 15; bit++)
			{
				if ((glyph >> (14 - bit) & 1) == 0)
					continue;
				int px = left + (i * 4 + bit % 3) * Scale, py = top - bit / 3 * Scale;
				for (int dx = 0; dx < Scale; dx++)
					for (int dy = 0; dy < Scale; dy++)
						Out.SetPixel(px + dx, py - dy, Ink);
			}
		}
		Out.Apply();
	}
}
