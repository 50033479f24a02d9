/*
 * Shows the bank balance through CurrencyTextAlign and redraws it on each OnBankChanged. Its
 * renderers are shown between StartRun and EndRun and hidden otherwise. The text is seeded from
 * the stored Unibiller balance at start, and every event subscription is removed when the object
 * is destroyed.
 */
using UnityEngine;

public class CurrencyCount : MonoBehaviour {

	public Game GameInstance;
	public BankManager Bank;
	public Renderer[] Renderers;
	private CurrencyTextAlign _Align;

	void Start () {
		_Align = GetComponent<CurrencyTextAlign>();
		GameInstance.StartRun += StartRun;
		GameInstance.EndRun += EndRun;
		Bank.OnBankChanged += OnBankChanged;

		decimal balance = Unibiller.GetCurrencyBalance("Orbs");
		OnBankChanged(balance);
	}

	void OnDestroy () {
		GameInstance.StartRun -= StartRun;
		GameInstance.EndRun -= EndRun;
		Bank.OnBankChanged -= OnBankChanged;
	}

	private void EndRun(Game.RunData data)
	{
		for (int i=0; i<Renderers.Length; ++i) {
			Renderers[i].enabled = false;
		}
	}

	private void StartRun()
	{
		for (int i=0; i<Renderers.Length; ++i) {
			Renderers[i].enabled = true;
		}
	}

	void OnBankChanged(decimal value)
	{
		_Align.WriteText(value);
	}
}
