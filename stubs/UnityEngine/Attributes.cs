// Stand-in for the engine's editor attributes that the scripts carry; they change nothing at run time.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TextAreaAttribute : Attribute { }

	/// <summary>Documents what a component needs; the scene builders add it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.UI
{
	/// <summary>A script names this namespace in a using line and uses nothing in it; this keeps the namespace.</summary>
	internal static class Namespace { }
}
