using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Soomla;

// What the phone's keyboard does to an input field: the typed text replaces the field's text, then the field's
// end-edit event (wired in the editor) runs. Typed as `send <field> Type <text>`.
public class FieldInput : MonoBehaviour
{
	public UnityAction<string> endEdit;

	void Type(object text)
	{
		GetComponent<InputField>().text = text.ToString();
		if (endEdit != null) endEdit(text.ToString());
	}
}

// The multiplayer lobby: its screens, the store, the room lists and their join buttons.
static partial class Scenes
{
	static void RegisterLobby()
	{
		Resources.Register("PizzaJoinButton", () => JoinButton("PizzaJoinButton"));
		Resources.Register("WoodsJoinButton", () => JoinButton("WoodsJoinButton"));
		Resources.Register("RoomListing", () => Obj<Text>("RoomListing").gameObject);
		Resources.Register("ListItem", () => Sized(Obj("ListItem"), 200, 40).gameObject);
		SceneManager.Register("multiplayerMenu", BuildLobby);
	}

	// A room's join button: its Image shows the map, child Image/Text the room's name.
	static GameObject JoinButton(string name)
	{
		var b = Btn(name);
		Label("Text", Obj("Image", b.gameObject));
		return b.gameObject;
	}

	static RectTransform Sized(GameObject go, float width, float height)
	{
		var r = Add<RectTransform>(go);
		r.sizeDelta = new Vector2(width, height);
		return r;
	}

	static InputField Field(string name, GameObject parent, UnityAction<string> endEdit = null)
	{
		var f = Obj<InputField>(name, parent);
		Add<FieldInput>(f.gameObject).endEdit = endEdit;
		return f;
	}

	static Animator Anim(string name, GameObject parent)
	{
		return Obj<Animator>(name, parent);
	}

