using UnityEngine;

/// <summary>
/// Holds a rainbow texture and its width in pixels for colouring the text.
/// </summary>
public class RainbowText : MonoBehaviour {

    public Texture2D RainbowTexture;
    tk2dTextMesh _Text;
    public float _CurrentPixel;
    int _MaxPixel;
    float PixelsPerSecond = 256;

    void Awake () {

        _Text = GetComponent<tk2dTextMesh>();
        _MaxPixel = RainbowTexture.width;
    }
}
