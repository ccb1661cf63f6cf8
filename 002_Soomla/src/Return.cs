/*
 * Leaving the room fires OnLeftRoom, which then loads the menu scene.
 */
using UnityEngine;

public class Return : Photon.MonoBehaviour {

	public void LoadMenu(){


		PhotonNetwork.LeaveRoom ();
		ADManager.ShowVideoAdByZoneKey ("VideoZone1", false, false);



	}
	void OnLeftRoom()
	{
		PhotonNetwork.LoadLevel ("multiplayerMenu");
	}
}
