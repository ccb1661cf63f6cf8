/*
 * Drives the multiplayer menu. It connects, names the player, tracks which of six characters is
 * picked through static flags, and lists, joins or creates rooms tagged with a map key. Joining
 * and creating are refused while nobodySelected is true, which Update recomputes every frame from
 * the flags. A random join for a map expects that map's key; when it fails,
 * OnPhotonRandomJoinFailed creates a room for curmap, and OnCreatedRoom loads curmap as the scene.
 * Update also refreshes the level, XP, currency and energy labels, and it disables three buttons
 * while souls are below 2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Soomla.Store;

public class MULTIPLAYERSERVER : Photon.MonoBehaviour {

	/// <summary>
	/// Its Animator plays ChooseCharacter as a prompt when a join is tried with no character
	/// picked, and Update disables that Animator once a character is picked.
	/// </summary>
	public GameObject ccButton;
	/// <summary>
	/// This prefab is cloned once per listed room, and each clone is tagged Destroy so
	/// DestroyButtons can remove it.
	/// </summary>
	public GameObject pizzajoinButton;
	public GameObject woodsjoinButton;
	/// <summary>
	/// Update disables these three whenever the souls balance is below 2.
	/// </summary>
	public Button defButtn;
	public Button damButtn;
	public Button helButtn;
	/// <summary>
	/// Its Animator is cached in Awake and played by PlayA.
	/// </summary>
	public GameObject skullIMG;
	public GameObject blocker;
	/// <summary>
	/// Update turns this text purple once a character is picked.
	/// </summary>
	public Text bText;

	//------------//
	private bool nobodySelected;
	//------------//

	//------------// AUDIO
	public AudioClip sonixLaugh;
	/// <summary>
	/// ChoosePlayer plays each laugh once, when its character is newly picked.
	/// </summary>
	public AudioClip freddyLaugh;
	public AudioClip PHLaugh;
	public AudioClip slendermanLaugh;
	public AudioClip jeffLaugh;
	public AudioClip VincentLaugh;
	/// <summary>
	/// Start takes this from the Main Camera, so ChoosePlayer needs Start to have run first.
	/// </summary>
	private AudioSource _audioSource;
	//------------// ANIMATOR
	public Animator fboxAnim;
	/// <summary>
	/// ChoosePlayer sets isBlah to true on the picked character's box, and this class only ever
	/// sets it to true.
	/// </summary>
	public Animator slboxAnim;
	public Animator sxboxAnim;
	public Animator phboxAnim;
	public Animator jeffAnim;
	public Animator vAnim;
	//------------// TXT
	public Text levelTxt;
	/// <summary>
	/// Update fills these from ADManager, but only while they are active in the hierarchy.
	/// </summary>
	public Text levelTxt2;
	public Text curXPTxt;
	//------------// OBJECTS
	public GameObject panelP;
	public GameObject panelW;
	//------------// INPUTS
	public InputField RNPizza;
	/// <summary>
	/// While active, the RN fields feed roomName and the PN fields feed the player name, every
	/// frame.
	/// </summary>
	public InputField PNPizza;
	public InputField RNWoods;
	public InputField PNWoods;
	/// <summary>
	/// While shown, this field is overwritten each frame with the player name, and NameUpdate fills
	/// it with the saved name.
	/// </summary>
	public InputField nameField;

	//-----------//

	public Transform pizzaPanel;
	/// <summary>
	/// These are the parents of the cloned join buttons.
	/// </summary>
	public Transform woodsPanel;

	/// <summary>
	/// A room carries one of these keys with the value 1 to mark its map. The key is set as a room
	/// property and also listed for the lobby, so room lists and random joins can filter on it.
	/// </summary>
	public const string Map1Key = "map1"; 
	public const string Map2Key = "map2";
	public const string Map3Key = "map3";
	
	/// <summary>
	/// These flags are static, so the choice outlasts this menu object; Start clears all six, and
	/// ChoosePlayer keeps at most one of them true.
	/// </summary>
	public static bool isFreddy;
	public static bool isSlenderman;
	public static bool isSonic;
	public static bool isPH;
	public static bool isJeff;
	public static bool isVincent;
	
	//----------//
	
	private ADManager adm;
	
	/// <summary>
	/// This is the scene that OnCreatedRoom loads; the map buttons, JoinRandoms and MakeRoom set
	/// it.
	/// </summary>
	public string curmap = "MultiplayerFreddy";
	
	/// <summary>
	/// This is the name MakeRoom gives a new room, fed from RNPizza or RNWoods in Update.
	/// </summary>
	public string roomName = string.Empty;

	private Animator skullAnim;

	
	/// <summary>
	/// PlayV4VC passes this to ADManager.ShowVideoAdByZoneKey.
	/// </summary>
	public string zoneIdKey = string.Empty;
	
	private int key;
	
	private int spiritsBalance;

	/// <summary>
	/// Update reads this again every frame to decide whether the three buttons are enabled.
	/// </summary>
	private int souls;
	
	private int spirits;
	
	public Image XPBarContent;
	
	/// <summary>
	/// Join buttons show one of these sprites depending on whether the room has the map key being
	/// searched for.
	/// </summary>
	public Sprite map1;
	
	public Sprite map2;
	
	/// <summary>
	/// Each active label in these arrays is rewritten every frame, and inactive ones are skipped.
	/// </summary>
	public Text[] spiritsTxts;

	public Text[] soulsTxts;

	public Text[] energyTxts;
	
	void Awake() {
		// With this set, the master client's LoadLevel in OnCreatedRoom also moves other players
		// in the room into the same scene.
		PhotonNetwork.automaticallySyncScene = true;
		// CONNECT TO SERVER
		if(PhotonNetwork.connectionStateDetailed == ClientState.PeerCreated)
		{
			// It connects only from the freshly created peer state, so an existing connection is
			// not restarted.
			PhotonNetwork.ConnectUsingSettings("0.1");
		}
		// An empty name gets a random "PLAYER" name from 1 to 9998, since Random.Range with ints
		// excludes the upper bound; a saved name replaces it.
		if(string.IsNullOrEmpty(PhotonNetwork.playerName)) {
			PhotonNetwork.playerName = "PLAYER"+ Random.Range(1,9999);
		}
		// A name saved by OnEdit overrides the random one.
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("Name"))) {
			PhotonNetwork.player.name = PlayerPrefs.GetString("Name");
		}
		
		// The spirits balance is read once here, while the labels re-read the store every frame.
		spirits = StoreInventory.GetItemBalance(Soomla.ClashIStoreAssets.SPIRITS.ItemId);
		skullAnim = skullIMG.GetComponent<Animator>();
	}
	
	/// <summary>
	/// Start clears all six character flags, so a character must be picked again each time this
	/// menu starts.
	/// </summary>
	public void Start() {
		if(!PhotonNetwork.connected) {
			print("not signed in, gonnna do it now" );
			// Connect repeats Awake's connection check, but it names an unnamed player Guest
			// instead of PLAYER.
			Connect ();
		}
		
		// The scene must contain an object named Main Camera that has an AudioSource, or this line
		// throws.
		_audioSource = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		
		nobodySelected = true;
		
		isFreddy = false;
		isSonic = false;
		isSlenderman = false;
		isPH = false;
		isJeff = false;
		isVincent = false;
	}
	
	private void Connect() {
		
		if(PhotonNetwork.connectionStateDetailed == ClientState.PeerCreated)
		{
			PhotonNetwork.ConnectUsingSettings("0.1");
		}

		if(string.IsNullOrEmpty(PhotonNetwork.playerName)) {
			PhotonNetwork.playerName = "Guest"+ Random.Range(1,9999);
		}
	}
	
	public void OnJoinedLobby()
	{
		Debug.Log("Thats it, you just joined the lobby");
	}
	
	//----------// PIZZA/WOODS //----------//
	
	public void PizzaFindRooms() {
		// Each call adds one button per listed room without removing earlier ones, and
		// DestroyButtons clears them by their tag.
		foreach (RoomInfo info in PhotonNetwork.GetRoomList()) {
			
			// Rooms without map1 are still listed, just with the other sprite.
			bool HasMap = info.customProperties.ContainsKey(Map1Key);
			
			GameObject joinButton = Instantiate(pizzajoinButton) as GameObject;
			joinButton.transform.SetParent(pizzaPanel);
			joinButton.tag = "Destroy";
			if(HasMap) {
				joinButton.GetComponent<Image>().sprite = map1;
			} else {
				joinButton.GetComponent<Image>().sprite = map2;
			}
			// The prefab must have a child named Image that holds a child named Text, or the
			// lookup returns null and the next line throws.
			Transform imgo = joinButton.transform.FindChild ("Image");
			Transform txt = imgo.FindChild("Text");
			txt.GetComponent<Text>().text = info.name;
			// Each button joins the room whose name it shows, with no character check.
			joinButton.GetComponent<Button>().onClick.AddListener( () => { JoinRoom (info.name);        
				});
		}
	}

	/// <summary>
	/// This works like PizzaFindRooms, but it places buttons under woodsPanel, tests for map2 and
	/// logs each room.
	/// </summary>
	public void WoodsFindRooms() {
		foreach (RoomInfo info in PhotonNetwork.GetRoomList()) {
			
			bool HasMap = info.customProperties.ContainsKey(Map2Key);
			
			GameObject joinButton = Instantiate(woodsjoinButton) as GameObject;
			joinButton.transform.SetParent(woodsPanel);
			joinButton.tag = "Destroy";
			if(HasMap) {
				joinButton.GetComponent<Image>().sprite = map2;
			} else {
				joinButton.GetComponent<Image>().sprite = map1;
			}
			
			Transform imgo = joinButton.transform.FindChild ("Image");
			Transform txt = imgo.FindChild("Text");
			txt.GetComponent<Text>().text = info.name;
			joinButton.GetComponent<Button>().onClick.AddListener( () => { JoinRoom (info.name);        
				});
			print ("founf room! ");
		}

	}
	
	//----------//
	
	public void DestroyButtons(int num) {
		//MULTIPLAYER
		if(num == 1) {
			// Both 1 and 2 destroy every object tagged Destroy, pizza and woods buttons alike, and
			// any other value does nothing.
			GameObject[] objs = GameObject.FindGameObjectsWithTag("Destroy");
			foreach (GameObject go in objs) {
				Destroy(go);
			}
		}
		if(num == 2) {
			GameObject[] objs = GameObject.FindGameObjectsWithTag("Destroy");
			foreach (GameObject go in objs) {
				Destroy(go);
			}
		}


		
	}
	
	//----------// RANDOMIZER // --------//
	
	public void JoinRandoms(int map) {
		// Each of the maps 1 to 3 refuses to join while no character is picked and restarts the
		// ChooseCharacter prompt instead; any other number does nothing.
		if(map == 1) {
			if(nobodySelected) {
				ccButton.GetComponent<Animator>().Play("ChooseCharacter", -1, 0f);
				ccButton.GetComponent<Animator>().Play("ChooseCharacter");
				return;
			}
			
			// curmap is set before the request, so a failed random join creates a room for the
			// same map.
			curmap = "MultiplayerFreddy";
			ExitGames.Client.Photon.Hashtable rcp = new ExitGames.Client.Photon.Hashtable() {{Map1Key, 1}};
			// Only rooms whose map1 property equals 1 and whose maximum player count is 7 match,
			// which is the same count used when rooms are created.
			PhotonNetwork.JoinRandomRoom(rcp, 7);
		}
		if(map == 2) {
			if(nobodySelected) {
				ccButton.GetComponent<Animator>().Play("ChooseCharacter", -1, 0f);
				ccButton.GetComponent<Animator>().Play("ChooseCharacter");
				return;
			}
			
			curmap = "MultiplayerWoods";
			ExitGames.Client.Photon.Hashtable rcp = new ExitGames.Client.Photon.Hashtable() {{Map2Key, 1}};
			PhotonNetwork.JoinRandomRoom(rcp, 7);
		}
		if(map == 3) {
			if(nobodySelected) {
				ccButton.GetComponent<Animator>().Play("ChooseCharacter", -1, 0f);
				ccButton.GetComponent<Animator>().Play("ChooseCharacter");
				return;
			}
			
			curmap = "MultiplayerChurch";
			ExitGames.Client.Photon.Hashtable rcp = new ExitGames.Client.Photon.Hashtable() {{Map3Key, 1}};
			PhotonNetwork.JoinRandomRoom(rcp, 7);
		}
	}

	
	/// <summary>
	/// This joins by name and skips the character check that JoinRandoms makes.
	/// </summary>
	public void JoinRoom(string roomName) {
		PhotonNetwork.JoinRoom(roomName);
	}
	
	public void NameUpdate() {
		nameField.text = PlayerPrefs.GetString("Name");
	}
	
	/// <summary>
	/// This starts a random join with no map filter, after the same character check.
	/// </summary>
	public void OnJoinRandomRoom()
	{
		if(nobodySelected) {
			ccButton.GetComponent<Animator>().Play("ChooseCharacter", -1, 0f);
			ccButton.GetComponent<Animator>().Play("ChooseCharacter");
			return;
		}
		PhotonNetwork.JoinRandomRoom();
	}
	
	public void PlayA() {
		skullAnim.Play("SkullLightUp", -1, 0f);
		skullAnim.Play("SkullLightUp");
	}
	
	/// <summary>
	/// This runs when no matching room exists, and it creates a visible, open room for 7 players
	/// for curmap with no name given. If curmap is not one of the three scenes, nothing is created.
	/// </summary>
	public void OnPhotonRandomJoinFailed()
	{
		Debug.Log("Can't join random room!");
		
		RoomOptions roomOptions = new RoomOptions() { IsVisible = true, IsOpen = true, MaxPlayers = 7};
		if(curmap == "MultiplayerFreddy") {
			ExitGames.Client.Photon.Hashtable rcp = new ExitGames.Client.Photon.Hashtable() {{Map1Key, 1}};
			// Listing the map key for the lobby makes it visible to room lists and random joins,
			// and "ai" is listed too but never set here.
			string[] roomPropsInLobby = {Map1Key, "ai"};
			
			roomOptions.CustomRoomProperties = rcp;
			roomOptions.CustomRoomPropertiesForLobby = roomPropsInLobby;
			
			// When creation succeeds, OnCreatedRoom loads curmap.
			PhotonNetwork.CreateRoom (null, roomOptions, TypedLobby.Default);
		}
		if(curmap == "MultiplayerWoods") {
			ExitGames.Client.Photon.Hashtable rcp = new ExitGames.Client.Photon.Hashtable() {{Map2Key, 1}};
			string[] roomPropsInLobby = {Map2Key, "ai"};
			
			roomOptions.CustomRoomProperties = rcp;
			roomOptions.CustomRoomPropertiesForLobby = roomPropsInLobby;
			
			PhotonNetwork.CreateRoom (null, roomOptions, TypedLobby.Default);
		}
		if(curmap == "MultiplayerChurch") {
			ExitGames.Client.Photon.Hashtable rcp = new ExitGames.Client.Photon.Hashtable() {{Map3Key, 1}};
			string[] roomPropsInLobby = {Map3Key, "ai"};
			
			roomOptions.CustomRoomProperties = rcp;
			roomOptions.CustomRoomPropertiesForLobby = roomPropsInLobby;
			
			PhotonNetwork.CreateRoom (null, roomOptions, TypedLobby.Default);
		}


	}
	
	//----------// NAME //------------//

	public void OnEdit(string msg)
	{
		// Saving the name to PlayerPrefs lets Awake restore it on the next run.
		PhotonNetwork.player.name = msg;
		PlayerPrefs.SetString("Name", msg);
	}
	
	//----------//
	
	
	
	
	void Update() {
		// Because this is recomputed from the static flags every frame, a pick takes effect by the
		// next frame.
		if(!isSonic && !isSlenderman  && !isFreddy && !isPH && !isJeff && !isVincent) {
			nobodySelected = true;
		} else {
			nobodySelected = false;
		}
		
		if(nobodySelected == false) {
			// The prompt animator is only ever disabled here, never re-enabled.
			ccButton.GetComponent<Animator>().enabled = false;
			// Color takes floats from 0 to 1, so the purple's bytes are scaled down.
			bText.color = new Color(202 / 255f, 0, 234 / 255f);
		}


		// Later checks win, so if both a pizza field and a woods field are active, the woods text
		// is used.
		if(RNPizza.gameObject.activeInHierarchy) {
			roomName = RNPizza.text;
		}
		if(RNWoods.gameObject.activeInHierarchy) {
			roomName = RNWoods.text;
		}
		
		if(PNPizza.gameObject.activeInHierarchy) {
			PhotonNetwork.player.name = PNPizza.text;
		}
		if(PNWoods.gameObject.activeInHierarchy) {
			PhotonNetwork.player.name = PNWoods.text;
		}
		
		if(levelTxt.gameObject.activeInHierarchy) {
			levelTxt.text = "LVL : " + ADManager.level;
		}
		
		if(levelTxt2.gameObject.activeInHierarchy) {
			levelTxt2.text = "LVL : " + ADManager.level;
		}
		
		// Because of this line, the field always shows the current player name, including a name
		// set through OnEdit.
		if(nameField.gameObject.activeInHierarchy) {
			this.nameField.text = PhotonNetwork.player.name;
		}
		
		if(curXPTxt.gameObject.activeInHierarchy) {
			curXPTxt.text = ADManager.curXP.ToString();
		}


		// Every active label queries the store balance again on every frame.
		foreach(Text txt in this.spiritsTxts) {
			if(txt.gameObject.activeInHierarchy) {
				txt.text = StoreInventory.GetItemBalance(Soomla.ClashIStoreAssets.SPIRITS.ItemId).ToString();
			}
		}
		
		foreach(Text txt in this.soulsTxts) {
			if(txt.gameObject.activeInHierarchy) {
				txt.text = StoreInventory.GetItemBalance(Soomla.ClashIStoreAssets.SOULS.ItemId).ToString();
			}
		}
		
		foreach(Text t in this.energyTxts) { 
			if(t.gameObject.activeInHierarchy) {
				t.text = ADManager.energy.ToString();
			}
		}
		
		// The bar's fill is set from ADManager.xpRep divided by maxXPRep while the bar is active.
		if(XPBarContent.gameObject.activeInHierarchy) {
			this.XPBarContent.fillAmount = ADManager.xpRep / ADManager.maxXPRep;
		}
		
		
		// While in the lobby, every listed room is logged every frame.
		if(PhotonNetwork.insideLobby) {
			RoomInfo[] rooms = PhotonNetwork.GetRoomList ();
			foreach (var room in rooms) {
				Debug.Log ("Found room: " + room.ToString ());
			}
		}

		// Reading the balance each frame lets the button states below follow purchases and
		// spending.
		souls = StoreInventory.GetItemBalance(Soomla.ClashIStoreAssets.SOULS.ItemId);

		// Fewer than 2 souls disables the three buttons; they are enabled again when the balance
		// rises.
		if(souls < 2) {
			defButtn.enabled = false;
			damButtn.enabled = false;
			helButtn.enabled = false;
		} else {
			defButtn.enabled = true;
			damButtn.enabled = true;
			helButtn.enabled = true;
		}
		
		print ("name : " + PlayerPrefs.GetString("Name"));
	}
	
	
	public void ReactSouls() {

	
	}
	
	public void ReactSpirits() {

	}
	
	//-------------------//
	
	public void MakeRoom(int num) {
		// Creation is refused silently here, without the prompt, while no character is picked.
		if(nobodySelected) {
			return;
		}  
		// Maps 1 to 3 set curmap and create a room under the typed roomName, unlike the unnamed
		// rooms from the random-join fallback.
		if(num == 1) {
			ExitGames.Client.Photon.Hashtable rcp = new ExitGames.Client.Photon.Hashtable() {{Map1Key, 1}};
			string[] roomPropsInLobby = {Map1Key, "ai"};
			curmap = "MultiplayerFreddy";
			
			RoomOptions roomOptions = new RoomOptions() { customRoomProperties = rcp, customRoomPropertiesForLobby = roomPropsInLobby, MaxPlayers = 7 };
			PhotonNetwork.CreateRoom(roomName, roomOptions, TypedLobby.Default);
		}
		if(num == 2) {
			ExitGames.Client.Photon.Hashtable rcp = new ExitGames.Client.Photon.Hashtable() {{Map2Key, 1}};
			string[] roomPropsInLobby = {Map2Key, "ai"};
			curmap = "MultiplayerWoods";
			
			RoomOptions roomOptions = new RoomOptions() { customRoomProperties = rcp, customRoomPropertiesForLobby = roomPropsInLobby, MaxPlayers = 7 };
			PhotonNetwork.CreateRoom(roomName, roomOptions, TypedLobby.Default);
		}
		if(num == 3) {
			ExitGames.Client.Photon.Hashtable rcp = new ExitGames.Client.Photon.Hashtable() {{Map3Key, 1}};
			string[] roomPropsInLobby = {Map3Key, "ai"};
			curmap = "MultiplayerChurch";
			
			RoomOptions roomOptions = new RoomOptions() { customRoomProperties = rcp, customRoomPropertiesForLobby = roomPropsInLobby, MaxPlayers = 7 };
			PhotonNetwork.CreateRoom(roomName, roomOptions, TypedLobby.Default);
		}
	}
	
	/// <summary>
	/// A value of 1 adds an empty pizza button, and any other value adds a woods button; each is
	/// tagged for DestroyButtons but has no room name or listener.
	/// </summary>
	public void asfsd(int num) {
		if(num == 1) {
			GameObject btn = Instantiate(pizzajoinButton) as GameObject;
			btn.transform.SetParent(this.pizzaPanel);
			btn.tag = "Destroy";
		} else {
			GameObject btn = Instantiate(woodsjoinButton) as GameObject;
			btn.transform.SetParent(this.woodsPanel);
			btn.tag = "Destroy";
		}
		
	}
	
	/// <summary>
	/// This runs on the client that created the room, and with scene sync enabled, others who join
	/// follow it into curmap.
	/// </summary>
	public void OnCreatedRoom() {
		PhotonNetwork.LoadLevel (curmap);
	}
	
	//---------------//
	

	public void ChoosePlayer(int playerNum) {
		// The numbers 1 to 6 pick a character. Picking the current one again returns before its
		// laugh replays. Each new pick clears the other five flags, so at most one stays true, and
		// any other number changes nothing.
		if(playerNum == 1) {
			if(isFreddy) {
				return;
			}
			isSlenderman = false;
			isFreddy = true;
			isSonic = false;
			isPH = false;
			isJeff = false;
			isVincent = false;
			_audioSource.PlayOneShot(freddyLaugh);
			fboxAnim.SetBool ("isBlah", true);
		}
		//============================================//
		if(playerNum == 2) {
			if(isSlenderman) {
				return;
			}
			isSlenderman = true;
			isFreddy = false;
			isSonic = false;
			isPH = false;
			isJeff = false;
			isVincent = false;
			_audioSource.PlayOneShot(slendermanLaugh);
			slboxAnim.SetBool ("isBlah", true);
		}
		//============================================//
		if(playerNum == 3) {
			if(isSonic) {
				return;
			}
			isSlenderman = false;
			isFreddy = false;
			isSonic = true;
			isPH = false;
			isJeff = false;
			isVincent = false;
			_audioSource.PlayOneShot(sonixLaugh);
			sxboxAnim.SetBool ("isBlah", true);
		}
		//============================================//
		if(playerNum == 4) {
			if(isPH) {
				return;
			}
			isSlenderman = false;
			isFreddy = false;
			isSonic = false;
			isPH = true;
			isJeff = false;
			isVincent = false;
			_audioSource.PlayOneShot(PHLaugh);
			phboxAnim.SetBool ("isBlah", true);
		}
		//============================================//
		if(playerNum == 5) {
			if(isJeff) {
				return;
			}
			isSlenderman = false;
			isFreddy = false;
			isSonic = false;
			isPH = false;
			isJeff = true;
			isVincent = false;
			_audioSource.PlayOneShot(jeffLaugh);
			jeffAnim.SetBool ("isBlah", true);
		}
		if(playerNum == 6) {
			if(isVincent) {
				return;
			}
			isSlenderman = false;
			isFreddy = false;
			isSonic = false;
			isPH = false;
			isJeff = false;
			isVincent = true;
			_audioSource.PlayOneShot(VincentLaugh);
			vAnim.SetBool ("isBlah", true);
		}
		//============================================//
		
	}
		
	//--------------//
	
	public void PlayV4VC() {
		ADManager.ShowVideoAdByZoneKey(zoneIdKey,true,false);
	}

	/// <summary>
	/// This sets the map used if a later random join fails and a room is created, then lists rooms.
	/// </summary>
	public void Pizza() {
		curmap = "MultiplayerFreddy";
		PizzaFindRooms ();
	}

	public void Woods() {
		curmap = "MultiplayerWoods";
		WoodsFindRooms ();
	}
	
	/// <summary>
	/// Church only changes curmap and shows no room list.
	/// </summary>
	public void Church() {
		curmap = "MultiplayerChurch";
	}
	
	//---------------//

	public void OnJoinedRoom()
	{
		Debug.Log("OnJoinedRoom");
	}

	public void OnPhotonCreateRoomFailed()
	{
		Debug.Log("OnPhotonCreateRoomFailed got called. This can happen if the room exists (even if not visible). Try another room name.");
	}
	
	public void OnPhotonJoinRoomFailed(object[] cause)
	{
		Debug.Log("OnPhotonJoinRoomFailed got called. This can happen if the room is not existing or full or closed.");
	}

	public void OnDisconnectedFromPhoton()
	{
		Debug.Log("Disconnected from Photon.");
	}
	
	public void OnFailedToConnectToPhoton(object parameters)
	{
		Debug.Log("OnFailedToConnectToPhoton. StatusCode: " + parameters + " ServerAddress: " + PhotonNetwork.ServerAddress);
	}
}
