/*
 * Starts the Soomla store with the ClashIStoreAssets catalogue and attaches one handler to each
 * store event it names. Start calls Initialize first and adds the handlers afterwards. Nearly
 * every handler is an empty placeholder. Only onItemPurchased does any work, and it reads one
 * item's inventory balance.
 */
using System.Collections.Generic;
using UnityEngine;

public class Billing : MonoBehaviour {
	// Use this for initialization
	void Start () {

		Soomla.Store.SoomlaStore.Initialize(new Soomla.ClashIStoreAssets());
		// Each run of Start adds one more subscription per event, and nothing in this class
		// removes them.
		Soomla.Store.StoreEvents.OnMarketPurchase += onMarketPurchase;
		Soomla.Store.StoreEvents.OnMarketRefund += onMarketRefund;
		Soomla.Store.StoreEvents.OnItemPurchased += onItemPurchased;
		Soomla.Store.StoreEvents.OnGoodUpgrade += onGoodUpgrade;
		Soomla.Store.StoreEvents.OnBillingSupported += onBillingSupported;
		Soomla.Store.StoreEvents.OnBillingNotSupported += onBillingNotSupported;
		Soomla.Store.StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
		Soomla.Store.StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
		Soomla.Store.StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
		Soomla.Store.StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
		Soomla.Store.StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		Soomla.Store.StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
		Soomla.Store.StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		Soomla.Store.StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
	}

	public void onMarketPurchase(Soomla.Store.PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
	}
	public void onMarketRefund(Soomla.Store.PurchasableVirtualItem pvi) {
	}
	public void onItemPurchased(Soomla.Store.PurchasableVirtualItem pvi, string payload) {
		// This checks the fixed id android.test.purchased, not the item in pvi, so every purchase
		// tests that same balance. A balance above zero only prints a log line.
		int balance = Soomla.Store.StoreInventory.GetItemBalance ("android.test.purchased");
		if (balance > 0) {
			print("IFDGH");
		}

	}
	public void onGoodUpgrade(Soomla.Store.VirtualGood good, Soomla.Store.UpgradeVG currentUpgrade) {
	}
	public void onBillingSupported() {
	}
	public void onBillingNotSupported() {
	}
	public void onMarketPurchaseStarted(Soomla.Store.PurchasableVirtualItem pvi) {
	}
	public void onItemPurchaseStarted(Soomla.Store.PurchasableVirtualItem pvi) {
	}
	public void onMarketPurchaseCancelled(Soomla.Store.PurchasableVirtualItem pvi) {
	}
	public void onCurrencyBalanceChanged(Soomla.Store.VirtualCurrency virtualCurrency, int balance, int amountAdded) {
	}
	public void onGoodBalanceChanged(Soomla.Store.VirtualGood good, int balance, int amountAdded) {
	}
	public void onRestoreTransactionsStarted() {
	}
	public void onRestoreTransactionsFinished(bool success) {
	}
	public void onSoomlaStoreInitialized() {
	}
}
