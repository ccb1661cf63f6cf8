using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

// The death-match scenes (maps 1 to 3) and what Photon instantiates in them: the six characters and their corpses.
static partial class Scenes
{
	static void RegisterMatch()
	{
		SceneManager.Register("MultiplayerFreddy", () => BuildMatch(1));
		SceneManager.Register("MultiplayerWoods", () => BuildMatch(2));
		SceneManager.Register("MultiplayerChurch", () => BuildMatch(3));
		Character("F.R.E.D. X", "Freddy", "DEADFREDX", "fredxCamera");
		Character("Slenderman", "Slenderman", "DEADSLENDERMAN", "MainCamera");
		Character("SONIX", "Sonic", "DEADSONIX", null);
		Character("PH", "PH", "DEADPH", null);
		Character("JEFF", "Jeff", "DEADJEFF", null);
		Character("VINCENT", "Vincent", "DEADVINCENT", null);
		// One line of the scoreboard: a name, kills or deaths on a plate.
		Resources.Register("PlayerData", () =>
		{
			var row = Obj("PlayerData");
			Add<Image>(row);
			Label("Text", row);
			return row;
		});
	}

	static void BuildMatch(int map)
	{
		var scripts = Obj("_SCRIPTS");
		Add<PhotonView>(scripts);
		var spawn = Add<Spawn>(scripts);
		Add<GMDeathMatch>(scripts);
		spawn.Audiosound = Add<AudioSource>(scripts);
		NameClips(spawn);
		spawn.map1 = map == 1;
		spawn.map2 = map == 2;
		spawn.map3 = map == 3;

		var standby = Obj("StandbyCam");
		var view = Obj<Camera>("StandbyView", standby).gameObject;
		Add<AudioListener>(view);
		Add<TurnOnUI>(standby).go = new[] { view };

		var floor = Add<Collider>(Obj("Floor"));
		floor.transform.position = new Vector3(0, -0.5f, 0);
		floor.size = new Vector3(60, 1, 60);
		var barrier = Add<Collider>(Obj<DeathBarrier>("DeathBarrier").gameObject);
		barrier.isTrigger = true;
		barrier.transform.position = new Vector3(0, -30, 0);
		barrier.size = new Vector3(200, 1, 200);
		for (int i = 0; i < 3; i++)
			Obj<SpawnSpot>("SpawnSpot").transform.position = new Vector3(6 * i - 6, 1, 4 * map - 8 + 3 * i);
		Obj<PowerUps>("PowerUps");

		var canvas = Obj("Canvas");
		var red = Obj<Image>("RedScreen", canvas);
		red.color = Color.red;
		Add<ImageFade>(red.gameObject);
		var healthTxt = Label("HealthTxt", canvas, "100");
		var timeLeft = Label("UIDeathMatch", canvas);
		Add<UIDeathMatch>(timeLeft.gameObject).RoundTimer = timeLeft;
		spawn.RoundTimer = Label("RoundTimer", canvas);

		// The controls, shown once a character is in the match.
		var hud = Obj("HUD", canvas);
		Btn("Attack", hud);
		Btn("Block", hud);
		var run = Obj<Run>("Run", hud);
		Add<Image>(run.gameObject);
		run.Audiosound = Add<AudioSource>(run.gameObject);
		run.run = Clip("run");
		run.fireRate = 0.5f;
		Obj<UltimateJoystick>("Movement", hud);
		Obj<UltimateJoystick>("Rotation", hud);
		spawn.killsText = Label("KillsTxt", hud, "Kills : 0");
		var kill = Label("KillGO", hud, "KILL!").gameObject;
		Add<TurnOnUI>(Obj("GO", canvas)).go = new[] { hud };

		var bar = Obj<barScript>("HealthBar", canvas);
		bar.content = Obj<Image>("Content", bar.gameObject);
		bar.text = Label("Text", bar.gameObject, "Health:100");
		bar.maxVal = bar.currentVal = 100;
		bar.lerpSpeed = 2;
		bar.fullColor = Color.green;
		bar.lowColor = Color.red;
		Add<TurnOnUI>(canvas).go = new[] { hud, bar.gameObject };

		// Pause: the sensitivity slider and the way back to the lobby.
		var pause = Obj("PauseGO", canvas);
		var panel = Obj("PausePanel", pause);
		var slider = Obj<Slider>("Slider", panel);
		slider.minValue = 0.1f;
		slider.maxValue = 2f;
		slider.value = 0.75f;
		var back = Btn("Return", panel);
		back.onClick.AddListener(Add<Return>(back.gameObject).LoadMenu);
		Add<TurnOnUI>(pause).go = new[] { panel };

		// After the round: the scoreboard, the awards, the level-up rewards.
		var score = Obj("ScoreItems", canvas);
		spawn.playerNameArea = Obj("Names", score).transform;
		spawn.playerKillsArea = Obj("Kills", score).transform;
		spawn.playerDeathsArea = Obj("Deaths", score).transform;
		spawn.playerDataName = spawn.playerDataKills = spawn.playerDataDeaths = Resources.Load<GameObject>("PlayerData");
		var awards = Obj("AwardsScreen", canvas);
		spawn.awardsText = Label("AwardTxt", awards);
		spawn.spiritsText = Label("AwardSpiritsTxt", awards);
		var levelUp = Obj("LevelUpScreen", canvas);
		var rank = Label("CurRank", levelUp);
		var spirits = Label("SpiritsTxt", levelUp);
		var souls = Label("SoulsTxt", levelUp);

		var ui = Obj<UIHolder>("UIHolder");
		ui.healthTxt = healthTxt;
		ui.pauseGO = pause;
		ui.regScreen = hud;
		ui.killGO = kill;
		ui.healthPU = Obj<Image>("HealthPU", hud);
		ui.damagePU = Obj<Image>("DamagePU", hud);
		ui.defensePU = Obj<Image>("DefensePU", hud);
		ui.curRank = rank;
		ui.spiritsTxt = spirits;
		ui.soulsTxt = souls;
		ui.slider = slider;

		spawn.canvas = canvas;
		spawn.pauseGO = pause;
		spawn.slid = slider.gameObject;
		spawn.healthbar = bar.gameObject;
		spawn.scoreItems = score;
		spawn.awardsScreen = awards;
		spawn.levelUpScreen = levelUp;
		spawn.regScreen = hud;

		foreach (var off in new GameObject[] { spawn.RoundTimer.gameObject, hud, kill, ui.healthPU.gameObject, ui.damagePU.gameObject,
			ui.defensePU.gameObject, panel, score, awards, levelUp })
			off.SetActive(false);
	}

