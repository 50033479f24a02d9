// Stand-in for the Unibill billing plug-in: a small product list, purchases answer unpaid unless a test sets TestPays, currencies kept in PlayerPrefs.
using System;
using System.Globalization;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
	public string Id { get; private set; }
	public decimal priceInLocalCurrency { get; private set; }
	public string isoCurrencySymbol { get; private set; }

	public PurchasableItem(string id, decimal price, string iso) { Id = id; priceInLocalCurrency = price; isoCurrencySymbol = iso; }
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem { get; private set; }
	public PurchaseEvent(PurchasableItem item) { PurchasedItem = item; }
}

public static class Unibiller
{
	/// <summary>The store's products: the ids that the game's code names (premium types and the remove-ads id).</summary>
	static readonly PurchasableItem[] Items =
	{
		new PurchasableItem("Coins20k", 0.99m, "USD"),
		new PurchasableItem("Coins50k", 1.99m, "USD"),
		new PurchasableItem("Coins100k", 2.99m, "USD"),
		new PurchasableItem("Coins250k", 4.99m, "USD"),
		new PurchasableItem("Doubler", 2.99m, "USD"),
		new PurchasableItem("1709301348", 0.99m, "USD"),
	};

	/// <summary>Set only by a test: purchases then complete as paid. Otherwise every purchase fails unpaid.</summary>
	public static bool TestPays;

	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<bool> onTransactionsRestored;

	/// <summary>A new start: no handler from an earlier one, and unpaid again.</summary>
	internal static void Reset()
	{
		TestPays = false;
		onBillerReady = null; onPurchaseComplete = null; onPurchaseCompleteEvent = null;
		onPurchaseFailed = null; onPurchaseCancelled = null; onTransactionsRestored = null;
	}

	public static void Initialise()
	{
		Debug.Log("Unibill: ready, " + Items.Length + " products");
		onBillerReady?.Invoke(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string id) => Array.Find(Items, i => i.Id == id);

	public static void initiatePurchase(string id, string developerPayload)
	{
		PurchasableItem item = GetPurchasableItemById(id);
		if (item == null || !TestPays)
		{
			Debug.Log("Unibill: purchase of " + id + (item == null ? " failed: unknown product" : " failed: not paid"));
			onPurchaseFailed?.Invoke(item);
			return;
		}
		Debug.Log("Unibill: purchased " + id);
		onPurchaseComplete?.Invoke(item);
		onPurchaseCompleteEvent?.Invoke(new PurchaseEvent(item));
	}

	public static void restoreTransactions()
	{
		Debug.Log("Unibill: restore finished, nothing to restore");
		onTransactionsRestored?.Invoke(true);
	}

	static string Key(string currency) => "Unibill." + currency;

	public static decimal GetCurrencyBalance(string currency) =>
		decimal.TryParse(PlayerPrefs.GetString(Key(currency), "0"), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d) ? d : 0m;

	static void SetBalance(string currency, decimal value)
	{
		PlayerPrefs.SetString(Key(currency), value.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	public static void CreditBalance(string currency, decimal amount) => SetBalance(currency, GetCurrencyBalance(currency) + amount);

	/// <summary>False, and nothing taken, when the balance does not cover the amount.</summary>
	public static bool DebitBalance(string currency, decimal amount)
	{
		decimal balance = GetCurrencyBalance(currency);
		if (balance < amount) return false;
		SetBalance(currency, balance - amount);
		return true;
	}
}
