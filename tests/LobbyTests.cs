/*
 * Drives the multiplayer menu scene through text commands and checks which screen panels are
 * active, which bool fields are true, which sounds played, and what the network and stored state
 * become. Each test loads the scene with Load, feeds Do commands such as "send Lobby <method>",
 * "room <name> <key> <scene>" or "wait <seconds>", and reads the results back through the static
 * helpers at the top. ActiveScreens and ScreenFlags see the same screen state from two sides: the
 * Lobby object's child panels and the menu component's bool fields. Room tests create their rooms
 * with the room command before opening a join screen or joining, so that the lists and joins the
 * assertions read have rooms to show.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// The multiplayer menu: its screens (job 5), the lobby (job 6) and the rooms (job 7).
public class LobbyTests : GameTest
{
	/// <summary>
	/// The component is looked up again on every read rather than cached, so after a later Load
	/// these properties point into the newly loaded scene.
	/// </summary>
	static multiplayerMenu Menu { get { return Get<multiplayerMenu>("Lobby"); } }
	static MULTIPLAYERSERVER Server { get { return Get<MULTIPLAYERSERVER>("Lobby"); } }
	/// <summary>
	/// Tests compare this list whole and in order; for example, three moves in and one move out
	/// give forward, forward, forward, back.
	/// </summary>
	static List<string> Sounds { get { return Get<AudioSource>("Lobby").played; } }
	/// <summary>
	/// Character laughs and the money sound go to the Main Camera source, not to Lobby, so they are
	/// checked separately.
	/// </summary>
	static List<string> CameraSounds { get { return Get<AudioSource>("Main Camera").played; } }
	static string Scene { get { return SceneManager.GetActiveScene().name; } }

	static string[] ActiveScreens()
	{
		// Only direct children of Lobby are examined; panels nested deeper are not counted.
		Transform lobby = Find("Lobby").transform;
		// A panel counts when its name ends in Screen and activeSelf is true; activeSelf ignores
		// the parents' state. The result is in hierarchy order.
		return Enumerable.Range(0, lobby.childCount).Select(i => lobby.GetChild(i).gameObject)
			.Where(g => g.name.EndsWith("Screen") && g.activeSelf).Select(g => g.name).ToArray();
	}

	// The names of the true flags: of the menu's screens, and of the chosen character.
	static string[] ScreenFlags()
	{
		// GetFields() with no binding flags returns public instance and static fields; GetValue
		// ignores the target for static ones. The screen tests expect exactly one name, so any
		// other public bool left true would fail them.
		return typeof(multiplayerMenu).GetFields().Where(f => f.FieldType == typeof(bool) && (bool)f.GetValue(Menu))
			.Select(f => f.Name).ToArray();
	}

	static string[] Chosen()
	{
		// Static fields are read with a null target. The character tests expect exactly one true
		// name, so choosing a character must clear the one chosen before.
		return typeof(MULTIPLAYERSERVER).GetFields(BindingFlags.Public | BindingFlags.Static)
			.Where(f => f.FieldType == typeof(bool) && (bool)f.GetValue(null)).Select(f => f.Name).ToArray();
	}

	/// <summary>
	/// Takes two steps because GoToBasicScreen is refused from the main screen, as
	/// ScreenChangesFromTheWrongScreenAreRefused shows; the fight screen must come first.
	/// </summary>
	static void ToBasic() { Do("send Lobby GoToFightScreen", "send Lobby GoToBasicScreen"); }

	// "<parent> <room> <sprite>" for each join button in the room lists.
	static string[] JoinButtons()
	{
		// Buttons are found by their Destroy tag, so the result is empty once leaving a join
		// screen has destroyed them. Sorting makes the result independent of the order in which
		// the buttons were created.
		return GameObject.FindGameObjectsWithTag("Destroy").Select(b => b.transform.parent.name + " "
			+ b.transform.FindChild("Image").FindChild("Text").GetComponent<Text>().text + " " + b.GetComponent<Image>().sprite.name)
			.OrderBy(s => s).ToArray();
	}

	// ---- job 5: screens ----

	[Fact]
	public void PizzaScreenListsRoomsAndLeavingItClearsThem()
	{
		Load("multiplayerMenu");
		// The room gets the name FreddyRoom, the map key map1 and the scene MultiplayerFreddy; its
		// button shows the name as text and map1 as its sprite.
		Do("room FreddyRoom map1 MultiplayerFreddy");
		ToBasic();
		Do("send Lobby GoToPizzaJoinScreen");
		Assert.Equal(new[] { "PizzaScreen" }, ActiveScreens());
		Assert.Equal(new[] { "PizzaList FreddyRoom map1" }, JoinButtons());

		Do("send Lobby LeaveFromPizzaScreen");
		Assert.Equal(new[] { "BasicScreen" }, ActiveScreens());
		Assert.Equal(new[] { "basicScreen" }, ScreenFlags());
		Assert.Empty(JoinButtons());
		// GoToFightScreen, GoToBasicScreen and GoToPizzaJoinScreen each play forward, and leaving
		// plays back.
		Assert.Equal(new[] { "forward", "forward", "forward", "back" }, Sounds);
		// Unity logs "has no receiver" when a sent message finds no method, so this checks that
		// every send above was handled.
		Assert.False(Logged("has no receiver"));
	}

	/// <summary>
	/// Each row holds a chain of Lobby messages separated by spaces, the single screen that should
	/// end up active, the Lobby sounds in order, and the one Main Camera sound or an empty string;
	/// GoToFreeScreen then LeaveFreeScreen ends on MainScreen with forward back and a money sound.
	/// </summary>
	[Theory]
	[InlineData("GoToFightScreen LeaveFightScreen", "MainScreen", "forward back", "")]
	[InlineData("GoToStoreScreen LeaveStoreScreen", "MainScreen", "forward back", "")]
	[InlineData("GoToCustomScreen LeaveCustomScreen", "MainScreen", "forward back", "")]
	[InlineData("GoToFreeScreen LeaveFreeScreen", "MainScreen", "forward back", "money")]
	[InlineData("GoToStoreScreen GoToFreefromScreen", "FreeScreen", "forward forward", "money")]
	[InlineData("GoToFightScreen GoToBasicScreen GoToStorefromScreen", "StoreScreen", "forward forward forward", "")]
	[InlineData("GoToFightScreen GoToBasicScreen LeaveBasicScreen", "FightScreen", "forward forward back", "")]
	[InlineData("GoToFightScreen GoToBasicScreen GoToPowerScreen LeavePowerScreen", "BasicScreen", "forward forward forward back", "")]
	[InlineData("GoToFightScreen GoToBasicScreen GoToCharacterFromBasicScreen LeaveFromCharacterScreen", "BasicScreen", "forward forward forward back", "")]
	[InlineData("GoToFightScreen GoToBasicScreen GoToChurchJoinScreen LeaveFromChurchJoinScreen", "BasicScreen", "forward forward forward back", "")]
	[InlineData("GoToFightScreen GoToBasicScreen GoToWoodsJoinScreen LeaveFromWoodsJoinScreen", "BasicScreen", "forward forward forward back", "")]
	public void EachScreenChangeShowsOnePanelWithItsSound(string steps, string screen, string sounds, string cameraSound)
	{
		Load("multiplayerMenu");
		foreach (string step in steps.Split(' ')) Do("send Lobby " + step);
		Assert.Equal(new[] { screen }, ActiveScreens());
		// The expected flag is the screen name with its first letter lowercased: FightScreen gives
		// fightScreen.
		Assert.Equal(new[] { char.ToLower(screen[0]) + screen.Substring(1) }, ScreenFlags());
		Assert.Equal(sounds.Split(' '), Sounds);
		Assert.Equal(cameraSound == "" ? new string[0] : new[] { cameraSound }, CameraSounds);
	}

	[Fact]
	public void ScreenChangesFromTheWrongScreenAreRefused()
	{
		Load("multiplayerMenu");
		// Every message here needs a screen other than the main one, so none of them changes a
		// flag, shows a panel or plays a sound.
		Do("send Lobby GoToBasicScreen", "send Lobby GoToPowerScreen", "send Lobby GoToPizzaJoinScreen", "send Lobby GoToFreefromScreen",
			"send Lobby LeaveFightScreen", "send Lobby LeaveStoreScreen", "send Lobby LeaveFromPizzaScreen");
		Assert.Equal(new[] { "mainScreen" }, ScreenFlags());
		Assert.Equal(new[] { "MainScreen" }, ActiveScreens());
		Assert.Empty(Sounds);

		// Only GoToFightScreen is accepted; from the fight screen the next three are refused,
		// leaving fightScreen and a single forward sound.
		Do("send Lobby GoToFightScreen", "send Lobby GoToStoreScreen", "send Lobby GoToCustomScreen", "send Lobby LeaveBasicScreen");
		Assert.Equal(new[] { "fightScreen" }, ScreenFlags());
		Assert.Equal(new[] { "forward" }, Sounds);
	}

	[Fact]
	public void MainMenuButtonLoadsTheMenu()
	{
		Load("multiplayerMenu");
		Do("send Lobby GoToMainMenu");
		Assert.Equal("menu", Scene);
	}

	// ---- job 6: lobby ----

	[Fact]
	public void PlayerTypesANameAndChoosesSonixWithoutSoulsForPowerUps()
	{
		// The level is set before Load, which is when LevelTxt2 is filled in.
		ADManager.level = 1;
		Load("multiplayerMenu");
		ToBasic();
		// Typing into NameField sets the Photon player name, the Name player pref and the field
		// itself; ChoosePlayer 3 picks the isSonic flag.
		Do("send NameField Type Bob", "send Lobby ChoosePlayer 3");
		Assert.Equal("Bob", PhotonNetwork.player.name);
		Assert.Equal("Bob", PlayerPrefs.GetString("Name"));
		Assert.Equal("Bob", Get<InputField>("NameField").text);
		Assert.Equal(new[] { "isSonic" }, Chosen());
		Assert.Equal(new[] { "sonixLaugh" }, CameraSounds);
		Assert.Equal("LVL : 1", Get<Text>("LevelTxt2").text);

		// No souls are given in this test, so all three power-up buttons come up disabled, unlike
		// the two-soul case below.
		Do("send Lobby GoToPowerScreen");
		Assert.False(Get<Button>("HealthButton").enabled);
		Assert.False(Get<Button>("DamageButton").enabled);
		Assert.False(Get<Button>("DefenseButton").enabled);
	}

	[Fact]
	public void LobbyConnectsUnderAPlayerNumber()
	{
		Load("multiplayerMenu");
		// The short wait lets the connection reach the lobby before it is checked.
		Do("wait 0.04");
		Assert.True(PhotonNetwork.insideLobby);
		Assert.True(PhotonNetwork.automaticallySyncScene);
		Assert.True(Logged("Thats it, you just joined the lobby"));
		// The generated name is PLAYER followed by a number from 1 to 9999 with no leading zero.
		Assert.Matches("^PLAYER[1-9][0-9]{0,3}$", PhotonNetwork.player.name);

		// A name typed once is the player's name in the next run.
		ToBasic();
		Do("send NameField Type Bob");
		// Reloading restores the saved name instead of generating a new PLAYER number.
		Load("multiplayerMenu");
		Assert.Equal("Bob", PhotonNetwork.player.name);
	}

	[Fact]
	public void LabelsShowLevelXPAndBalancesAndTwoSoulsKeepPowerUpsOn()
	{
		// From level 1 with 0 of 50 XP and no energy, the additions leave 20 XP, so the bar fill
		// is 20 / 50 = 0.4.
		ADManager.level = 1;
		ADManager.curXP = 0;
		ADManager.maxXP = 50;
		ADManager.energy = 0;
		ADManager.AddToEnergy(4);
		ADManager.AddToSouls(2);
		ADManager.AddToSpirits(7);
		ADManager.AddToXP(20);
		Load("multiplayerMenu");
		Do("wait 0.04");
		Assert.Equal("LVL : 1", Get<Text>("LevelTxt").text);
		Assert.Equal("20", Get<Text>("CurXPTxt").text);
		Assert.Equal(0.4f, Get<Image>("XPBarContent").fillAmount, 3);
		Assert.Equal("2", Get<Text>("SoulsTxt").text);
		Assert.Equal("7", Get<Text>("SpiritsTxt").text);
		Assert.Equal("4", Get<Text>("EnergyTxt").text);

		ToBasic();
		Do("send Lobby GoToPowerScreen");
		// With two souls the health button stays enabled, and the power screen's own label
		// SoulsTxt3 also shows the balance.
		Assert.True(Get<Button>("HealthButton").enabled);
		Assert.Equal("2", Get<Text>("SoulsTxt3").text);
	}

	[Theory]
	[InlineData(1, "isFreddy", "freddyLaugh", "FreddyBox")]
	[InlineData(2, "isSlenderman", "slendermanLaugh", "SlendermanBox")]
	[InlineData(3, "isSonic", "sonixLaugh", "SonixBox")]
	[InlineData(4, "isPH", "PHLaugh", "PHBox")]
	[InlineData(5, "isJeff", "jeffLaugh", "JeffBox")]
	[InlineData(6, "isVincent", "VincentLaugh", "VincentBox")]
	public void ChoosingACharacterLaughsOnceAndLightsItsBox(int number, string flag, string laugh, string box)
	{
		Load("multiplayerMenu");
		// The first pick is 2 when the target is 1 and 1 otherwise, so it always differs from the
		// target. The camera then ends with exactly two laughs, which shows that picking the same
		// character again plays nothing.
		Do("send Lobby ChoosePlayer " + (number == 1 ? 2 : 1), "send Lobby ChoosePlayer " + number, "send Lobby ChoosePlayer " + number);
		Assert.Equal(new[] { flag }, Chosen());
		Assert.Equal(laugh, CameraSounds.Last());
		Assert.Equal(2, CameraSounds.Count);
		// The chosen character's box under cufGO gets its isBlah animator bool, and the ccButton
		// animator is switched off.
		Assert.True(Menu.cufGO.transform.FindChild(box).GetComponent<Animator>().GetBool("isBlah"));
		Assert.False(Server.ccButton.GetComponent<Animator>().enabled);
	}

	[Fact]
	public void PlayALightsTheSkull()
	{
		Load("multiplayerMenu");
		Do("send Lobby GoToFreeScreen", "send Lobby PlayA");
		// The Skull animator keeps a list of played states, and Contains checks that SkullLightUp
		// ran at least once.
		Assert.Contains("SkullLightUp", Get<Animator>("Skull").played);
	}

	// ---- job 7: rooms ----

	[Fact]
	public void JoinButtonTakesTheChosenPlayerIntoThatRoomsMatch()
	{
		Load("multiplayerMenu");
		Do("room FreddyRoom map1 MultiplayerFreddy");
		ToBasic();
		// With no character chosen, JoinRandoms joins nothing; instead the ChooseCharacterButton
		// animator plays ChooseCharacter twice.
		Do("send Lobby JoinRandoms 1");
		Assert.Equal(new[] { "ChooseCharacter", "ChooseCharacter" }, Get<Animator>("ChooseCharacterButton").played);
		Assert.Null(PhotonNetwork.room);

		// The 0.1 s wait covers both the join and the scene load that follows it.
		Do("send Lobby GoToPizzaJoinScreen", "send Lobby ChoosePlayer 1", "tap PizzaJoinButton(Clone)", "wait 0.1");
		Assert.Equal("FreddyRoom", PhotonNetwork.room.name);
		Assert.Equal("MultiplayerFreddy", Scene);
	}

	[Theory]
	[InlineData(1, "map1", "MultiplayerFreddy")]
	[InlineData(2, "map2", "MultiplayerWoods")]
	[InlineData(3, "map3", "MultiplayerChurch")]
	public void FailedRandomJoinCreatesTheMapsRoomAndLoadsItsScene(int map, string key, string scene)
	{
		Load("multiplayerMenu");
		// With no rooms, the random join fails and is logged, so the client creates the room
		// itself: the map key property is 1, up to 7 players are allowed, and the creator is
		// master. Map 2 gives key map2 and the scene MultiplayerWoods.
		Do("send Lobby ChoosePlayer 1", "send Lobby JoinRandoms " + map, "wait 0.1");
		Assert.True(Logged("Can't join random room!"));
		Assert.Equal(1, (int)PhotonNetwork.room.customProperties[key]);
		Assert.Equal(7, PhotonNetwork.room.maxPlayers);
		Assert.True(PhotonNetwork.isMasterClient);
		Assert.Equal(scene, Scene);
	}

	[Fact]
	public void RandomJoinEntersAnOpenRoomOfThatMap()
	{
		Load("multiplayerMenu");
		// Two rooms with different maps exist; JoinRandoms 2 must pick WoodsRoom, the one keyed
		// map2, without failing first.
		Do("room FreddyRoom map1 MultiplayerFreddy", "room WoodsRoom map2 MultiplayerWoods",
			"send Lobby ChoosePlayer 2", "send Lobby JoinRandoms 2", "wait 0.1");
		Assert.False(Logged("Can't join random room!"));
		Assert.Equal("WoodsRoom", PhotonNetwork.room.name);
		Assert.Equal("MultiplayerWoods", Scene);
	}

	[Fact]
	public void MakeRoomNeedsACharacterAndAFreeName()
	{
		Load("multiplayerMenu");
		Do("room Taken map1 MultiplayerFreddy");
		ToBasic();
		// MakeRoom does nothing while no character is chosen, even with a name typed.
		Do("send Lobby GoToPizzaJoinScreen", "send RoomNamePizza Type Taken", "send Lobby MakeRoom 1");
		Assert.Null(PhotonNetwork.room);

		// With a character chosen, creating a room under an existing name fails and logs; joining
		// a name that doesn't exist fails the same way and leaves no room.
		Do("send Lobby ChoosePlayer 1", "send Lobby MakeRoom 1", "wait 0.04");
		Assert.True(Logged("OnPhotonCreateRoomFailed got called"));
		Do("send Lobby JoinRoom Nowhere", "wait 0.04");
		Assert.True(Logged("OnPhotonJoinRoomFailed got called"));
		Assert.Null(PhotonNetwork.room);

		// A name that is still free creates the room with 7 players and map1 = 1, and then loads
		// the Freddy scene.
		Do("send RoomNamePizza Type Mine", "send Lobby MakeRoom 1", "wait 0.1");
		Assert.Equal("Mine", PhotonNetwork.room.name);
		Assert.Equal(7, PhotonNetwork.room.maxPlayers);
		Assert.Equal(1, (int)PhotonNetwork.room.customProperties["map1"]);
		Assert.Equal("MultiplayerFreddy", Scene);
	}

	[Fact]
	public void RoomListsShowEveryRoomWithItsMapSprite()
	{
		Load("multiplayerMenu");
		Do("room A map1 MultiplayerFreddy", "room B map2 MultiplayerWoods", "room C map3 MultiplayerChurch");
		ToBasic();
		Do("send Lobby GoToPizzaJoinScreen");
		// Each join screen lists every room whatever its map, under that screen's own list, and
		// sets curmap to the screen's scene.
		Assert.Equal(new[] { "PizzaList A map1", "PizzaList B map2", "PizzaList C map2" }, JoinButtons());
		Assert.Equal("MultiplayerFreddy", Server.curmap);

		Do("send Lobby LeaveFromPizzaScreen", "send Lobby GoToWoodsJoinScreen");
		Assert.Equal(new[] { "WoodsList A map1", "WoodsList B map2", "WoodsList C map1" }, JoinButtons());
		Assert.Equal("MultiplayerWoods", Server.curmap);

		Do("send Lobby LeaveFromWoodsJoinScreen");
		Assert.Empty(JoinButtons());
	}

	[Fact]
	public void ChurchScreenMakesARandomJoinPlayTheChurch()
	{
		Load("multiplayerMenu");
		ToBasic();
		// GoToPowerScreen is refused from the church join screen, so churchScreen stays the only
		// true flag; that screen has no room buttons, but it still sets curmap.
		Do("send Lobby GoToChurchJoinScreen", "send Lobby GoToPowerScreen");
		Assert.Equal(new[] { "churchScreen" }, ScreenFlags());
		Assert.Equal("MultiplayerChurch", Server.curmap);
		Assert.Empty(JoinButtons());

		// OnJoinRandomRoom sent directly joins with curmap; with no rooms it creates one keyed
		// map3 = 1 and loads MultiplayerChurch.
		Do("send Lobby ChoosePlayer 1", "send Lobby OnJoinRandomRoom", "wait 0.1");
		Assert.Equal(1, (int)PhotonNetwork.room.customProperties["map3"]);
		Assert.Equal("MultiplayerChurch", Scene);
	}

	[Fact]
	public void RoomCountAndPizzaListingsFollowTheLobby()
	{
		Load("multiplayerMenu");
		Do("room A map1 MultiplayerFreddy", "room B map2 MultiplayerWoods", "wait 0.02");
		// The room count follows the prefix "AR :", here 2 after the short wait.
		Assert.Equal("AR :2", Get<Text>("Roomlist").text);

		ToBasic();
		Do("send Lobby GoToPizzaJoinScreen", "wait 0.1");
		Transform listings = Find("PizzaJoinRoom").transform;
		Assert.Equal(2, listings.childCount);
		// Each listing starts with the room name and then "1/"; the number after the slash is not
		// checked.
		Assert.StartsWith("A 1/", listings.GetChild(0).GetComponent<Text>().text);
		Assert.StartsWith("B 1/", listings.GetChild(1).GetComponent<Text>().text);
	}

	[Fact]
	public void ScrollableListTilesTenItemsDownTheList()
	{
		Load("multiplayerMenu");
		Transform list = Find("ScrollableList").transform;
		// Ten items are laid out top to bottom: item 0 spans y 160 to 200 and x -100 to 100, so
		// each item is 40 tall; item 9 starts at 160 - 9 × 40 = -200.
		Assert.Equal(10, list.childCount);
		RectTransform first = list.GetChild(0).GetComponent<RectTransform>(), last = list.GetChild(9).GetComponent<RectTransform>();
		Assert.Equal("ScrollableList item at (0,1)", first.name);
		Assert.Equal(new Vector2(-100, 160), first.offsetMin);
		Assert.Equal(new Vector2(100, 200), first.offsetMax);
		Assert.Equal("ScrollableList item at (9,10)", last.name);
		Assert.Equal(new Vector2(-100, -200), last.offsetMin);
	}
}
