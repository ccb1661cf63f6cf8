/*
 * When the night starts, the Save object is asked to record level 1 and the player gets three
 * lives. MinusLife counts the lives down, and at zero ShowScreen shows the try-again and red
 * screens, disables the damage trigger and sets MrFredstory's animator to idle. TryAgain and Quit
 * reload this scene or the menu.
 */
using UnityEngine;

public class Night1 : MonoBehaviour {

	public GameObject tryagainScreen;	
	public GameObject redScreen;
	public GameObject damageTrigger;

	public int life = 3;
	
	void Start () {
		GameObject.Find("Save").GetComponent<Save>().SendMessageUpwards("SaveLevel", 1);
		life = 3;
		tryagainScreen.SetActive(false);
	}

	public void MinusLife() {
		life--;
		if(life <= 0) {
			ShowScreen();
		}
	}

	public void ShowScreen() {
		Animator anim = GameObject.Find("MrFredstory").GetComponent<Animator>();
		tryagainScreen.SetActive(true);
		redScreen.SetActive(true);
		damageTrigger.SetActive(false);
		redScreen.SendMessageUpwards("Fade");
		anim.gameObject.SendMessageUpwards("TurnOff");
		anim.SetBool("isIdle", true);
		anim.SetBool("isWalking", false);
		anim.SetBool("isSinging", false);
	}

	public void TryAgain() {
		Application.LoadLevel("Night1");
	}
	
	public void Quit() {
		Application.LoadLevel("menu");
	}
}
