// Stand-in for the engine's textures: a Texture2D holds its pixels in memory and encodes them as a real PNG.
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// The format and mipmap arguments are ignored in this stub.
	/// </summary>
	public enum TextureFormat { ARGB32 = 5 }

	public partial class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	/// <summary>Pixel (0, 0) is the bottom-left corner, as in the engine.</summary>
	public partial class Texture2D : Texture
	{
		Color[] _Pixels;

		public Texture2D(int width, int height) { this.width = width; this.height = height; _Pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>
		/// Writes outside the texture are dropped in this stub, whereas Unity clamps or repeats the
		/// coordinates by the wrap mode.
		/// </summary>
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) _Pixels[y * width + x] = c; }
		public Color GetPixel(int x, int y) => _Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		/// <summary>
		/// Apply does nothing in this stub; in Unity it uploads the pixel changes to the graphics
		/// card.
		/// </summary>
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; x++)
					{
						Color32 c = _Pixels[y * width + x];
						z.Write(new[] { c.r, c.g, c.b, c.a });
					}
				}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var head = new byte[13];
			BE(head, 0, (uint)width); BE(head, 4, (uint)height);
			head[8] = 8; head[9] = 6;
			Chunk(png, "IHDR", head);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BE(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[data.Length + 12];
			BE(b, 0, (uint)data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < b.Length - 4; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			BE(b, b.Length - 4, ~crc);
			s.Write(b);
		}
	}
}
