/*
 * At Start, shows one entry chosen at random from LoadingTexts in the attached tk2d text.
 */
using UnityEngine;

public class LoadingText : MonoBehaviour {

    public string[] LoadingTexts;
    tk2dTextMesh _Text;

    void Start () {

        _Text = GetComponent<tk2dTextMesh>();

        var index = Random.Range(0, LoadingTexts.Length);
        _Text.text = LoadingTexts[index];
    }
}
