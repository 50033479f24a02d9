// Stand-in for the tk2d toolkit's text mesh: keeps its text and colour and prints the text when it changes or comes on screen.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	string _Text = "";
	public Color color = Color.white;

	public string text
	{
		get => _Text;
		set => _Text = Engine.ShowText(this, _Text, value);
	}

	void OnEnable() => Engine.ShowText(this, null, _Text);

	/// <summary>Rebuilds the mesh; with nothing drawn there is nothing to do.</summary>
	public void Commit() { }
}
