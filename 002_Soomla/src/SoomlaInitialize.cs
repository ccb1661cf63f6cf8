/*
 * Starts the Soomla store when the scene loads and turns each completed market purchase into an
 * in-game currency grant with a cash sound. Start subscribes OnMarketPurchase to the static
 * StoreEvents event and keeps this object alive across scene loads.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;
using System.Collections.Generic;

public class SoomlaInitialize : MonoBehaviour
{
	public AudioClip cash;
	private AudioSource a;
	private static Dictionary<string, int> nu;
		
	void Start ()
	{
		SoomlaStore.Initialize (new ClashIStoreAssets ());
		StoreEvents.OnMarketPurchase += OnMarketPurchase;
		// The purchase handler plays through this AudioSource, so the object needs one before the
		// first purchase arrives.
		a = GetComponent<AudioSource> ();
		
		// Without this, the object and its AudioSource would be destroyed on the next scene load,
		// even though the handler is still subscribed to the store event.
		DontDestroyOnLoad (gameObject);
	}

	public void OnMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
		{
			// Each matched item ID adds a fixed amount; for example, TWENTYSEVEN_SOULS_ID adds 27
			// souls. An ID with no case grants nothing and plays no sound.
			switch (pvi.ID) {
			case ClashIStoreAssets.NINE_SOULS_ID:
				ADManager.AddToSouls (9);
				a.PlayOneShot (cash);
				break;
			case ClashIStoreAssets.TWENTYSEVEN_SOULS_ID:
				ADManager.AddToSouls (27);
				a.PlayOneShot (cash);
				break;
			case ClashIStoreAssets.FORTYEIGHT_SOULS_ID:
				ADManager.AddToSouls (48);
				a.PlayOneShot (cash);
				break;
			case ClashIStoreAssets.ONEHUNDRED_SOULS_ID:
				ADManager.AddToSouls (100);
				a.PlayOneShot (cash);
				break;
			case ClashIStoreAssets.TWOHUNDREDFIFTY_SOULS_ID:
				ADManager.AddToSouls (250);
				a.PlayOneShot (cash);
				break;
			case ClashIStoreAssets.SPIRITS_15_ID:
				ADManager.AddToSpirits (15);
				a.PlayOneShot (cash);
				break;
			case ClashIStoreAssets.SPIRITS_45_ID:
				ADManager.AddToSpirits (45);
				a.PlayOneShot (cash);
				break;
			case ClashIStoreAssets.SPIRITS_80_ID:
				ADManager.AddToSpirits (80);
				a.PlayOneShot (cash);
				break;
			case ClashIStoreAssets.SPIRITS_165_ID:
				ADManager.AddToSpirits (165);
				a.PlayOneShot (cash);
				break;
			case ClashIStoreAssets.SPIRITS_335_ID:
				ADManager.AddToSpirits (335);
				a.PlayOneShot (cash);
				break;
		}
	}
}
