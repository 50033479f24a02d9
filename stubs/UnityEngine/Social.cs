// Stand-in for the engine's social API: the local platform signs the player in and prints each report.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static partial class Social
	{
		/// <summary>The platform in use; a services plug-in may put its own here.</summary>
		public static ISocialPlatform Active { get; set; } = new Local();
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ReportProgress(string achievement, double progress, Action<bool> callback) => Active.ReportProgress(achievement, progress, callback);
		public static ILeaderboard CreateLeaderboard() => Active.CreateLeaderboard();
	}
}

namespace UnityEngine.SocialPlatforms
{
	public enum UserScope { Global, FriendsOnly }

	public partial interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public partial interface ILeaderboard
	{
		string id { get; set; }
		UserScope userScope { get; set; }
		void LoadScores(Action<bool> callback);
	}

	public partial interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievement, double progress, Action<bool> callback);
		ILeaderboard CreateLeaderboard();
	}

	/// <summary>The engine's own platform: sign-in always succeeds and each report is printed and accepted.</summary>
	public partial class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser => this;
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("Social: signed in");
			callback?.Invoke(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback) => Report("score " + score + " to " + board, callback);
		public void ReportProgress(string achievement, double progress, Action<bool> callback) => Report("achievement " + achievement + " at " + progress, callback);
		public ILeaderboard CreateLeaderboard() => new Board();

		void Report(string what, Action<bool> callback)
		{
			Debug.Log("Social: " + what);
			callback?.Invoke(authenticated);
		}

		class Board : ILeaderboard
		{
			public string id { get; set; }
			public UserScope userScope { get; set; }
			/// <summary>
			/// No scores are kept here, so loading just prints and succeeds; Unity's local platform
			/// fills the board from scores reported earlier.
			/// </summary>
			public void LoadScores(Action<bool> callback)
			{
				Debug.Log("Social: load scores of " + id + " (" + userScope + ")");
				callback?.Invoke(true);
			}
		}
	}
}
