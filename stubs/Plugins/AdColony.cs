// Stand-in for the AdColony video ads plug-in. The ad service is not here: no video or V4VC zone is ever available,
// Configure records the app and zones, and the calls that would show an ad print what was asked.
using UnityEngine;

public static class AdColony
{
	public delegate void VideoStartedDelegate();
	public delegate void VideoFinishedDelegate(bool adWasShown);
	public delegate void VideoFinishedWithInfoDelegate(AdColonyAd ad);
	public delegate void V4VCResultDelegate(bool success, string name, int amount);
	public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);

	// Plain fields: the game both assigns (=) and adds (+=) handlers.
	public static VideoStartedDelegate OnVideoStarted;
	public static VideoFinishedDelegate OnVideoFinished;
	public static VideoFinishedWithInfoDelegate OnVideoFinishedWithInfo;
	public static V4VCResultDelegate OnV4VCResult;
	public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;

	/// <summary>Host only: forgets every handler, as a fresh start of the game does.</summary>
	public static void Reset()
	{
		OnVideoStarted = null; OnVideoFinished = null; OnVideoFinishedWithInfo = null; OnV4VCResult = null; OnAdAvailabilityChange = null;
	}

	/// <summary>What the last Configure was given.</summary>
	public static string AppVersion;
	public static string AppId;
	public static string[] ZoneIds = new string[0];

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		AppVersion = appVersion;
		AppId = appId;
		ZoneIds = zoneIds ?? new string[0];
	}

	public static bool IsVideoAvailable(string zoneId) { return false; }

	public static bool IsV4VCAvailable(string zoneId) { return false; }

	public static bool ShowVideoAd(string zoneId)
	{
		Debug.Log("AdColony: ShowVideoAd " + zoneId + " (no ad service, nothing shown)");
		return false;
	}

	public static bool OfferV4VC(bool showPopUpAfter, string zoneId)
	{
		Debug.Log("AdColony: OfferV4VC " + zoneId + " popup " + showPopUpAfter + " (no ad service, nothing shown)");
		return false;
	}

	public static bool ShowV4VC(bool showPopUpAfter, string zoneId)
	{
		Debug.Log("AdColony: ShowV4VC " + zoneId + " popup " + showPopUpAfter + " (no ad service, nothing shown)");
		return false;
	}

	public static void NotifyIAPComplete(string productId, string transactionId, string currencyCode, double price, int quantity)
	{
		Debug.Log("AdColony: NotifyIAPComplete " + productId + " " + transactionId + " " + currencyCode + " " + price + " x" + quantity);
	}
}

/// <summary>Details of a played ad, as passed to OnVideoFinishedWithInfo.</summary>
public class AdColonyAd
{
	public bool iapEnabled;

	public string toString() { return "AdColonyAd iapEnabled=" + iapEnabled; }
}
