/*
 * Scales the object uniformly so its rendered width matches the tk2dCamera screen width. The scale
 * is clamped by Min and Max when those are positive. It is applied in Awake and again every frame.
 */
using UnityEngine;

public class WidthScale : MonoBehaviour
{
    public float Max = -1;
    public float Min = -1;

    void Awake()
    {
        Update();
    }

    void Update()
    {
        float windowWidth = tk2dCamera.Instance.ScreenExtents.width;

        // Dividing by the current scale gives the width at scale 1. Bounds of 6 at scale 2 give 3,
        // and a 12-wide window then gives scale 4.
        float unscaledWidth = GetComponent<Renderer>().bounds.size.x / transform.localScale.x;
        float scale = windowWidth / unscaledWidth;

        // The default of -1 turns the bound off.
        if (Max > 0 && scale > Max) 
            scale = Max;
        
        if (Min > 0 && scale < Min) 
            scale = Min;

        transform.localScale = new Vector3(scale, scale, 1.0f);
    }
}
