// Stand-in for the engine's phone features: the on-screen keyboard and the activity indicator.
namespace UnityEngine
{
	/// <summary>The on-screen keyboard: it stays open with the text it was opened with until the host types into it and closes it.</summary>
	public partial class TouchScreenKeyboard
	{
		/// <summary>The keyboard open on the screen, or null.</summary>
		public static TouchScreenKeyboard Shown { get; private set; }
		public string text;
		public bool done { get; private set; }
		public static TouchScreenKeyboard Open(string text) => Shown = new TouchScreenKeyboard { text = text };
		public void Close() { done = true; Shown = null; }
	}

	public enum AndroidActivityIndicatorStyle { Large = 0 }

	public static partial class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
	}
}
