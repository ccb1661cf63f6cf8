using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;


/// <summary>
/// Persistent singleton for AdColony zone setup, ad callbacks, XP and level, currency balances and
/// Photon stat boosts. Most state is static, so every instance shares it.
/// </summary>
public class ADManager : MonoBehaviour {
	
	private static ADManager _instance;
	/// <summary>
	/// Photon player custom property names for the three boosts; ResetUpgrades removes exactly
	/// these keys.
	/// </summary>
	public const string HealthKey = "H";
	public const string DamageKey = "DA";
	public const string DefenseKey = "DE";
	public string version = "1.0";
    public string appId = "YOUR_ADCOLONY_APP_ID";
	
	public int onVideoFinishedCounter = 0;
	public int onVideoFinishedWithInfoCounter = 0;
	public int onV4VCResultCounter = 0;
	public int onAdAvailabilityChangeCounter = 0;
	
	// A dictionary of core video zones. This is your core
	// collection of video zones. HINT
	// KEY: This is your "SUPER" key which allows you to quickly access the video zoneId
	// quickly in code. This is to be used in all the *API calls*
	// VALUE: This is an object that returns the internal zoneId used by the API 
	// AND the type of ad you want to serve - Interstitial, or V4VC (Video 4 Virtual Currency.)
	public Dictionary<string, ADCVideoZone> videoZones = new Dictionary<string, ADCVideoZone>();
	
	/// <summary>
	/// Instance field reached through Instance, held in memory only and never saved.
	/// </summary>
	public int regularCurrency = 0;
	
	/*
	 * This is the core currency of the game, or the standard amount.
	 * 
	 * MaxXP starts at a value of 50.
	 * 10 more is added to this amount with every level up.
	 */
	public static int maxXP = 50;
	/// <summary>
	/// Loaded from the Soomla inventory in Start; the Add methods below write to the inventory, not
	/// to these fields.
	/// </summary>
	public static int spirits = 0;
	/// <summary>
	/// Per-instance copy of spirits, refreshed every frame so it shows in the Inspector, which does
	/// not show static fields.
	/// </summary>
	public int spiritsRep = 0;
	public static int souls = 0;
	public static int energy = 0;
	public static int level = 1;
	public static int XP = 0;
	public static int curXP = 0;
	public static float soulsRep = 0;
	public static float maxXPRep = 0;
	public static float xpRep = 0;
	public bool h;
	public bool da;
	public bool de;
	private DateTime BuyTime;
	private bool checkTime;
	/// <summary>
	/// Set by UpgradeLevel and cleared at Start and in OnLeftRoom, so it marks a level gained since
	/// then.
	/// </summary>
	public static bool leveledUp = false;
	
