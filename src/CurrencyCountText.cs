/*
 * Shows the balance, finding the BankManager through GlobalGameObject rather than a serialized
 * field. The text is seeded from the stored Unibiller balance.
 */
using UnityEngine;

public class CurrencyCountText : MonoBehaviour {

	BankManager _Bank;

	CurrencyTextAlign _Align;
	
	void Start () {
		_Bank = GlobalGameObject.GGO<BankManager>.Instance;
		_Align = GetComponent<CurrencyTextAlign>();
		
		_Bank.OnBankChanged += OnBankChanged;

		decimal balance = Unibiller.GetCurrencyBalance("Orbs");


		OnBankChanged(balance);
	}

	void OnDestroy()
	{
		// _Bank is set only in Start, so it is still null if the object is destroyed before Start
		// runs.
		if (_Bank!=null) {
			_Bank.OnBankChanged -= OnBankChanged;
		}
	}
	
	void OnBankChanged(decimal value)
	{
		_Align.WriteText(value);
	}
}
