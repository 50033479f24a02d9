/*
 * Shows the shared Everyplay thumbnail as a clickable sprite that opens the sharing dialog. The
 * sprite is scaled to the screen's shorter-to-longer side ratio, and rotated a quarter turn on
 * portrait screens.
 */
using UnityEngine;

public class EveryplayThumbnail : MonoBehaviour 
{
	private MeshRenderer _Renderer;

	public tk2dSpriteFromTexture FromTex;

	public tk2dSprite Sprite;

	void Start()
	{
		FromTex.Create(tk2dSpriteCollectionSize.Default(),EveryplayGameController.ThumbnailTexture,tk2dBaseSprite.Anchor.MiddleCenter);

		GetComponent<tk2dUIItem>().OnClick+=EveryplayThumbnail_OnClick;

		// aspect always ends up as the shorter side divided by the longer side, so it is never
		// above 1.
		float aspect = (float)Screen.width/Screen.height;
		if (aspect>1.0f)
			aspect=1.0f/aspect;

		if (Screen.height>Screen.width)
		{
			Sprite.transform.rotation = Quaternion.Euler(0.0f,0.0f,-90.0f);
			// For a 1080×1920 screen, aspect is 0.5625, giving a scale of about 0.28 by 0.16
			// before the rotation.
			Sprite.scale = new Vector3(0.5f*aspect,aspect*0.5f*aspect,1.0f);
		}
		else
		{
			Sprite.scale = new Vector3(0.5f,aspect*0.5f,1.0f);
		}
	}

	void EveryplayThumbnail_OnClick ()
	{
		Everyplay.ShowSharingModal();
	}
}
