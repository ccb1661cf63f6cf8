using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathBarrier : MonoBehaviour {

	/// <summary>
	/// Only this player's own character falling in leaves the room and the match.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		PhotonView view = col.GetComponent<PhotonView>();
		if (view != null && view.isMine) {
		PhotonNetwork.LeaveRoom();
		SceneManager.LoadScene("multiplayerMenu");
		// The ad is requested after the scene load call, which only takes effect once the frame
		// ends.
		ADManager.ShowVideoAdByZoneKey("VideoZone1",false,false);
		}
	}
		
}
