/*
 * On Awake, writes the local price and ISO currency code of one purchasable item into this text
 * mesh.
 */
using UnityEngine;

public class WritePrice : MonoBehaviour {
	
	private tk2dTextMesh _Text;

	private void Awake()
	{
		_Text = GetComponent<tk2dTextMesh> ();

		var item = Unibiller.GetPurchasableItemById("1709301348");
		decimal price = item.priceInLocalCurrency;
		string isoCode = item.isoCurrencySymbol;
		// The price is shown with two decimals and then the code, for example "0.99" followed by a
		// space and the code.
		string priceText = string.Format("{0:0.00} {1}",  price, isoCode);
		if(priceText != null && priceText != string.Empty)
		{
			_Text.text = priceText;
			_Text.Commit();
		}
	}
}
