// Stand-in for the engine's object model: Object, GameObject, Component, Transform, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Object
	{
		static int _NextId;
		readonly int _Id = ++_NextId;
		string _Name = "";
		internal bool _Destroyed;

		public virtual string name { get => _Name; set => _Name = value; }

		static bool IsNull(Object o) => o is null || o._Destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && _Destroyed;
		public override int GetHashCode() => _Id;
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static Object Instantiate(Object original) => Engine.Instantiate(original);
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original);
		public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		/// <summary>
		/// Unity applies this only to root objects and warns otherwise; this stub instead marks the
		/// root of whatever hierarchy holds the object.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject._DontDestroy = true;
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => Engine.FindObjects(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindObjects(typeof(T)).Cast<T>().ToArray();
		public static Object[] FindObjectsOfType(Type type) => Engine.FindObjects(type).ToArray();
	}

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> _Components = new List<Component>();
		internal bool _ActiveSelf = true;
		internal bool _DontDestroy;
		internal bool _Asset;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Engine.Register(this);
			_Components.Add(new Transform { _GameObject = this });
			foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)_Components[0];
		public bool activeSelf => _ActiveSelf;
		public bool activeInHierarchy => _ActiveSelf && !_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>Objects under a prefab or asset root are not in any scene and receive no messages.</summary>
		public bool IsAsset => transform.root.gameObject._Asset;

		public void SetActive(bool value)
		{
			if (_ActiveSelf == value) return;
			_ActiveSelf = value;
			Engine.Refresh(this);
		}

		/// <summary>
		/// Any string compares here; Unity reports an error when the tag is not defined in its tag
		/// list.
		/// </summary>
		public bool CompareTag(string t) => tag == t;

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c._GameObject = this;
			_Components.Add(c);
			Engine.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal IEnumerable<Component> Live => _Components.Where(c => !c._Destroyed);
		public Component GetComponent(Type type) => Live.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() => Live.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => Live.OfType<T>().ToArray();

		internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform._Children.ToArray())
				foreach (GameObject go in child.gameObject.SelfAndDescendants(includeInactive))
					yield return go;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) =>
			SelfAndDescendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
		/// <summary>
		/// Inactive objects are searched too in this stub, while Unity's parameterless form skips
		/// components on inactive objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}

		/// <summary>Finds an active object by name, or by a path such as "Parent/Child".</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				if (go._Destroyed || !go.activeInHierarchy || go.IsAsset) continue;
				// A slash name matches here any object whose path merely ends with it, and a
				// leading slash is dropped; in Unity a leading slash restricts the match to root
				// objects.
				if (name.Contains('/') ? Engine.Path(go).EndsWith(name.TrimStart('/')) : go.name == name) return go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		/// <summary>
		/// An undefined tag yields an empty array here, unlike Unity, which throws UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.Objects.Where(g => !g._Destroyed && g.tag == tag && g.activeInHierarchy && !g.IsAsset).ToArray();
	}

	public partial class Component : Object
	{
		internal GameObject _GameObject;
		public GameObject gameObject => _GameObject;
		public Transform transform => _GameObject.transform;
		public override string name { get => _GameObject.name; set => _GameObject.name = value; }
		public string tag { get => _GameObject.tag; set => _GameObject.tag = value; }
		public bool CompareTag(string t) => _GameObject.CompareTag(t);
		public Component GetComponent(Type type) => _GameObject.GetComponent(type);
		public T GetComponent<T>() => _GameObject.GetComponent<T>();
		public T[] GetComponents<T>() => _GameObject.GetComponents<T>();
		public T[] GetComponentsInChildren<T>() => _GameObject.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => _GameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInChildren<T>() => _GameObject.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() => _GameObject.GetComponentInParent<T>();
	}

	public partial class Transform : Component
	{
		internal readonly List<Transform> _Children = new List<Transform>();
		Transform _Parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => _Parent; set => SetParent(value, true); }
		public Transform root => _Parent == null ? this : _Parent.root;
		public int childCount => _Children.Count;
		public Transform GetChild(int i) => _Children[i];

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			_Parent?._Children.Remove(this);
			_Parent = p;
			p?._Children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (wasActive != gameObject.activeInHierarchy) Engine.Refresh(gameObject);
		}
		static float Div(float a, float b) => b == 0 ? a : a / b;

		public Vector3 position
		{
			get => _Parent == null ? localPosition : _Parent.TransformPoint(localPosition);
			set => localPosition = _Parent == null ? value : _Parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => _Parent == null ? localRotation : _Parent.rotation * localRotation;
			set => localRotation = _Parent == null ? value : Quaternion.Inverse(_Parent.rotation) * value;
		}
		public Vector3 lossyScale => _Parent == null ? localScale : Vector3.Scale(_Parent.lossyScale, localScale);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.FromToRotation(Vector3.forward, value); }

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public partial class Behaviour : Component
	{
		internal bool _Enabled = true;
		public bool enabled
		{
			get => _Enabled;
			set { if (_Enabled == value) return; _Enabled = value; Engine.Refresh(this); }
		}
		public bool isActiveAndEnabled => _Enabled && gameObject.activeInHierarchy;
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal bool _Awoken, _OnEnabled, _Started;
		internal readonly List<Coroutine> _Coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in _Coroutines.ToArray()) c.Stop();
		}
		public static void print(object message) => Debug.Log(message);
	}
}
