// Stand-in for the Unibill in-app purchase plugin for Unity (Unibiller and its types), written for this
// project: a store with nothing paid for; purchases fail, restores succeed with nothing restored.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The result of initialising the biller.
/// </summary>
public enum UnibillState
{
	SUCCESS,
	SUCCESS_WITH_ERRORS
}

/// <summary>
/// A product the store sells, known by its id.
/// </summary>
public class PurchasableItem
{
	public PurchasableItem(string id, string name)
	{
		Id = id;
		this.name = name;
	}

	public string Id { get; private set; }

	public string name { get; private set; }
}

/// <summary>
/// A completed purchase.
/// </summary>
public class PurchaseEvent
{
	public PurchasableItem PurchasedItem { get; private set; }
}

/// <summary>
/// The biller. Events are raised at once, during the call that causes them.
/// </summary>
public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchasableItem> onPurchaseDeferred;
	public static event Action<PurchasableItem> onPurchaseRefunded;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<bool> onTransactionsRestored;

	private static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();

	public static bool Initialised { get; private set; }

	/// <summary>
	/// Starts the biller with the given products (null: the ones the store already knows, which here
	/// are those asked about so far) and raises onBillerReady(SUCCESS).
	/// </summary>
	public static void Initialise(IList<PurchasableItem> runtimeProducts)
	{
		if (runtimeProducts != null)
		{
			foreach (PurchasableItem item in runtimeProducts)
			{
				if (item != null && item.Id != null)
				{
					items[item.Id] = item;
				}
			}
		}
		Initialised = true;
		Debug.Log("Unibill: initialised (" + items.Count + " products known)");
		onBillerReady?.Invoke(UnibillState.SUCCESS);
	}

	/// <summary>
	/// How many times the product has been bought: nothing is ever paid for here.
	/// </summary>
	public static int GetPurchaseCount(string productId)
	{
		return 0;
	}

	/// <summary>
	/// The product with this id (made known to the store on first ask).
	/// </summary>
	public static PurchasableItem GetPurchasableItemById(string productId)
	{
		if (productId == null)
		{
			return null;
		}
		PurchasableItem item;
		if (!items.TryGetValue(productId, out item))
		{
			item = new PurchasableItem(productId, productId);
			items[productId] = item;
		}
		return item;
	}

	/// <summary>
	/// Asks to buy a product. Nothing can be paid for here, so onPurchaseFailed is raised for it.
	/// </summary>
	public static void initiatePurchase(string productId, string developerPayload)
	{
		PurchasableItem item = GetPurchasableItemById(productId);
		Debug.Log("Unibill: purchase of \"" + productId + "\" requested" + (Initialised ? string.Empty : " before initialisation") + "; no payment possible, failed");
		onPurchaseFailed?.Invoke(item);
	}

	/// <summary>
	/// Restores earlier purchases: there are none, and the restore succeeds.
	/// </summary>
	public static void restoreTransactions()
	{
		Debug.Log("Unibill: restore transactions requested; nothing to restore");
		onTransactionsRestored?.Invoke(true);
	}
}
