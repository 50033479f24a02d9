// Stand-in for the engine's assets: ScriptableObject, Resources (the assets the host registers) and the layer names.
using System;

namespace UnityEngine
{
	public partial class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
	}

	public static partial class Resources
	{
		/// <summary>The asset that the host registered under this path with Engine.RegisterAsset, or null.</summary>
		public static Object Load(string path) => Engine.Assets.TryGetValue(path, out Object o) && o ? o : null;
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
	}

	public partial struct LayerMask
	{
		/// <summary>The project's layers: the engine's Default, then the game's from 8.</summary>
		public static int NameToLayer(string name) => name switch { "Default" => 0, "GhostLeaf" => 8, "LeafDead" => 9, _ => -1 };
	}
}
