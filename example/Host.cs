using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The host's part: what the engine does at run time. It registers the scene builders, loads the first
	/// scene, steps frames and feeds the input read from a text reader, one command a line.
	/// </summary>
	public class Host
	{
		public const float FrameTime = 1f / 60f;
		public static readonly string[] Commands = { "wait S", "press", "release", "tap", "move X Y", "click PATH", "screen W H", "type TEXT", "dump", "gift N TEXT", "focus", "quit" };

		/// <summary>A new start of the program: the engine forgets everything, the scenes are registered and the first one loads.</summary>
		public Host(int width = 640, int height = 1136)
		{
			Engine.Reset();
			SetScreen(width, height);
			Scenes.Register();
			Engine.LoadSceneNow(Scenes.First);
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
			Input.mousePosition = new Vector3(width / 2f, height / 2f, 0f);
		}

		/// <summary>Runs the given seconds of frames.</summary>
		public void Wait(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Engine.Step(FrameTime);
		}

		public void Press() { Input.Button = true; Engine.Step(FrameTime); }
		public void Release() { Input.Button = false; Engine.Step(FrameTime); }
		public void Tap() { Press(); Release(); }

		/// <summary>Moves the finger to pixel (x, y); while pressed, a drag.</summary>
		public void Move(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); Engine.Step(FrameTime); }

		/// <summary>Sends what the engine sends every active script when the application's state changes.</summary>
		static void SendAll(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) Engine.Call(mb, message, args);
		}

		/// <summary>The end of the program, as on a phone: OnApplicationQuit to every script, then the saved values are written.</summary>
		public void Quit()
		{
			SendAll("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>Touches the button at the object path, as a finger on it would.</summary>
		public bool Click(string path)
		{
			tk2dUIItem item = UnityEngine.Object.FindObjectsOfType<tk2dUIItem>().FirstOrDefault(i => At(i.transform, path.Split('/')));
			if (item == null) { Debug.Log("No button at " + path); return false; }
			Engine.RunStarts();
			item.SimulateClick();
			Engine.Step(FrameTime);
			return true;
		}

		/// <summary>Whether the object's path ends with the steps; a step "Name[N]" is the Nth child of that name.</summary>
		static bool At(Transform t, string[] steps)
		{
			for (int i = steps.Length - 1; i >= 0; i--, t = t.parent)
			{
				string name = steps[i];
				int b = name.EndsWith("]") ? name.LastIndexOf('[') : -1, n = b > 0 ? int.Parse(name[(b + 1)..^1]) : 0;
				if (b > 0) name = name[..b];
				if (t == null || t.name != name) return false;
				if (n > 0 && (t.parent == null || Enumerable.Range(0, t.parent.childCount).Select(t.parent.GetChild)
					.Where(c => c.name == name).ElementAtOrDefault(n - 1) != t)) return false;
			}
			return true;
		}

		/// <summary>Types text into the open on-screen keyboard, a frame for the text and one for closing it, as a player would.</summary>
		public void Type(string text)
		{
			TouchScreenKeyboard keyboard = TouchScreenKeyboard.Shown;
			if (keyboard == null) { Debug.Log("No keyboard open"); return; }
			keyboard.text = text;
			Engine.Step(FrameTime);
			keyboard.Close();
			Engine.Step(FrameTime);
		}

		public void Dump()
		{
			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
				Debug.Log(Engine.Path(go) + " " + go.transform.position + " z " + go.transform.eulerAngles.z.ToString("0", CultureInfo.InvariantCulture)
					+ (go.transform.localScale != Vector3.one ? " scale " + go.transform.localScale : "") + Colour(go));
		}

		/// <summary>The colour of the object's sprite, or of its renderer's material where one was set.</summary>
		static string Colour(GameObject go)
		{
			if (go.GetComponent<tk2dBaseSprite>() is tk2dBaseSprite s) return " " + s.color;
			Renderer r = go.GetComponent<Renderer>();
			return r != null && r.sharedMaterial.HasProperty("_Color") ? " " + r.sharedMaterial.GetColor("_Color") : "";
		}

		/// <summary>Queues a gift of coins with its message for this player on the game server stand-in.</summary>
		public void Gift(long coins, string message)
		{
			long id = GlobalGameObject.GGO<FTIDManager>.Exists() ? GlobalGameObject.GGO<FTIDManager>.Instance.ID : -1;
			if (id < 0 || GameServer.Url == null) Debug.Log("No gift: the player has no ID, or the server stand-in is not running");
			else GameServer.Gift(id, coins, message);
		}

		/// <summary>The player leaves the game and comes back: what the engine sends every active behaviour then.</summary>
		public void Focus()
		{
			foreach (var (message, state) in new[] { ("OnApplicationFocus", false), ("OnApplicationPause", true), ("OnApplicationPause", false), ("OnApplicationFocus", true) })
				SendAll(message, state);
			Engine.Step(FrameTime);
		}

		/// <summary>Carries out one input line; false when the line says to stop.</summary>
		public bool Run(string line)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return true;
			switch (w[0])
			{
				case "wait": Wait(w.Length > 1 ? float.Parse(w[1], CultureInfo.InvariantCulture) : 1f); break;
				case "press": Press(); break;
				case "release": Release(); break;
				case "tap": Tap(); break;
				case "move": Move(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)); break;
				case "click": Click(string.Join(" ", w.Skip(1))); break;
				case "screen": SetScreen(int.Parse(w[1]), int.Parse(w[2])); Engine.Step(FrameTime); break;
				case "type": Type(string.Join(" ", w.Skip(1))); break;
				case "dump": Dump(); break;
				case "gift": Gift(long.Parse(w[1]), string.Join(" ", w.Skip(2))); break;
				case "focus": Focus(); break;
				case "quit": return false;
				default: Debug.Log("Unknown input '" + line + "'; the inputs are: " + string.Join(", ", Commands)); break;
			}
			return true;
		}

		public void Run(TextReader input)
		{
			string line;
			while ((line = input.ReadLine()) != null && Run(line)) { }
			Quit();
		}

		public static void Main()
		{
			new Host().Run(Console.In);
		}
	}
}
