// Stand-in for Prime31's Twitter plug-in: sign-in succeeds locally and status updates are printed.
using System;
using System.IO;
using UnityEngine;

namespace Prime31
{
	public static class TwitterManager
	{
		public static event Action<string> loginSucceededEvent;
		internal static void LoginSucceeded(string user) => loginSucceededEvent?.Invoke(user);
	}

	public static class TwitterCombo
	{
		static bool _LoggedIn;

		public static void init(string consumerKey, string consumerSecret) => Debug.Log("Twitter: initialised");

		public static bool isLoggedIn() => _LoggedIn;

		public static void showLoginDialog()
		{
			_LoggedIn = true;
			Debug.Log("Twitter: local player logged in");
			TwitterManager.LoginSucceeded("player");
		}

		/// <summary>
		/// Only prints here; unlike the plug-in, nothing is posted to Twitter.
		/// </summary>
		public static void postStatusUpdate(string status, string pathToImage)
		{
			string image = File.Exists(pathToImage) ? " with " + Path.GetFileName(pathToImage) + " (" + new FileInfo(pathToImage).Length + " bytes)" : "";
			Debug.Log("Twitter: posted \"" + status + "\"" + image);
		}
	}
}
