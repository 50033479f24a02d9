/// <summary>
/// Curve helpers.
/// </summary>
public static class Mathfx
{
	/// <summary>
	/// Cubic Hermite curve from start (t = 0) to end (t = 1), leaving start with the slope
	/// start - before and reaching end with the slope after - end.
	/// </summary>
	public static float HermiteDelta(float before, float start, float end, float after, float t)
	{
		float t2 = t * t, t3 = t2 * t;
		return (2f * t3 - 3f * t2 + 1f) * start + (t3 - 2f * t2 + t) * (start - before)
			+ (3f * t2 - 2f * t3) * end + (t3 - t2) * (after - end);
	}
}
