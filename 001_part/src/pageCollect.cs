using UnityEngine;

[System.Serializable]
public class pageCollect : MonoBehaviour {

public AudioClip pageS;

public bool collected;
public GameObject Page;
public AudioClip SWalk;
public PageCount script;
public GameObject cam1;
public GameObject cam2;
public bool TESTER;

public void Start () {
	collected = false;
}

/// <summary>
/// A collider tagged Player entering the trigger counts one page; a scene object named
/// "AudioSource" is required, or Find returns null and the call throws.
/// </summary>
public void OnTriggerEnter (Collider col) {
    if(col.tag == "Player") {
        AudioSource sound = GameObject.Find("AudioSource").GetComponent<AudioSource>();
		 
	    //Collecting Normal Pages
	    if(pages.total < 5) {
			// +1 total pages collected
			pages.total ++;
			// +1 pages playCount
			PageCount.PlayCount ++;

			// If the play count is 0, then set count to 1, play the sound effect, destroy game object, and set collected to true
            if(PageCount.PlayCount == 0) {
                sound.PlayOneShot(pageS);
                PageCount.PlayCount = 1;
                Destroy(Page);
                collected = true;
            }

			// If the play count is 1 or higher, play the sound effect, destroy game object, and set collected to true; the third page does this below
            if(PageCount.PlayCount >= 1 && pages.total != 3) {
                sound.PlayOneShot(pageS);
                Destroy(Page);
                collected = true;
            }
        }
	
		// Collecting the third page
		if (pages.total == 3) {
			// Play the sound effect for picking up a page, play the boss walking sound, turns off regular cam, turns on boss cam, destroy game object, and set collected to true
			sound.PlayOneShot(pageS);
			sound.PlayOneShot(SWalk);
			cam1.SetActive(false);
			cam2.SetActive(true);
			Destroy(Page);
			collected = true;
		}
    }
}

/// <summary>
/// While TESTER is set the total is forced to 5 every frame, so the boss starts on the next
/// pages.Update.
/// </summary>
public void Update () {
	// Used for testing
	if (TESTER == true) {
		// Automatically sets total to 5 so boss will be called
		pages.total = 5;
	}
}
}
