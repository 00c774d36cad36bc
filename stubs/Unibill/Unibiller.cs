// Stand-in for Unibill's Unibiller: a virtual currency ledger in PlayerPrefs and no store.
using System;
using UnityEngine;

public static class Unibiller
{
	public static Action<PurchasableItem> onPurchaseComplete;

	public static void Initialise ()
	{
	}

	public static decimal GetCurrencyBalance (string id)
	{
		return PlayerPrefs.GetInt("currency." + id);
	}

	public static void CreditBalance (string id, decimal amount)
	{
		// The int cast drops any fraction, so balances hold only whole units, unlike Unibill's
		// decimal ledger.
		PlayerPrefs.SetInt("currency." + id, (int)(GetCurrencyBalance(id) + amount));
	}

	public static void DebitBalance (string id, decimal amount)
	{
		CreditBalance(id, -amount);
	}

	public static void initiatePurchase (string id)
	{
		Debug.Log("Unibill: no store is reachable, " + id + " was not bought.");
	}
}
