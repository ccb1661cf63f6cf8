/*
 * Plays the giggle clip once whenever a Player-tagged collider enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class spawn : MonoBehaviour {
public AudioClip giggle;
public GameObject audioSource;


public void OnTriggerEnter (Collider col) {
    if(col.tag == "Player") 
	    audioSource.GetComponent<AudioSource>().PlayOneShot(giggle);
	
}
}
