/*
 * Keeps the player's "Orbs" balance through Unibiller. Coins collected in a run raise the shown
 * Balance at once but reach Unibiller only in one credit when the run ends. Shop Debit and Credit
 * change both right away. Every change raises OnBankChanged with the new balance.
 */
using UnityEngine;

public class BankManager : MonoBehaviour {

	public System.Action<decimal> OnBankChanged;
	public Game GameInstance;
	public CurrencyManager Manager;
	public decimal Balance { get; private set; }

	private decimal _Accumulated;
	/// <summary>
	/// Multiplier applied to collected coin values. StartRun sets it to 2 when the "Doubler"
	/// preference is above zero, so a coin of value 5 then adds 10.
	/// </summary>
	private decimal _IncomeScale = 1.0m;

	// Use this for initialization
	void Start () {
		GameInstance.EndRun += EndRun;
		GameInstance.StartRun += StartRun;
		Balance = Unibiller.GetCurrencyBalance("Orbs");
		Manager.OnCoinCollected += OnCoinCollected;
	}

	public void StartRun()
	{
		int doubleValue = PlayerPrefs.GetInt("Doubler", 0);
		if (doubleValue > 0)
		{
			_IncomeScale = 2.0m;
		}
	}

	private void EndRun(Game.RunData runData)
	{
		// Pays out the whole run's takings in one Unibiller credit, then clears the running total
		// so it is not paid again at the next run's end.
		Unibiller.CreditBalance("Orbs", _Accumulated);
		_Accumulated = 0;
	}

	private void OnCoinCollected(Currency coin)
	{
		_Accumulated += coin.Value*_IncomeScale;
		Balance += coin.Value*_IncomeScale;

		if (OnBankChanged!=null) {
			OnBankChanged(Balance);
		}
	}

	#region Currency Shop Interaction APIs
	public void Debit(decimal value) {
		Balance -= value;

		Unibiller.DebitBalance("Orbs", value);

		if (OnBankChanged!=null) {
			OnBankChanged(Balance);
		}
	}

	public void Credit(decimal value) {
		Balance += value;
		Unibiller.CreditBalance("Orbs", value);

		if (OnBankChanged!=null) {
			OnBankChanged(Balance);
		}
	}
	#endregion
}
