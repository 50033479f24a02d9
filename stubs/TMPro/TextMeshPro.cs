// Stand-in for TextMeshPro's text component: keeps its text, colour and size, prints the text when it changes or comes on screen and measures it roughly.
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : MonoBehaviour
	{
		string _Text = "";
		public Color color = Color.white;
		public float fontSize = 36;
		/// <summary>Width of the text box in world units.</summary>
		public float lineLength;

		public string text
		{
			get => _Text;
			set => _Text = Engine.ShowText(this, _Text, value);
		}

		void OnEnable() => Engine.ShowText(this, null, _Text);

		/// <summary>Writes value into each "{0}" of format; "{0:2}" gives two decimals.</summary>
		public void SetText(string format, float value) =>
			text = Regex.Replace(format, @"\{0(?::(\d+))?\}", m => value.ToString(m.Groups[1].Success ? "F" + m.Groups[1].Value : "G", CultureInfo.InvariantCulture));

		/// <summary>Lays the text out; with nothing drawn, bounds are measured when read.</summary>
		public void ForceMeshUpdate() { }

		/// <summary>Local box of the text centred on the object: a character is half the font size wide, a line the font size high, in tenths of a unit.</summary>
		public Bounds bounds
		{
			get
			{
				string[] lines = _Text.Split('\n');
				int longest = 0;
				foreach (string l in lines) longest = Mathf.Max(longest, l.Length);
				return new Bounds(Vector3.zero, new Vector3(longest * fontSize * 0.05f, (_Text.Length == 0 ? 0 : lines.Length) * fontSize * 0.1f, 0));
			}
		}
	}
}
