/*
 * Checks the lobby store and the ads through Soomla's store inventory and AdColony. The
 * constructor turns BillingAnswersPaid off so that, by default, purchases credit nothing; tests
 * that need paid answers switch it on and turn it off again in finally, since the static would
 * otherwise carry into later tests. Balances are read from StoreInventory by item id on each
 * access. Ad events are raised by calling the AdColony callbacks directly and are checked through
 * ADManager's counters.
 */
using System.Collections.Generic;
using System.Linq;
using Soomla;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// The store in the lobby (job 11) and the ads (job 12).
public class StoreTests : GameTest
{
	public StoreTests()
	{
		SoomlaStore.BillingAnswersPaid = false;
	}

	static int Balance(string itemId) { return StoreInventory.GetItemBalance(itemId); }
	static int Souls { get { return Balance(ClashIStoreAssets.SOULS_ID); } }
	static int Spirits { get { return Balance(ClashIStoreAssets.SPIRITS_ID); } }
	static List<string> Sounds { get { return Get<AudioSource>("Lobby").played; } }
	static List<string> CashSounds { get { return Get<AudioSource>("SoomlaInitialize").played; } }
	static ADManager Ads { get { return Get<ADManager>("ADManager"); } }
	static AudioSource Music { get { return Get<AudioSource>("MusicGameObject"); } }

	// ---- job 11: store ----

	[Fact]
	public void PurchasesWithoutBillingCreditNothing()
	{
		Load("multiplayerMenu");
		// Without paid answers every buy message leaves souls, spirits and both characters at 0,
		// plays no cash sound and chooses no character.
		Do("send Lobby GoToStoreScreen", "send Lobby Buy9Souls", "send Lobby Buy15Spirits", "send Lobby BuySonixMoney", "send Lobby BuyVincentMoney");
		Assert.Equal(0, Souls);
		Assert.Equal(0, Spirits);
		Assert.Equal(0, Balance(ClashIStoreAssets.SONIC_ID));
		Assert.Equal(0, Balance(ClashIStoreAssets.VINCENT_ID));
		Assert.Empty(CashSounds);
		Assert.False(MULTIPLAYERSERVER.isSonic || MULTIPLAYERSERVER.isVincent);
	}

	[Fact]
	public void PaidPacksCreditTheirAmountOnceAndBoughtCharactersAreChosenAfterwards()
	{
		Load("multiplayerMenu");
		SoomlaStore.BillingAnswersPaid = true;
		try
		{
			// Each entry is a message followed by the souls and spirits it should add; the
			// measured differences are rebuilt into the same string, so a failure names the pack.
			var packs = new[] { "Buy9Souls 9 0", "Buy27Souls 27 0", "Buy48Souls 48 0", "Buy100Souls 100 0", "Buy250Souls 250 0",
				"Buy15Spirits 0 15", "Buy45Spirits 0 45", "Buy80Spirits 0 80", "Buy165Spirits 0 165", "Buy335Spirits 0 335" };
			foreach (string pack in packs)
			{
				string buy = pack.Split(' ')[0];
				int souls = Souls, spirits = Spirits;
				Do("send Lobby " + buy);
				Assert.Equal(pack, buy + " " + (Souls - souls) + " " + (Spirits - spirits));
			}
			Assert.Equal(Enumerable.Repeat("cash", 10), CashSounds);

			// The first buy of a character only credits it, with no laugh.
			Do("send Lobby BuySonixMoney", "send Lobby BuyVincentMoney");
			Assert.Equal(1, Balance(ClashIStoreAssets.SONIC_ID));
			Assert.Equal(1, Balance(ClashIStoreAssets.VINCENT_ID));
			Assert.Empty(Get<AudioSource>("Main Camera").played);

			// With the character already owned, the same message chooses it and laughs instead of
			// buying again, and choosing Vincent clears Sonic.
			Do("send Lobby BuySonixMoney");
			Assert.True(MULTIPLAYERSERVER.isSonic);
			Do("send Lobby BuyVincentMoney");
			Assert.True(MULTIPLAYERSERVER.isVincent && !MULTIPLAYERSERVER.isSonic);
			Assert.Equal(new[] { "sonixLaugh", "VincentLaugh" }, Get<AudioSource>("Main Camera").played);
			Assert.Equal(1, Balance(ClashIStoreAssets.SONIC_ID));
			Assert.Equal(10, CashSounds.Count);
			Assert.False(Logged("IFDGH"));
		}
		finally { SoomlaStore.BillingAnswersPaid = false; }
	}

