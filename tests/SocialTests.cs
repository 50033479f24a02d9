/*
 * Drives whole starts through Host to check the social features: the first-launch window and the
 * saved AutoLogin, leaderboard loading, the score and achievement reports after a run, the Twitter
 * and Facebook posts and the shared run video. Run is the common path from a new start to the
 * score screen. Results are read from Log, PlayerPrefs and Engine.Errors, and Number decodes the
 * score picture's PNG by hand.
 */
using System.IO;
using System.IO.Compression;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Jobs 27-29: sign-in, the leaderboard and score reports, the score picture shared, the run's video shared.</summary>
	public class SocialTests : PrefsTests
	{
		static GameObject Window => UnityEngine.Object.FindObjectOfType<IntroController>().SocialWindow;

		/// <summary>A new start: the first-launch window is answered, then a run ends at the distance and the score screen shows.</summary>
		void Run(string answer, int distance)
		{
			_Host = new Host();
			_Host.Wait(5f);
			Assert.True(answer == null || _Host.Click("SocialWindow/" + answer));
			Play();
			// The position takes a tenth of a unit for each metre plus half a metre, so 512 puts x
			// at StartX + 51.25; a y of -3.5 is where these tests end a run.
			Game.Leaf.transform.position = new Vector3(Game.StartX + (distance + 0.5f) / 10f, -3.5f, 0f);
			_Host.Wait(2f);
		}

		[Fact]
		public void SigningInSavesAutoLoginLoadsTheLeaderboardAndARunReportsItsScoreAndMilestone()
		{
			_Host = new Host();
			_Host.Wait(5f);
			Assert.True(Window.activeSelf);
			_Host.Click("SocialWindow/SignIn");
			Assert.False(Window.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("AutoLogin"));
			Assert.Contains("Social: load scores of " + SocialManager.LeaderboardID, Log);
			_Host.Wait(1f);
			_Host.Click("Title(Clone)/Leaderboard");
			Assert.Contains("Play Games: showing leaderboard " + SocialManager.LeaderboardID, Log);
			_Host.Quit();

			Run(null, 512);
			Assert.False(Window.activeSelf);
			Assert.Contains("Social: score 512 to " + SocialManager.LeaderboardID, Log);
			Assert.Contains("Social: achievement " + SocialManager.Bonus500 + " at 100", Log);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void SignedOutARunReportsNothingButTheMilestoneStillPays()
		{
			Run("Close", 512);
			Assert.DoesNotContain("Social: score", Log);
			Assert.DoesNotContain("Social: achievement", Log);
			// Signed out, the 500M milestone still pays its 500 orbs into the saved balance.
			Assert.Contains("500M distance bonus!", Log);
			Assert.Equal(500, PlayerPrefs.GetInt("Unibill.Orbs"));
		}

		[Fact]
		public void TwitterSendsTheScorePictureWithTheMessageAsTyped()
		{
			Run("Close", 34);
			Assert.True(_Host.Click("Scoreboard(Clone)/Twitter"));
			Assert.Contains("[Common/Menus/PostMessage(Clone)/Message] I flew 34M!", Log);
			_Host.Wait(1f);
			Assert.True(_Host.Click("PostMessage(Clone)/Message"));
			_Host.Run("type Beat  this");
			Assert.Contains("[Common/Menus/PostMessage(Clone)/Message] Beat this", Log);
			Assert.True(_Host.Click("PostMessage(Clone)/Post"));
			Assert.Matches("Twitter: posted \"Beat this\" with score.png \\(\\d+ bytes\\)", Log);
			Assert.Equal(0, Engine.Errors);
		}

		[Fact]
		public void TheFacebookPictureHoldsTheDistanceTheBestAndTheDailyBestInDigits()
		{
			// The saved record of 120 is more than the 34M run reaches, so the picture must show a
			// three-digit number beside the two-digit ones.
			File.WriteAllText(_Prefs, "TutorialEnabled\t0\nDistanceRecord\t120\n");
			Run("Close", 34);
			Assert.True(_Host.Click("Scoreboard(Clone)/Facebook"));
			_Host.Wait(1f);
			Assert.True(_Host.Click("PostMessage(Clone)/Post"));
			Assert.Matches("Facebook: POST me/photos \\{image=\\d+ bytes, message=I flew 34M!\\}", Log);
			Texture2D picture = UnityEngine.Object.FindObjectOfType<PostMessageLayer>().DrawScore.Out;
			const string thirtyFour = "###.#.#/..#.#.#/###.###/..#...#/###...#";
			Assert.Equal(thirtyFour, Number(picture, 162, 245, 2));
			Assert.Equal(thirtyFour, Number(picture, 340, 245, 2));
			Assert.Equal(".#..###.###/##....#.#.#/.#..###.#.#/.#..#...#.#/###.###.###", Number(picture, 250, 120, 3));
		}

		[Fact]
		public void TheRecordedRunSharedFromItsThumbnailPaysOneHundredOnceWithAThankYou()
		{
			new Host().Wait(5f);
			Run(null, 34);
			Assert.Contains("Everyplay: recording stopped", Log);
			Assert.True(_Host.Click("Scoreboard(Clone)/Thumbnail"));
			Assert.Contains("Everyplay: uploading video", Log);
			Assert.Contains("[Common/Menus/CoinPopup(Clone)/Panel/Message] Thank you!", Log);
			Assert.Equal(100, PlayerPrefs.GetInt("Unibill.Orbs"));
			Assert.Equal(0, Engine.Errors);
		}

		/// <summary>
		/// Reads back the number of the given digits centred on pixel (x, y) of the picture's PNG, one character a font
		/// pixel (4 picture pixels): rows top down, '#' where it is inked, split by '/'.
		/// </summary>
		static string Number(Texture2D picture, int x, int y, int digits)
		{
			byte[] png = picture.EncodeToPNG();
			var data = new MemoryStream();
			// PNG chunks follow an 8-byte signature, and each chunk is a 4-byte big-endian length,
			// a 4-byte type, the data and a 4-byte CRC, hence the step of length + 12; all IDAT
			// data is joined because together it forms one zlib stream.
			for (int at = 8; at < png.Length; at += BE(png, at) + 12)
				if (png[at + 4] == 'I' && png[at + 5] == 'D' && png[at + 6] == 'A' && png[at + 7] == 'T') data.Write(png, at + 8, BE(png, at));
			data.Position = 0;
			var raw = new MemoryStream();
			new ZLibStream(data, CompressionMode.Decompress).CopyTo(raw);
			byte[] rows = raw.ToArray();
			// IHDR's width and height sit at offsets 16 and 20. Each digit takes three font
			// columns with a gap before the next, so 2 digits span 7 columns of 4 pixels and left
			// is x - 14; rows are sampled from y + 9 down to y - 7.
			int width = BE(png, 16), height = BE(png, 20), left = x - (digits * 4 - 1) * 2, top = y + 9;
			string text = "";
			for (int r = 0; r < 5; r++)
			{
				for (int c = 0; c < digits * 4 - 1; c++)
					text += rows[(height - 1 - (top - r * 4)) * (width * 4 + 1) + 1 + (left + c * 4) * 4 + 3] > 0 ? '#' : '.';
				text += r < 4 ? "/" : "";
			}
			return text;
		}

		static int BE(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
	}
}