	// A character prefab and its corpse. The camera child holds the view, its effects and the first-person animator;
	// Sonix shoots from his camera, F.R.E.D. X and Slenderman have one more camera for their own fighter scripts.
	static void Character(string name, string tag, string corpse, string ownCamera)
	{
		Resources.Register(name, () =>
		{
			var go = Obj(name, null, tag);
			Add<PhotonView>(go);
			Add<Animator>(go);
			Add<Collider>(go).size = new Vector3(1, 2, 1);
			var audio = Add<AudioSource>(go);
			var cam = CharacterCamera("Camera", go);
			if (ownCamera != null) CharacterCamera(ownCamera, go);
			Obj("ShootPos", tag == "Sonic" ? cam.gameObject : go).transform.position = new Vector3(0, 0.5f, 0.7f);
			Add<AudioSource>(Obj("3DSound", go));
			// First-person arms for the owner, the body for everyone else.
			Add<ShowMyself>(Obj<PhotonView>("Arms", go).gameObject);
			Add<DontShowMyself>(Obj<PhotonView>("Body", go).gameObject);
			var flashlight = Obj("Flashlight", go);

			var pc = Add<PlayerController>(go);
			pc.myCamera = cam;
			pc.cameraPivot = cam.transform;
			pc.Audiosound = audio;
			pc.fireRate = 0.5f;
			pc.runSpeed = 0.2f;
			var player = Add<Player>(go);
			player.fireRate = 0.5f;
			player.swingsound = audio;
			player.map2things = new[] { flashlight };
			typeof(Player).GetField("maxVal", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(player, 100f);
			typeof(Player).GetField("currentVal", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(player, 100f);
			Add<Network_Observer>(go);
			Add<Attack>(go).playercontrol = pc;
			Add<Block>(go);
			var timer = Add<Timer>(go);
			// The round counts down one unit a second from 240, as long as GMDeathMatch's round.
			timer.StartTime = GMDeathMatch.TotalRoundTime;
			timer.SecondsPerTurn = 100;
			foreach (var c in go.GetComponents<MonoBehaviour>()) NameClips(c);
			flashlight.SetActive(false);
			return go;
		});
		Resources.Register(corpse, () =>
		{
			var go = Obj(corpse, null, tag);
			Add<PhotonView>(go);
			Add<Animator>(go);
			var respawn = Add<Respawn>(go);
			respawn.secondsToRespawn = 3;
			respawn.audiosound = Add<AudioSource>(go);
			NameClips(respawn);
			Add<Dead_Observer>(go);
			return go;
		});
	}

	static Camera CharacterCamera(string name, GameObject character)
	{
		var cam = Obj<Camera>(name, character);
		cam.transform.position = new Vector3(0, 0.8f, 0);
		cam.enabled = Add<AudioListener>(cam.gameObject).enabled = Add<GUILayer>(cam.gameObject).enabled = false;
		Add<Animator>(cam.gameObject);
		Add<DepthOfFieldDeprecated>(cam.gameObject).enabled = false;
		return cam;
	}

	// The inspector values of the per-character fighter scripts (Freddy, Jeff, PH, Slender, Sonix, Vincent, Bullshit),
	// for a character whose own scripts were replaced by them: their int damage, and Bullshit's first-person animator.
	internal static void FitFighter(GameObject character)
	{
		foreach (var c in character.GetComponents<MonoBehaviour>())
		{
			var damage = c.GetType().GetField("damage");
			if (damage != null && damage.FieldType == typeof(int) && (int)damage.GetValue(c) == 0) damage.SetValue(c, 20);
			var bullshit = c as Bullshit;
			if (bullshit != null && bullshit.jef == null) bullshit.jef = character.transform.FindChild("Camera").GetComponent<Animator>();
			NameClips(c);
		}
	}

	// Every sound a script is given is a placeholder named after its field (swing, victorySound, freddydeath...).
	static void NameClips(MonoBehaviour script)
	{
		foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (f.FieldType == typeof(AudioClip) && f.GetValue(script) == null) f.SetValue(script, Clip(f.Name));
	}
}
