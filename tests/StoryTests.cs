/*
 * Drives the game's scenes through the shared GameTest helpers: Load opens a scene, Do runs
 * scripted steps such as waiting, tapping, sending messages and entering triggers, and Find and
 * Get look up objects and components for the assertions. The tests cover splash timing, saving and
 * continuing nights, losing lives, door toggles, camera effects and fades, touch input, and the
 * menu's link buttons. Static fields keep their values between tests, so the tests that read the
 * door and touch flags set them before loading a scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// Splash scenes, story progress, night 1, the office, and the menu's links (jobs 1-4 and 16).
public class StoryTests : GameTest
{
	/// <summary>
	/// Read fresh on each access, so an assertion sees whichever scene the last step left active.
	/// </summary>
	static string Scene { get { return SceneManager.GetActiveScene().name; } }

	/// <summary>
	/// Reads 0 once Delete has cleared the saved night, which the hidden-Continue test relies on.
	/// </summary>
	static int SavedNight { get { return PlayerPrefs.GetInt("CurrentLevel"); } }

	[Theory]
	[InlineData("intro", "Intro", 4)]
	[InlineData("comingsoon", "ComingSoon", 12)]
	public void SplashSceneLoadsTheMenuOnTime(string scene, string splash, int seconds)
	{
		Load(scene);
		// Waits until just before the deadline: for Intro, 4 - 1 = 3 seconds plus 0.8 gives 3.8 s,
		// when the splash must still exist. The next 0.3 s brings the total to 4.1 s, past the
		// deadline, when the menu must be active.
		Do("wait " + (seconds - 1), "wait 0.8");
		Assert.NotNull(Find(splash));
		Do("wait 0.3");
		Assert.Equal("menu", Scene);
		Assert.Null(Find(splash));
		Assert.NotNull(Find("ContinueLoader"));
	}

	[Fact]
	public void ContinueFadesAndReturnsToTheNightLastPlayed()
	{
		// Loading Night1 stores night 1 as progress, which is what makes the menu show SavedGame.
		Load("Night1");
		Assert.Equal(1, SavedNight);
		Load("menu");
		Assert.NotNull(Find("SavedGame"));
		Do("tap Continue", "wait 0.5");
		// Half a second into the fade the overlay alpha is near 0.5 and the menu is still active;
		// after 1.6 s more, 2.1 s in all, Night1 is loaded with all three lives.
		Assert.InRange(Get<GUITexture>("ContinueOverlay").color.a, 0.4f, 0.6f);
		Assert.Equal("menu", Scene);
		Do("wait 1.6");
		Assert.Equal("Night1", Scene);
		Assert.Equal(3, Get<Night1>("Player").life);
	}

	[Theory]
	[InlineData(1, "Night1")]
	[InlineData(2, "night2")]
	[InlineData(3, "night3")]
	public void SavedNightIsTheOneContinueLoads(int night, string scene)
	{
		Load("night3");
		// Overwrites the night that loading night3 saved, so the scene Continue picks follows the
		// saved number, not the last scene loaded.
		Do("send Save SaveLevel " + night);
		Assert.Equal(night, SavedNight);
		Load("menu");
		Do("tap Continue", "wait 2.1");
		Assert.Equal(scene, Scene);
	}

	[Fact]
	public void WithoutASavedNightContinueIsHiddenAndLoadsNothing()
	{
		Load("menu");
		Assert.Null(Find("SavedGame"));
		Load("night2");
		Assert.Equal(2, SavedNight);
		Load("menu");
		// Delete clears the saved night to 0; after that, Continue must neither fade nor change
		// scene, and a reloaded menu hides SavedGame.
		Do("tap Delete");
		Assert.Equal(0, SavedNight);
		Do("tap Continue", "wait 3");
		Assert.Equal("menu", Scene);
		Assert.Null(Find("ContinueOverlay"));
		Load("menu");
		Assert.Null(Find("SavedGame"));
	}

	[Fact]
	public void ThirdLifeLostShowsTryAgainScreen()
	{
		Load("Night1");
		// Two hits leave one of three lives; the third must show the try-again screen, remove the
		// chaser objects and leave the story model idle.
		Do("enter FreddyChase Player", "enter FreddyChase Player");
		Assert.Equal(1, Get<Night1>("Player").life);
		Assert.Null(Find("TryAgainScreen"));
		Do("enter FreddyChase Player");
		Assert.NotNull(Find("TryAgainScreen"));
		Assert.Null(Find("FreddyChase"));
		Assert.Null(Find("MrFredModel"));
		var fred = Get<Animator>("MrFredstory");
		Assert.True(fred.GetBool("isIdle"));
		Assert.False(fred.GetBool("isWalking"));
		Assert.False(fred.GetBool("isSinging"));
		// The red screen is shown and fades out; every message of the screen found its receiver.
		Assert.NotNull(Find("RedScreen"));
		Assert.Equal(0f, Get<Image>("RedScreen").crossFadeAlpha);
		// An Error line in the log would mean a message found no receiver.
		Assert.DoesNotContain(Log, l => l.StartsWith("Error"));

		Do("tap TryAgain", "wait 0.1");
		Assert.Equal("Night1", Scene);
		Assert.Equal(3, Get<Night1>("Player").life);
		Assert.Null(Find("TryAgainScreen"));
	}

	[Fact]
	public void QuitOnTryAgainScreenGoesToTheMenu()
	{
		Load("Night1");
		Do("enter FreddyChase Player", "enter FreddyChase Player", "enter FreddyChase Player", "tap Quit", "wait 0.1");
		Assert.Equal("menu", Scene);
	}

	[Fact]
	public void DoorButtonClosesItsDoorAndReopensItOnceTheClipEnds()
	{
		// Reset before loading, because static door flags carry over from earlier tests.
		DoorButton.RdoorisUp = true;
		DoorButton.RdoorisDown = false;
		Load("Night1");
		var door = Get<Animation>("DoorR");
		Do("send DoorButtonR Activate");
		Assert.True(DoorButton.RdoorisDown);
		Assert.False(DoorButton.RdoorisUp);
		Assert.Equal(Color.red, Get<Renderer>("DoorButtonR").material.color);
		// A press while the close clip plays is ignored; only after the clip ends, 1.1 s later,
		// does a press open the door again.
		Do("send DoorButtonR Activate");
		Assert.Equal(new[] { "doorClose" }, door.played);

		Do("wait 1.1", "send DoorButtonR Activate");
		Assert.Equal(new[] { "doorClose", "doorOpen" }, door.played);
		Assert.False(DoorButton.RdoorisDown);
		Assert.True(DoorButton.RdoorisUp);
		Assert.Equal(Color.green, Get<Renderer>("DoorButtonR").material.color);
	}

	[Fact]
	public void LeftButtonAndWallSwitchesToggleTheirDoors()
	{
		DoorButton.LdoorisUp = true;
		DoorButton.LdoorisDown = false;
		Load("Night1");
		Do("send DoorButtonL Activate");
		Assert.True(DoorButton.LdoorisDown);
		Assert.False(DoorButton.LdoorisUp);
		// The wall switch opens the door the button closed, and its own colour turns red on that
		// first press, as the right switch's does; a second press turns it green.
		Do("wait 1.1", "send DoorSwitchL OnMouseDown");
		Assert.Equal(new[] { "doorClose2", "doorOpen1" }, Get<Animation>("DoorL").played);
		Assert.Equal(Color.red, Get<Renderer>("DoorSwitchL").material.color);

		Do("send DoorSwitchR OnMouseDown");
		Assert.Equal(Color.red, Get<Renderer>("DoorSwitchR").material.color);
		Do("wait 1.1", "send DoorSwitchR OnMouseDown");
		Assert.Equal(new[] { "doorOpen", "doorClose" }, Get<Animation>("DoorR").played);
		Assert.Equal(Color.green, Get<Renderer>("DoorSwitchR").material.color);
	}

	[Fact]
	public void CameraEffectsAndFadesRunTheirCourse()
	{
		Load("Night1");
		Assert.NotNull(Find("FadeOverlay"));
		// TurnUp raises the grain range to 1.5–2, and BlackOut enables the vignette effect.
		Do("send Main Camera TurnUp", "send Main Camera BlackOut");
		var noise = Get<NoiseAndScratches>("Main Camera");
		Assert.Equal(1.5f, noise.grainIntensityMin);
		Assert.Equal(2f, noise.grainIntensityMax);
		Assert.True(Get<VignetteAndChromaticAberration>("Main Camera").enabled);

		// After 2.5 s both overlays are gone and the night title is fully shown. The title fades
		// out within a further second, and the door hint then shows for two seconds before fading.
		Do("wait 2.5");
		Assert.Null(Find("FadeOverlay"));
		Assert.Null(Find("MessageOverlay"));
		Assert.Equal(1f, Get<Text>("NightTitle").crossFadeAlpha);
		Do("wait 1");
		Assert.Equal(0f, Get<Text>("NightTitle").crossFadeAlpha);
		Assert.Equal(1f, Get<Image>("DoorHint").crossFadeAlpha);
		Do("wait 2");
		Assert.Equal(0f, Get<Image>("DoorHint").crossFadeAlpha);

		// The bell plays at once; the message overlay turns black within 2.5 s, and the fade
		// overlay only after 3 s more.
		Do("send Fade FadeSound", "send MessageFade FadeToBlack");
		Assert.Equal(new[] { "bell" }, Get<AudioSource>("Fade").played);
		Do("wait 2.5");
		Assert.Equal(Color.black, Get<GUITexture>("MessageOverlay").color);
		Assert.Null(Find("FadeOverlay"));
		Do("wait 3");
		Assert.Equal(Color.black, Get<GUITexture>("FadeOverlay").color);
	}

	[Fact]
	public void TouchOnThePadMarksAGuiTouch()
	{
		TouchManager.guiTouch = false;
		Load("Night1");
		// A touch at (100, 100) forwarded to TouchPad must set the static guiTouch flag without
		// throwing.
		Do("touch 100 100 send TouchPad TouchInput");
		Assert.True(TouchManager.guiTouch);
		Assert.False(Logged("Exception"));
	}

	[Fact]
	public void LinkButtonsOpenTheirPagesAndGoogleButtonsShowTheirScreens()
	{
		Load("menu");
		// Each link button logs the address it opens, and the two social buttons each log a line
		// naming their screen.
		Do("tap Url", "tap Url2", "tap Url3", "tap Achievements", "tap Leaderboard");
		Assert.True(Logged("OpenURL: https://www.youtube.com/watch?v=xLvuBvML6gA"));
		Assert.True(Logged("OpenURL: https://play.google.com/store/apps/details?id=com.example.nightgame"));
		Assert.True(Logged("OpenURL: https://www.youtube.com/watch?v=DOxAtxnQ29M"));
		Assert.True(Logged("Social: the achievements screen would show here"));
		Assert.True(Logged("Social: the leaderboard screen would show here"));
	}
}