	static void BuildLobby()
	{
		var cam = Obj("Main Camera", null, "MainCamera");
		Add<Camera>(cam);
		Add<AudioListener>(cam);
		var camAudio = Add<AudioSource>(cam);
		var music = Obj<AudioSource>("MusicGameObject");
		music.clip = Clip("lobbyMusic");
		music.loop = true;

		// Kept across loads when the game comes from the menu; built here when the lobby starts on its own.
		if (UnityEngine.Object.FindObjectOfType<ADManager>() == null) Obj<ADManager>("ADManager");
		if (UnityEngine.Object.FindObjectOfType<SoomlaInitialize>() == null)
		{
			var si = Obj<SoomlaInitialize>("SoomlaInitialize");
			Add<AudioSource>(si.gameObject);
			si.cash = Clip("cash");
		}

		var lobby = Obj("Lobby");
		var menu = Add<multiplayerMenu>(lobby);
		var server = Add<MULTIPLAYERSERVER>(lobby);
		var buy = Add<Buy>(lobby);
		var lobbyAudio = lobby.GetComponent<AudioSource>();

		// Screens.
		var main = Obj("MainScreen", lobby);
		var fight = Obj("FightScreen", lobby);
		var basic = Obj("BasicScreen", lobby);
		var store = Obj("StoreScreen", lobby);
		var custom = Obj("CustomScreen", lobby);
		var free = Obj("FreeScreen", lobby);
		var power = Obj("PowerScreen", lobby);
		var character = Obj("CharacterScreen", lobby);
		var pizza = Obj("PizzaScreen", lobby);
		var church = Obj("ChurchScreen", lobby);
		var woods = Obj("WoodsScreen", lobby);

		menu.msGO = main; menu.fsGO = fight; menu.bsGO = basic; menu.stsGO = store; menu.cusGO = custom;
		menu.frsGO = free; menu.psGO = power; menu.cufGO = character; menu.pisGO = pizza; menu.chusGO = church; menu.wosGO = woods;
		// Each array hides the screens it can be entered from.
		menu._FS = new[] { main };
		menu._BS = new[] { fight };
		menu._SS = new[] { main, basic };
		menu._CUS = new[] { main };
		menu._FRS = new[] { main, store };
		menu._PS = new[] { basic };
		menu._CUFS = new[] { basic };
		menu._PIZS = new[] { basic };
		menu._CHUS = new[] { basic };
		menu._WOS = new[] { basic };
		menu.audioSource = lobbyAudio;
		menu.audioSource2 = camAudio;
		menu.sound = Clip("click");
		menu.forwardNoise = Clip("forward");
		menu.backNoise = Clip("back");
		menu.moneysound = Clip("money");

		// Main screen: level, XP and balances.
		server.levelTxt = Label("LevelTxt", main);
		server.curXPTxt = Label("CurXPTxt", main);
		server.XPBarContent = Obj<Image>("XPBarContent", Obj("XPBar", main));
		var spirits = Label("SpiritsTxt", main);
		var souls = Label("SoulsTxt", main);
		var energy = Label("EnergyTxt", main);

		// Basic screen: name, level and the choose-character button with its hint animation.
		server.nameField = Field("NameField", basic, server.OnEdit);
		server.levelTxt2 = Label("LevelTxt2", basic);
		var cc = Btn("ChooseCharacterButton", basic).gameObject;
		Add<Animator>(cc);
		server.ccButton = cc;
		server.bText = Label("Text", cc, "CHOOSE CHARACTER");

		// Store screen.
		var storeSpirits = Label("SpiritsTxt2", store);
		var storeSouls = Label("SoulsTxt2", store);

		// Free screen: the skull lighting up on a watched ad.
		server.skullIMG = Anim("Skull", free).gameObject;

		// Power screen: the three power-ups, each spending 2 souls.
		server.helButtn = Btn("HealthButton", power);
		server.damButtn = Btn("DamageButton", power);
		server.defButtn = Btn("DefenseButton", power);
		server.helButtn.onClick.AddListener(() => buy.StartCoroutine("HealthTest"));
		server.damButtn.onClick.AddListener(() => buy.StartCoroutine("DamageTest"));
		server.defButtn.onClick.AddListener(() => buy.StartCoroutine("DefenseTest"));
		var powerSouls = Label("SoulsTxt3", power);
		buy.healthI = Obj("HealthIcon", power);
		buy.damageI = Obj("DamageIcon", power);
		buy.defenseI = Obj("DefenseIcon", power);
		buy.healthIconSound = Clip("health");
		buy.damageIconSound = Clip("damage");
		buy.defendIconSound = Clip("defend");
		buy.moneySound = Clip("money");
		buy.err = Clip("error");
		buy.audiosourceX = lobbyAudio;

		// Character screen: one box per character.
		server.fboxAnim = Anim("FreddyBox", character);
		server.slboxAnim = Anim("SlendermanBox", character);
		server.sxboxAnim = Anim("SonixBox", character);
		server.phboxAnim = Anim("PHBox", character);
		server.jeffAnim = Anim("JeffBox", character);
		server.vAnim = Anim("VincentBox", character);
		server.freddyLaugh = Clip("freddyLaugh");
		server.slendermanLaugh = Clip("slendermanLaugh");
		server.sonixLaugh = Clip("sonixLaugh");
		server.PHLaugh = Clip("PHLaugh");
		server.jeffLaugh = Clip("jeffLaugh");
		server.VincentLaugh = Clip("VincentLaugh");

		// Pizza and woods screens: room and player name fields, and the room lists.
		server.RNPizza = Field("RoomNamePizza", pizza);
		server.PNPizza = Field("PlayerNamePizza", pizza);
		server.panelP = Obj("PizzaList", pizza);
		server.pizzaPanel = server.panelP.transform;
		Obj<PizzaJoinRoom>("PizzaJoinRoom", pizza).itemPrefab = Resources.Load<GameObject>("RoomListing");
		server.RNWoods = Field("RoomNameWoods", woods);
		server.PNWoods = Field("PlayerNameWoods", woods);
		server.panelW = Obj("WoodsList", woods);
		server.woodsPanel = server.panelW.transform;

		server.blocker = Obj("Blocker", lobby);
		server.pizzajoinButton = Resources.Load<GameObject>("PizzaJoinButton");
		server.woodsjoinButton = Resources.Load<GameObject>("WoodsJoinButton");
		server.map1 = Sprite("map1");
		server.map2 = Sprite("map2");
		server.zoneIdKey = "V4VCZone1";
		server.spiritsTxts = new[] { spirits, storeSpirits };
		server.soulsTxts = new[] { souls, storeSouls, powerSouls };
		server.energyTxts = new[] { energy };

		Obj<Billing>("Billing");
		Obj<PlayVideoZone>("PlayVideoZone").zoneIdKey = "VideoZone1";
		Obj<Interstantial>("Interstantial").zoneId = "YOUR_VIDEO_ZONE_ID_2";
		Obj<ConnectToInternet>("ConnectToInternet");
		var roomlist = Obj<Roomlist>("Roomlist");
		roomlist.txt = Add<Text>(roomlist.gameObject);
		var list = Obj<ScrollableList>("ScrollableList");
		Sized(list.gameObject, 200, 400);
		list.itemPrefab = Resources.Load<GameObject>("ListItem");

		foreach (var go in new[] { fight, basic, store, custom, free, power, character, pizza, church, woods,
			buy.healthI, buy.damageI, buy.defenseI, server.blocker })
			go.SetActive(false);
	}
}
