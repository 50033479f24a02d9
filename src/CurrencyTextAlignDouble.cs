/*
 * Works like CurrencyTextAlign, but formats numbers with digit grouping and places two coin icons
 * around the text: the first on the left, the second on the right.
 */
using UnityEngine;

public class CurrencyTextAlignDouble : MonoBehaviour {

	public GameObject[] CoinIcon;
	public TMPro.TextMeshPro Text;
	public Vector3[] CoinOffset;
	
	// All the shit needed to align the coin properly.
	public Renderer Renderer;
	
	void Awake () {
	}
	
	public void WriteText(decimal val)
	{
		// "#,##0" rounds away the decimals and groups digits, so 12345.6 becomes "12,346" under a
		// culture that uses commas.
		Text.text = val.ToString("#,##0");
		Text.ForceMeshUpdate();
		UpdateCoins();
	}
	
	public void WriteText(string text)
	{
		Text.text = text;
		Text.ForceMeshUpdate();
		UpdateCoins();
	}

	private void UpdateCoins()
	{
		for (int i=0; i<2; ++i) {
			float alignment = 1f;
			if (i == 0) {
				alignment = -1f;
			}
			// Each icon sits half the text's local width from the centre. Both arrays need at
			// least two entries.
			CoinIcon[i].transform.localPosition = ( new Vector3(alignment*Renderer.bounds.size.x/transform.lossyScale.x/2, 0, 0) + CoinOffset[i]);
		}
	}
}
