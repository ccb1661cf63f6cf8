using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathBarrier : MonoBehaviour {

	/// <summary>
	/// Any collider entering this trigger leaves the match, including remote players.
	/// </summary>
	void OnTriggerEnter() {
		SceneManager.LoadScene("multiplayerMenu");
		// The ad is requested after the scene load call, which only takes effect once the frame
		// ends.
		ADManager.ShowVideoAdByZoneKey("VideoZone1",false,false);
	}
		
}
