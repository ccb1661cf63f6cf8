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
		a = GetComponent<AudioSource> ();
		
		DontDestroyOnLoad (gameObject);
	}

	public void OnMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
		{
			switch (pvi.ID) {
			case "9_souls":
				ADManager.AddToSouls (9);
				a.PlayOneShot (cash);
				break;
			case "27_souls":
				ADManager.AddToSouls (27);
				a.PlayOneShot (cash);
				break;
			case "48_souls":
				ADManager.AddToSouls (48);
				a.PlayOneShot (cash);
				break;
			case "100_souls":
				ADManager.AddToSouls (100);
				a.PlayOneShot (cash);
				break;
			case "250_souls":
				ADManager.AddToSouls (250);
				a.PlayOneShot (cash);
				break;
			case "15_spirits":
				ADManager.AddToSpirits (15);
				a.PlayOneShot (cash);
				break;
			case "45_spirits":
				ADManager.AddToSpirits (45);
				a.PlayOneShot (cash);
				break;
			case "80_spirits":
				ADManager.AddToSpirits (80);
				a.PlayOneShot (cash);
				break;
			case "165_spirits":
				ADManager.AddToSpirits (165);
				a.PlayOneShot (cash);
				break;
			case "335_spirits":
				ADManager.AddToSpirits (335);
				a.PlayOneShot (cash);
				break;
		}
	}
}
