// Stand-in for Soomla Store: the store's registered items, the inventory (balances kept in KeyValueStorage) and the store events.
// There is no billing service here: a market purchase is cancelled, unpaid, unless a test sets SoomlaStore.BillingAnswersPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		/// <summary>Test only: only a test's own call may make the billing stand-in answer paid. Nothing in the game or
		/// the host sets it; by default every market purchase is cancelled.</summary>
		public static bool BillingAnswersPaid;

		/// <summary>Every registered currency, good and pack by ItemId.</summary>
		internal static readonly Dictionary<string, VirtualItem> Items = new Dictionary<string, VirtualItem>();

		public static void Initialize(IStoreAssets assets)
		{
			Items.Clear();
			foreach (VirtualItem item in assets.GetCurrencies()) Items[item.ItemId] = item;
			foreach (VirtualItem item in assets.GetGoods()) Items[item.ItemId] = item;
			foreach (VirtualItem item in assets.GetCurrencyPacks()) Items[item.ItemId] = item;
			if (BillingAnswersPaid) StoreEvents.RaiseBillingSupported();
			else StoreEvents.RaiseBillingNotSupported();
			StoreEvents.RaiseSoomlaStoreInitialized();
		}

		internal static void BuyMarketItem(PurchasableVirtualItem item)
		{
			StoreEvents.RaiseMarketPurchaseStarted(item);
			if (!BillingAnswersPaid)
			{
				Debug.Log("Soomla: no billing service; the market purchase of " + item.ItemId + " is cancelled");
				StoreEvents.RaiseMarketPurchaseCancelled(item);
				return;
			}
			// A currency pack bought here raises the pack's own balance by 1 and leaves its
			// currency untouched. Soomla instead gives CurrencyAmount of the currency named by
			// CurrencyItemId.
			StoreInventory.GiveItem(item.ItemId, 1);
			StoreEvents.RaiseMarketPurchase(item, "", new Dictionary<string, string>());
			StoreEvents.RaiseItemPurchased(item, "");
		}
	}

	public static class StoreInventory
	{
		static string Key(string itemId) { return "balance." + itemId; }

		/// <summary>0 for an item never given.</summary>
		public static int GetItemBalance(string itemId)
		{
			int balance;
			// An id never registered through Initialize still reads a balance here, 0 until it is
			// given. Soomla's StoreInventory throws VirtualItemNotFoundException for such an id.
			return int.TryParse(KeyValueStorage.GetValue(Key(itemId)), out balance) ? balance : 0;
		}

		public static void GiveItem(string itemId, int amount) { Change(itemId, amount); }

		public static void TakeItem(string itemId, int amount) { Change(itemId, -amount); }

		public static void BuyItem(string itemId)
		{
			VirtualItem found;
			PurchasableVirtualItem item = SoomlaStore.Items.TryGetValue(itemId, out found) ? found as PurchasableVirtualItem : null;
			if (item == null)
			{
				Debug.LogError("Soomla: no purchasable item with id " + itemId);
				return;
			}
			StoreEvents.RaiseItemPurchaseStarted(item);
			if (item.PurchaseType is PurchaseWithMarket) SoomlaStore.BuyMarketItem(item);
		}

		// A balance never goes below 0. An id not registered keeps a balance of its own.
		static void Change(string itemId, int amount)
		{
			VirtualItem item;
			SoomlaStore.Items.TryGetValue(itemId, out item);
			int old = GetItemBalance(itemId);
			int balance = Math.Max(0, old + amount);
			KeyValueStorage.SetValue(Key(itemId), balance.ToString());
			if (item is VirtualCurrency) StoreEvents.RaiseCurrencyBalanceChanged((VirtualCurrency)item, balance, balance - old);
			else if (item is VirtualGood) StoreEvents.RaiseGoodBalanceChanged((VirtualGood)item, balance, balance - old);
		}
	}

	public static class StoreEvents
	{
#pragma warning disable 0067 // refunds, upgrades and restoring happen only through a billing service, which is not here
		public static event Action<PurchasableVirtualItem> OnMarketRefund;
		public static event Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
		public static event Action OnRestoreTransactionsStarted;
		public static event Action<bool> OnRestoreTransactionsFinished;
#pragma warning restore 0067
		public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static event Action OnBillingSupported;
		public static event Action OnBillingNotSupported;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static event Action<PurchasableVirtualItem> OnItemPurchaseStarted;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static event Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static event Action OnSoomlaStoreInitialized;

		/// <summary>Host only: forgets every handler, as a fresh start of the game does.</summary>
		public static void Reset()
		{
			OnMarketPurchase = null; OnItemPurchased = null; OnBillingSupported = null; OnBillingNotSupported = null;
			OnMarketPurchaseStarted = null; OnItemPurchaseStarted = null; OnMarketPurchaseCancelled = null;
			OnCurrencyBalanceChanged = null; OnGoodBalanceChanged = null; OnSoomlaStoreInitialized = null;
		}

		internal static void RaiseMarketPurchase(PurchasableVirtualItem i, string payload, Dictionary<string, string> extra)
		{ if (OnMarketPurchase != null) OnMarketPurchase(i, payload, extra); }
		internal static void RaiseItemPurchased(PurchasableVirtualItem i, string payload) { if (OnItemPurchased != null) OnItemPurchased(i, payload); }
		internal static void RaiseBillingSupported() { if (OnBillingSupported != null) OnBillingSupported(); }
		internal static void RaiseBillingNotSupported() { if (OnBillingNotSupported != null) OnBillingNotSupported(); }
		internal static void RaiseMarketPurchaseStarted(PurchasableVirtualItem i) { if (OnMarketPurchaseStarted != null) OnMarketPurchaseStarted(i); }
		internal static void RaiseItemPurchaseStarted(PurchasableVirtualItem i) { if (OnItemPurchaseStarted != null) OnItemPurchaseStarted(i); }
		internal static void RaiseMarketPurchaseCancelled(PurchasableVirtualItem i) { if (OnMarketPurchaseCancelled != null) OnMarketPurchaseCancelled(i); }
		internal static void RaiseCurrencyBalanceChanged(VirtualCurrency c, int balance, int added)
		{ if (OnCurrencyBalanceChanged != null) OnCurrencyBalanceChanged(c, balance, added); }
		internal static void RaiseGoodBalanceChanged(VirtualGood g, int balance, int added)
		{ if (OnGoodBalanceChanged != null) OnGoodBalanceChanged(g, balance, added); }
		internal static void RaiseSoomlaStoreInitialized() { if (OnSoomlaStoreInitialized != null) OnSoomlaStoreInitialized(); }
	}
}