	/// <summary>
	/// Finds an ADManager in the scene, or creates a GameObject with one, so the static helpers
	/// always have an instance to use.
	/// </summary>
	public static ADManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(ADManager)) as ADManager;
				if(_instance == null)
				{
					GameObject go = new GameObject("ADManager");
					_instance = go.AddComponent<ADManager>();
				}
			}
			return _instance;
		}
	}
	
	/*
	 * Returns a counter for the specific event type you'd like, since the app started. 
	 * 
	 * Usage: 
	 * This counter will start at 0 and increment upon specific events
	 *  when started. The current events are:
	 *   1) "VideoFinished"
	 *   2) "VideoFinishedWithInfo",
	 *   3) "V4VC"
	 *   4) "AdAvailable"
	 * 
	 */
	public int GetCounter(string counterName){
		// An unknown name returns -1, which callers can tell apart from a real count of zero.
		switch (counterName) {
		case "VideoFinished":
			return onVideoFinishedCounter;
		case "VideoFinishedWithInfo":
			return onVideoFinishedWithInfoCounter;
		case "V4VC":
			return onV4VCResultCounter;
		case "AdAvailable":
			return onAdAvailabilityChangeCounter;
		}
		return -1;
	}	
	
	#region Standard Unity Methods
	/*
	 * 
	 * Standard Unity Methods
	 * 
	 */
	
	
	
	// Called when the script instance is being loaded.
	// Set up our previously constructed video zone dictionary.
	// Load the AdColony plugin. 
	// Subscribe to all AdColony event methods.
	// DontDestroy on Load.
	void Awake()
	{
		// A second manager, such as the one a reloaded scene brings, goes at once, so the static
		// AdColony events keep one set of handlers.
		if(_instance != null && _instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		_instance = this;

		// The zone dictionary is filled before AdColony.Configure reads its ids;
		// ConfigureADCPlugin does both, in that order.
		ConfigureADCPlugin ();

		AddOnVideoStartedMethod(OnVideoStarted);
		AddOnVideoFinishedMethod(OnVideoFinished);
		AddOnVideoFinishedWithInfoMethod(OnVideoFinishedWithInfo);
		AddOnV4VCResultMethod(OnV4VCResult);
		AddOnAdAvailabilityChangeMethod(OnAdAvailabilityChange);

		// Kept across scene loads so the static AdColony event handlers keep pointing at a live
		// object.
		DontDestroyOnLoad(this.gameObject);
	}
	
	
	// Use this for initialization
	void Start () 
	{
		int InitialBalanceCurXP = GamePlayerPrefs.GetInt("XPBalance", 0); //This starts it at zero :) finally!!!!!!
		int InitialBalanceMaxXP = GamePlayerPrefs.GetInt("MXPBalance", maxXP);
		// With nothing saved, the threshold and level keep the field initializers of 50 and 1.
		int InitialBalanceLevel = GamePlayerPrefs.GetInt("Level", level);
		souls = Soomla.Store.StoreInventory.GetItemBalance(Soomla.ClashIStoreAssets.SOULS.ItemId);
		spirits = Soomla.Store.StoreInventory.GetItemBalance(Soomla.ClashIStoreAssets.SPIRITS.ItemId);
		curXP = InitialBalanceCurXP;
		maxXP = InitialBalanceMaxXP;
		level = InitialBalanceLevel;
		energy = GamePlayerPrefs.GetInt("EnergyBalance", 0);
		leveledUp = false;
	}

	/// <summary>
	/// Each boost sets its key to 1 on the local Photon player, where other clients can read it;
	/// ResetUpgrades clears them.
	/// </summary>
	public static void HealthIncrease()
	{
			Hashtable properties = new Hashtable();
			properties.Add(ADManager.HealthKey, 1);
			PhotonNetwork.player.SetCustomProperties(properties);
	}

	public static void DamageIncrease()
	{
			Hashtable properties = new Hashtable();
			properties.Add(ADManager.DamageKey, 1);
			PhotonNetwork.player.SetCustomProperties(properties);
	}

	public static void DefenseIncrease()
	{
			Hashtable properties = new Hashtable();
			properties.Add(ADManager.DefenseKey, 1);
			PhotonNetwork.player.SetCustomProperties(properties);
	}
	

	// Called on each frame by the Unity engine.
	// Update credits in case of any earn, and check for buy of hour damage
	void Update () 
	{
		spiritsRep = spirits;
		xpRep = curXP;
		maxXPRep = maxXP;
		
		// Checked every frame. UpgradeLevel sets curXP to 0, so surplus XP is dropped: curXP 65
		// with maxXP 50 gives one level, curXP 0 and maxXP 60.
		if(curXP >= maxXP){
			
			UpgradeLevel();
		}
		// Runs only after BuyHourDamage has set checkTime.
		if(checkTime){
			HourDamageCheck();
		}
	
		print ("Level : " + level.ToString());
		print ("MaxXp : " + maxXP.ToString());
	}
	#endregion
	
	#region Booster stuff
	/*
	 * 
	 * Booster Stuff
	 * 
	 */

	public void BuyHourDamage()
	{
		BuyTime = System.DateTime.Now;
		checkTime = true;
	}

	/*
	 * Check method for the new hour damage booster. Finds the time passed
	 * since you bought the booster, and when it is great enough,
	 * your reward is taken away. 
	 */
	public void HourDamageCheck()
	{
		// TotalHours counts every hour since the purchase; the reward goes once, an hour on.
		if(System.DateTime.Now.Subtract(BuyTime).TotalHours >= 1)
		{
			Debug.Log("Take Away Reward");
			checkTime = false;
		}
	}
	#endregion

	#region Music
	/// <summary>
	/// Finds the music by GameObject name; does nothing if no object with that name is in the
	/// scene.
	/// </summary>
	public void Pause()
	{
		GameObject musicObject = GameObject.Find("MusicGameObject");
		if(musicObject != null)
		{
			musicObject.GetComponent<AudioSource>().Pause();
		}
	}

	/// <summary>
	/// Counterpart to Pause, called by both video-finished handlers; same lookup by name.
	/// </summary>
	public void Resume()
	{
		GameObject musicObject = GameObject.Find("MusicGameObject");
		if(musicObject != null)
		{
			musicObject.GetComponent<AudioSource>().Play();
		}
	}
	#endregion

    #region ADC Plugin
    /* -------------------------
 * ADC Plugin
 * ------------------------- */

    /*
     *     
     * 
     * Begin configuring, setting up the application with the plugin.
     */
    public void ConfigureADCPlugin(){
		// Configure ad zones.
		ConfigureZones ();
		// Finalize configuration of the plugin.
		// set orientation and appId, then add a video Ad zone
		AdColony.Configure(version, appId, GetVideoZoneIdsAsStringArray());
	}
                          
	
	/*
	 * Configure your ad network and video zones here. :)
	 * 
	 * 
	 */
	public void ConfigureZones(){
		// Replaces any appId set in the Inspector before ConfigureADCPlugin passes it to
		// AdColony.Configure.
		appId = "YOUR_ADCOLONY_APP_ID";
		
		// Add a new video ad zone. The first parameter is the ID you want to reference later, see below
		// for playing an ad. The second parameter is the raw zoneId generated from the AdColony CPanel.
		AddZoneToManager("VideoZone1", "YOUR_VIDEO_ZONE_ID_1", ADCVideoZoneType.Interstitial);
		// Keys are lowercased on insert, so "VideoZone2" and "videozone2" refer to the same entry.
		AddZoneToManager("VideoZone2", "YOUR_VIDEO_ZONE_ID_2", ADCVideoZoneType.Interstitial);
		AddZoneToManager("V4VCZone1", "YOUR_V4VC_ZONE_ID", ADCVideoZoneType.V4VC);
	}
	#endregion
	
	
	#region AdColonyEvents
	
	/// <summary>
	/// Music stays paused while the ad plays; the finish handlers resume it.
	/// </summary>
	private void OnVideoStarted()
	{
		Pause();
	}
	
	//This tells us that the video has finished playing a video Ad.
	// Called when a video has finished playing
	private void OnVideoFinished(bool adWasShown)
	{
		// Counters only grow for the life of the app; GetCounter reads them.
		onVideoFinishedCounter++;
		Debug.Log ("On Video Finished Counter " + onVideoFinishedCounter);
		Debug.Log ("On Video Finished, and Ad was shown: " + adWasShown);
		
		// ** Resume your game and any audio in this method. **
		Resume();
	}
	
	// Called when a video has finished playing. A few things differ from 
	// OnVideoFinished() in that an instance of AdColonyAd is sent as a parameter,
	// giving you more details about the video played, and when to notify the AdColony Backend
	// a transaction has finished and award currency to the user.
	private void OnVideoFinishedWithInfo(AdColonyAd ad)
	{
		onVideoFinishedWithInfoCounter++;
		Debug.Log ("On Video Finished With Info, ad Played: " + ad.toString());
					
		// A purchase is reported back to AdColony only for ads that have iapEnabled set.
		if(ad.iapEnabled){
			AdColony.NotifyIAPComplete("ProductID", "TransactionID", null, 0, 1);
		}
		
		// ** Resume your game and any audio in this method. **
		Resume();
	}
	
	//If we recieved reward from a video.
	// Called when a "Video 4 Virtual Currency" zone (V4VC) finished, and did result in some kind of virtual currency awards.
	// This method provides success result of connection and transaction, as well as virtual currency name and amount awarded.
	private void OnV4VCResult(bool success, string name, int amount)
	{
		onV4VCResultCounter++;
		
		// Currency Amount earned has been sent from the server.
		// You can use this parameter to determine how much virtual currency to award the user.
		if(success){
			AddToCredits(amount);
		}
		
	}
	
	// Called when an ad has become available or unavailable.
	private void OnAdAvailabilityChange(bool avail, string zoneId)
	{
		onAdAvailabilityChangeCounter++;
		
		Debug.Log ("Ad Availability Changed to available=" + avail + " In zone: " + zoneId);
	}
	
	#endregion
	
	/// <summary>
	/// Each level raises the threshold by 10 (50, 60, 70 and so on) and saves XP, threshold and
	/// level together.
	/// </summary>
	private void UpgradeLevel()
	{
		curXP = 0;
		maxXP += 10;
		level++;
		GamePlayerPrefs.SetInt("XPBalance", curXP);
		GamePlayerPrefs.SetInt("MXPBalance", maxXP);
		GamePlayerPrefs.SetInt("Level", level);
		leveledUp = true;
		print ("upgraded level");
	}

	/// <summary>
	/// Removes all three boost keys from the local player's Photon properties.
	/// </summary>
	public static void ResetUpgrades()
	{
		//Ensure there are no powerups
		string[] keys = {DamageKey, DefenseKey, HealthKey};
		PhotonNetwork.RemovePlayerCustomProperties(keys);
	}
	
	
	#region AdColony_Methods
	/*
	 * 
	 * CODE YOU PROBABLY WON'T NEED TO EDIT
	 * 
	 * 
	 */ 
	
	
	#region AdChoiceMethods
	
	// Use these to add and remove callback methods from your scripts. Works just like a C# Event handler.
	public static void AddOnVideoStartedMethod(AdColony.VideoStartedDelegate onVideoStarted)
	{
		// These are static events: adding the same handler twice makes it run twice, and only the
		// matching Remove method detaches it.
		AdColony.OnVideoStarted += onVideoStarted;
	}
	
	// Use these to add and remove callback methods from your scripts. Works just like a C# Event handler.
	public static void RemoveOnVideoStartedMethod(AdColony.VideoStartedDelegate onVideoStarted)
	{
		AdColony.OnVideoStarted -= onVideoStarted;
	}
	
	// Use these to add and remove callback methods from your scripts. Works just like a C# Event handler.
	public static void AddOnVideoFinishedMethod(AdColony.VideoFinishedDelegate onVideoFinished)
	{
		AdColony.OnVideoFinished += onVideoFinished;
	}
	
	// Use these to add and remove callback methods from your scripts. Works just like a C# Event handler.
	public static void RemoveOnVideoFinishedMethod(AdColony.VideoFinishedDelegate onVideoFinished)
	{
		AdColony.OnVideoFinished -= onVideoFinished;
	}
	
	// Use these to add and remove callback methods from your scripts. Works just like a C# Event handler.
	public static void AddOnVideoFinishedWithInfoMethod(AdColony.VideoFinishedWithInfoDelegate onVideoFinishedWithInfo)
	{
		AdColony.OnVideoFinishedWithInfo += onVideoFinishedWithInfo;
	}
	
	// Use these to add and remove callback methods from your scripts. Works just like a C# Event handler.
	public static void RemoveOnVideoFinishedWithInfoMethod(AdColony.VideoFinishedWithInfoDelegate onVideoFinishedWithInfo)
	{
		AdColony.OnVideoFinishedWithInfo -= onVideoFinishedWithInfo;
	}
	
	// Use these to add and remove callback methods from your scripts. Works just like a C# Event handler.
	public static void AddOnV4VCResultMethod(AdColony.V4VCResultDelegate onV4VCResult)
	{
		AdColony.OnV4VCResult += onV4VCResult;
	}
	
	// Use these to add and remove callback methods from your scripts. Works just like a C# Event handler.
	public static void RemoveOnV4VCResultMethod(AdColony.V4VCResultDelegate onV4VCResult)
	{
		AdColony.OnV4VCResult -= onV4VCResult;
	}
	
	// Use these to add and remove callback methods from your scripts. Works just like a C# Event handler.
	public static void AddOnAdAvailabilityChangeMethod(AdColony.AdAvailabilityChangeDelegate onAdAvailabilityChange)
	{
		AdColony.OnAdAvailabilityChange += onAdAvailabilityChange;
	}
	
	// Use these to add and remove callback methods from your scripts. Works just like a C# Event handler.
	public static void RemoveOnAdAvailabilityChangeMethod(AdColony.AdAvailabilityChangeDelegate onAdAvailabilityChange)
	{
		AdColony.OnAdAvailabilityChange -= onAdAvailabilityChange;
	}
	
	#endregion
	#endregion
	
	#region User_Virtual_Currency_Addition_and_Getters

	/// <summary>
	/// Credits and souls share the SOULS store item.
	/// </summary>
	public static void AddToCredits(int amountToAddToCredits)
	{
        Soomla.Store.StoreInventory.GiveItem(Soomla.ClashIStoreAssets.SOULS.ItemId, amountToAddToCredits);
    }

	public static void AddToSouls(int amountToAddToSouls)
	{
		Soomla.Store.StoreInventory.GiveItem(Soomla.ClashIStoreAssets.SOULS.ItemId, amountToAddToSouls);
		print ("Bought " + amountToAddToSouls + " soulz");
	}

	public static void AddToSpirits(int amountToAddToSpirits)
	{
		Soomla.Store.StoreInventory.GiveItem(Soomla.ClashIStoreAssets.SPIRITS.ItemId, amountToAddToSpirits);
	}

	public static void AddToEnergy(int amountToAddToEnergy)
	{
		energy += amountToAddToEnergy;
		GamePlayerPrefs.SetInt("EnergyBalance", energy);
	}
	
	/// <summary>
	/// Goes through Instance, so this call can create the manager object.
	/// </summary>
	public static void AddToCurrency(int amountToAddToCurrency)
	{
		ADManager.Instance.regularCurrency += amountToAddToCurrency;
	}
	
	/*
	 * Adds to XP balance, and saves it in GamePlayerPrefs.
	 */
	public static void AddToXP(int amountToAddToXP)
	{
		// No level-up happens here; Update picks it up on the next frame once curXP reaches maxXP.
		curXP += amountToAddToXP;
		GamePlayerPrefs.SetInt("XPBalance", curXP);
		
	}
	
	public static int GetRegularCurrencyAmount()
	{
		return ADManager.Instance.regularCurrency;
	}
	
	public static int GetRegularCreditsAmount()
	{
		return Soomla.Store.StoreInventory.GetItemBalance(Soomla.ClashIStoreAssets.SOULS.ItemId);
	}

	public static int GetRegularSoulsAmount()
	{
		return souls;
	}

	public static int GetRegularEnergyAmount()
	{
		return energy;
	}
	
	public static int GetRegularXPAmount()
	{
		return XP;
	}

	/// <summary>
	/// PUN calls this by name when the local player leaves a room.
	/// </summary>
	void OnLeftRoom()
	{
		leveledUp = false;
	}
	#endregion
	

	
	#region Video_Zone_Id_Methods
	
	/*
	 * Clear the full collection of video zones that is represented in your ADManager.
	 * 
	 * A catch all, should you find it necessary. Use with caution. 
	 * 
	 */
	public static void ResetADCAdManagerZones(){
		// Only empties the lookup table; AdColony keeps the ids it was configured with, and later
		// lookups return null or an empty string.
		GetVideoZonesDictionary().Clear();
	}
	
	
	/*
	 * Add a single video zone to your main collection of video zones in this instance of
	 * The ADManager dictionary. This is a Key / Value dictionary.
	 * 
	 * The zoneKey is the "KEY" to the dictionary. This is your SUPER KEY!
	 * The zoneId is the "VALUE", stored together with the zone type.
	 * 
	 * This method usually gets called upon startup of the application.
	 * 
	 */
	public static void AddZoneToManager(string zoneKey, string zoneId, ADCVideoZoneType videoZoneType){
		// Lowercasing makes keys case-insensitive. A duplicate key replaces the old zone with a
		// warning, where Dictionary.Add would throw.
		zoneKey= zoneKey.ToLower();
		if(ContainsZoneKey(zoneKey)){
			Debug.LogWarning ("The ad manager overwrote the previous video zoneId: " + GetZoneIdByKey(zoneKey) + " for the video zone named " + zoneKey + " with the new video zoneId of: " + zoneId);
			GetVideoZonesDictionary()[zoneKey] = new ADCVideoZone(zoneId, videoZoneType);
		}else{
			Debug.LogWarning ("The ad manager has added the video zone named " + zoneKey + " with the video zoneId of: " + zoneId);
			GetVideoZonesDictionary().Add(zoneKey, new ADCVideoZone(zoneId, videoZoneType));
		}
	}

	/*
	 * This method will return an object that represents your
	 * video zone and the type of ad that is being served.
	 * 
	 * The two aspects to any ad zone are the
	 * zoneId = the raw zone Id from the AdColony CPanel.
	 * zoneType = the type of video zone that this is.
	 * 
	 * - This is an "Interstitial" ad (full screen ad)
	 * - It can also be of type "V4VC"
	 * 
	 * V4VC - Video For Virtual Currency.
	 * 
	 * Returns an AdcVideoZone.cs object with both these
	 * fields encapsulated. 
	 * 
	 */
	
	public static ADCVideoZone GetVideoZoneObjectByKey(string key)
	{
		// An unknown key returns null, and a null key throws on ToLower.
		key= key.ToLower();
		if(ContainsZoneKey(key)){
			return GetVideoZonesDictionary()[key];
		}else{
			return null;
		}
	}
	
	/*
	 * This method returns the raw AdColony Zone Id used in the 
	 * API when the key string is the "KEY" to the Zone Id
	 * in your video zone dictionary map. This is your "SUPER" KEY. 
	 * 
	 * You'll see a second reference
	 * to the same Super Video Zone Key in "ConfigureZones()" above.
	 * 
	 */
	public static string GetZoneIdByKey(string key)
	{
		key= key.ToLower();
		if(ContainsZoneKey(key)){
			return GetVideoZonesDictionary()[key].zoneId;
		}else{
			return string.Empty;
		}
	}
	
	public static bool ContainsZoneKey(string key){
		key= key.ToLower();
		if(GetVideoZonesDictionary().ContainsKey(key))
			return true;
		else
			return false;
	}
	
	/*
	 * Removes a single zone from the ad manager dictionary.
	 * handy for clearing before re-add. 
	 * 
	 */
	public static void RemoveZoneFromManager(string zoneKey){
		zoneKey = zoneKey.ToLower();
		GetVideoZonesDictionary().Remove(zoneKey);
	}
	
	
	/*
	 * Returns an array of string objects that represent the raw video
	 * zone Ids. Those ids are used in configuring the AdColony Plugin
	 * through the AdColony.Configure(...) method.
	 * 
	 * This method is called at load time.
	 * 
	 */
	public static string[] GetVideoZoneIdsAsStringArray(){
		Dictionary<string, ADCVideoZone> vzDictionary = GetVideoZonesDictionary();
		// Array order follows dictionary enumeration, which does not promise insertion order.
		string[] adcVideoZones = new string[GetVideoZonesDictionary().Count];
		int index = 0;
		foreach (KeyValuePair<string, ADCVideoZone> vzPair in vzDictionary){
 			adcVideoZones[index] = vzPair.Value.zoneId;
			index++;
		}
		return adcVideoZones;
	}

	#endregion
	
	#region Video_Dictionary_Zone_Methods
	
	/// <summary>
	/// Goes through Instance, so this can create an ADManager GameObject if none exists yet.
	/// </summary>
	public static Dictionary<string, ADCVideoZone> GetVideoZonesDictionary()
	{
		return ADManager.Instance.videoZones;
	}
	
	public static void ShowVideoAdByZoneKey(string zoneIdKey, bool offerV4VCBeforePlay=false, bool showPopUpAfter=false)
	{
		// Interstitial zones play only when a video is ready, and V4VC zones either show an offer
		// first or play directly. Unknown keys and zones that are not ready only log.
		ADCVideoZone vzObject = GetVideoZoneObjectByKey(zoneIdKey);
		string realZoneKey = GetZoneIdByKey(zoneIdKey);
		
		
		if(vzObject != null && vzObject.zoneType == ADCVideoZoneType.Interstitial && AdColony.IsVideoAvailable(realZoneKey))
		{
			AdColony.ShowVideoAd(realZoneKey);
		}else if(vzObject != null && vzObject.zoneType == ADCVideoZoneType.V4VC && AdColony.IsV4VCAvailable(realZoneKey))
		{
			if(offerV4VCBeforePlay)
			{
				AdColony.OfferV4VC(showPopUpAfter, realZoneKey);
			}
			else
			{
				AdColony.ShowV4VC(showPopUpAfter, realZoneKey);
			}
			
		}else{
			Debug.Log ("AdColony ---- The zone '" + realZoneKey + "' was requested to play, but it is NOT ready to play yet.");
		}
		
	}

	#endregion
}
