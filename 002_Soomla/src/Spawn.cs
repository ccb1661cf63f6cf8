/*
 * Sets up a networked match for the local player: Awake zeroes the player's Kills and Deaths in
 * Photon custom properties, then spawns each character whose MULTIPLAYERSERVER flag is true. Each
 * spawn method picks a random SpawnSpot, instantiates the prefab over the network, and plays its
 * sound on all clients through the PlaySound RPC. It then swaps the standby camera for the player
 * UI and publishes the map choice as a room property. EndGame builds the score table from the
 * custom properties, and ShowAwards and ShowLevelUp run a timed sequence ending in LeaveRoom,
 * whose callback loads the menu scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ExitGames.Client.Photon;

public class Spawn : Photon.MonoBehaviour {

	/// <summary>
	/// Custom-property keys: Awake writes both with 0, and EndGame reads them back for every player
	/// in the room.
	/// </summary>
	public const string KillKey = "Kills";
	public const string DeathKey = "Deaths";

	private MULTIPLAYERSERVER serverScript;
	private SpawnSpot[]		spawnSpots;


	private GameObject standbyCam;
	private Image[] images;

	#region Public Variables
	public string LoserAdID = string.Empty;
	private Text[] texts;
	public AudioSource Audiosound;

	public AudioClip slendersound;
	public AudioClip freddysound;
	public AudioClip jeffsound;
	public AudioClip phsound;
	public AudioClip vincentsound;
	public AudioClip sonixsound;

	public GameObject canvas;
	public GameObject pauseGO;
	public GameObject slid;
	public GameObject healthbar;
	public GameObject scoreItems;
	public Transform playerNameArea;
	public Transform playerKillsArea;
	public Transform playerDeathsArea;

	public GameObject playerDataName;
	public GameObject playerDataKills;
	public GameObject playerDataDeaths;
	public GameObject awardsScreen;
	public GameObject levelUpScreen;
	public GameObject regScreen;

	public Text RoundTimer;
	public Text awardsText;
	public Text spiritsText;
	public Text killsText;

	public Image XPBarContent;

	public int killCount;
	public int deathCount;

	/// <summary>
	/// Guards EndGame so the score table and award sequence are built once; CacheComponents clears
	/// it and EndGame sets it.
	/// </summary>
	public bool x;

	public bool map1;
	public bool map2;
	public bool map3;

	#endregion

	#region Private Variables
	bool freddyBool;
	bool SlendermanBool;
	bool sonicBool;
	bool phBool;
	bool jeffBool;
	bool vBool;
	bool connecting;
	bool lvlUp;
	#endregion
	/// <summary>
	/// The character flags are copied once here; lvlUp is read again in ShowAwards, which uses the
	/// value current at that time.
	/// </summary>
	void Awake()
	{
		freddyBool = MULTIPLAYERSERVER.isFreddy;
		SlendermanBool = MULTIPLAYERSERVER.isSlenderman;
		phBool = MULTIPLAYERSERVER.isPH;
		sonicBool = MULTIPLAYERSERVER.isSonic;
		jeffBool = MULTIPLAYERSERVER.isJeff;
		vBool = MULTIPLAYERSERVER.isVincent;
		lvlUp = ADManager.leveledUp;

		ExitGames.Client.Photon.Hashtable props = new ExitGames.Client.Photon.Hashtable ();
		killCount = 0;
		deathCount = 0;
		props.Add(KillKey, killCount);
		props.Add(DeathKey, deathCount);
		// Publishing zeros before spawning gives this player both keys that EndGame reads for the
		// score table.
		PhotonNetwork.player.SetCustomProperties(props);


		// Must run before the spawn calls, which index spawnSpots and send messages to standbyCam.
		CacheComponents ();
		// Each flag is checked on its own, so every flag that is true spawns its own character,
		// each with num 1 so CheckTime runs.
		if (freddyBool) {
			SpawnFreddy (1);		
		}
		if (SlendermanBool) {
			SpawnSlenderMan (1);		
		}
		if (sonicBool) {
			SpawnSonic (1);		
		}
		if (phBool) {
			SpawnPH (1);		
		}
		if (jeffBool) {
			SpawnJeff (1);		
		}
		if (vBool) {
			SpawnVincent (1);		
		}
	}

	/// <summary>
	/// Finds the standby camera by name and every SpawnSpot in the scene, then puts the HUD in its
	/// in-play state with the score and award panels hidden.
	/// </summary>
	void CacheComponents()
	{
		standbyCam = GameObject.Find ("StandbyCam");
		spawnSpots = FindObjectsOfType<SpawnSpot> (); 
		slid.SetActive (true);
		healthbar.SetActive (true);
		scoreItems.SetActive (false);
		awardsScreen.SetActive (false);
		x = false;
	}

	public void SpawnSlenderMan(int num){

		// Random.Range with ints excludes the upper bound, so with four spots the index is 0 to 3;
		// the scene needs at least one SpawnSpot or this index is out of range.
		SpawnSpot spot = spawnSpots [Random.Range (0, spawnSpots.Length)];
		// PhotonNetwork.Instantiate creates the prefab by name for every client in the room, in
		// group 0.
		GameObject slenderMane = PhotonNetwork.Instantiate ("Slenderman", spot.transform.position, spot.transform.rotation, 0);
		// The number selects the clip in PlaySound, and PhotonTargets.All includes this client.
		photonView.RPC ("PlaySound", PhotonTargets.All, 2);
		// TurnOn and TurnOff are sent by name, so the receiving objects must have a component with
		// that method.
		canvas.SendMessage ("TurnOn");
		slenderMane.SendMessage ("TurnOn");
		standbyCam.SendMessage ("TurnOff");
		RoundTimer.gameObject.SetActive (true);
		// Each map flag is forwarded as a message to the spawned Player; SetMapHash then writes
		// the room property for map1 or map2.
		if(map1){
			slenderMane.GetComponent<Player> ().SendMessage ("Map1");
		}
		SetMapHash ();
		if(map2){
			slenderMane.GetComponent<Player> ().SendMessage ("Map2");
		}
		SetMapHash ();
		if(map3){
			slenderMane.GetComponent<Player> ().SendMessage ("Map3");
		}
		SetMapHash ();

		// Only num 1 sends OnSetup; Awake always passes 1.
		if (num == 1)
			CheckTime ();
	}

	/// <summary>
	/// Same sequence as SpawnSlenderMan, with the SONIX prefab and sound 5.
	/// </summary>
	public void SpawnSonic(int num){

		SpawnSpot spot = spawnSpots [Random.Range (0, spawnSpots.Length)];
		GameObject sonicMane = PhotonNetwork.Instantiate ("SONIX", spot.transform.position, spot.transform.rotation, 0);
		photonView.RPC ("PlaySound", PhotonTargets.All, 5);
		canvas.SendMessage ("TurnOn");
		sonicMane.SendMessage ("TurnOn");
		standbyCam.SendMessage ("TurnOff");
		RoundTimer.gameObject.SetActive (true);
		if(map1){
			sonicMane.GetComponent<Player> ().SendMessage ("Map1");
		}
		SetMapHash ();
		if(map2){
			sonicMane.GetComponent<Player> ().SendMessage ("Map2");
		}
		if(map3){
			sonicMane.GetComponent<Player> ().SendMessage ("Map3");
		}
		SetMapHash ();
		if (num == 1)
			CheckTime ();
	}


	/// <summary>
	/// Same sequence with the F.R.E.D. X prefab and sound 1; here the camera is turned off before
	/// the UI is turned on.
	/// </summary>
	public void SpawnFreddy(int num)
	{
		SpawnSpot spot = spawnSpots[Random.Range (0, spawnSpots.Length)];
		GameObject freddyMane = PhotonNetwork.Instantiate ("F.R.E.D. X", spot.transform.position, spot.transform.rotation, 0);
		photonView.RPC ("PlaySound", PhotonTargets.All, 1);
		standbyCam.SendMessage ("TurnOff");
		canvas.SendMessage ("TurnOn");
		freddyMane.SendMessage ("TurnOn");
		RoundTimer.gameObject.SetActive (true);
		if(map1){
			freddyMane.GetComponent<Player> ().SendMessage ("Map1");
		}
		SetMapHash ();
		if(map2){
			freddyMane.GetComponent<Player> ().SendMessage ("Map2");
		}
		if(map3){
			freddyMane.GetComponent<Player> ().SendMessage ("Map3");
		}
		SetMapHash ();
		if (num == 1)
			CheckTime ();
	}


	/// <summary>
	/// Same sequence with the PH prefab and sound 4.
	/// </summary>
	public void SpawnPH(int num){

		SpawnSpot spot = spawnSpots [Random.Range (0, spawnSpots.Length)];
		GameObject phMane = PhotonNetwork.Instantiate ("PH", spot.transform.position, spot.transform.rotation, 0);
		photonView.RPC ("PlaySound", PhotonTargets.All, 4);
		canvas.SendMessage ("TurnOn");
		phMane.SendMessage ("TurnOn");
		standbyCam.SendMessage ("TurnOff");
		RoundTimer.gameObject.SetActive (true);
		if(map1){
			phMane.GetComponent<Player> ().SendMessage ("Map1");
		}
		SetMapHash ();
		if(map2){
			phMane.GetComponent<Player> ().SendMessage ("Map2");
		}
		if(map3){
			phMane.GetComponent<Player> ().SendMessage ("Map3");
		}
		SetMapHash ();
		if (num == 1)
			CheckTime ();
	
	}

	/// <summary>
	/// Same sequence with the JEFF prefab and sound 3.
	/// </summary>
	public void SpawnJeff(int num){

		SpawnSpot spot = spawnSpots [Random.Range (0, spawnSpots.Length)];
		GameObject jeffMane = PhotonNetwork.Instantiate ("JEFF", spot.transform.position, spot.transform.rotation, 0);
		photonView.RPC ("PlaySound", PhotonTargets.All, 3);
		canvas.SendMessage ("TurnOn");
		jeffMane.SendMessage ("TurnOn");
		standbyCam.SendMessage ("TurnOff");
		RoundTimer.gameObject.SetActive (true);
		if(map1){
			jeffMane.GetComponent<Player> ().SendMessage ("Map1");
		}
		SetMapHash ();
		if(map2){
			jeffMane.GetComponent<Player> ().SendMessage ("Map2");
		}
		if(map3){
			jeffMane.GetComponent<Player> ().SendMessage ("Map3");
		}
		SetMapHash ();
		if (num == 1)
			CheckTime ();
	}

	/// <summary>
	/// Same sequence with the VINCENT prefab and sound 6.
	/// </summary>
	public void SpawnVincent(int num){

		SpawnSpot spot = spawnSpots [Random.Range (0, spawnSpots.Length)];
		GameObject vincentMane = PhotonNetwork.Instantiate ("VINCENT", spot.transform.position, spot.transform.rotation, 0);
		photonView.RPC ("PlaySound", PhotonTargets.All, 6);
		canvas.SendMessage ("TurnOn");
		vincentMane.SendMessage ("TurnOn");
		standbyCam.SendMessage ("TurnOff");
		RoundTimer.gameObject.SetActive (true);
		if(map1){
			vincentMane.GetComponent<Player> ().SendMessage ("Map1");
		}
		SetMapHash ();
		if(map2){
			vincentMane.GetComponent<Player> ().SendMessage ("Map2");
		}
		if(map3){
			vincentMane.GetComponent<Player> ().SendMessage ("Map3");
		}
		SetMapHash ();

		if (num == 1)
			CheckTime ();

	}
	/// <summary>
	/// Writes the value 1 under MULTIPLAYERSERVER's Map1Key or Map2Key into the room's custom
	/// properties; with only map3 set, nothing is written. Repeated calls send the same value
	/// again.
	/// </summary>
	private void SetMapHash(){

		if(map1){

			ExitGames.Client.Photon.Hashtable setMap1 = new ExitGames.Client.Photon.Hashtable () { {MULTIPLAYERSERVER.Map1Key, 1} };


			PhotonNetwork.room.SetCustomProperties(setMap1);
		}

		if(map2){

			ExitGames.Client.Photon.Hashtable setMap2 = new ExitGames.Client.Photon.Hashtable () { {MULTIPLAYERSERVER.Map2Key, 1} };


			PhotonNetwork.room.SetCustomProperties(setMap2);
		}
	}

	/// <summary>
	/// SendMessageUpwards delivers OnSetup to this object and to each of its parents.
	/// </summary>
	void CheckTime()

	{
		SendMessageUpwards ("OnSetup");
	
	}


	/// <summary>
	/// Runs once per scene because of the x guard: it removes the in-play UI and shows the score
	/// table with one name, kill and death entry per room player. It then tells every Player to end
	/// and starts the award sequence.
	/// </summary>
	public void EndGame(){
		
		if (!x) {
			Destroy (pauseGO);
			Destroy (healthbar);
			Destroy (regScreen);
			scoreItems.SetActive (true);

			foreach (PhotonPlayer player in PhotonNetwork.playerList) {

				GameObject playerName = (GameObject)Instantiate (playerDataName);
				playerName.transform.SetParent (playerNameArea);
				// Each entry fades to full alpha over 1.5 seconds, the second argument being the
				// duration.
				playerName.GetComponent<Image> ().CrossFadeAlpha (1f, 1.5f, false);
				playerName.transform.FindChild ("Text").GetComponent<Text> ().CrossFadeAlpha (1f, 1.5f, false);
				playerName.transform.FindChild ("Text").GetComponent<Text> ().text = player.name;

				GameObject killsData = (GameObject)Instantiate (playerDataKills);
				killsData.transform.SetParent (playerKillsArea);
				killsData.GetComponent<Image> ().CrossFadeAlpha (1f, 1.5f, false);
				killsData.transform.FindChild ("Text").GetComponent<Text> ().CrossFadeAlpha (1f, 1.5f, false);
				// Reads the value stored under KillKey for this player, which Awake set to 0 for
				// the local player.
				killsData.GetComponentInChildren<Text> ().text = player.customProperties [KillKey].ToString ();

				GameObject deathsData = (GameObject)Instantiate (playerDataDeaths);
				deathsData.transform.SetParent (playerDeathsArea);
				deathsData.GetComponent<Image> ().CrossFadeAlpha (1f, 1.5f, false);
				deathsData.transform.FindChild ("Text").GetComponent<Text> ().CrossFadeAlpha (1f, 1.5f, false);
				deathsData.GetComponentInChildren<Text> ().text = player.customProperties [DeathKey].ToString ();
			}
			// FindObjectsOfType returns every active Player in the scene, both local and
			// network-created.
			foreach (Player players in FindObjectsOfType<Player>()) {
				players.X = true;
				players.SendMessage ("EndGame");
			}
			StartCoroutine("ShowAwards");
			x = true;
		}
	}
	/// <summary>
	/// Timed end sequence: the score table shows for 7 seconds and the awards screen for 5. The
	/// room is then left at 12 seconds, or ShowLevelUp takes over and leaves 7 seconds later, 19
	/// seconds in all.
	/// </summary>
	public IEnumerator ShowAwards()
	{
		yield return new WaitForSeconds (7.0f);
		Destroy (scoreItems);
		awardsScreen.SetActive (true);
		yield return new WaitForSeconds (5.0f);
		// Re-read here so a level-up recorded during the match decides the branch.
		lvlUp = ADManager.leveledUp;
		if (lvlUp == false) {
			PhotonNetwork.LeaveRoom ();
			print ("didnt level");
		} else if (lvlUp == true) {
			StartCoroutine (ShowLevelUp ());
			print ("did level");
		}
	}

	IEnumerator ShowLevelUp(){
		// Activated first because GameObject.Find only returns active objects, and the three texts
		// below must be found while active.
		levelUpScreen.SetActive (true);
		Text curRank = GameObject.Find ("CurRank").GetComponent<Text> ();
		Text spiritText = GameObject.Find ("SpiritsTxt").GetComponent<Text> ();
		Text soulText = GameObject.Find ("SoulsTxt").GetComponent<Text> ();
		// A progress of 100.0 reports the achievement as complete; only levels 5, 10, 20, 35 and
		// 50 report one.
		if (ADManager.level == 5)
		{
			Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_5",100.0,(bool success)=>{
				
			});
		}

		if (ADManager.level == 10)
		{
			Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10",100.0,(bool success)=>{
				
			});
		}

		if (ADManager.level == 20)
		{
			Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_20",100.0,(bool success)=>{
				
			});
		}

		if (ADManager.level == 35)
		{
			Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_35",100.0,(bool success)=>{
				
			});
		}

		if (ADManager.level == 50)
		{
			Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50",100.0,(bool success)=>{
				
			});
		}

		GameObject.Destroy (awardsScreen);
		curRank.text = ADManager.level.ToString ();
		// These fixed labels must match the 5 souls and 15 spirits granted just below.
		spiritText.text = "15";
		soulText.text = "5";
		ADManager.AddToSouls (5);
		ADManager.AddToSpirits (15);
		// Cleared so that a later ShowAwards does not show the level-up screen again.
		ADManager.leveledUp = false;
		yield return new WaitForSeconds (7.0f);
		PhotonNetwork.LeaveRoom ();
	}

	void Update()
	{
		// Rebuilt each frame from killCount; for example, 3 gives "Kills : 3".
		if (killsText.gameObject.activeInHierarchy)
			killsText.text = ("Kills : " + killCount.ToString ());

	}

	/// <summary>
	/// Runs on every client, including the sender, because the spawn methods target
	/// PhotonTargets.All; a value outside 1 to 6 plays nothing.
	/// </summary>
	[PunRPC]
	public void PlaySound(int player) //1 is freddy, 2 is slender, 3 is jeff, 4 is ph, 5 is sonic, 6 is v
	{
		if (player == 1) {
			Audiosound.PlayOneShot (freddysound);
		}
		if (player == 2) {
			Audiosound.PlayOneShot (slendersound);
		}
		if (player == 3) {
			Audiosound.PlayOneShot (jeffsound);
		}
		if (player == 4) {
			Audiosound.PlayOneShot (phsound);
		}
		if(player == 5){
			Audiosound.PlayOneShot (sonixsound);
		}
		if(player == 6){
			Audiosound.PlayOneShot (vincentsound);
		}
	}


	/// <summary>
	/// Photon callback after the LeaveRoom in ShowAwards or ShowLevelUp completes; it returns the
	/// player to the menu scene.
	/// </summary>
	void OnLeftRoom()
	{
		PhotonNetwork.LoadLevel ("multiplayerMenu");
	}
}
