/*
 * Drives fights on a match scene through text commands and checks what they leave behind. Each
 * test sets the scene up with Church, a list of spawn, send, key and wait commands. It then acts
 * with Do and Attacks and reads the clones' health fields, Animator triggers and bools,
 * AudioSource clips and the Spawner counters. Clones are found by their "<prefab>(Clone)" names. A
 * killed character is recognised by comparing its old reference with null, which the engine's
 * Object equality makes true once it is destroyed. The observer tests call the private
 * OnPhotonSerializeView by reflection, first writing on one character and then reading those
 * values back on another.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// Fighting with Player (job 9) and with the per-character fighters, their controllers and observers (job 10), on map 3.
public class FightTests : MatchTest
{
	static Animator Anim(GameObject go) { return go.GetComponent<Animator>(); }
	static AudioSource Sound(GameObject go) { return go.GetComponent<AudioSource>(); }

	// ---- job 9: Player ----

	[Fact]
	public void FreddyHitsJeffThroughHisBlockUntilJeffDiesAndRespawns()
	{
		// Worked numbers: one unblocked hit takes Jeff from 100 to 80, so a hit does 20. A blocked
		// hit costs 2.5, the blockDamage the power-up test expects with the power-ups sent. Four
		// more hits then go 57.5, 37.5, 17.5, -2.5, so Jeff dies on the last.
		Church("send PowerUps DefenseIncrease", "send Canvas TurnOn", "spawn F.R.E.D. X 0 1 0", "spawn JEFF 0 1 2", "wait 0.5");
		GameObject jeff = Find("JEFF(Clone)");
		Attacks(1);
		Assert.Equal(80f, jeff.GetComponent<Player>().health);
		Assert.Contains("isHit", Anim(jeff).triggers);
		Assert.Contains("hittingSound", Sound(jeff).played);

		Do("tap Block");
		Attacks(1);
		Assert.Equal(77.5f, jeff.GetComponent<Player>().health);
		Assert.Contains("isBlockHit", Anim(jeff).triggers);
		Assert.Contains("blockSound", Sound(jeff).played);

		Do("tap Block");
		Attacks(4);
		Assert.True(jeff == null);
		GameObject corpse = Find("DEADJEFF(Clone)");
		Assert.Equal(new[] { "jeffdeath" }, Sound(corpse).played);
		Assert.Equal(new[] { "isDead" }, Anim(corpse).triggers);
		Assert.Equal(1, Spawner.deathCount);
		Assert.Equal(1, (int)Mine("Deaths"));

		// A 2.5 s wait is enough here for the corpse to go and Jeff to respawn; the corpse test
		// waits 3.
		Do("wait 2.5");
		Assert.True(corpse == null);
		Assert.True(AtASpawnSpot(Find("JEFF(Clone)")));
		Assert.Equal(100f, Get<Player>("JEFF(Clone)").health);
		Assert.Equal(new[] { "jeffsound" }, Played("_SCRIPTS"));
	}

	// FindKiller gives the kill to every view the killer owns; with one client that is every view here, so only
	// "at least one" is certain.
	[Fact]
	public void KillerSeesKillHearsVictoryAndTheScoreboardShowsItsKills()
	{
		Church("send PowerUps DamageIncrease", "send Canvas TurnOn", "spawn F.R.E.D. X 0 1 0", "spawn JEFF 0 1 2", "wait 0.5");
		// Three hits kill here where the test above needed six. With damage 35, as the power-up
		// test expects with the power-ups sent, three hits make 105 while two make only 70.
		Attacks(3);
		Assert.NotNull(Find("DEADJEFF(Clone)"));
		GameObject kill = Find("KillGO");
		Assert.NotNull(kill);
		// The victory sound plays on the killer's 3DSound child, not on the killer's own
		// AudioSource.
		Assert.Contains("victorySound", Sound(Find("F.R.E.D. X(Clone)").transform.FindChild("3DSound").gameObject).played);
		int kills = Spawner.killCount;
		Assert.True(kills > 0);
		Assert.Equal(kills, (int)Mine("Kills"));
		Assert.Equal("Kills : " + kills, Text("KillsTxt"));
		// Within 0.8 s the kill notice switches itself off, which is why the KillGO reference was
		// kept from before the wait.
		Do("wait 0.8");
		Assert.False(kill.activeSelf);

		// EndGame fills the scoreboard: the kills column shows the same total and the deaths
		// column Jeff's single death.
		Do("send _SCRIPTS EndGame");
		Assert.Equal(new[] { kills.ToString() }, Column(Spawner.playerKillsArea));
		Assert.Equal(new[] { "1" }, Column(Spawner.playerDeathsArea));
	}

	[Fact]
	public void PowerUpsGiveTheNextCharacterHealthDamageAndDefense()
	{
		// Baseline with no power-up: health 100, damage 20, blockDamage 5, and none of the three
		// power-up icons active.
		Church("send Canvas TurnOn", "spawn PH 0 1 0", "wait 0.1");
		Player ph = Get<Player>("PH(Clone)");
		Assert.Equal(new[] { 100f, 20f, 5f }, new[] { ph.health, ph.damage, ph.blockDamage });
		Assert.False(UI.healthPU.gameObject.activeSelf || UI.damagePU.gameObject.activeSelf || UI.defensePU.gameObject.activeSelf);

		// With all three sent before the spawn, the next PH gets +50 health and +15 damage, and
		// its block damage is halved from 5 to 2.5.
		Church("send PowerUps HealthIncrease", "send PowerUps DamageIncrease", "send PowerUps DefenseIncrease",
			"send Canvas TurnOn", "spawn PH 0 1 0", "wait 0.1");
		ph = Get<Player>("PH(Clone)");
		Assert.Equal(new[] { 150f, 35f, 2.5f }, new[] { ph.health, ph.damage, ph.blockDamage });
		Assert.Equal("150", Text("HealthTxt"));
		Assert.True(UI.healthPU.gameObject.activeSelf && UI.damagePU.gameObject.activeSelf && UI.defensePU.gameObject.activeSelf);
	}

	[Fact]
	public void EscapePausesAndTheSliderSetsBothSensitivities()
	{
		// While paused, the HUD can no longer be found.
		Church("send Canvas TurnOn", "spawn PH 0 1 0", "key Escape", "wait 0.1");
		Assert.Null(Find("HUD"));
		// One slider value sets both axes to the same sensitivity.
		Do("send Slider set_value 1.5");
		PlayerController pc = Get<PlayerController>("PH(Clone)");
		Assert.Equal(new[] { 1.5f, 1.5f }, new[] { pc.xSensitivity, pc.ySensitivity });

		// A second Escape closes the pause screen, taking the slider with it, and brings the HUD
		// back.
		Do("key Escape", "wait 0.1");
		Assert.Null(Find("Slider"));
		Assert.NotNull(Find("HUD"));
	}

	[Fact]
	public void SticksWalkAndTurnRunGoesFasterAndJumpsOnlyFromTheGround()
	{
		// The stick is released before measuring, so the position read is where 0.2 s of walking
		// ended.
		Church("send Canvas TurnOn", "spawn PH 0 1 0", "stick Movement 0 1", "wait 0.2", "stick Movement 0 0");
		Transform ph = Find("PH(Clone)").transform;
		Vector3 walked = ph.position;
		// Walking straight ahead moves only along z, by more than 0.5 in 0.2 s.
		Assert.True(walked.z > 0.5f && walked.x == 0);
		Do("stick Rotation 1 0", "wait 0.2", "stick Rotation 0 0");
		// A turn stick held for 0.2 s leaves a yaw between 1 and 90 degrees.
		Assert.InRange(ph.rotation.eulerAngles.y, 1f, 90f);

		Do("hold Run", "wait 0.2");
		Assert.True(Anim(ph.gameObject).GetBool("isRunning"));
		Do("release Run");
		// The run lasted the same 0.2 s as the walk. Ending farther from the walked point than the
		// walk itself covered (walked.z) therefore shows running is faster.
		Assert.True(Vector3.Distance(walked, ph.position) > walked.z);
		Assert.Contains("run", Played("Run"));

		Do("send PH(Clone) PlayerJump");
		Assert.Equal(new Vector3(0, 5, 0), ph.GetComponent<Rigidbody>().velocity);
		Do("stick Movement 0 -1", "wait 0.1");
		Assert.True(Anim(ph.gameObject).GetBool("isWalkingBack"));
		// Spawned at height 3, PH is still off the ground 0.1 s later, so PlayerJump must leave
		// its velocity at zero.
		Church("send Canvas TurnOn", "spawn PH 0 3 0", "wait 0.1", "send PH(Clone) PlayerJump");
		Assert.Equal(Vector3.zero, Get<Rigidbody>("PH(Clone)").velocity);
	}

	[Theory]
	[InlineData("DEADFREDX", "freddydeath", "F.R.E.D. X", "freddysound")]
	[InlineData("DEADSLENDERMAN", "slenderdeath", "Slenderman", "slendersound")]
	[InlineData("DEADSONIX", "sonixdeath", "SONIX", "sonixsound")]
	[InlineData("DEADPH", "phdeath", "PH", "phsound")]
	[InlineData("DEADJEFF", "jeffdeath", "JEFF", "jeffsound")]
	[InlineData("DEADVINCENT", "vincentdeath", "VINCENT", "vincentsound")]
	public void CorpseMournsThenItsCharacterRespawnsAtASpawnSpot(string corpse, string death, string character, string arrival)
	{
		Church("send StandbyCam TurnOff", "spawn " + corpse + " 0 1 0", "wait 0.1");
		GameObject body = Find(corpse + "(Clone)");
		Assert.Equal(new[] { death }, Sound(body).played);
		Assert.Equal(new[] { "isDead" }, Anim(body).triggers);
		Assert.NotNull(Find("StandbyView"));

		// A 3 s wait covers the mourning of every corpse in the table before the respawn is
		// checked.
		Do("wait 3");
		Assert.True(body == null);
		Assert.True(AtASpawnSpot(Find(character + "(Clone)")));
		Assert.Equal(new[] { arrival }, Played("_SCRIPTS"));
		Assert.Null(Find("StandbyView"));
	}

	// ---- job 10: the per-character fighters ----

	[Fact]
	public void JeffsPunchHitsSonix()
	{
		// The words after the coordinates name the scripts that the clones are later searched for,
		// such as Sonix below.
		Church("send Canvas TurnOn", "spawn JEFF 0 1 0 Jeff PlayerController Network_Observer Attack Block",
			"send Canvas TurnOn", "spawn SONIX 0 1 2 Sonix SonixController SonixObserver PlayerController Network_Observer", "wait 0.5");
		Attacks(1);
		// Sonix keeps its own sonixHealth rather than Player's health, and one punch costs it 20.
		Assert.Equal(80, Get<Sonix>("SONIX(Clone)").sonixHealth);
		Assert.Equal(new[] { "isHit" }, Anim(Find("SONIX(Clone)")).triggers);
		Assert.Equal(new[] { "isPunching" }, Anim(Find("JEFF(Clone)")).triggers);
		Assert.Contains("swing", Sound(Find("JEFF(Clone)")).played);
	}

	// Pairs whose damage call fits the victim's RecieveDamage; each blocked hit costs the victim its own chip damage. A
	// second character of the victim's, out of reach, keeps its own health.
	[Theory]
	[InlineData("VINCENT", "Vincent", "JEFF", "Jeff", 1, "DEADJEFF")]
	[InlineData("JEFF", "Jeff", "SONIX", "Sonix", 3, "DEADSONIX")]
	[InlineData("SONIX", "Sonix", "PH", "PH", 1, "DEADPH")]
	[InlineData("PH", "PH", "VINCENT", "Vincent", 1, "DEADVINCENT")]
	[InlineData("JEFF", "Jeff", "Slenderman", "Slender", 1, "DEADSLENDERMAN")]
	[InlineData("F.R.E.D. X", "Freddy", "F.R.E.D. X", "Freddy", 1, "DEADFREDX")]
	public void FighterTakesHitsAndChipDamageThenDies(string attacker, string attack, string victim, string fighter, int chip, string corpse)
	{
		// The victim is spawned twice: first far off at (20, 1, 20) without Block, then within
		// reach at (0, 1, 2) with Block. A hit reaching the wrong copy would therefore show in the
		// bystander's health.
		Church("send Canvas TurnOn", "spawn " + victim + " 20 1 20 " + fighter + " PlayerController Network_Observer",
			"send Canvas TurnOn", "spawn " + attacker + " 0 1 0 " + attack + " PlayerController Network_Observer Attack",
			"send Canvas TurnOn", "spawn " + victim + " 0 1 2 " + fighter + " PlayerController Network_Observer Block", "wait 0.5");
		// Last and First pick the later and the earlier victim, relying on FindObjectsOfType
		// listing objects in Engine.live's order.
		MonoBehaviour target = Object.FindObjectsOfType<MonoBehaviour>().Last(c => c.GetType().Name == fighter);
		MonoBehaviour bystander = Object.FindObjectsOfType<MonoBehaviour>().First(c => c.GetType().Name == fighter);
		// Each fighter names its health field differently (sonixHealth on Sonix), so the one
		// public instance field ending in Health is taken. Single throws if there is none or more
		// than one.
		FieldInfo health = target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
			.Single(f => f.Name.EndsWith("Health"));
		Attacks(1);
		// Unboxing with (int) needs the field to be an int, as these fighters' health fields are.
		Assert.Equal(80, (int)health.GetValue(target));
		Assert.Equal(100, (int)health.GetValue(bystander));
		Assert.Equal(new[] { "isHit" }, Anim(target.gameObject).triggers);

		Do("tap Block");
		Attacks(1);
		// A blocked hit costs the victim's own chip damage. For example, Sonix hit by Jeff loses
		// 3, leaving 77.
		Assert.Equal(80 - chip, (int)health.GetValue(target));
		Assert.Equal(new[] { "isHit", "isBlockHit" }, Anim(target.gameObject).triggers);

		Do("tap Block");
		// Four more hits of 20 take 80 - chip down to -chip, below zero, so the target dies on the
		// last one.
		Attacks(4);
		Assert.True(target == null);
		Assert.NotNull(Find(corpse + "(Clone)"));
	}

	// A blocked hit that takes the last points kills, as an unblocked one does.
	[Theory]
	[InlineData("JEFF", "Jeff", "SONIX", "Sonix", "DEADSONIX")]
	[InlineData("F.R.E.D. X", "Player", "JEFF", "Player", "DEADJEFF")]
	[InlineData("SONIX", "Sonix", "PH", "PH", "DEADPH")]
	[InlineData("PH", "PH", "VINCENT", "Vincent", "DEADVINCENT")]
	[InlineData("VINCENT", "Vincent", "JEFF", "Jeff", "DEADJEFF")]
	[InlineData("JEFF", "Jeff", "Slenderman", "Slender", "DEADSLENDERMAN")]
	[InlineData("F.R.E.D. X", "Freddy", "F.R.E.D. X", "Freddy", "DEADFREDX")]
	public void BlockedHitTakingTheLastPointsKills(string attacker, string attack, string victim, string fighter, string corpse)
	{
		Church("send Canvas TurnOn", "spawn " + attacker + " 0 1 0 " + attack + " PlayerController Network_Observer Attack",
			"send Canvas TurnOn", "spawn " + victim + " 0 1 2 " + fighter + " PlayerController Network_Observer Block", "wait 0.5", "tap Block");
		MonoBehaviour target = Object.FindObjectsOfType<MonoBehaviour>().Last(c => c.GetType().Name == fighter);
		// "ealth" matches both Player's health and the fighters' ...Health fields. GetFields()
		// with no flags lists public fields only.
		FieldInfo health = target.GetType().GetFields().Single(f => f.Name.EndsWith("ealth"));
		// ChangeType turns 1 into the field's own type (float for Player, int for the fighters),
		// since SetValue rejects a boxed int on a float field.
		health.SetValue(target, Convert.ChangeType(1, health.FieldType));
		// Block was tapped during setup, so this single hit is blocked, and its chip damage alone
		// takes the last point.
		Attacks(1);
		Assert.True(target == null);
		Assert.NotNull(Find(corpse + "(Clone)"));
	}

	[Fact]
	public void FreddysHitKillsBullshitAndTheKillGoesToThePlayersCharacter()
	{
		// PH, with the Player script, stands out of reach at (5, 1, 5), and JEFF runs Bullshit
		// instead of a fighter script.
		Church("send Canvas TurnOn", "spawn PH 5 1 5 Player PlayerController Network_Observer",
			"send Canvas TurnOn", "spawn F.R.E.D. X 0 1 0 Freddy PlayerController Network_Observer Attack",
			"spawn JEFF 0 1 2 Bullshit Network_Observer PlayerController", "wait 0.5");
		Bullshit bullshit = Get<Bullshit>("JEFF(Clone)");
		Attacks(1);
		Assert.True(Logged("ahhhh got hit"));
		Assert.Equal(1, bullshit.deathCount);
		Assert.Equal(1, (int)Mine("Deaths"));
		// The kill is credited to PH: one kill in Spawner and in KillsTxt, and the victory sound
		// on PH's 3DSound child.
		Assert.Equal(1, Spawner.killCount);
		Assert.Equal("Kills : 1", Text("KillsTxt"));
		Assert.Equal(new[] { "victorySound" }, Sound(Find("PH(Clone)").transform.FindChild("3DSound").gameObject).played);

		// A touch at screen point (20, 700) is expected to leave JeffAttackL in jef's played list
		// twice.
		Do("touch 20 700");
		Assert.Equal(new[] { "JeffAttackL", "JeffAttackL" }, bullshit.jef.played);
	}

	/// <summary>
	/// Invokes the observer's private OnPhotonSerializeView with a fresh PhotonMessageInfo and
	/// returns the same stream, so a call can feed ToArray or Count directly. If no non-public
	/// instance method has that name, GetMethod gives null and the call throws.
	/// </summary>
	static PhotonStream Serialize(Component observer, PhotonStream stream)
	{
		observer.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(observer, new object[] { stream, new PhotonMessageInfo() });
		return stream;
	}

	// The writer walks and turns before the reader comes in, so the reader starts from another pose and other flags.
	[Theory]
	[InlineData("PH", "", "Network_Observer", "isWalking isWalkingBack isBlocking isIdle isDead isRunning")]
	[InlineData("F.R.E.D. X", "FreddyController FreddyObserver", "FreddyObserver", "isWalking isWalkingBack")]
	[InlineData("SONIX", "SonixController SonixObserver", "SonixObserver", "isWalking isWalkingBack isIdle isBlocking")]
	public void ObserverReadsThePoseAndFlagsAnotherCharactersObserverWrote(string prefab, string scripts, string observer, string flags)
	{
		// {0} is filled with the same number for x and z: 0 for the writer, 5 for the reader.
		string spawn = "spawn " + prefab + " {0} 1 {0} " + scripts;
		// The sticks stay held through the wait, so the writer is mid-walk and mid-turn when it
		// writes.
		Church("send Canvas TurnOn", string.Format(spawn, 0), "stick Movement 0 1", "stick Rotation 1 0", "wait 0.2");
		GameObject writer = Find(prefab + "(Clone)");
		string[] names = flags.Split(' ');
		Vector3 position = writer.transform.position;
		Quaternion rotation = writer.transform.rotation;
		bool[] sentFlags = names.Select(Anim(writer).GetBool).ToArray();
		object[] sent = Serialize(writer.GetComponent(observer), new PhotonStream(true, null)).ToArray();
		// Two values for the pose plus one per flag, for example 2 + 6 = 8 for PH.
		Assert.Equal(2 + names.Length, sent.Length);

		Do("stick Movement 0 0", "stick Rotation 0 0", "send Canvas TurnOn", string.Format(spawn, 5), "wait 0.1");
		// The reader is the one Animator object with the writer's clone name that is not the
		// writer. Single throws unless the second spawn made exactly one.
		GameObject reader = Object.FindObjectsOfType<Animator>().Select(a => a.gameObject).Single(g => g.name == writer.name && g != writer);
		// Without this difference, the final comparison would pass even if the reader read
		// nothing.
		Assert.NotEqual(sentFlags, names.Select(Anim(reader).GetBool).ToArray());
		// A reading stream over the written values; its Count is expected to be 0 afterwards.
		PhotonStream received = Serialize(reader.GetComponent(observer), new PhotonStream(false, sent));
		Assert.Equal(0, received.Count);
		// Exact equality means the reader takes the pose at once, not over later frames.
		Assert.True(reader.transform.position == position && reader.transform.rotation == rotation);
		Assert.Equal(sentFlags, names.Select(Anim(reader).GetBool).ToArray());
	}

	[Fact]
	public void CorpseObserverReadsPositionRotationAndDeathInTheWrittenOrder()
	{
		// PlayDead sets isDead on the writer only; the reader, another corpse, starts without it.
		Church("spawn DEADJEFF 0 1 0", "spawn DEADPH 4 1 4", "send DEADJEFF(Clone) PlayDead");
		GameObject writer = Find("DEADJEFF(Clone)"), reader = Find("DEADPH(Clone)");
		// The 90-degree yaw makes copying the rotation visible on the reader.
		writer.transform.rotation = Quaternion.Euler(0, 90, 0);
		object[] sent = Serialize(writer.GetComponent<Dead_Observer>(), new PhotonStream(true, null)).ToArray();
		// Three values: position, rotation and the isDead flag.
		Assert.Equal(3, sent.Length);
		Assert.False(Anim(reader).GetBool("isDead"));
		Serialize(reader.GetComponent<Dead_Observer>(), new PhotonStream(false, sent));
		Assert.True(reader.transform.position == writer.transform.position && reader.transform.rotation == writer.transform.rotation);
		Assert.True(Anim(reader).GetBool("isDead"));
	}

	[Theory]
	[InlineData("F.R.E.D. X", "FreddyController")]
	[InlineData("SONIX", "SonixController")]
	[InlineData("VINCENT", "VincentController")]
	public void FighterControllerWalksTurnsAndJumpsOnlyFromTheGround(string prefab, string controller)
	{
		// These are the same checks as for PH's PlayerController, run here with each fighter's own
		// controller.
		Church("spawn " + prefab + " 0 1 0 " + controller, "stick Movement 0 1", "stick Rotation 1 0", "wait 0.2");
		Transform t = Find(prefab + "(Clone)").transform;
		Assert.True(t.position.z > 0.5f);
		Assert.True(Anim(t.gameObject).GetBool("isWalking"));
		Assert.InRange(t.rotation.eulerAngles.y, 1f, 90f);
		Do("send " + prefab + "(Clone) PlayerJump");
		Assert.Equal(new Vector3(0, 5, 0), t.GetComponent<Rigidbody>().velocity);

		// Spawned at height 3, the fighter is still off the ground after 0.1 s, so PlayerJump
		// leaves its velocity at zero.
		Church("spawn " + prefab + " 0 3 0 " + controller, "wait 0.1", "send " + prefab + "(Clone) PlayerJump");
		Assert.Equal(Vector3.zero, Get<Rigidbody>(prefab + "(Clone)").velocity);
	}
}
