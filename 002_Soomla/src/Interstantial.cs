using UnityEngine;

/*
 * SIMPLE : Plays an interstitial video from a single zone.
 */
public class Interstantial : MonoBehaviour
{

	public string zoneId = "YOUR_VIDEO_ZONE_ID";
	public string appId = "YOUR_ADCOLONY_APP_ID";
	
	// Called when the scene is loaded.
	public void Initialize()
	{
		// Added beside the other handlers on the static event, such as ADManager's.
		AdColony.OnVideoFinished += OnVideoFinished;
		
		// Set up the ad configuration for the first scene you load.
		AdColony.Configure(
				"version:1.0,store:google", 
				appId, 
				zoneId
		);
	}
	

	// Use this for initialization
	void Start () {
		// Plays at Start only if AdColony already reports a video ready for this zone; otherwise
		// nothing happens.
		PlayAVideo(zoneId);
	}
	// For taking advantage of multiple video zones.
	public void PlayAVideo(string zoneID){
		if (AdColony.IsVideoAvailable(zoneID))
		{
			
			AdColony.ShowVideoAd(zoneID);
		}else{
			
		}
	}
	
	private void OnVideoFinished(bool ad_was_shown)
	{
	}
}
