/*
 * Sets the width of each listed sliced and tiled sprite from the MainUICamera's scaled resolution,
 * keeping their heights; Awake applies a scale of 1.
 */
using UnityEngine;

public class FullScreenUIResize : MonoBehaviour {

	public tk2dSlicedSprite[] Sprites;

	public tk2dTiledSprite[] TiledSprites;

	tk2dCamera _Cam;

	// Use this for initialization
	void Awake () {
		_Cam = GameObject.FindGameObjectWithTag("MainUICamera").GetComponent<tk2dCamera>();
		Resize(1);
	}

	public void Resize(float xScale){
		// ScaledResolution.x 10.24 gives w 1024, and xScale 2 then makes each width 2048.
		float w = _Cam.ScaledResolution.x * 100;
		for(int i=0;i < Sprites.Length;i++){
			Sprites[i].dimensions = new Vector2(w * xScale,Sprites[i].dimensions.y);
		}
		for(int i = 0;i < TiledSprites.Length;i++){
			TiledSprites[i].dimensions = new Vector2(w * xScale, TiledSprites[i].dimensions.y);
		}
	}
	
}
