/*
 * Turns on scene sync and connects only when not already connected.
 */
using UnityEngine;

public class ConnectToInternet : MonoBehaviour {

	void Start () {
		PhotonNetwork.automaticallySyncScene = true;
		if(!PhotonNetwork.connected) {
			PhotonNetwork.ConnectUsingSettings("0.1");
		}
	}
	
	void Update () {
	}
}
