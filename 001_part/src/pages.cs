using UnityEngine;

[System.Serializable]
public class pages : MonoBehaviour {
/// <summary>
/// Static, so the count is shared by every pages and pageCollect instance and survives scene loads
/// until Reset runs.
/// </summary>
[System.NonSerialized]
public static int total;
public bool completed;
public GameObject hitButton;
public GameObject blockButton;
public bool calledFunction;
public GameObject sGO;
public GameObject A;
public GameObject fancyText;
public Transform pos;


/// <summary>
/// Awake clears the shared total whenever a pages object loads.
/// </summary>
public void Awake(){
	Reset();
}
public void Reset (){
	total = 0;
    calledFunction = false;
	completed = false;
	
	hitButton.SetActive(false);
	blockButton.SetActive(false);
}

public void Update () {
	// completed and calledFunction together make ActivateSlender run once per Reset.
	if (total == 5 && completed == true)
		return;

	// Activates the boss enemy
	if(total == 5 && !completed && !calledFunction) {
        ActivateSlender();
        completed = true;
        calledFunction = true;
	}

}

/// <summary>
/// Needs objects named "Slenderman" and "AudioSource" in the scene, or Find returns null and the
/// first use throws.
/// </summary>
public void ActivateSlender () {
	// Declaring variables
	GameObject Slenderman = GameObject.Find("Slenderman");
    Animator anim = Slenderman.GetComponent<Animator>();
	AudioSource sound = GameObject.Find("AudioSource").GetComponent<AudioSource>();
	
	// Turns on text
	fancyText.SetActive(true);
	
	// Plays walking animation. Turns on the boss objects, the block button and the hit button.
	anim.SetBool("isWalking", true);
	anim.SetBool("isAttacking", false);
	A.SetActive(true);
	sGO.SetActive(true);
	blockButton.SetActive(true);
	hitButton.SetActive(true);
	
	// Moves slenderman to the set position and turns it on
    Slenderman.transform.position = pos.position;
    Slenderman.SendMessageUpwards("TurnOn");
}
}