	[Fact]
	public void BillingNoticesTheOwnedTestProductOnAPaidPurchase()
	{
		// The owned test product makes billing log on the next paid purchase.
		StoreInventory.GiveItem("android.test.purchased", 1);
		Load("multiplayerMenu");
		SoomlaStore.BillingAnswersPaid = true;
		try
		{
			Do("send Lobby Buy9Souls");
			Assert.True(Logged("IFDGH"));
		}
		finally { SoomlaStore.BillingAnswersPaid = false; }
	}

	[Theory]
	[InlineData("HealthButton", "HealthIcon", "health", "H")]
	[InlineData("DamageButton", "DamageIcon", "damage", "DA")]
	[InlineData("DefenseButton", "DefenseIcon", "defend", "DE")]
	public void PowerUpSpendsTwoSoulsAndShowsItsIconForAMoment(string button, string icon, string sound, string key)
	{
		// The power-up costs two of the three souls, leaving 1, and sets only its own key to 1.
		ADManager.AddToSouls(3);
		Load("multiplayerMenu");
		Do("send Lobby GoToFightScreen", "send Lobby GoToBasicScreen", "send Lobby GoToPowerScreen", "tap " + button);
		GameObject shown = Find(icon);
		Assert.NotNull(shown);
		Assert.Equal(1, Souls);
		Assert.Equal(sound, Sounds.Last());
		Assert.Equal(1, (int)PhotonNetwork.player.customProperties[key]);
		Assert.Single(PhotonNetwork.player.customProperties);

		// Within 1.3 s the icon hides and SoulsTxt3 shows the new balance.
		Do("wait 1.3");
		Assert.False(shown.activeSelf);
		Assert.Equal("1", Get<Text>("SoulsTxt3").text);
	}

	[Fact]
	public void PowerUpsWithTooFewSoulsLeftSoundTheErrorAndSpendNothing()
	{
		ADManager.AddToSouls(3);
		Load("multiplayerMenu");
		// Three souls allow one purchase: DamageTest spends 2, then the other two see only 1, log,
		// play error and set no key.
		Do("send Lobby DamageTest", "send Lobby HealthTest", "send Lobby DefenseTest");
		Assert.True(Logged("less than 2"));
		Assert.Equal(new[] { "damage", "error", "error" }, Sounds);
		Assert.Equal(1, Souls);
		Assert.Equal(new object[] { "DA" }, PhotonNetwork.player.customProperties.Keys);
	}

	// ---- job 12: ads ----

	[Fact]
	public void AdButtonsAskForTheirZonesThatAreNotReadyHere()
	{
		Load("multiplayerMenu");
		Do("send PlayVideoZone Pressed", "send Lobby PlayV4VC");
		Assert.True(Logged("The zone 'YOUR_VIDEO_ZONE_ID_1' was requested to play, but it is NOT ready to play yet."));
		Assert.True(Logged("The zone 'YOUR_V4VC_ZONE_ID' was requested to play, but it is NOT ready to play yet."));
	}

