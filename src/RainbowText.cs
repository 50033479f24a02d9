using UnityEngine;

/// <summary>
/// Colours the text it sits on from a rainbow texture, walking its pixels at PixelsPerSecond.
/// </summary>
public class RainbowText : MonoBehaviour {

    public Texture2D RainbowTexture;
    TMPro.TextMeshPro _Text;
    public float _CurrentPixel;
    int _MaxPixel;
    float PixelsPerSecond = 256;

    void Awake () {

        _Text = GetComponent<TMPro.TextMeshPro>();
        _MaxPixel = RainbowTexture.width;
    }

    void Update () {
        _CurrentPixel = (_CurrentPixel + PixelsPerSecond * Time.deltaTime) % _MaxPixel;
        _Text.color = RainbowTexture.GetPixel((int)_CurrentPixel, 0);
    }
}
