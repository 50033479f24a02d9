using UnityEngine;

/// <summary>
/// Button that forwards saved scoreboard data and the chosen network to the pushed menu.
/// </summary>
public class tk2dUIPushMenuScoreLayer : tk2dUIPushMenuLayer 
{
	public PostScoreToTwitter.CurrentSocialNetworkPost SocialNetwork;

	protected override void OnClick()
	{
		// Layer must be a ScoreboardLayer, or this cast throws.
		ScoreboardLayer bLayer = (ScoreboardLayer)Layer;
		PostMessageLayer.LayerInfo info = new PostMessageLayer.LayerInfo(bLayer.SavedData, SocialNetwork);
		Debug.Log(info.SocialNetwork);
		bLayer.RequestPush(Menu, null, null, info);
	}

}
