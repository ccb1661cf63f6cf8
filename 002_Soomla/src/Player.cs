/*
 * Runs one networked fighter and its scoring. Start reads upgrade keys from the local player's
 * custom properties to set health, damage and block cost. Attack sends RecieveDamage with the
 * attacker's PhotonPlayer, and at zero health the victim's owner broadcasts Die with that
 * attacker. Die records the death, swaps in a corpse and broadcasts FindKiller, which calls
 * GainKill so that only the attacker's own client counts the kill. EndGame turns the Spawn kill
 * count into XP and spirits once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ExitGames.Client.Photon;
using UnityStandardAssets.ImageEffects;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class Player : Photon.MonoBehaviour
{
	public float health = 100f;
	public float damage;
	public float blockDamage;
	public float fireRate;
	private float nextFireTime;
	public float generalSpeed;
	/// <summary>
	/// Objects that Map2 activates and that Map1 and Map3 destroy.
	/// </summary>
	public GameObject[] map2things;
	PlayerController script;
	public bool X;
	ImageFade redScreen;
	GameObject pauseGO;
	GameObject canvas;
	GameObject standbyCam;
	GameObject healthBar;
	GameObject GO;
	Rigidbody myRigidbody;
	BaseEventData eventData;
	UIHolder ui;
	/// <summary>
	/// Static, so every Player instance shares it; while it is true, Update forces damage to 50
	/// each frame.
	/// </summary>
	public static bool hourDamage = false;

	Transform myCam;
	Transform shootPos;
	Slider slider;
	Animator anim;
	Animator camAnim;
	Spawn spwn;
	Text healthBarTxt;
	Text gainTxt;
	Text gainSpiritsTxt;
	bool paused;
	bool addedXP;
	bool healthUpgrade;
	bool dmgUpgrade;
	bool defUpgrade;
	public bool blocking;

	/// <summary>
	/// Alternates Jeff's camera attack animation; it starts at 0, so the first attack plays the
	/// right-hand one.
	/// </summary>
	int lastIndex;

	private int punchHash = Animator.StringToHash("isPunching");
	private int blockHitHash = Animator.StringToHash ("isBlockHit");
	private int hitHash = Animator.StringToHash ("isHit");

	/// <summary>
	/// Custom player property keys, kept in step with the Spawn counters.
	/// </summary>
	public const string KillKey = "Kills";
	public const string DeathKey = "Deaths";
	public int killCount;
	public int deathCount;

	[SerializeField]
	private barScript bar;
	[SerializeField]
	private float maxVal;
	[SerializeField]
	private float currentVal;
	public AudioClip swing;
	public AudioSource swingsound;
	public AudioClip victorySound;
	public AudioClip hittingSound;
	public AudioClip blockSound;
	public Image XPBarContent;
	public string LoserAdID = string.Empty;

	void Awake (){
		// Only the owning client fetches the shared UI and health bar; other copies skip this
		// block and stay enabled.
		if (photonView.isMine) {
			ui = FindObjectOfType<UIHolder> ();
			pauseGO = ui.pauseGO;
			pauseGO.SendMessage("TurnOn");
			slider = ui.slider;
			healthBar = FindObjectOfType<barScript> ().gameObject;
			this.bar = FindObjectOfType<barScript> ();
	
			Initialize ();
		}
	}

	void OnJoinedRoom(){
		Hashtable playerCustomProperties = new Hashtable ();
		// Publishes the Spawn counters as Kills and Deaths, and relies on spwn, which Start
		// assigns.
		killCount = spwn.killCount;
		deathCount = spwn.deathCount;
		playerCustomProperties.Add (KillKey, killCount);
		playerCustomProperties.Add (DeathKey, deathCount);
		PhotonNetwork.player.SetCustomProperties (playerCustomProperties);
	}
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
		spwn = FindObjectOfType<Spawn> ();
		myCam = gameObject.transform.FindChild ("Camera");
		canvas = GameObject.Find ("Canvas");
		script = GetComponent<PlayerController> ();
		gainTxt = spwn.awardsText;
		gainSpiritsTxt = spwn.spiritsText;

		redScreen = GameObject.Find ("RedScreen").GetComponent<ImageFade> ();
		standbyCam = GameObject.Find ("StandbyCam");
		myRigidbody = GetComponent<Rigidbody>();
		healthBarTxt = ui.healthTxt;
		camAnim = transform.FindChild ("Camera").GetComponent<Animator> ();

		// Sonic's ShootPos is looked up under the Camera child; every other fighter's ShootPos is
		// a direct child.
		if (gameObject.tag == "Sonic") {
			shootPos = gameObject.transform.FindChild ("Camera").FindChild ("ShootPos");
		} else {
			shootPos = gameObject.transform.FindChild ("ShootPos");
		}

		myCam.GetComponent<Camera> ().enabled = true;
		myCam.GetComponent<AudioListener> ().enabled = true;
		myCam.GetComponent<GUILayer> ().enabled = true;

		addedXP = false;
		UpgradeSetup ();

		slider.onValueChanged.AddListener(OnSliderChange);
		print ("Map 1? : " + PhotonNetwork.room.customProperties.ContainsKey (MULTIPLAYERSERVER.Map1Key));
		print ("Map 2? : " + PhotonNetwork.room.customProperties.ContainsKey (MULTIPLAYERSERVER.Map2Key));
		print ("Map 3? : " + PhotonNetwork.room.customProperties.ContainsKey (MULTIPLAYERSERVER.Map3Key));
	}

	void UpgradeSetup(){
		// Each upgrade is a key in the local player's custom properties, and only the key's
		// presence matters, not its value. Defense lowers blockDamage from 5 to 2.5, which halves
		// what a blocked hit costs.
		if (PhotonNetwork.player.customProperties.ContainsKey(ADManager.HealthKey)) {
			healthUpgrade = true;
			health = 150f;
			UISetup (1);
		} else {
			health = 100f;
		}

		if (PhotonNetwork.player.customProperties.ContainsKey (ADManager.DamageKey)) {
			dmgUpgrade = true;
			damage = 35f;
			UISetup (2);
		} else {
			damage = 20f;
		}

		if (PhotonNetwork.player.customProperties.ContainsKey (ADManager.DefenseKey)) {
			defUpgrade = true;
			blockDamage = 2.5f;
			UISetup (3);
		} else {
			blockDamage = 5f;
		}
		
	}

	/// <summary>
	/// Owner-only cooldown. For example, with fireRate 0.5 an attack at t=10 sets nextFireTime to
	/// 10.5: a call at 10.3 is ignored, and one at 10.6 attacks and moves it to 11.1. After an idle
	/// longer than fireRate, nextFireTime is pulled to just before now.
	/// </summary>
	public void FireRate() {
		if (photonView.isMine) {
			if (Time.time - fireRate > nextFireTime) {
				nextFireTime = Time.time - Time.deltaTime;
			}
			if (Time.time > nextFireTime) {
				Attack ();
				nextFireTime = Time.time + fireRate;

			}
		}
	}

	public void Attack(){
		
		Vector3 fwd = gameObject.transform.TransformDirection(new Vector3(0, 0, 2));
		RaycastHit hit;

		photonView.RPC ("Punch", PhotonTargets.All, punchHash);
		GetComponent<AudioSource> ().PlayOneShot (swing);

		if (gameObject.tag == "Jeff") {
			if (lastIndex == 1) {
				// Play with normalized time 0 restarts the state even if it is already running.
				camAnim.Play ("JeffAttackL", -1, 0f);
				camAnim.Play ("JeffAttackL");
				lastIndex = 0;
			} else if (lastIndex == 0) {
				camAnim.Play ("JeffAttackR", -1, 0f);
				camAnim.Play ("JeffAttackR");
				lastIndex = 1;
			}
		}

		if (Physics.Raycast(shootPos.position, fwd, out hit, 3)){
			if(hit.transform.tag == "Sonic"){
				PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
				// The attacker is sent as the local PhotonPlayer so that the victim can report who
				// killed it.
				target.RPC("RecieveDamage",PhotonTargets.All, damage, PhotonNetwork.player);
			}
			if(hit.transform.tag == "Slenderman"){
				PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
				target.RPC("RecieveDamage",PhotonTargets.All, damage, PhotonNetwork.player);
			}
			if(hit.transform.tag == "Freddy"){
				PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
				target.RPC("RecieveDamage",PhotonTargets.All, damage, PhotonNetwork.player);				
			}
			if(hit.transform.tag == "PH"){
				PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
				target.RPC("RecieveDamage",PhotonTargets.All, damage, PhotonNetwork.player);
			}
			if(hit.transform.tag == "Jeff"){
				PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
				target.RPC("RecieveDamage",PhotonTargets.All, damage, PhotonNetwork.player);				
			}
			if(hit.transform.tag == "Vincent"){
				PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
				target.RPC("RecieveDamage",PhotonTargets.All, damage, PhotonNetwork.player);
			}
		}
	}

	[PunRPC]
	public void Block(){
		blocking = !blocking;
	}

	[PunRPC]
	public void RecieveDamage(float damage, PhotonPlayer ID){

		// Only the struck character's owner changes health. With 100 health, unblocked 20-damage
		// hits kill on the fifth. A blocked hit costs blockDamage instead, so at 5 each it takes
		// 20 blocked hits.
		if (blocking && photonView.isMine) {
			GetComponent<AudioSource> ().PlayOneShot (blockSound);
			photonView.RPC ("BlockHit", PhotonTargets.All,blockHitHash);
			health -= blockDamage;
			if (health <= 0) {
				// Die is sent to all clients with the attacker, but only the owner's copy acts on
				// it.
				photonView.RPC ("Die", PhotonTargets.All,ID);
			}
		} else {
			if (photonView.isMine) {
				GetComponent<AudioSource> ().PlayOneShot (hittingSound);
				health -= damage;
				redScreen.Fade ();
				photonView.RPC ("Hit", PhotonTargets.All, hitHash);

				if (health <= 0) {
					photonView.RPC ("Die", PhotonTargets.All,ID);
				}
			}
		}

	}

	[PunRPC]
	void Die(PhotonPlayer suspect){
		if (photonView.isMine) {

			// Only DeathKey is written; SetCustomProperties updates the given keys and leaves the
			// others unchanged.
			Hashtable playerCustomProperties = new Hashtable ();
			spwn.deathCount += 1;
			playerCustomProperties [DeathKey] = spwn.deathCount;
			PhotonNetwork.player.SetCustomProperties (playerCustomProperties);


			// The tag picks the corpse prefab, and FindKiller is sent before the network destroy
			// removes this character.
			if (gameObject.tag == "Freddy") {
				PhotonNetwork.Instantiate ("DEADFREDX", transform.position, transform.rotation, 0);
				photonView.RPC ("FindKiller", PhotonTargets.All, suspect);
				PhotonNetwork.Destroy (gameObject);
			}
			if (gameObject.tag == "Jeff") {
				PhotonNetwork.Instantiate ("DEADJEFF", transform.position, transform.rotation, 0);
				photonView.RPC ("FindKiller", PhotonTargets.All, suspect);
				PhotonNetwork.Destroy (gameObject);
			}
			if (gameObject.tag == "Sonic") {
				PhotonNetwork.Instantiate ("DEADSONIX", transform.position, transform.rotation, 0);
				photonView.RPC ("FindKiller", PhotonTargets.All, suspect);
				PhotonNetwork.Destroy (gameObject);
			}
			if (gameObject.tag == "Slenderman") {
				PhotonNetwork.Instantiate ("DEADSLENDERMAN", transform.position, transform.rotation, 0);
				photonView.RPC ("FindKiller", PhotonTargets.All, suspect);
				PhotonNetwork.Destroy (gameObject);
			}
			if (gameObject.tag == "PH") {
				PhotonNetwork.Instantiate ("DEADPH", transform.position, transform.rotation, 0);
				photonView.RPC ("FindKiller", PhotonTargets.All, suspect);
				PhotonNetwork.Destroy (gameObject);
			}
			if (gameObject.tag == "Vincent") {
				PhotonNetwork.Instantiate ("DEADVINCENT", transform.position, transform.rotation, 0);
				photonView.RPC ("FindKiller", PhotonTargets.All, suspect);
				PhotonNetwork.Destroy (gameObject);
			}
		}
	}

	[PunRPC]
	void FindKiller(PhotonPlayer killer){
		// Runs on every client. Each view owned by the killer sends GainKill up its hierarchy, and
		// the ownership check in GainKill means only the killer's own client counts the kill.
		foreach (PhotonView pv in FindObjectsOfType<PhotonView>()) {
			if (pv.owner == killer) {
				pv.SendMessageUpwards ("GainKill");
			}
			if (pv.tag == "Freddy") {
				print ("That was actually Freddy");
			}

			if (pv.tag == "Slenderman") {
				print ("That was actually Slenderman");
			}
		}
	}

	public void GainKill(){
		if (photonView.isMine) {
			ui.SendMessage ("ShowKill");
			Hashtable playerCustomProperties = new Hashtable ();
			// The Spawn counter, which EndGame reads, and this object's killCount both go up by
			// one.
			spwn.killCount += 1;
			playerCustomProperties [KillKey] = spwn.killCount;
			killCount += 1;
			PhotonNetwork.player.SetCustomProperties (playerCustomProperties);
			// Broadcast so that every client plays the victory sound from this character's 3DSound
			// child.
			photonView.RPC ("PlayV", PhotonTargets.All);
		}
	}
	[PunRPC]
	public void PlayV(){
		AudioSource audio = transform.FindChild ("3DSound").GetComponent<AudioSource> ();
		audio.PlayOneShot (victorySound);
	}

	public void Map1(){
		foreach (GameObject go in map2things) {
			Destroy (go);
		}
	}

	public void Map2(){
		foreach (GameObject go in map2things) {
			go.SetActive(true);
		}
	}

	public void Map3(){
		foreach (GameObject go in map2things) {
			Destroy (go);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// Keeps the displayed health from going negative; a 20-damage hit at 10 health would
		// otherwise show -10.
		if (health < 0) {
			health = 0;
		}

			if (Input.GetKeyDown (KeyCode.Escape)) {
				paused = !paused;
			}

			// Pause here only swaps the pause and regular screens and does not disable
			// PlayerController.
			if (paused) {
				pauseGO.SetActive (true);
				ui.regScreen.SetActive (false);
			} else {
				pauseGO.SetActive (false);
				ui.regScreen.SetActive (true);
			}

			// Blocking sets all three PlayerController speeds to zero, otherwise they are set to
			// 0.1. This runs every frame, so other writes to generalSpeed do not last.
			if (blocking == true) {
				anim.SetBool ("isBlocking", true);
				generalSpeed = 0f;
			script.b = true;
			} else {
				anim.SetBool ("isBlocking", false);
				generalSpeed = 0.1f;
			script.b = false;
			}

			// Overrides any upgrade damage for as long as the static flag is set.
			if (hourDamage == true) {
				damage = 50f;
			}

			if (X == true) {
			transform.FindChild ("Camera").GetComponent<DepthOfFieldDeprecated> ().enabled = true;
			}
		print("Hastable kills : " + PhotonNetwork.player.customProperties[KillKey]);
		

		healthBarTxt.text = health.ToString ();
		this.bar.CurrentVal = health;

		script.forwardSpeed = generalSpeed;
		script.backwardSpeed = generalSpeed;
		script.sidestepSpeed = generalSpeed;
		
	}

	public void EndGame(){
		// addedXP makes the reward happen once per object. The ranges do not overlap, so for any
		// non-negative kill count exactly one tier runs: 0 gives nothing, 1–5 gives 1 XP, 6–10
		// gives 3, 11–15 gives 5 and a spirit, 16–19 gives 8 and two, 20–29 gives 10 and three,
		// and 30 or more gives 20 and four. For example, 12 kills give 5 XP and 1 spirit.
		if (addedXP == false && photonView.isMine) {

			if (spwn.killCount == 0) {
				gainTxt.text = "Better Luck Next Time";
				ADManager.AddToXP (0);
				addedXP = true;
			}
			if (spwn.killCount > 0 && spwn.killCount <= 5) {
				gainTxt.text = "1 XP";
				ADManager.AddToXP (1);
				addedXP = true;
			}
			if (spwn.killCount > 5 && spwn.killCount <= 10) {
				gainTxt.text = "3 XP";
				ADManager.AddToXP (3);
				addedXP = true;
			}
			if (spwn.killCount > 10 && spwn.killCount <= 15) {
				gainTxt.text = "5 XP";
				gainSpiritsTxt.text = "1 Spirit";
				ADManager.AddToXP (5);
				ADManager.AddToSpirits (1);
				addedXP = true;
			}
			if (spwn.killCount > 15 && spwn.killCount <= 19) {
				gainTxt.text = "8 XP";
				gainSpiritsTxt.text = "2 Spirits";
				ADManager.AddToXP (8);
				ADManager.AddToSpirits (2);
				addedXP = true;
			}
			if (spwn.killCount >= 20 && spwn.killCount < 30) {
				gainTxt.text = "10 XP";
				gainSpiritsTxt.text = "3 Spirits";
				ADManager.AddToXP (10);
				ADManager.AddToSpirits (3);
				addedXP = true;
			}

			if (spwn.killCount >= 30) {
				gainTxt.text = "20 XP";
				gainSpiritsTxt.text = "4 Spirits";
				ADManager.AddToXP (20);
				ADManager.AddToSpirits (4);
				addedXP = true;
			}
		}
	}

	void UISetup (int num){
		// Shows the power-up icon for upgrade num only if the matching flag is set.
		if (num == 1 && healthUpgrade == true) {
			ui.ShowPowerUps (1);
		}

		if (num == 2 && dmgUpgrade == true) {
			ui.ShowPowerUps (2);
		}
		if (num == 3 && defUpgrade == true) {
			ui.ShowPowerUps (3);
		}
	}

	public void OnSliderChange(float val)
	{
		script.xSensitivity = slider.value;
		script.ySensitivity = slider.value;

	}

	void OnLeftRoom(){
		// Returns to the menu, then clears the upgrades through ADManager along with the local
		// flags.
		PhotonNetwork.LoadLevel ("multiplayerMenu");
		ADManager.ResetUpgrades ();

		healthUpgrade = false;
		dmgUpgrade = false;
		defUpgrade = false;
	}

	public float CurrentVal {
		get{
			return currentVal;
		}
		set{
			// The value is clamped into 0..maxVal before it reaches the bar; with maxVal 100, 130
			// becomes 100.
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
		// MaxVal is set first so that the following clamp uses it.
		MaxVal = maxVal;
		CurrentVal = currentVal;
	}
		
}
