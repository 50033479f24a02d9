// Stand-in for the engine's player loop: object lifetimes, messages by name, frames, fixed steps, scene loading and assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the scripts as the engine does: Awake and OnEnable when an object becomes active, Start before
	/// the first Update, fixed steps, Update, coroutines, LateUpdate, destruction at the end of the frame,
	/// and scene loads through the builders that the host registers.
	/// </summary>
	public static partial class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		/// <summary>Scene builders by scene name; a builder creates the scene's objects.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>Assets that Resources.Load finds by path.</summary>
		public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
		/// <summary>Work done at each fixed step after FixedUpdate (rigidbodies).</summary>
		public static event Action OnFixedStep;
		/// <summary>Messages that threw; the engine logs them and goes on.</summary>
		public static int Errors;
		static int _Loading;
		static float _FrameTime, _FixedTime;
		static readonly List<(Object obj, float when)> _DestroyQueue = new List<(Object, float)>();
		static readonly List<(Component c, string text, bool shown)> _Texts = new List<(Component, string, bool)>();
		static readonly Dictionary<Component, string> _Printed = new Dictionary<Component, string>();
		static string _PendingScene;
		static float _PendingAt;
		static AsyncOperation _PendingOperation;
		static readonly Dictionary<(Type, string), MethodInfo> _Methods = new Dictionary<(Type, string), MethodInfo>();

		public static void RegisterAsset(string path, Object asset) => Assets[path] = asset;

		/// <summary>Forgets every object and scene state, as a new start of the program does.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Objects.ToArray())
			{
				go._Destroyed = true;
				foreach (Component c in go._Components) c._Destroyed = true;
			}
			_Texts.Clear(); _Printed.Clear();
			Objects.Clear(); Behaviours.Clear(); Coroutines.Clear(); _DestroyQueue.Clear(); Assets.Clear();
			_PendingScene = null; _PendingOperation = null; _Loading = 0; _FrameTime = _FixedTime = 0; Errors = 0;
			Time.time = 0; Time.frameCount = 0;
			Input.Button = Input.PreviousButton = false;
			Physics2D.Reset();
			global::Everyplay.Reset();
			PlayerPrefs.Reload();
			Unibiller.Reset(); FuseSDK.Reset();
		}

		/// <summary>Builds a prefab: an object outside the scenes that gets no messages; Instantiate copies it.</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go._Asset = true;
			return go;
		}

		/// <summary>The object's path from its root, such as "Common/Menus/Pause".</summary>
		public static string Path(GameObject go) =>
			go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

		/// <summary>
		/// Text is the screen: a text that changes, or comes on screen (old is null), is printed with its object's
		/// path at the end of the frame, as it is drawn then, if its object is on screen. Returns the text to keep.
		/// </summary>
		public static string ShowText(Component c, string old, string value)
		{
			value ??= "";
			int i = _Texts.FindIndex(t => t.c == c);
			if (i < 0) _Texts.Add((c, value, old == null));
			else _Texts[i] = (c, value, _Texts[i].shown || old == null);
			return value;
		}

		static void PrintTexts()
		{
			foreach (var (c, text, shown) in _Texts)
			{
				if (c._Destroyed || c.gameObject.IsAsset || !c.gameObject.activeInHierarchy) continue;
				_Printed.TryGetValue(c, out string last);
				if (shown ? text.Length > 0 : text != (last ?? ""))
					Debug.Log("[" + Path(c.gameObject) + "] " + text);
				_Printed[c] = text;
			}
			_Texts.Clear();
		}

		internal static void Register(GameObject go) => Objects.Add(go);

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb) Behaviours.Add(mb);
			if (c is Behaviour b) Refresh(b);
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (go._Destroyed || go.IsAsset || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.Live.ToArray())
					if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		/// <summary>Brings the messages of an object and its children up to date with their active state.</summary>
		internal static void Refresh(GameObject go)
		{
			if (_Loading > 0) return;
			foreach (GameObject g in go.SelfAndDescendants(true).ToArray())
				foreach (Component c in g.Live.ToArray())
					if (c is Behaviour b) Refresh(b);
		}

		internal static void Refresh(Behaviour b)
		{
			if (_Loading > 0 || b._Destroyed) return;
			if (b is AudioSource a && !a._Awoken && a.isActiveAndEnabled && !a.gameObject.IsAsset)
			{
				a._Awoken = true;
				if (a.playOnAwake) a.Play();
			}
			if (!(b is MonoBehaviour mb)) return;
			GameObject go = mb.gameObject;
			bool active = go.activeInHierarchy && !go.IsAsset;
			if (active && !mb._Awoken)
			{
				mb._Awoken = true;
				Send(mb, "Awake");
				// An Awake that deactivates its own object leaves it without OnEnable, Start or Update.
				active = go.activeInHierarchy;
			}
			bool enable = active && mb.enabled;
			if (enable && !mb._OnEnabled)
			{
				mb._OnEnabled = true;
				Send(mb, "OnEnable");
			}
			else if (!enable && mb._OnEnabled)
			{
				mb._OnEnabled = false;
				Send(mb, "OnDisable");
				// Coroutines stop when their object goes inactive, not when the behaviour is disabled.
				if (!go.activeInHierarchy) mb.StopAllCoroutines();
			}
		}

		static MethodInfo Find(Type type, string name, int args)
		{
			if (_Methods.TryGetValue((type, name + args), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(object); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return _Methods[(type, name + args)] = m;
		}

		/// <summary>Calls a message by name on one behaviour, public or private; returns what it returns.</summary>
		public static object Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Find(mb.GetType(), name, args.Length);
			if (m == null) return null;
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Errors++; Debug.LogException(e.InnerException); return null; }
		}

		static void Send(MonoBehaviour mb, string name, params object[] args)
		{
			object r = Call(mb, name, args);
			if (r is IEnumerator e) mb.StartCoroutine(e);
		}

		/// <summary>Sends a message to every enabled behaviour on the object, as the engine does for physics and visibility.</summary>
		public static void SendMessage(GameObject go, string name, params object[] args)
		{
			foreach (Component c in go.Live.ToArray())
				if (c is MonoBehaviour mb && mb._OnEnabled) Send(mb, name, args);
		}

		static void Each(string message, bool onlyStarted)
		{
			foreach (MonoBehaviour mb in Behaviours.ToArray())
				if (mb._OnEnabled && !mb._Destroyed && (mb._Started || !onlyStarted)) Send(mb, message);
		}

		/// <summary>Starts the behaviours that were enabled since the last frame, as the engine does before input reaches them.</summary>
		public static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours.ToArray())
				if (mb._OnEnabled && !mb._Started && !mb._Destroyed)
				{
					mb._Started = true;
					Send(mb, "Start");
				}
		}

		static void ResumeCoroutines(Coroutine.Phase phase)
		{
			foreach (Coroutine c in Coroutines.ToArray()) c.Resume(phase);
		}

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void Step(float dt)
		{
			Time.frameCount++;
			_FrameTime += dt;
			RunStarts();
			while (_FixedTime + Time.fixedDeltaTime <= _FrameTime + 1e-5f)
			{
				Time.time = _FixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (Coroutine c in Coroutines.ToArray()) c.OnFixedStep();
				Each("FixedUpdate", true);
				OnFixedStep?.Invoke();
				Physics2D.Step();
				ResumeCoroutines(Coroutine.Phase.Fixed);
			}
			Time.time = _FrameTime;
			Time.deltaTime = dt;
			RunStarts();
			Each("Update", true);
			ResumeCoroutines(Coroutine.Phase.Update);
			Each("LateUpdate", true);
			Renderer.CheckVisibility();
			ResumeCoroutines(Coroutine.Phase.EndOfFrame);
			ProcessDestroyQueue();
			ProcessSceneLoad();
			PrintTexts();
			Input.PreviousButton = Input.Button;
			Input.KeysDown.Clear();
		}

		/// <summary>Loads the scene at the end of the frame once the given seconds have passed.</summary>
		internal static AsyncOperation LoadScene(string name, float seconds = 0f)
		{
			_PendingScene = name;
			_PendingAt = Time.time + seconds;
			return _PendingOperation = new AsyncOperation();
		}

		/// <summary>Loads a scene now: the root objects not kept across loads go, and the scene's builder runs.</summary>
		public static void LoadSceneNow(string name)
		{
			if (!Scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' is not registered");
				return;
			}
			foreach (GameObject go in Objects.ToArray())
				if (go.transform.parent == null && !go._DontDestroy && !go._Asset && !go._Destroyed) DestroyNow(go);
			Debug.Log("Scene: " + name);
			Application.loadedLevelName = name;
			Build(build);
		}

		/// <summary>Runs a builder with messages held back, then wakes what it made, as a scene load does.</summary>
		public static void Build(Action build)
		{
			int before = Objects.Count;
			_Loading++;
			try { build(); }
			finally { _Loading--; }
			foreach (GameObject go in Objects.Skip(before).Select(g => g.transform.root.gameObject).Distinct().ToArray()) Refresh(go);
		}

		static void ProcessSceneLoad()
		{
			if (_PendingScene == null || Time.time < _PendingAt) return;
			string name = _PendingScene;
			AsyncOperation op = _PendingOperation;
			_PendingScene = null;
			LoadSceneNow(name);
			op.isDone = true;
		}

		internal static Object Instantiate(Object original)
		{
			if (original is GameObject || original is Component)
			{
				GameObject source = original as GameObject ?? ((Component)original).gameObject;
				var map = new Dictionary<object, object>();
				_Loading++;
				GameObject copy;
				try
				{
					copy = Clone.Tree(source, map);
					copy.transform.localPosition = source.transform.position;
					copy.transform.localRotation = source.transform.rotation;
					copy.name = source.name + "(Clone)";
				}
				finally { _Loading--; }
				Refresh(copy);
				return original is GameObject ? copy : (Object)map[original];
			}
			return Clone.Asset(original);
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj is null) return;
			_DestroyQueue.Add((obj, Time.time + delay));
		}

		static void ProcessDestroyQueue()
		{
			foreach (var item in _DestroyQueue.ToArray())
				if (item.when <= Time.time)
				{
					_DestroyQueue.Remove(item);
					DestroyNow(item.obj);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj._Destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform._Children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go._Components.ToArray().Reverse()) DestroyComponent(c);
				go._Destroyed = true;
				go.transform.parent?._Children.Remove(go.transform);
				Objects.Remove(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				DestroyComponent(c);
				c.gameObject._Components.Remove(c);
			}
			else obj._Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c._Destroyed) return;
			if (c is MonoBehaviour mb)
			{
				if (mb._OnEnabled) { mb._OnEnabled = false; Send(mb, "OnDisable"); }
				mb.StopAllCoroutines();
				if (mb._Awoken) Send(mb, "OnDestroy");
				Behaviours.Remove(mb);
			}
			c._Destroyed = true;
		}
	}
}
