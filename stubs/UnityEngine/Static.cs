// Stand-in for the engine's static services: Time, Input, Screen, Application, PlayerPrefs and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static partial class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None = 0, Space = 32, Escape = 27, F12 = 293 }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

	/// <summary>The pointer and button are set by the host; the engine keeps last frame's button for Down/Up.</summary>
	public static partial class Input
	{
		internal static bool Button, PreviousButton;
		internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static bool multiTouchEnabled { get; set; } = true;
		public static DeviceOrientation deviceOrientation => Screen.width > Screen.height ? DeviceOrientation.LandscapeLeft : DeviceOrientation.Portrait;
		public static bool GetMouseButton(int button) => button == 0 && Button;
		public static bool GetMouseButtonDown(int button) => button == 0 && Button && !PreviousButton;
		public static bool GetMouseButtonUp(int button) => button == 0 && !Button && PreviousButton;
		public static bool GetKeyDown(KeyCode key) => KeysDown.Contains(key);
	}

	public partial struct Resolution
	{
		public int width, height, refreshRate;
	}

	/// <summary>Size, dpi and orientation are set by the host.</summary>
	public static partial class Screen
	{
		static ScreenOrientation _Orientation = ScreenOrientation.Portrait;
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
		public static float dpi { get; set; } = 326f;
		public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
		/// <summary>Under auto-rotation the screen reports the way it is turned.</summary>
		public static ScreenOrientation orientation
		{
			get => _Orientation != ScreenOrientation.AutoRotation ? _Orientation
				: width > height ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
			set => _Orientation = value;
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static partial class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isEditor => false;
		/// <summary>The phone that the host stands in for.</summary>
		public static RuntimePlatform platform { get; } = RuntimePlatform.Android;
		public static string temporaryCachePath
		{
			get { string p = Path.Combine(Path.GetTempPath(), "game-cache"); Directory.CreateDirectory(p); return p; }
		}
		public static void LoadLevel(string name) => Engine.LoadScene(name);
		/// <summary>A load in the background takes half a second, as reading a scene from storage does.</summary>
		public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadScene(name, 0.5f);
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
		public static void CaptureScreenshot(string file, int superSize = 0) => Debug.Log("CaptureScreenshot: " + file);
	}

	/// <summary>Kept in memory; read from and written to the file that GAME_PREFS names, where it is set.</summary>
	public static partial class PlayerPrefs
	{
		static Dictionary<string, string> _Values;
		static Dictionary<string, string> Values => _Values ??= Read();

		static string File => Environment.GetEnvironmentVariable("GAME_PREFS");

		static Dictionary<string, string> Read()
		{
			var d = new Dictionary<string, string>();
			if (!string.IsNullOrEmpty(File) && System.IO.File.Exists(File))
				foreach (string line in System.IO.File.ReadAllLines(File))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) d[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
				}
			return d;
		}

		/// <summary>Forgets the values in memory so they are read again from the file (a new start).</summary>
		public static void Reload() { _Values = null; }

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void SetString(string key, string value) => Values[key] = value ?? "";
		public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string def) => Values.TryGetValue(key, out string v) ? v : def;
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int def) => Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : def;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float def) => Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : def;
		public static void Save()
		{
			if (string.IsNullOrEmpty(File)) return;
			System.IO.File.WriteAllLines(File, Values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "\t" + p.Value.Replace("\n", "\\n")));
		}
	}

	public static partial class Debug
	{
		/// <summary>Where the log goes: standard output unless the host points it elsewhere.</summary>
		public static TextWriter Out = Console.Out;
		public static void Log(object message) => Out.WriteLine(message);
		public static void LogError(object message) => Out.WriteLine("Error: " + message);
		public static void LogException(Exception e) => Out.WriteLine("Exception: " + e);
	}
}
