// Stand-in for Unibill's Unibiller: billing is not rebuilt. The items come from the store inventory that ships
// with the game's data; a purchase stays pending and nothing is bought unless a test completes it.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class Unibiller
{
	private static Dictionary<string, PurchasableItem> mItems = new Dictionary<string, PurchasableItem>();
	private static Dictionary<string, int> mPurchaseCounts = new Dictionary<string, int>();
	private static PurchasableItem mPendingPurchase = null;

	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;

	//! Reads the store inventory and reports ready (a critical error when there is none).
	public static void Initialise()
	{
		mItems.Clear();
		TextAsset inventory = Resources.Load("unibillInventory", typeof(TextAsset)) as TextAsset;
		UnibillState state = UnibillState.CRITICAL_ERROR;
		if(inventory != null)
		{
			using(JsonDocument document = JsonDocument.Parse(inventory.text))
			{
				foreach(JsonElement item in document.RootElement.GetProperty("items").EnumerateArray())
				{
					string id = item.GetProperty("id").GetString();
					PurchaseType type = (PurchaseType)Enum.Parse(typeof(PurchaseType), item.GetProperty("type").GetString());
					mItems[id] = new PurchasableItem(id, type, item.GetProperty("price").GetString());
				}
			}
			state = UnibillState.SUCCESS;
		}
		Debug.Log("Unibill: initialised with " + mItems.Count + " items: " + state);
		if(onBillerReady != null)
		{
			onBillerReady(state);
		}
	}

	public static PurchasableItem GetPurchasableItemById(string inId)
	{
		PurchasableItem item = null;
		mItems.TryGetValue(inId, out item);
		return item;
	}

	public static int GetPurchaseCount(string inId)
	{
		int count = 0;
		mPurchaseCounts.TryGetValue(inId, out count);
		return count;
	}

	//! Opens a purchase that stays pending until a test completes, cancels or fails it.
	public static void initiatePurchase(string inId)
	{
		PurchasableItem item = GetPurchasableItemById(inId);
		if(item == null)
		{
			Debug.LogWarning("Unibill: unknown item " + inId);
			if(onPurchaseFailed != null)
			{
				onPurchaseFailed(null);
			}
			return;
		}
		mPendingPurchase = item;
		Debug.Log("Unibill: purchase of " + item.Id + " (" + item.localizedPriceString + ") waits for the store");
	}

	//! Gives back every completed non-consumable, then reports the restore done.
	public static void restoreTransactions()
	{
		foreach(PurchasableItem item in mItems.Values)
		{
			if(item.PurchaseType == PurchaseType.NonConsumable && GetPurchaseCount(item.Id) > 0 && onPurchaseComplete != null)
			{
				onPurchaseComplete(item);
			}
		}
		if(onTransactionsRestored != null)
		{
			onTransactionsRestored(true);
		}
	}

	// Test hooks: nothing in the game calls these.

	//! The purchase waiting for the store, or null.
	public static PurchasableItem PendingPurchase
	{
		get { return mPendingPurchase; }
	}

	//! The store takes the payment: counts the item and fires onPurchaseComplete. False when nothing is pending.
	public static bool CompletePendingPurchase()
	{
		PurchasableItem item = TakePendingPurchase();
		if(item == null)
		{
			return false;
		}
		mPurchaseCounts[item.Id] = GetPurchaseCount(item.Id) + 1;
		if(onPurchaseComplete != null)
		{
			onPurchaseComplete(item);
		}
		return true;
	}

	//! The player cancels at the store: fires onPurchaseCancelled. False when nothing is pending.
	public static bool CancelPendingPurchase()
	{
		PurchasableItem item = TakePendingPurchase();
		if(item != null && onPurchaseCancelled != null)
		{
			onPurchaseCancelled(item);
		}
		return item != null;
	}

	//! The store fails the payment: fires onPurchaseFailed. False when nothing is pending.
	public static bool FailPendingPurchase()
	{
		PurchasableItem item = TakePendingPurchase();
		if(item != null && onPurchaseFailed != null)
		{
			onPurchaseFailed(item);
		}
		return item != null;
	}

	//! Forgets items, purchases, the pending purchase and every subscriber, as a fresh process.
	public static void Reset()
	{
		mItems.Clear();
		mPurchaseCounts.Clear();
		mPendingPurchase = null;
		onBillerReady = null;
		onTransactionsRestored = null;
		onPurchaseComplete = null;
		onPurchaseCancelled = null;
		onPurchaseFailed = null;
	}

	private static PurchasableItem TakePendingPurchase()
	{
		PurchasableItem item = mPendingPurchase;
		mPendingPurchase = null;
		if(item != null)
		{
			Debug.Log("Unibill: purchase of " + item.Id + " answered");
		}
		return item;
	}
}
