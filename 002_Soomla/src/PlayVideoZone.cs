using UnityEngine;

/*
 * Plays the video zone registered in the ADManager under zoneIdKey.
 */
public class PlayVideoZone : MonoBehaviour {
	
	
	public string appId = "YOUR_ADCOLONY_APP_ID";
	
	
	private string zoneId = "YOUR_VIDEO_ZONE_ID"; // Replace with valid zone ID from the Control Panel
	public string zoneIdKey = string.Empty;
	
	// Called when the scene is loaded.
	public void Initialize()
	{
		// Added beside the other OnVideoFinished handlers, such as ADManager's music resume.
		AdColony.OnVideoFinished += OnVideoFinished; // Not required if not using
													// Callbacks in your application. 
		
		// Set up the ad configuration for the first scene you load.
		AdColony.Configure(
				"version:1.0,store:google", 
				appId, 
				zoneId
		);
	}
	
	// Use this for initialization
	public void Start () {
		// An unknown key yields an empty string. Initialize passes this field to Configure, so it
		// only gets the looked-up id if it runs after Start.
		zoneId = ADManager.GetZoneIdByKey(zoneIdKey);
	}
	
	public void Pressed ()
	{
		// ADManager resolves the key itself, so this does not depend on the zoneId field.
		ADManager.ShowVideoAdByZoneKey(zoneIdKey);
	}
	
	private void OnVideoFinished(bool ad_was_shown)
	{
	}
}
