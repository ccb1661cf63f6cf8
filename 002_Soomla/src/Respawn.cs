/*
 * Runs on a dead character. The owning client broadcasts a death sound chosen by the object's tag
 * and a death animation. It then shows the standby camera, waits secondsToRespawn seconds, asks
 * the scene's Spawn component for a new character matching the tag, and network-destroys this one.
 */
using UnityEngine;
using System.Collections;

public class Respawn : Photon.MonoBehaviour {

	public float secondsToRespawn;

	private Animator anim;
	/// <summary>
	/// Computed once and passed through the PlayDead RPC to SetTrigger by hash.
	/// </summary>
	private int deadHash = Animator.StringToHash("isDead");

	private GameObject standbyCam;

	private GameObject pauseGO;

	private GameObject spawnGO;
	private Spawn spawn;

	private AudioListener audiol;
	public AudioSource audiosound;

	public AudioClip slenderdeath;
	public AudioClip freddydeath;
	public AudioClip jeffdeath;
	public AudioClip phdeath;
	public AudioClip sonixdeath;
	public AudioClip vincentdeath;


	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		standbyCam = GameObject.Find("StandbyCam");
		spawnGO = GameObject.Find("_SCRIPTS");
		spawn = spawnGO.GetComponent<Spawn>();

		// Only the owner sends these RPCs, so each client hears and sees the death once; the
		// tag-to-number mapping here must agree with the one in playsound.
		if (photonView.isMine) {
		if (gameObject.tag == "Slenderman") {
			photonView.RPC("playsound" ,PhotonTargets.All,2);
		}
		if (gameObject.tag == "Freddy") {
					photonView.RPC("playsound" ,PhotonTargets.All,1);
				}
				if (gameObject.tag == "PH") {
					photonView.RPC("playsound" ,PhotonTargets.All,4);
				}
				if (gameObject.tag == "Jeff") {
					photonView.RPC("playsound" ,PhotonTargets.All,3);
				}

		if (gameObject.tag == "Sonic") {
					photonView.RPC("playsound" ,PhotonTargets.All,5);
		}

		if (gameObject.tag == "Vincent") {
			photonView.RPC("playsound" ,PhotonTargets.All,6);
		}
				
		photonView.RPC("PlayDead",PhotonTargets.All, deadHash);
		}

		StartCoroutine(RespawnDuh());
	}
	IEnumerator RespawnDuh(){



		// Other clients also start this coroutine, but it does nothing for them.
		if (photonView.isMine) {

			
			
			standbyCam.SendMessage("TurnOn");
			yield return new WaitForSeconds(secondsToRespawn);

			if (gameObject.tag == "Freddy") {
				
				spawn.SpawnFreddy (2);
				
			} else if (gameObject.tag == "Slenderman")
			{
				
				
				spawn.SpawnSlenderMan (2);
				
				
			}
			else if (gameObject.tag == "Sonic"){
			
				spawn.SpawnSonic(2);
		
			}
			else if (gameObject.tag == "PH"){
				spawn.SpawnPH(2);

			}
			else if (gameObject.tag == "Jeff"){
				spawn.SpawnJeff(2);
				
			}
			else if (gameObject.tag == "Vincent"){
				spawn.SpawnVincent(2);
				
			}




			// Removes this object on every client, after the replacement has been requested.
			PhotonNetwork.Destroy (gameObject);

			
			
			

		}
	}

	[PunRPC]
	public void PlayDead(int hash){
		anim.SetTrigger(hash);
	}
	[PunRPC]
	public void playsound(int playerdeath){

		// Numbers 1 to 6 each pick one clip; any other number plays nothing.
		if (playerdeath == 1){
			audiosound.PlayOneShot (freddydeath);
		}
		if (playerdeath == 2){
			audiosound.PlayOneShot (slenderdeath);
		}
		if (playerdeath == 3){
			audiosound.PlayOneShot (jeffdeath);
		}
		if (playerdeath == 4){
			audiosound.PlayOneShot (phdeath);
		}
		if (playerdeath == 5){
			audiosound.PlayOneShot (sonixdeath);
		}
		if (playerdeath == 6){
			
			audiosound.PlayOneShot (vincentdeath);
					}


}
}
