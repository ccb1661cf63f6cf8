/*
 * On the owning client only, the Attack button sends FireRate to this object, and the Run
 * component gets this player's controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class Attack : Photon.MonoBehaviour {

	Button attack;
	
	Run run;
	
	private bool buttonHeld = false;
	
	public PlayerController playercontrol;
	
	void Start () {
		if(photonView.isMine) {
			attack = GameObject.Find ("Attack").GetComponent<Button>();
			
			run = GameObject.Find ("Run").GetComponent<Run>();
			
			attack.onClick.AddListener(() => { SendMessage("FireRate");        
			});
		
			run.myPC = playercontrol;
		}
	}
}
