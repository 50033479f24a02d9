/*
 * Asks Unibiller to restore earlier transactions when this tk2d UI item is clicked.
 */
using UnityEngine;

public class RestorePurchasesButton : MonoBehaviour
{
	private tk2dUIItem _tk2dUIItem;
	void Start ()
	{
		_tk2dUIItem = GetComponent<tk2dUIItem>();
		_tk2dUIItem.OnClick += HandleOnClick;
	}

	void HandleOnClick ()
	{
		Unibiller.restoreTransactions();
	}	
}
