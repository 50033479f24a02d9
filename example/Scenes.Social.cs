/*
 * Hangs the social features on objects made elsewhere: the intro's SocialWindow, the title, and
 * the scoreboard and coin popup that RunParts sets, so RunParts must run first. One SocialManager
 * object carries the score poster and the live leaderboard. The PostMessage layer holds the score
 * picture and an editable message, and its Post button sends the two together.
 */
using MenuStackManager;
using TMPro;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>Sign-in and its window, leaderboards, score reports, the score picture to share, and the run's video.</summary>
		static partial void SocialParts()
		{
			GameObject window = _Root.GetComponentInChildren<IntroController>().SocialWindow;
			SocialManager social = Add<SocialManager>(Obj("SocialManager", _Root), s => s.SocialLogin = window);
			Add<PostScore>(social.gameObject, p => p.GameInstance = _Game);
			Add<LiveLeaderboard>(social.gameObject, l => l.SocialManagerInstance = social);
			Text("Caption", window, "Sign in to compare distances");
			GameObject signIn = Button("SignIn", window);
			Add<SocialButton>(signIn);
			// The sign-in button also closes the window.
			Add<SocialWindowClose>(signIn, c => c.SocialWindow = window);
			Add<SocialWindowClose>(Button("Close", window), c => c.SocialWindow = window);

			GameObject video = Obj("Video", _Root);
			Add<EveryplayGameController>(video, e => e.GameInstance = _Game);
			// The share thanks reuse the coin popup as their Prefab and push it through the same
			// Manager as the other menus.
			Add<EveryplayShareThanks>(video, t => { t.Manager = _Menus.GetComponent<Manager>(); t.Prefab = _CoinPopup; });

			Add<LeaderboardButton>(Button("Leaderboard", _Title.gameObject));
			Add<LeaderboardButton>(Button("Leaderboard", _Scoreboard));

			PostMessageLayer post = Menu<PostMessageLayer>("PostMessage");
			GameObject picture = Obj("Picture", post.gameObject);
			post.DrawScore = Add<BitmapDrawScore>(picture);
			Add<ScorePictureIntro>(picture, s =>
			{
				s.FlashEffect = Add<tk2dSlicedSprite>(Obj("Flash", picture));
				// Both curves fall in a straight line from 1 at time 0 to 0 at time 1, so they
				// give 0.5 halfway.
				s.FlashCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f);
				s.RotationCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f);
				s.StartAngle = 30f;
			});
			post.TwitterMessage = Text("Message", post.gameObject, "I flew {0}M!");
			Add<tk2dUIItem>(post.TwitterMessage.gameObject);
			Add<EditMessage>(post.TwitterMessage.gameObject);
			post.PostScore = Add<PostScoreToTwitter>(Button("Post", post.gameObject), p => { p.Bitmap = post.DrawScore; p.Text = post.TwitterMessage; });
			Add<tk2dUIPopMenu>(Button("Close", post.gameObject), p => p.Layer = post);

			var board = _Scoreboard.GetComponent<ScoreboardLayer>();
			// One button per network value, named after it; all push the same PostMessage layer
			// from the scoreboard, each with its own network.
			foreach (var network in System.Enum.GetValues<PostScoreToTwitter.CurrentSocialNetworkPost>())
				Add<tk2dUIPushMenuScoreLayer>(Button(network.ToString(), _Scoreboard), b => { b.Layer = board; b.Menu = post.gameObject; b.SocialNetwork = network; });
			GameObject thumbnail = Button("Thumbnail", _Scoreboard);
			GameObject shot = Obj("Picture", thumbnail);
			Add<EveryplayThumbnail>(thumbnail, t => { t.Sprite = Add<tk2dSprite>(shot); t.FromTex = Add<tk2dSpriteFromTexture>(shot); });
			Add<EveryplayNotAvailable>(Obj("VideoNote", _Scoreboard), n => { n.Text = Add<TextMeshPro>(n.gameObject); n.StringID = "EVERYPLAY_NOT_AVAILABLE"; });
		}
	}
}
