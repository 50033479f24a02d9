// Stand-in for the engine's materials, shaders and meshes, with the mesh and trail renderers: they keep what the code sets and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Shader : Object { }

	public partial class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		readonly Dictionary<string, object> _Values = new Dictionary<string, object>();
		internal Renderer Owner;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			_Values = new Dictionary<string, object>(source._Values);
		}

		public void SetFloat(string property, float value) => _Values[property] = value;
		public void SetColor(string property, Color value) => _Values[property] = value;
		public bool HasProperty(string property) => _Values.ContainsKey(property);
		public Color GetColor(string property) => (Color)_Values[property];
	}

	public partial class Renderer
	{
		Material _Material;

		/// <summary>The material shared with other renderers; a blank one when none was given.</summary>
		public Material sharedMaterial
		{
			get => _Material ??= new Material((Shader)null);
			set => _Material = value;
		}

		/// <summary>This renderer's own copy of the material, made on first use, as the engine does.</summary>
		public Material material
		{
			get
			{
				if (sharedMaterial.Owner != this) _Material = new Material(_Material) { Owner = this };
				return _Material;
			}
			set => _Material = value;
		}
	}

	public enum MeshTopology { Triangles = 0 }

	public partial class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];

		public void SetIndices(int[] indices, MeshTopology topology, int submesh) => triangles = indices;
		public void MarkDynamic() { }
		/// <summary>The box is worked out from the vertices whenever it is asked for.</summary>
		public void RecalculateBounds() { }
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors = new Color[0]; }

		internal Bounds Box()
		{
			if (vertices.Length == 0) return default;
			var b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			return b;
		}
	}

	public partial class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public partial class MeshRenderer : Renderer
	{
		/// <summary>The world box around the mesh of this object's MeshFilter, when it has vertices.</summary>
		public override Bounds bounds
		{
			get
			{
				Mesh m = GetComponent<MeshFilter>()?.mesh;
				if (m == null || m.vertices.Length == 0) return base.bounds;
				Bounds local = m.Box(), b = new Bounds(transform.TransformPoint(local.min), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(new Vector3(
						(i & 1) == 0 ? local.min.x : local.max.x, (i & 2) == 0 ? local.min.y : local.max.y, (i & 4) == 0 ? local.min.z : local.max.z)));
				return b;
			}
		}
	}

	public partial class TrailRenderer : Renderer { }
}
