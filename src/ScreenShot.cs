/*
 * Captures a screenshot on F12, only in the editor. A counter kept in PlayerPrefs numbers the
 * shots, so numbering continues across sessions.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour
{
    int Count;

    private void Start()
    {
        Count = PlayerPrefs.GetInt("SSCount", 0);
    }

    void Update()
    {
        if (Application.isEditor && Input.GetKeyDown(KeyCode.F12))
        {
            Count++;
            PlayerPrefs.SetInt("SSCount", Count);
            // The format pads to two digits: count 7 gives SS_07.png and 100 gives SS_100.png.
            string ssFileName = string.Format("SS_{0:00}.png", Count);
            Debug.Log("ScreenShot: " + ssFileName);
            // Captured at twice the screen resolution.
            Application.CaptureScreenshot(ssFileName, 2);
        }
    }
}
