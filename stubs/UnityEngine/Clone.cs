// Stand-in for the engine's instantiation: copies a hierarchy and its serialized fields, pointing inner references at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Copies a GameObject hierarchy or an asset by reflection. Tree first builds every object and
	/// component, recording each source-to-copy pair in map. Only then does it copy fields, so that
	/// references into the tree point at the copies and references outside it stay shared.
	/// </summary>
	internal static class Clone
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly Stubs = typeof(Clone).Assembly;

		/// <summary>Copies a GameObject with its children and components; map gets source to copy for each.</summary>
		internal static GameObject Tree(GameObject source, Dictionary<object, object> map)
		{
			var pairs = new List<(Component from, Component to)>();
			GameObject copy = CopyObjects(source, null, map, pairs);
			foreach (var (from, to) in pairs) CopyFields(from, to, from.GetType(), map);
			return copy;
		}

		static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go._ActiveSelf = source._ActiveSelf;
			map[source] = go;
			Transform st = source.transform, t = go.transform;
			map[st] = t;
			t.SetParent(parent, false);
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in source.Live.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n._GameObject = go;
				if (c is Behaviour b) ((Behaviour)n)._Enabled = b._Enabled;
				go._Components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
				Engine.Added(n);
			}
			foreach (Transform child in st._Children.ToArray()) CopyObjects(child.gameObject, t, map, pairs);
			return go;
		}

		/// <summary>Copies an asset such as a material or a data object.</summary>
		internal static Object Asset(Object source)
		{
			var copy = (Object)Activator.CreateInstance(source.GetType(), true);
			CopyFields(source, copy, source.GetType(), new Dictionary<object, object>());
			copy.name = source.name;
			return copy;
		}

		/// <summary>
		/// Copies what the engine serializes: public and [SerializeField] fields of the game's classes, and
		/// every field of a stand-in's own classes, whose state the engine would keep. Delegates are not copied.
		/// </summary>
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour) || t == typeof(Component) || t == typeof(Object)) break;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					bool serialized = t.Assembly == Stubs || f.IsPublic || f.IsDefined(typeof(SerializeField));
					if (!serialized || f.IsNotSerialized) continue;
					f.SetValue(to, Value(f.GetValue(from), map));
				}
			}
		}

		static object Value(object v, Dictionary<object, object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out object m) ? m : o;
				case string _: return v;
				case Array a:
					var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) array.SetValue(Value(a.GetValue(i), map), i);
					return array;
				// Dictionaries are copied here, unlike Unity, which does not serialize
				// dictionaries.
				case IDictionary d:
					var dict = (IDictionary)Activator.CreateInstance(v.GetType());
					foreach (DictionaryEntry e in d) dict[Value(e.Key, map)] = Value(e.Value, map);
					return dict;
				case IList l when v.GetType().IsGenericType:
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in l) list.Add(Value(e, map));
					return list;
			}
			Type t = v.GetType();
			if (t.IsValueType || !t.IsSerializable || typeof(Delegate).IsAssignableFrom(t)) return v;
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, copy, t, map);
			return copy;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed partial class SerializeField : Attribute { }
}
