/*
 * Runs match scenes, or the path from the lobby into a match, and checks timers, hits,
 * scoreboards, end-of-match rewards and leaving back to the menu. MatchTest.Match clears every
 * MULTIPLAYERSERVER character flag and Player.hourDamage before loading, because those statics
 * keep their values between tests and the scene starts from them. MatchTests builds on it: Lobby
 * picks character 4 in the menu and Join sends JoinRandoms for one map and waits, so FromLobby
 * ends inside a room in that map's scene. The helpers look objects up by name on each call, so
 * they follow every Load.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// What the match tests share: a match scene with nobody chosen in the lobby and no hour of damage left over from
/// other tests, and the objects they read.
public abstract class MatchTest : GameTest
{
	protected static void Match(string scene, params string[] commands)
	{
		MULTIPLAYERSERVER.isFreddy = MULTIPLAYERSERVER.isSlenderman = MULTIPLAYERSERVER.isSonic = false;
		MULTIPLAYERSERVER.isPH = MULTIPLAYERSERVER.isJeff = MULTIPLAYERSERVER.isVincent = false;
		Player.hourDamage = false;
		Load(scene);
		Do(commands);
	}

	protected static void Church(params string[] commands) { Match("MultiplayerChurch", commands); }

	protected static Spawn Spawner { get { return Get<Spawn>("_SCRIPTS"); } }
	protected static UIHolder UI { get { return Get<UIHolder>("UIHolder"); } }
	protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
	protected static string Text(string name) { return Get<Text>(name).text; }
	protected static List<string> Played(string name) { return Get<AudioSource>(name).played; }
	/// <summary>
	/// Returns the boxed property value; callers cast it, as in (int)Mine("DE").
	/// </summary>
	protected static object Mine(string key) { return PhotonNetwork.player.customProperties[key]; }

	protected static bool AtASpawnSpot(GameObject go)
	{
		// Vector3 == allows only a tiny tolerance, so the object must stand on a spot, not merely
		// near one.
		return go != null && Object.FindObjectsOfType<SpawnSpot>().Any(s => s.transform.position == go.transform.position);
	}

	// The texts of one scoreboard column (Names, Kills or Deaths).
	protected static string[] Column(Transform area)
	{
		// Each child row contributes the first Text found beneath it, in hierarchy order.
		return Enumerable.Range(0, area.childCount).Select(i => area.GetChild(i).GetComponentInChildren<Text>().text).ToArray();
	}

	/// <summary>
	/// Each tap is followed by 0.6 s so that one attack finishes before the next; Attacks(5) takes
	/// 3 s of game time.
	/// </summary>
	protected static void Attacks(int count) { for (int i = 0; i < count; i++) Do("tap Attack", "wait 0.6"); }
}

/// The match (job 8) and the small parts of its scenes (job 17).
public class MatchTests : MatchTest
{
	// PH chosen in the lobby, then the quick-join button of that map.
	static void Lobby(params string[] first)
	{
		Match("multiplayerMenu", first);
		// The one-second wait lets the lobby connect before the character is chosen.
		Do("wait 1", "send Lobby ChoosePlayer 4");
	}

	/// <summary>
	/// Two seconds cover the join or room creation and the scene load.
	/// </summary>
	static void Join(int map) { Do("send Lobby JoinRandoms " + map, "wait 2"); }

	static void FromLobby(int map, params string[] first)
	{
		Lobby(first);
		Join(map);
	}

	static int Balance(Soomla.Store.VirtualItem item) { return Soomla.Store.StoreInventory.GetItemBalance(item.ItemId); }

	// ---- job 8: the match ----

	// A JEFF of this player's, standing right in front of the character.
	static void JeffInFrontOf(string character)
	{
		Vector3 p = Find(character).transform.position;
		// Two units further along z than the character. The invariant culture keeps the decimal
		// separator a dot, so the command splits into three numbers in any locale.
		Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "spawn JEFF {0} {1} {2}", p.x, p.y, p.z + 2), "wait 0.5");
	}

	[Fact]
	public void HostedRoundWithASecondPlayerEndsWithTheScoreboardAndTheAwardForTheKills()
	{
		FromLobby(2);
		Assert.Equal("Waiting For Playas", Text("RoundTimer"));
		Do("join Bob", "wait 1");
		// With a second player the round begins, and one second in the timer reads 239.0.
		Assert.Equal("Match Timer: 239.0", Text("RoundTimer"));
		// A new master stores the network time as the round's start; the countdown goes on from where it was.
		Get<Timer>("PH(Clone)").OnMasterClientSwitched(PhotonNetwork.player);
		Do("wait 0.02");
		Assert.StartsWith("Match Timer: 23", Text("RoundTimer"));
		JeffInFrontOf("PH(Clone)");
		Attacks(5);
		Assert.NotNull(Find("DEADJEFF(Clone)"));
		Assert.InRange(Spawner.killCount, 1, 5);

		Transform names = Spawner.playerNameArea, kills = Spawner.playerKillsArea;
		Do("wait 240");
		Assert.True(Logged("Finished"));
		Assert.Contains("Bob", Column(names));
		Assert.Contains(PhotonNetwork.playerName, Column(names));
		Assert.Contains(Spawner.killCount.ToString(), Column(kills));

		// Seven seconds after Finished the award text shows; five seconds later the player leaves
		// the room for the menu without a level-up.
		Do("wait 7");
		Assert.Equal("1 XP", Text("AwardTxt"));
		Assert.Equal(2, ADManager.curXP); // both fighters on the field are this player's, and each pays the award

		Do("wait 5");
		Assert.True(Logged("didnt level"));
		Assert.Null(PhotonNetwork.room);
		Assert.Equal("multiplayerMenu", Scene);
	}

	[Fact]
	public void InAnotherPlayersRoomTheRoundIsTheRoomsAndPunchesLandAsInAnyRoom()
	{
		// A map1 room already exists, so the join enters it as a non-master; the round is the
		// room's, already at 238.0, which UIDeathMatch shows as 3:58.
		FromLobby(1, "room Other map1 MultiplayerFreddy");
		Assert.Equal("MultiplayerFreddy", Scene);
		Assert.True(Logged("did not bc im not master"));
		Assert.Equal(1, (int)PhotonNetwork.room.customProperties["map1"]);
		Assert.Equal("Match Timer: 238.0", Text("RoundTimer"));
		Assert.Equal("3:58", Text("UIDeathMatch"));
		JeffInFrontOf("PH(Clone)");
		Attacks(1);
		// A single attack leaves JEFF at 80.
		Assert.Equal(80f, Get<Player>("JEFF(Clone)").health);

		// Canvas is turned on before each spawn; the Vincent stands two units ahead of the new one
		// along z, and one punch leaves it at 80 too.
		Do("send Canvas TurnOn", "spawn PH 20 1 20 PH PlayerController Network_Observer Attack",
			"send Canvas TurnOn", "spawn VINCENT 20 1 22 Vincent PlayerController Network_Observer", "wait 0.5");
		Attacks(1);
		Assert.Equal(80, Get<Vincent>("VINCENT(Clone)").vincentHealth);
	}

	/// <summary>
	/// Each row gives the map number, its scene, and what becomes of the character's Flashlight
	/// child: removed on Freddy and Church, still active on Woods.
	/// </summary>
	[Theory]
	[InlineData(1, "MultiplayerFreddy", "gone")]
	[InlineData(2, "MultiplayerWoods", "on")]
	[InlineData(3, "MultiplayerChurch", "gone")]
	public void AloneInTheMapsNewRoomTheCharacterGetsItsMapAndWaitsForPlayers(int map, string scene, string mapObject)
	{
		FromLobby(map);
		Assert.Equal(scene, Scene);
		Assert.Equal(1, (int)PhotonNetwork.room.customProperties["map" + map]);
		Assert.True(Logged("set up bc im master"));
		Assert.True(PhotonNetwork.room.customProperties.ContainsKey(RoomProperties.StartTime));
		GameObject ph = Find("PH(Clone)");
		Assert.True(AtASpawnSpot(ph));
		Transform light = ph.transform.FindChild("Flashlight");
		Assert.Equal(mapObject, light == null ? "gone" : light.gameObject.activeSelf ? "on" : "off");
		// phsound plays exactly once on _SCRIPTS.
		Assert.Equal(new[] { "phsound" }, Played("_SCRIPTS"));
		Assert.Equal("Waiting For Playas", Text("RoundTimer"));
	}

	[Fact]
	public void EndOfMatchPaysXPAndSpiritsByKillBand()
	{
		// Each band lists the kills and the expected award text, spirits text, XP paid and spirits
		// paid; for example, 15 kills pay 5 XP and 1 spirit, and 30 kills pay 20 XP and 4 spirits.
		var bands = new[]
		{
			new { kills = 0, award = "Better Luck Next Time", xp = 0, spirits = "", paid = 0 },
			new { kills = 5, award = "1 XP", xp = 1, spirits = "", paid = 0 },
			new { kills = 10, award = "3 XP", xp = 3, spirits = "", paid = 0 },
			new { kills = 15, award = "5 XP", xp = 5, spirits = "1 Spirit", paid = 1 },
			new { kills = 19, award = "8 XP", xp = 8, spirits = "2 Spirits", paid = 2 },
			new { kills = 29, award = "10 XP", xp = 10, spirits = "3 Spirits", paid = 3 },
			new { kills = 30, award = "20 XP", xp = 20, spirits = "4 Spirits", paid = 4 },
		};
		foreach (var band in bands)
		{
			// The scene is reloaded for each band so each EndGame runs on a fresh spawner. XP and
			// spirits are read just before EndGame and compared as differences, since both
			// accumulate across bands.
			Church("spawn PH 0 1 0", "wait 0.1");
			Spawner.killCount = band.kills;
			int xp = ADManager.curXP, spirits = Balance(Soomla.ClashIStoreAssets.SPIRITS);
			Do("send _SCRIPTS EndGame", "wait 0.1");
			Assert.Equal(band.award, Spawner.awardsText.text);
			Assert.Equal(band.spirits, Spawner.spiritsText.text);
			Assert.Equal(xp + band.xp, ADManager.curXP);
			Assert.Equal(spirits + band.paid, Balance(Soomla.ClashIStoreAssets.SPIRITS));
		}
	}

	[Fact]
	public void LevelGainedInTheMatchShowsRankAndRewardsThenLeaves()
	{
		Lobby();
		// Set after the lobby loads and before the join, leaving the player one XP short of the 50
		// threshold.
		ADManager.level = 4;
		ADManager.maxXP = 50;
		ADManager.curXP = 49;
		Join(3);
		Spawner.killCount = 1;
		int souls = Balance(Soomla.ClashIStoreAssets.SOULS), spirits = Balance(Soomla.ClashIStoreAssets.SPIRITS);
		Do("send _SCRIPTS EndGame", "wait 12.1");
		Assert.True(Logged("did level"));
		Assert.Null(Find("AwardsScreen"));
		Assert.NotNull(Find("LevelUpScreen"));
		// Level 4 becomes rank 5, with 15 spirits and 5 souls shown, and both amounts are added to
		// the store balances.
		Assert.Equal(new[] { "5", "15", "5" }, new[] { Text("CurRank"), Text("SpiritsTxt"), Text("SoulsTxt") });
		Assert.Equal(souls + 5, Balance(Soomla.ClashIStoreAssets.SOULS));
		Assert.Equal(spirits + 15, Balance(Soomla.ClashIStoreAssets.SPIRITS));
		Assert.False(ADManager.leveledUp);
		Assert.NotNull(PhotonNetwork.room);

		Do("wait 7");
		Assert.Null(PhotonNetwork.room);
		Assert.Equal("multiplayerMenu", Scene);
	}

	[Fact]
	public void ReturnLeavesTheRoomForTheLobbyAndDropsTheBoosts()
	{
		FromLobby(3);
		// DefenseIncrease sets DE to 1; returning through the Escape menu clears it along with the
		// room.
		Do("send PowerUps DefenseIncrease");
		Assert.Equal(1, (int)Mine("DE"));
		Do("key Escape", "wait 0.1", "tap Return", "wait 0.1");
		Assert.Null(PhotonNetwork.room);
		Assert.Equal("multiplayerMenu", Scene);
		Assert.False(PhotonNetwork.player.customProperties.ContainsKey("DE"));
		Assert.True(Logged("was requested to play"));
	}

	[Fact]
	public void FallingIntoTheDeathBarrierLeavesForTheLobby()
	{
		FromLobby(3);
		// The floor entering the barrier changes nothing; only the player's character entering it
		// leaves the match.
		Do("enter DeathBarrier Floor", "wait 0.1");
		Assert.Equal("MultiplayerChurch", Scene);
		Do("enter DeathBarrier PH(Clone)", "wait 0.1");
		Assert.Null(PhotonNetwork.room);
		Assert.Equal("multiplayerMenu", Scene);
		Assert.True(Logged("was requested to play"));
	}

	// ---- job 17: small parts ----

	[Fact]
	public void StandbyViewPowerUpIconsAndTheOwnersArms()
	{
		Church("send StandbyCam TurnOff");
		Assert.Null(Find("StandbyView"));
		Do("send StandbyCam TurnOn");
		Assert.NotNull(Find("StandbyView"));

		// ShowPowerUps 3 shows the defense icon alone.
		Do("send Canvas TurnOn", "send UIHolder ShowPowerUps 3");
		Assert.True(UI.defensePU.gameObject.activeSelf);
		Assert.False(UI.healthPU.gameObject.activeSelf || UI.damagePU.gameObject.activeSelf);

		// After B, a newly spawned character starts at 150 health and the health icon shows; its
		// Arms child is active and its Body child is not.
		Do("send UIHolder B", "spawn PH 0 1 0", "wait 0.1");
		Assert.Equal(150f, Get<Player>("PH(Clone)").health);
		Assert.True(UI.healthPU.gameObject.activeSelf);
		Transform ph = Find("PH(Clone)").transform;
		Assert.True(ph.FindChild("Arms").gameObject.activeSelf);
		Assert.False(ph.FindChild("Body").gameObject.activeSelf);
	}
}
