using UnityEngine;

/// <summary>
/// Access to the one live instance of a component type, for the game's managers.
/// </summary>
public static class GlobalGameObject
{
	public static class GGO<T> where T : Component
	{
		static T _Cached;

		/// <summary>
		/// The live instance found in the loaded scenes, kept while it lives. When none exists, one is
		/// made on a new object named after the type and kept across scene loads.
		/// </summary>
		public static T Instance
		{
			get
			{
				if (Exists())
					return _Cached;
				GameObject go = new GameObject(typeof(T).Name);
				Object.DontDestroyOnLoad(go);
				_Cached = go.AddComponent<T>();
				return _Cached;
			}
		}

		/// <summary>
		/// Whether a live instance exists; never makes one.
		/// </summary>
		public static bool Exists()
		{
			if ((Object)_Cached == null)
				_Cached = Object.FindObjectOfType<T>();
			return (Object)_Cached != null;
		}
	}
}
