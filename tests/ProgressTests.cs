/*
 * Checks ADManager's static progress (XP, levels, currencies and boosts), how it is saved through
 * GamePlayerPrefs into Soomla key-value storage, the ad zone lookup, and the pages scene with its
 * boss and health bars. NewRun puts the statics back to fresh values so that a following Load
 * shows what the scene restores from storage, not what earlier tests left in memory. Level-ups are
 * asserted only after a short wait, because AddToXP leaves the level unchanged until a frame has
 * passed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// XP, levels and saved values; the pages level; the health bars (jobs 13, 14, 15).
public class ProgressTests : GameTest
{
	// ADManager's statics as a new run of the game starts them.
	static void NewRun()
	{
		ADManager.maxXP = 50;
		ADManager.level = 1;
		ADManager.curXP = 0;
		ADManager.souls = ADManager.spirits = ADManager.energy = 0;
		ADManager.leveledUp = false;
	}

	[Fact]
	public void XPReachingTheThresholdLevelsUpOnTheNextFrame()
	{
		NewRun();
		Load("menu");
		// Exactly 50 of 50 XP levels up: level 2, XP back to 0, the threshold raised to 60, and
		// all three values saved.
		ADManager.AddToXP(50);
		Assert.Equal(1, ADManager.level);
		Do("wait 0.02");
		Assert.Equal(2, ADManager.level);
		Assert.Equal(0, ADManager.curXP);
		Assert.Equal(60, ADManager.maxXP);
		Assert.True(ADManager.leveledUp);
		Assert.Equal(2, GamePlayerPrefs.GetInt("Level"));
		Assert.Equal(60, GamePlayerPrefs.GetInt("MXPBalance"));
		Assert.Equal(0, GamePlayerPrefs.GetInt("XPBalance"));
	}

	[Fact]
	public void XPBelowTheThresholdIsSavedWithoutALevel()
	{
		NewRun();
		Load("menu");
		ADManager.AddToXP(49);
		Do("wait 0.1");
		Assert.Equal(1, ADManager.level);
		Assert.Equal(49, ADManager.curXP);
		Assert.Equal(50, ADManager.maxXP);
		Assert.False(ADManager.leveledUp);
		Assert.Equal(49, GamePlayerPrefs.GetInt("XPBalance"));
		// Below the threshold only XPBalance is written; no Level key exists yet.
		Assert.False(GamePlayerPrefs.HasKey("Level"));
	}

	[Fact]
	public void FirstRunStartsAtLevelOneWithoutLevellingUp()
	{
		NewRun();
		Load("menu");
		Do("wait 0.1");
		Assert.Equal(1, ADManager.level);
		Assert.Equal(50, ADManager.maxXP);
		Assert.False(ADManager.leveledUp);
		Assert.False(GamePlayerPrefs.HasKey("Level"));
	}

	[Fact]
	public void ProgressAndBalancesSurviveANewRun()
	{
		NewRun();
		Load("menu");
		// 65 XP against a threshold of 50 gives level 2 with a threshold of 60. After the reload
		// curXP is 7, so the 15 above the old threshold did not carry over.
		ADManager.AddToXP(65);
		Do("wait 0.02");
		ADManager.AddToXP(7);
		ADManager.AddToSouls(9);
		ADManager.AddToSpirits(15);
		ADManager.AddToEnergy(5);
		ADManager.AddToEnergy(5);
		Assert.Equal(10, ADManager.energy);

		// NewRun zeroes the statics in memory, so the values seen after Load come from storage.
		NewRun();
		Load("menu");
		Assert.Equal(2, ADManager.level);
		Assert.Equal(60, ADManager.maxXP);
		Assert.Equal(7, ADManager.curXP);
		Assert.Equal(9, ADManager.souls);
		Assert.Equal(15, ADManager.spirits);
		Assert.Equal(10, ADManager.energy);
	}

	[Fact]
	public void GameStorageKeepsTypedValuesAndFallsBackToDefaults()
	{
		// Missing keys return the given default for every type.
		Assert.Equal(7, GamePlayerPrefs.GetInt("n", 7));
		Assert.Equal(1.5f, GamePlayerPrefs.GetFloat("f", 1.5f));
		Assert.True(GamePlayerPrefs.GetBool("b", true));
		Assert.Equal("none", GamePlayerPrefs.GetString("s", "none"));
		Assert.False(GamePlayerPrefs.HasKey("n"));

		GamePlayerPrefs.SetInt("n", 3);
		GamePlayerPrefs.SetFloat("f", 2.25f);
		GamePlayerPrefs.SetBool("b", false);
		GamePlayerPrefs.SetString("s", "");
		// Values are kept as strings under a game. prefix in Soomla's key-value storage:
		// SetInt("n", 3) stores "3" at game.n.
		Assert.Equal("3", Soomla.KeyValueStorage.GetValue("game.n"));
		Assert.Equal(3, GamePlayerPrefs.GetInt("n", 7));
		Assert.Equal(2.25f, GamePlayerPrefs.GetFloat("f"));
		Assert.False(GamePlayerPrefs.GetBool("b", true));
		Assert.True(GamePlayerPrefs.HasKey("n"));
		// An empty value reads as missing.
		Assert.Equal("none", GamePlayerPrefs.GetString("s", "none"));
		Assert.False(GamePlayerPrefs.HasKey("s"));

		GamePlayerPrefs.DeleteKey("n");
		Assert.Equal(7, GamePlayerPrefs.GetInt("n", 7));
		// DeleteAll throws a plain Exception rather than clearing anything.
		Assert.Throws<Exception>(() => GamePlayerPrefs.DeleteAll());
	}

	[Fact]
	public void ZoneKeysIgnoreCaseAndUnknownKeysFindNothing()
	{
		Load("menu");
		// Key lookup ignores case; an unknown key gives an empty id and a null zone object.
		Assert.Equal("YOUR_VIDEO_ZONE_ID_1", ADManager.GetZoneIdByKey("VIDEOZONE1"));
		Assert.Equal(ADCVideoZoneType.V4VC, ADManager.GetVideoZoneObjectByKey("v4vczone1").zoneType);
		Assert.Equal(3, AdColony.ZoneIds.Length);
		Assert.Equal("", ADManager.GetZoneIdByKey("VideoZone3"));
		Assert.Null(ADManager.GetVideoZoneObjectByKey("VideoZone3"));

		// Showing a zone that is not ready only logs; an unknown key logs with an empty zone id.
		ADManager.ShowVideoAdByZoneKey("videoZONE2");
		Assert.True(Logged("The zone 'YOUR_VIDEO_ZONE_ID_2' was requested to play, but it is NOT ready"));
		ADManager.ShowVideoAdByZoneKey("VideoZone3");
		Assert.True(Logged("The zone '' was requested to play, but it is NOT ready"));

		// Adding under an existing key, written in any case, replaces that entry, so the count
		// stays 3.
		ADManager.AddZoneToManager("VIDEOZONE1", "other", ADCVideoZoneType.V4VC);
		Assert.Equal("other", ADManager.GetZoneIdByKey("videozone1"));
		Assert.Equal(3, ADManager.GetVideoZonesDictionary().Count);
	}

	[Fact]
	public void BoostsLastUntilResetUpgradesAndCurrencyStaysInMemory()
	{
		Load("menu");
		// Boosts live in the Photon player's custom properties; ResetUpgrades removes only the
		// three boost keys and leaves Kills alone.
		var props = PhotonNetwork.player.customProperties;
		props["Kills"] = 2;
		ADManager.HealthIncrease();
		ADManager.DamageIncrease();
		ADManager.DefenseIncrease();
		Assert.Equal(1, props[ADManager.HealthKey]);
		Assert.Equal(1, props[ADManager.DamageKey]);
		Assert.Equal(1, props[ADManager.DefenseKey]);
		ADManager.ResetUpgrades();
		Assert.False(props.ContainsKey("H") || props.ContainsKey("DA") || props.ContainsKey("DE"));
		Assert.Equal(2, props["Kills"]);

		// Regular currency exists only in memory: 14 after two additions of 7, and 0 again after
		// the menu reloads.
		ADManager.AddToCurrency(7);
		ADManager.AddToCurrency(7);
		Assert.Equal(14, Get<ADManager>("ADManager").regularCurrency);
		Load("menu");
		Assert.Equal(0, ADManager.GetRegularCurrencyAmount());

		// The hour-damage reward is taken away only after a minute of real time.
		Do("send ADManager BuyHourDamage", "wait 1");
		Assert.False(Logged("Take Away Reward"));
	}

	[Fact]
	public void FifthPageWakesTheBoss()
	{
		// PlayCount is static, so it is reset before the test checks that it reaches 5.
		PageCount.PlayCount = 0;
		Load("pages");
		Do("enter Page1 Player", "enter Page2 Player");
		Assert.NotNull(Find("Camera1"));
		// The third page swaps Camera1 for Camera2 and starts SWalk after three pageS sounds;
		// FancyText appears only at the fifth page.
		Do("enter Page3 Player");
		Assert.Null(Find("Camera1"));
		Assert.NotNull(Find("Camera2"));
		Assert.Equal(new[] { "pageS", "pageS", "pageS", "SWalk" }, Get<AudioSource>("AudioSource").played);
		Assert.Null(Find("FancyText"));

		// At the fifth page the boss is placed at (0,0,10), walking rather than attacking, and the
		// fight objects appear.
		Do("enter Page4 Player", "enter Page5 Player", "wait 0.1");
		var p = Get<pages>("pages");
		Assert.True(p.completed && p.calledFunction);
		Assert.Equal(5, pages.total);
		Assert.Equal(5, PageCount.PlayCount);
		var boss = Find("Slenderman");
		Assert.Equal(new Vector3(0, 0, 10), boss.transform.position);
		Assert.True(boss.GetComponent<Animator>().GetBool("isWalking"));
		Assert.False(boss.GetComponent<Animator>().GetBool("isAttacking"));
		foreach (string shown in new[] { "SlenderModel", "FancyText", "Hit", "Block", "A", "SlenderMusic" })
			Assert.NotNull(Find(shown));
	}

	[Fact]
	public void TesterWakesTheBossOnceAndLaterPickupsDoNothing()
	{
		PageCount.PlayCount = 0;
		Load("pages");
		Assert.Null(Find("Hit"));
		// Setting TESTER on Page1 wakes the boss within a frame without any page being entered.
		Get<pageCollect>("Page1").TESTER = true;
		Do("wait 0.1");
		Assert.Equal(5, pages.total);
		Assert.NotNull(Find("Hit"));
		var boss = Find("Slenderman").transform;
		Assert.Equal(new Vector3(0, 0, 10), boss.position);

		// Moved after waking, the boss stays put: it is woken once. A sixth pickup counts nothing.
		boss.position = new Vector3(0, 0, 30);
		Do("enter Page2 Player", "wait 0.1");
		Assert.Equal(new Vector3(0, 0, 30), boss.position);
		Assert.Equal(5, pages.total);
		// PlayCount stays 0, no sound plays, and Page2 is not collected.
		Assert.Equal(0, PageCount.PlayCount);
		Assert.Empty(Get<AudioSource>("AudioSource").played);
		Assert.NotNull(Find("Page2"));
	}

	[Fact]
	public void PagesLevelTriggersAndMovement()
	{
		Load("pages");
		// A page entering spawn does nothing; only the Player entering it plays giggle.
		Do("enter spawn Page1");
		Assert.Empty(Get<AudioSource>("AudioSource").played);
		Do("enter spawn Player", "enter findbctext Player");
		Assert.Equal(new[] { "giggle" }, Get<AudioSource>("AudioSource").played);
		Assert.NotNull(Find("FindBC"));

		float z = Find("Player").transform.position.z;
		Do("wait 5");
		var player = Find("Player").transform.position;
		// The player moves one unit per second along z, so 5 s gives z + 5 to one decimal place;
		// the boss keeps facing the player.
		Assert.Equal(z + 5, player.z, 1);
		var boss = Find("Slenderman").transform;
		Assert.True(Vector3.Dot(boss.forward, (player - boss.position).normalized) > 0.99f);
	}

	[Fact]
	public void CValTakesTenOffTheHealthBar()
	{
		Load("pages");
		// CVal takes 10 off, from 100 to 90, for a fill of 0.9. After 1 s the Fill image, still
		// easing toward it, sits between 0.9 and 0.95, with red 0.1 and green 0.9.
		Do("send HealthBar CVal", "wait 1");
		var bar = Get<barScript>("HealthBar");
		Assert.Equal(90, bar.currentVal);
		Assert.Equal(0.9f, bar.fillAmount, 3);
		Assert.Equal("Health:90", Get<Text>("HealthText").text);
		var fill = Get<Image>("Fill");
		Assert.InRange(fill.fillAmount, 0.9f, 0.95f);
		Assert.Equal(0.1f, fill.color.r, 3);
		Assert.Equal(0.9f, fill.color.g, 3);

		// From 5, taking 10 clamps at 0 rather than reaching -5.
		bar.currentVal = 5;
		Do("send HealthBar CVal");
		Assert.Equal(0, bar.currentVal);
		Assert.Equal("Health:0", Get<Text>("HealthText").text);
	}

	[Fact]
	public void StatClampsToItsMaximumAndDrivesItsBar()
	{
		Load("pages");
		var bar = Get<barScript>("HealthBar");
		var stat = new Stat { bar = bar };
		// Stat clamps to the range 0 to MaxVal and passes value / max to the bar: 250 becomes 200
		// (fill 1), -5 becomes 0, and 50 gives 50 / 200 = 0.25.
		stat.MaxVal = 200;
		stat.CurrentVal = 250;
		Assert.Equal(200, stat.CurrentVal);
		Assert.Equal(1f, bar.fillAmount);
		Assert.Equal("Health:200", Get<Text>("HealthText").text);
		stat.CurrentVal = -5;
		Assert.Equal(0, stat.CurrentVal);
		stat.CurrentVal = 50;
		Assert.Equal(0.25f, bar.fillAmount);
		Do("wait 5");
		Assert.Equal(0.25f, Get<Image>("Fill").fillAmount, 2);

		// Set directly, the bar clamps its own value at 100.
		bar.CurrentVal = 150;
		Assert.Equal(100, bar.currentVal);
	}

	[Fact]
	public void HealthChangesShortenTheHealthBars()
	{
		Load("pages");
		Do("send Player ChangeHealth -30", "send Slenderman ChangeHealth -50");
		var player = Get<playerhealth>("Player");
		var enemy = Get<enemyhealth>("Slenderman");
		Assert.Equal(70, player.currentHealth);
		// Bar length is half the screen width times health / 100: 70 health gives 0.7 of it.
		Assert.Equal(Screen.width / 2 * 0.7f, player.hbLength, 3);
		Assert.Equal(50, enemy.currentHealth);
		Assert.Equal(Screen.width / 2 * 0.5f, enemy.hbLength, 3);
	}
}
