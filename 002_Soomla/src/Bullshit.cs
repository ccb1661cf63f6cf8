/*
 * Handles a hit through a chain of buffered RPCs. The owner of the hit object broadcasts Die. The
 * owner's copy of Die broadcasts FindKiller, raises the death count and publishes it as a player
 * property. Every client then resolves FindKiller by sending GainKill to the Player owned by the
 * killer. A corner button replays an attack animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Bullshit : Photon.MonoBehaviour {

	public int deathCount;

	public Animator jef;

	void Start () {
	
	}
	
	void OnGUI () {

		if(GUI.Button(new Rect(0, 0, Screen.width * .2f, Screen.height * .2f), string.Empty)) {
			// Playing from normalized time 0 restarts the clip even while it is already running.
			jef.Play ("JeffAttackL", -1, 0f);
			jef.Play ("JeffAttackL");
		}
	}
	
	[PunRPC]
	public void RecieveDamage(int damage, PhotonPlayer ID) {
		if(photonView.isMine) {
			photonView.RPC("Die", PhotonTargets.AllBuffered, ID);
			print("ahhhh got hit, going to Die");
		}
	}
	
	[PunRPC]
	void Die(PhotonPlayer suspect) {
		if(photonView.isMine) {
			photonView.RPC("FindKiller", PhotonTargets.AllBuffered, suspect);
			var deaths = ++deathCount;
			ExitGames.Client.Photon.Hashtable props = new ExitGames.Client.Photon.Hashtable() {{Player.DeathKey, deaths}};
			PhotonNetwork.player.SetCustomProperties(props);
			print("ahhhh got destroyed, going to FindKiller");
		}
	}
	
	[PunRPC]
	void FindKiller(PhotonPlayer killer) {
		foreach(Player p in FindObjectsOfType<Player>()) {
			if(p.GetComponent<PhotonView>().owner == killer) {
				p.SendMessage("GainKill");
				print("added dey point boiii, going to respawn, jk");
			}
			if(p.tag == "Freddy") {
				print("That was actually Freddy");
			}
			if(p.tag == "Slenderman") {
				print("That was actually Slenderman");
			}
		}
	}
}
