/*
 * Hides this object for its owner and shows it to everyone else.
 */
using UnityEngine;

public class DontShowMyself : Photon.MonoBehaviour {

	void Start () {
		if(photonView.isMine) {
			gameObject.SetActive(false);
		}
		if(!photonView.isMine) {
			gameObject.SetActive(true);
		}
	}
}
