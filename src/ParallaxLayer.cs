/*
 * Scrolls a row of background tiles with the camera and wraps them so the row never runs out. Each
 * time the camera reports a move, every tile shifts by the camera's horizontal change times Scale
 * and is pinned at FixHeight. If the first tile is more than one tile width farther from the
 * camera than the last, it is moved past the end of the row and rotated to the back of the array;
 * the mirror case moves the last tile to the front. Layers therefore stays ordered by position,
 * which the wrap test depends on.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParallaxLayer : MonoBehaviour {
    private GameObject _Camera;

    private float _Width;
    private float _PreviousX;

    public WorldColorize WorldColorizeInstance;

    public GameObject[] Layers;
    public float Scale;

    private Dictionary<GameObject, tk2dSprite> _Sprites;
    private Dictionary<GameObject, Transform> _LayerTransforms;

    private Transform _CameraTransform;

    public float FixHeight = -2.0f;

    // Use this for initialization
    void Start () {
	    // Grab the camera
        if (Camera.main != null) {
            _Camera = Camera.main.gameObject;
        }

        _Sprites = new Dictionary<GameObject, tk2dSprite>();
        _LayerTransforms = new Dictionary<GameObject, Transform>();

        if(_Camera != null)
        {
            _CameraTransform = _Camera.transform;
        }

        if(_Camera != null)
        {
            _PreviousX = _Camera.transform.position.x;
        }
        
        // Tile width is taken from the gap between the first two layers, so at least two are
        // needed and the wrap assumes every gap equals this width.
        _Width = Mathf.Abs(Layers[1].transform.position.x - Layers[0].transform.position.x);

        for(int i = 0; i < Layers.Length; i++)
        {
            tk2dSprite sprite = Layers[i].GetComponent<tk2dSprite>();
            if(sprite != null)
            {
                _Sprites[Layers[i]] = sprite;
            }
            _LayerTransforms[Layers[i]] = Layers[i].transform;
        }        

        if(_Camera != null)
        {
            _Camera.GetComponent<CameraFollowLeaf>().OnUpdatePosition += OnUpdatePosition;
        }
	}

    void OnDestroy()
    {
        if(_Camera != null)
        {
            _Camera.GetComponent<CameraFollowLeaf>().OnUpdatePosition -= OnUpdatePosition;
        }
    }

    void OnUpdatePosition()
    {
        // Move environment behind player, keep it neutral 
        float diffX = _CameraTransform.position.x - _PreviousX;
        _PreviousX = _CameraTransform.position.x;

        for(int i = 0; i < Layers.Length; i++)
        {
            Vector3 pos = Layers[i].transform.position;
            pos.y = FixHeight;
            // With Scale 1 the tiles move with the camera and look fixed on screen, with 0 they
            // stay put in the world, and values in between give the parallax depth.
            pos.x += diffX * Scale;

            Layers[i].transform.position = pos;
        }

        Vector3 firstPos = Layers[0].transform.localPosition;
        Vector3 lastPos = Layers[Layers.Length-1].transform.localPosition;

        // Example with width 10 and the camera at 25: tiles at 0, 10, 20, 30 give distances 25 and
        // 5. Since 25 > 5+10, tile 0 moves to 40 and becomes last.
        if (Mathf.Abs(firstPos.x - _CameraTransform.position.x) > Mathf.Abs(lastPos.x - _CameraTransform.position.x) + _Width)
        {
            Vector3 pos = lastPos;
            pos.x += _Width;

            GameObject first = Layers[0];
            first.transform.localPosition = pos;

            // Shift every entry left by one so the array order matches position order again.
            for (int i = 0; i < Layers.Length-1; i++)
            {
                Layers[i] = Layers[i + 1];
            }
            Layers[Layers.Length - 1] = first;
        }
        else if (Mathf.Abs(firstPos.x - _CameraTransform.position.x) + _Width < Mathf.Abs(lastPos.x - _CameraTransform.position.x))
        {
            Vector3 pos = firstPos;
            pos.x -= _Width;

            GameObject last = Layers[Layers.Length - 1];
            last.transform.localPosition = pos;

            // The mirror shift moves entries right by one, which frees index 0 for the moved tile.
            for (int i = Layers.Length - 1; i > 0; i--)
            {
                Layers[i] = Layers[i - 1];
            }
            Layers[0] = last;
        }
    }
}
