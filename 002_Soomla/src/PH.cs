/*
 * Drives one networked fighter. The owning client wires up the pause screen, the sensitivity
 * slider and the health bar, while copies owned by other clients disable themselves. FireRate
 * limits how often Attack runs. Attack raycasts forward and sends a damage RPC to the tagged
 * fighter it hits. Only the victim's owner applies that damage in RecieveDamage, and PHDie runs at
 * zero health.
 */
using UnityEngine;
using UnityEngine.UI;


public class PH : Photon.MonoBehaviour
{
	public int ID;
	public int damage;
	public float fireRate;
	private float nextFireTime;
	public float generalSpeed;
	public int phHealth = 100;
	PlayerController pScript;
	ImageFade redScreen;
	GameObject pauseGO;
	GameObject canvas;
	GameObject standbyCam;
	GameObject healthBar;
	Text healthBarTxt;
	Transform myCam;
	Transform shootp;
	Slider slider;
	Animator anim;
	bool paused;
	private bool blocking;
	private int punchHash = Animator.StringToHash("isPunching");
	private int blockHitHash = Animator.StringToHash("isBlockHit");
	private int hitHash = Animator.StringToHash("isHit");
	[SerializeField]
	private barScript bar;
	[SerializeField]
	private float maxVal;
	[SerializeField]
	private float currentVal;
	public AudioClip swing;
	public AudioSource swingsound;

	void Awake (){
		if (photonView.isMine) {
			// Find skips inactive objects, so the pause object is turned on around these lookups
			// and turned off again afterwards.
			pauseGO = GameObject.Find ("PauseGO");
			pauseGO.SendMessage("TurnOn");
			slider = GameObject.Find ("Slider").GetComponent<Slider> ();
			healthBar = FindObjectOfType<barScript> ().gameObject;
			pauseGO.SendMessage("TurnOff");

			this.bar = FindObjectOfType<barScript> ();
			// Initialize needs bar to be assigned first, because the MaxVal and CurrentVal setters
			// write through to it.
			Initialize ();
			healthBar.SetActive (false);
		} else {
			// A disabled component gets no Start or Update calls, so remote copies never read
			// local input or touch the shared UI.
			enabled = false;
		}
	}


	// Use this for initialization
	void Start () {
		canvas = GameObject.Find ("Canvas");
		anim = GetComponent<Animator> ();
		myCam = gameObject.transform.FindChild ("Camera");
		pScript = GetComponent<PlayerController> ();
		redScreen = GameObject.Find ("RedScreen").GetComponent<ImageFade> ();
		standbyCam = GameObject.Find ("StandbyCam");
		healthBarTxt = GameObject.Find ("HealthTxt").GetComponent<Text> ();
		shootp = gameObject.transform.FindChild ("ShootPos");
		myCam.GetComponent<Camera> ().enabled = true;
		myCam.GetComponent<AudioListener> ().enabled = true;
		myCam.GetComponent<GUILayer> ().enabled = true;

		phHealth = 100;
		slider.onValueChanged.AddListener (OnSliderChange);

	}
	public void FireRate() {
		// After an idle longer than fireRate, nextFireTime is pulled to just before now, so the
		// check below passes. For example, with fireRate 0.5 and an attack at t=10, nextFireTime
		// is 10.5: a call at 10.3 is ignored, and one at 10.6 attacks and moves it to 11.1.
		if (Time.time - fireRate > nextFireTime) {
		nextFireTime =  Time.time - Time.deltaTime;
		}
		if (Time.time > nextFireTime) {
			Attack ();
			nextFireTime = Time.time + fireRate;

		}
	}
		

