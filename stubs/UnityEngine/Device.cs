// Stand-in for the engine's phone features: the on-screen keyboard and the activity indicator.
namespace UnityEngine
{
	/// <summary>There is no on-screen keyboard: it closes at once and keeps the text it was opened with.</summary>
	public partial class TouchScreenKeyboard
	{
		public string text;
		public bool done => true;
		public static TouchScreenKeyboard Open(string text) => new TouchScreenKeyboard { text = text };
	}

	public enum AndroidActivityIndicatorStyle { Large = 0 }

	public static partial class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
	}
}
