/*
 * On the owning client, the Block button sends a buffered Block RPC to everyone, including players
 * who join later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Block : Photon.MonoBehaviour {
 
	Button block;
	
 	void Start () {
 		if(photonView.isMine) {
 		block = GameObject.Find ("Block").GetComponent<Button>();
 

		block.onClick.AddListener(() => { photonView.RPC("Block", PhotonTargets.AllBuffered);        
		});
		}
	}
}
