/*
 * On each respawn, places 32 coins from the shared currency manager ahead of this object. There
 * are 16 columns one unit apart, each with a lower coin and an upper coin shifted half a unit
 * right. One of three shapes is picked at random per respawn: a sine wave, the mirrored sine wave,
 * or two flat rows.
 */
using UnityEngine;

public class CurrencySpawner : MonoBehaviour {
    private const int Count = 16;
    private const float Spacing = 1.0f;
    private const float Height = 0.5f;  

    private CurrencyManager _Manager;
    private Respawnable _Respawnable;

    private Transform _Transform;

    /// <summary>
    /// One full sine period spans 16 units, equal to Count*Spacing, so the wave covers the row
    /// exactly once.
    /// </summary>
    private const float SinScale = (2 * Mathf.PI) / 16;

    private const float SinHeight = 0.35f;

    void Awake()
    {
        _Manager = GlobalGameObject.GGO<CurrencyManager>.Instance;
        _Respawnable = GetComponent<Respawnable>();
        _Respawnable.OnRespawn += OnRespawn;

        _Transform = GetComponent<Transform>();
    }

    void OnRespawn() {
		// Random.Range with int arguments excludes the maximum, so whichWay is 0, 1 or 2.
		int whichWay = Random.Range(0, 3);

		for (int i = 0; i < Count; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                GameObject gObj = _Manager.GetCoin(0);

                float x = i * Spacing;
                float y = 0.0f;
                float offset = 0;
                if (j == 0)
                {
                    offset = -Height / 2;
                }
                else
                {
                    // Example: at i=4 the upper coin sits at x=4.5, and in the sine shape y =
                    // sin(4.5*π/8)*0.35 + 0.25.
                    x += 0.5f;
                    offset = Height / 2;
                }

				if(whichWay == 0)
				{
                	y = SinPosition(x, offset);
				}
				else if(whichWay == 1)
				{
					y = NegativeSinPosition(x, offset);
				}
				else
				{
					y = NormalPosition(offset);
				}
                gObj.transform.position = _Transform.position + new Vector3(x, y, 0);
            }
        }
    }

    float NormalPosition(float offset)
    {
        return offset;
    }

    float NegativeSinPosition(float x, float offset)
    {
        return Mathf.Sin(-x * SinScale) * SinHeight + offset;
    }

    float SinPosition(float x, float offset)
    {
        return Mathf.Sin(x * SinScale) * SinHeight + offset;
    }
}
