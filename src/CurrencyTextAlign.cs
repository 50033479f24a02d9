/*
 * Writes a value into the TextMeshPro text, then places the coin icon beside it: on the right when
 * RightAligned is set, otherwise on the left.
 */
using UnityEngine;

public class CurrencyTextAlign : MonoBehaviour {

	public GameObject CoinIcon;
	public TMPro.TextMeshPro Text;
	public Vector3 CoinOffset;
	public bool RightAligned;

	// All the shit needed to align the coin properly.
	public Renderer Renderer;

	void Awake () {
	}
	
	public void WriteText(decimal val)
	{
		// ForceMeshUpdate below rebuilds the mesh immediately, so Renderer.bounds measures the new
		// text rather than the old one.
		Text.SetText("{0}", (float)val);
		Text.ForceMeshUpdate();
		float alignment = -1f;
		if (RightAligned) {
			alignment = 1;
		}
		// Dividing the world width by the lossy scale gives local units. Example: a width of 3 at
		// scale 0.5 places the icon 6 units out, plus CoinOffset.
		CoinIcon.transform.localPosition = ( new Vector3(alignment*Renderer.bounds.size.x/transform.lossyScale.x, 0, 0) + CoinOffset);
	}
	
	public void WriteText(string text)
	{
		Text.text = text;
		Text.ForceMeshUpdate();
		float alignment = -1f;
		if (RightAligned) {
			alignment = 1;
		}
		CoinIcon.transform.localPosition = ( new Vector3(alignment*Renderer.bounds.size.x/transform.lossyScale.x, 0, 0) + CoinOffset);
	}
}
