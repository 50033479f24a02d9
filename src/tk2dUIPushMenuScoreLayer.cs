/*
 * On click, pushes Menu on the scoreboard layer along with the scoreboard's saved data and the
 * chosen social network.
 */
using UnityEngine;

public class tk2dUIPushMenuScoreLayer : tk2dUIPushMenuLayer 
{
	public PostScoreToTwitter.CurrentSocialNetworkPost SocialNetwork;

	protected override void OnClick()
	{
		// Layer must be a ScoreboardLayer, or this cast throws.
		ScoreboardLayer scoreboardLayer = (ScoreboardLayer)Layer;
		PostMessageLayer.LayerInfo info = new PostMessageLayer.LayerInfo(scoreboardLayer.SavedData, SocialNetwork);
		Debug.Log(info.SocialNetwork);
		scoreboardLayer.RequestPush(Menu, null, null, info);
	}

}