	public void Attack(){

		Vector3 fwd = gameObject.transform.TransformDirection (new Vector3 (0, 0, 2));
		RaycastHit hit;

		photonView.RPC ("Punch", PhotonTargets.All, punchHash);
		GetComponent<AudioSource> ().PlayOneShot (swing);

		if (Physics.Raycast(shootp.position, fwd, out hit, 3)){
			// Each of these six fighter tags gets the same damage RPC, and a hit on any other tag
			// does nothing.
			if(hit.transform.tag == "Sonic"){
				PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
				target.RPC("RecieveDamage",PhotonTargets.All, damage, ID);
			}
			if(hit.transform.tag == "Slenderman"){
				PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
				target.RPC("RecieveDamage",PhotonTargets.All, damage, ID);
			}
			if(hit.transform.tag == "Freddy"){
				PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
				target.RPC("RecieveDamage",PhotonTargets.All, damage, ID);				
			}
			if(hit.transform.tag == "Jeff"){
				PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
				target.RPC("RecieveDamage",PhotonTargets.All, damage, ID);				
			}
			if(hit.transform.tag == "Vincent"){
				PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
				target.RPC("RecieveDamage",PhotonTargets.All, damage, ID);
			}
			if(hit.transform.tag == "PH"){
				PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
				target.RPC("RecieveDamage",PhotonTargets.All, damage, ID);
			}
		}
	}

	[PunRPC]
	public void Block(){
		// Toggles rather than sets, so a second call returns to not blocking.
		blocking = !blocking;
	}

	[PunRPC]
	public void RecieveDamage(int damage, int ID){
		// The RPC reaches all clients, but only the struck character's owner changes health. A
		// blocked hit always costs exactly 1, whatever damage was sent, so 100 health survives 99
		// blocked hits.
		if (blocking && photonView.isMine) {
			photonView.RPC ("BlockHit", PhotonTargets.All, blockHitHash);
			phHealth -= 1;
			if (phHealth <= 0) {
				PHDie ();
			}
		} else {
			if (photonView.isMine) {
				phHealth -= damage;
				redScreen.Fade ();
				photonView.RPC ("Hit", PhotonTargets.All, hitHash);

				if (phHealth <= 0) {
					PHDie ();
				}
			}
		}
	}

	void PHDie(){
		if (photonView.isMine) {
			if (gameObject.tag == "PH") {
				// The corpse is spawned at this pose before the network destroy removes the
				// character, and only PH-tagged objects die here.
				PhotonNetwork.Instantiate ("DEADPH", transform.position, transform.rotation, 0);
				PhotonNetwork.Destroy (gameObject);
			}
		}
	}

	// Update is called once per frame
	void Update () {

			if (Input.GetKeyDown (KeyCode.Escape)) {
				paused = !paused;
			}

			if (paused) {
				pauseGO.SendMessage ("TurnOn");
				pScript.enabled = false;
			} else {
				pauseGO.SendMessage ("TurnOff");
				pScript.enabled = true;
			}
		

			if (blocking == true) {
				anim.SetBool ("isBlocking", true);
				// Blocking sets all three PlayerController speeds to zero, otherwise they are set
				// to 0.1. This runs every frame, so other writes to generalSpeed do not last.
				generalSpeed = 0f;
				pScript.b = true;
			} else {
				anim.SetBool ("isBlocking", false);
				generalSpeed = 0.1f;
			pScript.b = false;
			}
			healthBarTxt.text = phHealth.ToString ();
			this.bar.CurrentVal = phHealth;

		pScript.forwardSpeed = generalSpeed;
		pScript.backwardSpeed = generalSpeed;
		pScript.sidestepSpeed = generalSpeed;
		
	}

	public void OnSliderChange(float val)
	{
		pScript.xSensitivity = slider.value;
		pScript.ySensitivity = slider.value;
	}

	public float CurrentVal {
		get{
			return currentVal;
		}
		set{
			// The value is clamped into 0..maxVal before it reaches the bar; with maxVal 100, 130
			// becomes 100 and -5 becomes 0.
			currentVal = Mathf.Clamp (value, 0, maxVal);
			this.bar.Value = currentVal;
		}
	}

	public float MaxVal {
		get{ 
			return maxVal;
			}
		set{
			maxVal = value;
			this.bar.MaxValue = maxVal;
		}
	}

	public void Initialize(){
		// Pushes the serialized values through the setters so the bar matches them. MaxVal goes
		// first so that the clamp uses the right maximum.
		MaxVal = maxVal;
		CurrentVal = currentVal;
	}
}