	[Fact]
	public void ZoneKeysIgnoreCaseAndUnknownKeysOnlyLog()
	{
		Load("multiplayerMenu");
		// Three zones are registered, compared after sorting.
		Assert.Equal(new[] { "YOUR_V4VC_ZONE_ID", "YOUR_VIDEO_ZONE_ID_1", "YOUR_VIDEO_ZONE_ID_2" }, AdColony.ZoneIds.OrderBy(z => z));
		Assert.Equal("YOUR_V4VC_ZONE_ID", ADManager.GetZoneIdByKey("v4vczone1"));
		Assert.Equal(ADCVideoZoneType.Interstitial, ADManager.GetVideoZoneObjectByKey("VIDEOZONE2").zoneType);

		// Replacing an existing key keeps the count at 3 and switches the zone type.
		ADManager.AddZoneToManager("VIDEOZONE1", "OTHER", ADCVideoZoneType.V4VC);
		Assert.Equal(3, ADManager.GetVideoZonesDictionary().Count);
		Assert.Equal(ADCVideoZoneType.V4VC, ADManager.GetVideoZoneObjectByKey("VideoZone1").zoneType);

		Assert.Null(ADManager.GetVideoZoneObjectByKey("Nope"));
		ADManager.ShowVideoAdByZoneKey("Nope");
		Assert.True(Logged("The zone '' was requested to play, but it is NOT ready to play yet."));
	}

	[Fact]
	public void V4VCRewardCreditsSoulsAndEveryAdEventIsCounted()
	{
		Load("multiplayerMenu");
		// Only a successful result credits, giving 5 souls; the failed one is still counted, so
		// V4VC reads 2, and an unknown counter name reads -1.
		AdColony.OnV4VCResult(true, "souls", 5);
		AdColony.OnV4VCResult(false, "souls", 5);
		AdColony.OnAdAvailabilityChange(true, "YOUR_V4VC_ZONE_ID");
		Assert.Equal(5, Souls);
		Assert.Equal(5, ADManager.GetRegularCreditsAmount());
		Assert.Equal(2, Ads.GetCounter("V4VC"));
		Assert.Equal(1, Ads.GetCounter("AdAvailable"));
		Assert.Equal(0, Ads.GetCounter("VideoFinished"));
		Assert.Equal(-1, Ads.GetCounter("Other"));
		// The souls label refreshes only after a frame.
		Do("wait 0.02");
		Assert.Equal("5", Get<Text>("SoulsTxt").text);
	}

	[Fact]
	public void MusicPausesForAVideoAndResumesAfterIt()
	{
		Load("multiplayerMenu");
		Music.Play();
		AdColony.OnVideoStarted();
		Assert.False(Music.isPlaying);
		AdColony.OnVideoFinished(true);
		Assert.True(Music.isPlaying);
		Assert.Equal(1, Ads.GetCounter("VideoFinished"));

		AdColony.OnVideoStarted();
		// The finished-with-info callback also resumes the music and has its own counter.
		AdColony.OnVideoFinishedWithInfo(new AdColonyAd());
		Assert.True(Music.isPlaying);
		Assert.Equal(1, Ads.GetCounter("VideoFinishedWithInfo"));
	}

	[Theory]
	[InlineData("PlayVideoZone", "YOUR_VIDEO_ZONE_ID_1")]
	[InlineData("Interstantial", "YOUR_VIDEO_ZONE_ID_2")]
	public void InitializeConfiguresItsZoneAndKeepsTheOtherVideoFinishedHandlers(string script, string zone)
	{
		Load("multiplayerMenu");
		Music.Play();
		// Initialize replaces the zone list with its own zone alone, yet ADManager's VideoFinished
		// handler still runs and counts.
		Do("send " + script + " Initialize");
		Assert.Equal(new[] { zone }, AdColony.ZoneIds);
		Assert.Equal("YOUR_ADCOLONY_APP_ID", AdColony.AppId);

		AdColony.OnVideoStarted();
		AdColony.OnVideoFinished(true);
		Assert.Equal(1, Ads.GetCounter("VideoFinished"));
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void MenuLoadedAgainKeepsOneAdManagerAndPaysARewardOnce()
	{
		Load("multiplayerMenu");
		// After the menu loads, exactly one ADManager exists, so a reward credits 5 souls once
		// rather than twice.
		Do("send Lobby GoToMainMenu", "wait 0.1");
		Assert.Single(Object.FindObjectsOfType<ADManager>());
		AdColony.OnV4VCResult(true, "souls", 5);
		Assert.Equal(5, Souls);
	}
}
