/*
 * Tracks the player's health and draws it as an on-screen box whose width is half the screen
 * scaled by the health fraction.
 */
using UnityEngine;

public class playerhealth : MonoBehaviour {
	public int maximumHealth = 100;
	public int currentHealth;
	public float hbLength;


	void Start(){
		currentHealth = maximumHealth;
		hbLength = Screen.width / 2;
	}

	// Update is called once per frame
	void Update () {
	
		// ChangeHealth(0) recomputes the bar each frame, so screen resizes and direct writes to
		// currentHealth show up.
		ChangeHealth (0);
	}

	void OnGUI(){

		GUI.Box (new Rect (10, 10, hbLength, 25), currentHealth + " / " + maximumHealth);

	}
	public void ChangeHealth(int health){
		
		currentHealth += health;
		// Screen.width / 2 is integer division; at 1920 wide with 50 of 100 health the bar is 960
		// * 0.5 = 480 pixels. Health is not clamped.
		hbLength = (Screen.width / 2) * ((float)currentHealth / (float)maximumHealth);
	}

}
