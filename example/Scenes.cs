/*
 * Registers the game's scenes and prefabs by name and builds them in code when they load.
 * RegisterAll registers each story, lobby and match scene with SceneManager on its first call
 * only. Each builder creates objects through the helpers Obj, Add, Btn, Label, ScreenOverlay,
 * Solid and TriggerBox, then fills the scripts' public fields with the objects, clips and numbers
 * they need. Objects that must start hidden are built first and then deactivated, so their
 * references can still be assigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// The scenes and prefabs of the game, built as the editor would have laid them out.
static partial class Scenes
{
	/// <summary>
	/// Host.Load calls RegisterAll on every load; this flag keeps each scene registered once.
	/// </summary>
	static bool registered;

	public static void RegisterAll()
	{
		if (registered) return;
		registered = true;
		RegisterStory();
		RegisterLobby();
		RegisterMatch();
	}

	static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
	{
		var go = new GameObject(name);
		// The parent is set before the tag and before any deactivation; an inactive object is made
		// so through SetActive(false).
		if (parent != null) go.transform.SetParent(parent.transform);
		if (tag != null) go.tag = tag;
		if (!active) go.SetActive(false);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	static T Obj<T>(string name, GameObject parent = null, string tag = null) where T : Component
	{
		return Add<T>(Obj(name, parent, tag));
	}

	/// <summary>
	/// Clips and sprites carry only a name, which is what Show prints for them.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static Sprite Sprite(string name) { return new Sprite { name = name }; }

	static Text Label(string name, GameObject parent = null, string text = "")
	{
		var t = Obj<Text>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>
	/// The Image is added before the Button, so the button has its graphic from the start.
	/// </summary>
	static Button Btn(string name, GameObject parent = null)
	{
		var go = Obj(name, parent);
		Add<Image>(go);
		return Add<Button>(go);
	}

	/// <summary>
	/// Returns its argument, so a hidden object can be assigned in the same expression.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GUITexture ScreenOverlay(string name, GameObject parent)
	{
		var g = Obj<GUITexture>(name, parent);
		g.color = Color.clear;
		// The inset is read from the screen size at build time and is not updated if the size
		// changes later.
		g.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		return g;
	}

	static Collider Solid(string name, GameObject parent = null, string tag = null)
	{
		return Obj<Collider>(name, parent, tag);
	}

	/// <summary>
	/// A trigger box is a plain collider with isTrigger set, the shape Host's enter command looks
	/// for on its second object.
	/// </summary>
	static Collider TriggerBox(string name, GameObject parent = null)
	{
		var c = Solid(name, parent);
		c.isTrigger = true;
		return c;
	}

	static void RegisterStory()
	{
		// Story scenes are looked up by these exact names, upper and lower case as given here.
		SceneManager.Register("intro", () => Obj<changeScene>("Intro"));
		SceneManager.Register("comingsoon", () => Obj<somingsoon>("ComingSoon"));
		SceneManager.Register("menu", BuildMenu);
		SceneManager.Register("Night1", BuildNight1);
		SceneManager.Register("night2", () => { Obj<Save>("Save"); Obj<Night2>("Night2"); });
		SceneManager.Register("night3", () => Obj<Save>("Save"));
		SceneManager.Register("pages", BuildPages);
	}

	static void BuildMenu()
	{
		var cam = Obj("Main Camera", null, "MainCamera");
		Add<Camera>(cam);
		Add<AudioListener>(cam);
		var music = Obj<AudioSource>("MusicGameObject");
		music.clip = Clip("menuMusic");
		music.loop = true;

		Obj<Save>("Save");
		var store = Obj<SoomlaInitialize>("SoomlaInitialize");
		Add<AudioSource>(store.gameObject);
		store.cash = Clip("cash");
		Obj<ADManager>("ADManager");

		// The saved game's buttons stay hidden until ContinueLoader finds a saved night.
		var canvas = Obj("Canvas");
		var loader = Obj<ContinueLoader>("ContinueLoader", canvas);
		var saved = Obj("SavedGame", loader.gameObject);
		var cont = Btn("Continue", saved);
		var c = Add<Continue>(cont.gameObject);
		// The overlay starts hidden, and the Continue button's click runs LoadLevel.
		c.overlay = ScreenOverlay("ContinueOverlay", canvas);
		c.fadeTime = 1;
		c._seconds = 2;
		Hidden(c.overlay.gameObject);
		cont.onClick.AddListener(c.LoadLevel);
		Btn("Delete", saved).onClick.AddListener(loader.Delete);
		// svButton is the SavedGame group holding both saved-game buttons, built and then hidden.
		loader.svButton = Hidden(saved);

		var url = Btn("Url", canvas);
		// Each Url button's click runs the url method of the Url script on that same button.
		url.onClick.AddListener(Add<Url>(url.gameObject).url);
		var url2 = Btn("Url2", canvas);
		url2.onClick.AddListener(Add<Url2>(url2.gameObject).url);
		var url3 = Btn("Url3", canvas);
		url3.onClick.AddListener(Add<Url3>(url3.gameObject).url);
		var google = Obj<GoogleUI>("GoogleUI");
		Btn("Achievements", canvas).onClick.AddListener(google.LoadAchievements);
		Btn("Leaderboard", canvas).onClick.AddListener(google.LoadLeaderboard);
	}

	static void BuildNight1()
	{
		Obj<Save>("Save");
		var cam = Obj("Main Camera", null, "MainCamera");
		Add<Camera>(cam);
		Add<AudioListener>(cam);
		Add<NoiseON>(cam);
		Add<UnityStandardAssets.ImageEffects.NoiseAndScratches>(cam);
		// The vignette effect is added disabled.
		Add<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>(cam).enabled = false;

		var fred = Obj<Animator>("MrFredstory");
		Add<TurnOnUI>(fred.gameObject).go = new[] { Obj("MrFredModel", fred.gameObject) };
		// The chase trigger is a child of Freddy and is also handed to Night1 as its
		// damageTrigger.
		var chase = TriggerBox("FreddyChase", fred.gameObject);
		Add<FreddyChase>(chase.gameObject);

		var canvas = Obj("Canvas");
		var red = Obj<Image>("RedScreen", canvas);
		red.color = Color.red;
		Add<ImageFade>(red.gameObject);

		var player = Solid("Player", null, "Player");
		var night = Add<Night1>(player.gameObject);
		var again = Obj("TryAgainScreen", canvas);
		Btn("TryAgain", again).onClick.AddListener(night.TryAgain);
		Btn("Quit", again).onClick.AddListener(night.Quit);
		night.tryagainScreen = again;
		night.redScreen = red.gameObject;
		night.damageTrigger = chase.gameObject;

		// Each door has its office button (DoorButton) and its wall switch (doorcloseR / doorclose2).
		var doorR = Obj<Animation>("DoorR", null, "Door").gameObject;
		var doorL = Obj<Animation>("DoorL", null, "Door2").gameObject;
		var buttonR = Obj<DoorButton>("DoorButtonR");
		buttonR.linkedoor = doorR;
		Add<Renderer>(buttonR.gameObject);
		var buttonL = Obj<DoorButton>("DoorButtonL");
		buttonL.linkedoor = doorL;
		Add<Renderer>(buttonL.gameObject);
		var switchR = Obj<doorcloseR>("DoorSwitchR");
		switchR.door = doorR;
		Add<Renderer>(switchR.gameObject);
		var switchL = Obj<doorclose2>("DoorSwitchL");
		switchL.door = doorL;
		Add<Renderer>(switchL.gameObject);

		var f = Obj<fade>("Fade");
		Add<AudioSource>(f.gameObject);
		f.overlay = ScreenOverlay("FadeOverlay", canvas);
		f.fadeTime = 2;
		f.bell = Clip("bell");
		// The blackout image starts hidden.
		f.blk = Hidden(Obj<Image>("Blackout", canvas).gameObject);
		var message = Obj<MessageFade>("MessageFade");
		message.overlay = ScreenOverlay("MessageOverlay", canvas);
		message.fadeTime = 2;

		var title = Label("NightTitle", canvas, "12 AM\nNight 1");
		var titleFade = Add<FadeOnTime>(title.gameObject);
		// The title waits 3 seconds and fades for 2; the door hint below waits 5 and fades for 1.
		titleFade.t = true;
		titleFade.secsToWait = 3;
		titleFade.secsToFade = 2;
		var hint = Obj<Image>("DoorHint", canvas);
		var hintFade = Add<FadeOnTime>(hint.gameObject);
		hintFade.i = true;
		hintFade.secsToWait = 5;
		hintFade.secsToFade = 1;

		var pad = ScreenOverlay("TouchPad", canvas);
		Add<TouchManager>(pad.gameObject);
	}

	static void BuildPages()
	{
		var cams = Obj("Cameras");
		var cam1 = Obj("Camera1", cams, "MainCamera");
		Add<Camera>(cam1);
		Add<AudioListener>(cam1);
		var cam2 = Obj("Camera2", cams);
		Add<Camera>(cam2);
		// Camera2 starts inactive; only Camera1 carries the MainCamera tag.
		Hidden(cam2);
		var sound = Obj<AudioSource>("AudioSource");
		var count = Obj<PageCount>("PageCount");

		var player = Solid("Player", null, "Player");
		Add<playerhealth>(player.gameObject);
		Add<UIFunctions>(player.gameObject).speed = 1;

		var slender = Obj<Animator>("Slenderman");
		// Slenderman starts at z = 40 and his model child is hidden; BossSpot below is at z = 10.
		slender.transform.position = new Vector3(0, 0, 40);
		Add<TurnOnUI>(slender.gameObject).go = new[] { Hidden(Obj("SlenderModel", slender.gameObject)) };
		Add<enemyhealth>(slender.gameObject);
		Add<enemymovement>(slender.gameObject);
		Obj("nextlevel");

		var canvas = Obj("Canvas");
		var p = Obj<pages>("pages");
		p.hitButton = Btn("Hit", canvas).gameObject;
		p.blockButton = Btn("Block", canvas).gameObject;
		p.sGO = Hidden(Obj<AudioSource>("SlenderMusic", p.gameObject).gameObject);
		p.A = Hidden(Obj("A", p.gameObject));
		p.fancyText = Hidden(Label("FancyText", canvas, "He is coming").gameObject);
		p.pos = Obj("BossSpot").transform;
		p.pos.position = new Vector3(0, 0, 10);

		// Five page triggers sit at x = 5, 10, 15, 20 and 25, each sharing the one PageCount
		// object and both cameras.
		for (int i = 1; i <= 5; i++)
		{
			var page = TriggerBox("Page" + i);
			page.transform.position = new Vector3(i * 5, 0, 0);
			var pc = Add<pageCollect>(page.gameObject);
			pc.pageS = Clip("pageS");
			pc.SWalk = Clip("SWalk");
			pc.Page = page.gameObject;
			pc.script = count;
			pc.cam1 = cam1;
			pc.cam2 = cam2;
		}

		var findText = Hidden(Label("FindBC", canvas, "Find the cabin").gameObject);
		Add<findbctext>(TriggerBox("findbctext").gameObject).findtext = findText;
		var giggle = Add<spawn>(TriggerBox("spawn").gameObject);
		giggle.giggle = Clip("giggle");
		giggle.audioSource = sound.gameObject;

		var bar = Obj<barScript>("HealthBar", canvas);
		bar.content = Obj<Image>("Fill", bar.gameObject);
		bar.text = Label("HealthText", bar.gameObject, "Health: 100");
		// The bar starts full, 100 of 100, matching the "Health: 100" label.
		bar.maxVal = 100;
		bar.currentVal = 100;
		bar.lerpSpeed = 2;
		bar.fullColor = Color.green;
		bar.lowColor = Color.red;
	}
}
