using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Example;
using UnityEngine;
using Xunit;

// Buy with coins, real-money purchases through the store stand-in, the start-up offer, Runners heroes.
public class ShopTests
{
	/// <summary>
	/// Short readers of saved keys, so a test can compare several keys at once as one tuple.
	/// </summary>
	static int I(string k) => PlayerPrefs.GetInt(k);
	static float F(string k) => PlayerPrefs.GetFloat(k);
	/// <summary>
	/// Names of played sounds in order; tests check the newest entries.
	/// </summary>
	static List<string> Sounds => SoundPlayer.Instance.Played;

	/// <summary>
	/// The prefs action goes to Play.Start with the scene and frame count. The offer tests pass 1
	/// or 0 frames so the countdown still shows its first value.
	/// </summary>
	static LevelSelect Menu(System.Action prefs = null, int frames = 5)
	{
		Play.Start("menu", prefs, frames);
		return Play.Find<LevelSelect>("LevelSelect");
	}

	/// <summary>
	/// Clicks the store button, then the tab, so it can be called again to switch tabs. Components
	/// come back in hierarchy order, so index 1 is the second item on the panel.
	/// </summary>
	static T[] Shop<T>(string tab, string panel) where T : Component
	{
		Kit.Click(GameObject.Find("menuStoreButton"));
		Kit.Click(GameObject.Find(tab));
		Host.RunFrames(2);
		return GameObject.Find(panel).GetComponentsInChildren<T>();
	}

	/// <summary>
	/// Two frames after the click let the handlers finish before the asserts read state.
	/// </summary>
	static void Tap(Component c) { Kit.Click(c.gameObject); Host.RunFrames(2); }

	[Fact]
	public void M6_CostumeAndShoesBoughtWithCoinsReachTheRound()
	{
		LevelSelect ls = Menu(() => { PlayerPrefs.SetInt("PayScores", 500); PlayerPrefs.SetInt("notFirst", 1); });
		BuyCostume c2 = Shop<BuyCostume>("ClothesTab", "PanelClothesINAPP")[1];
		Tap(c2);
		// Costume 2 costs 120 here: 500 - 120 = 380, and it is enabled and worn at once.
		Assert.Equal((1, 2, 380), (I("cos2enabled"), I("Costume"), I("PayScores")));
		Assert.Equal("380", ls.yourCoinsINAPP.text);
		Assert.Equal("menu_buy", Sounds.Last());
		Assert.True(c2.gal.activeSelf);
		// Tapping the worn costume takes it off (Costume 0) and does not charge again.
		Tap(c2);
		Assert.Equal((0, 380), (I("Costume"), I("PayScores")));
		Assert.False(c2.gal.activeSelf);
		Tap(c2);
		Assert.Equal(2, I("Costume"));
		Tap(Shop<BuyShoes>("ShoesTab", "PanelShoesINAPP")[1]);
		// Shoes 2 cost 250: 380 - 250 = 130.
		Assert.Equal((2f, 130), (F("Shoes_Class"), I("PayScores")));
		foreach (string b in new[] { "shopBackButton", "PlayButton", "StoryButton", "1" }) Tap(GameObject.Find(b).transform);
		Host.RunSeconds(3);
		// The spawned hero follows the chosen costume 2.
		Assert.Equal("Hero2(Clone)", GAME_CONTROLLER.HeroTransform.name);
		// Shoes 2 add 2/2 to the runner's 3 units a second, and the body's 0.002 of it a step, 50 steps a second.
		float z = GAME_CONTROLLER.HeroTransform.position.z;
		Host.RunSeconds(1);
		// Expected 4.4 units of z over one second, to two decimals.
		Assert.Equal(4 * 1.1f, GAME_CONTROLLER.HeroTransform.position.z - z, 2);
		Play.NoErrors();
	}

	[Fact]
	public void TooFewCoinsPlaysFailAndChangesNothing()
	{
		// 59 coins is too few for the first item on each tab. Costume 2 is preset so the test can
		// see that it stays worn.
		Menu(() => { PlayerPrefs.SetInt("PayScores", 59); PlayerPrefs.SetInt("Costume", 2); PlayerPrefs.SetInt("cos2enabled", 1); });
		Tap(Shop<BuyCostume>("ClothesTab", "PanelClothesINAPP")[0]);
		Tap(Shop<BuyShoes>("ShoesTab", "PanelShoesINAPP")[0]);
		Tap(Shop<BuyTricks>("TricksTab", "PanelTricksINAPP")[0]);
		Assert.Equal(new[] { "menu_buy_fail", "menu_buy_fail", "menu_buy_fail" }, Sounds.TakeLast(3));
		Assert.Equal((59, 2, 0, 0, 0f, 0f), (I("PayScores"), I("Costume"), I("cos1enabled"), I("boot1enabled") + I("trick1enabled"), F("Shoes_Class"), F("Select")));
		Play.NoErrors();
	}

	[Fact]
	public void ShoesAndTricksSelectWithinTheirOwnKeys()
	{
		Menu(() => PlayerPrefs.SetInt("PayScores", 600));
		BuyShoes[] sh = Shop<BuyShoes>("ShoesTab", "PanelShoesINAPP");
		Tap(sh[1]);
		// 600 - 250 = 350. Buying shoes sets both Shoes_Class and Shoes_Speed.
		Assert.Equal((1, 2f, 1f, 350), (I("boot2enabled"), F("Shoes_Class"), F("Shoes_Speed"), I("PayScores")));
		Tap(sh[1]);
		Assert.Equal(0f, F("Shoes_Class"));
		BuyTricks[] tr = Shop<BuyTricks>("TricksTab", "PanelTricksINAPP");
		Tap(tr[3]);
		Tap(tr[0]);
		// Tricks 4 and 1 together cost 300 (350 to 50). Each writes its own key, so both stay
		// selected.
		Assert.Equal((1f, 0.5f, 50), (F("Select_slide"), F("Select"), I("PayScores")));
		Assert.True(tr[3].gal.activeSelf && tr[0].gal.activeSelf && !tr[1].gal.activeSelf);
		// Deselecting trick 4 clears only Select_slide; Select keeps trick 1.
		Tap(tr[3]);
		Assert.Equal((0f, 0.5f), (F("Select_slide"), F("Select")));
		Play.NoErrors();
	}

	[Fact]
	public void M9_StoreAnswersUnpaidAndOfflineShowsWarning()
	{
		LevelSelect ls = Menu();
		BuyINAPP noAds = Shop<BuyINAPP>("StoreTab", "PanelStoreINAPP")[0];
		UILabel price = noAds.GetComponentInChildren<UILabel>();
		Assert.Equal("$0.99", price.text);
		Kit.Click(noAds.gameObject);
		Kit.Click(GameObject.Find("RestoreButton"));
		Host.RunSeconds(4);
		Assert.Contains("Store: purchase 0 not paid", Host.Log);
		Assert.Equal((0, 0, 0), (I("NoAds"), I("EnergyBought"), I("FullPack")));
		Assert.False(ls.warning.activeSelf);
		// Offline, the price label hides and the no-net label shows. Buy and Restore then both
		// open the warning.
		Application.internetReachability = NetworkReachability.NotReachable;
		Host.RunFrames(2);
		Assert.False(price.enabled);
		Assert.True(price.GetComponent<LabelPrice>().noNet.enabled);
		Kit.Click(noAds.gameObject);
		Assert.True(ls.warning.activeSelf);
		ls.CloseWarning();
		Kit.Click(GameObject.Find("RestoreButton"));
		Assert.True(ls.warning.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void FullPackMarkedOwnedIsGrantedOnce()
	{
		Menu(() => { PlayerPrefs.SetInt("PayScores", 500); PlayerPrefs.SetInt("Energy", 4); });
		UnityIAPShop.Instance.MarkPurchased(UnityIAPShop.INAPP.FullPack);
		Host.RunSeconds(2.1f);
		// The full pack adds 100000 coins (500 to 100500), sets Energy to 0 and turns on every
		// flag, including Santa. Ads are off and the energy slider is gone.
		Assert.Equal((100500, 0, 1, 1, 1, 1), (I("PayScores"), I("Energy"), I("EnergyBought"), I("NoAds"), I("FullPack"), I("Santa")));
		Assert.True(AMEvents.Ad.Banner.IsAdDisabled());
		Assert.Null(GameObject.Find("EnergySlider"));
		Host.RunSeconds(4.1f);
		// Four more seconds leave coins unchanged, so the grant is not repeated.
		Assert.Equal(100500, I("PayScores"));
		Play.NoErrors();
	}

	[Fact]
	public void AdsOffAloneGrantsOnlyNoAdsAndMarksTileOwned()
	{
		Menu();
		BuyINAPP noAds = Shop<BuyINAPP>("StoreTab", "PanelStoreINAPP")[0];
		Play.Find<LevelSelect>("LevelSelect").ShowNoAdsPanel();
		UnityIAPShop.Instance.MarkPurchased(UnityIAPShop.INAPP.AdsOff);
		Host.RunSeconds(2.1f);
		// Only NoAds is set. The open no-ads panel closes, and the tile loses its collider and
		// shows as owned.
		Assert.Equal((1, 0, 0), (I("NoAds"), I("EnergyBought"), I("FullPack")));
		Assert.Null(GameObject.Find("NoAdsPanel"));
		Assert.False(noAds.GetComponent<BoxCollider>().enabled);
		Assert.True(noAds.gal.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void M10_OfferCountsDownAsksForInterstitialAndCloses()
	{
		Menu(null, 1);
		BannerController b = Play.Find<BannerController>("Banner");
		LocalizedUILabel text = b.text1.GetComponent<LocalizedUILabel>();
		Assert.True(b.bannerPanel.activeSelf);
		Assert.Equal("Video in 10 s", text.text);
		Host.RunSeconds(3);
		Assert.Equal("Video in 7 s", text.text);
		// After 3 + 1 + 1.1 = 5.1 seconds, before the 10-second count ends, the panel has closed
		// once an interstitial loaded, and SHOWN is set.
		AMEvents.Ad.Interstitial.Load();
		Host.RunSeconds(1);
		Assert.True(AMEvents.Ad.Interstitial.IsVideoLoaded());
		Host.RunSeconds(1.1f);
		Assert.False(b.bannerPanel.activeSelf);
		Assert.True(BannerController.SHOWN);
		// With SHOWN already true, a new menu keeps the offer hidden.
		Menu(() => BannerController.SHOWN = true, 1);
		Assert.False(Play.Find<BannerController>("Banner").bannerPanel.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void OfferClosesAtTimeUpOrWhenOwned()
	{
		Menu(null, 1);
		BannerController b = Play.Find<BannerController>("Banner");
		// Running past the 10-second count closes the panel.
		Host.RunSeconds(10.1f);
		Assert.False(b.bannerPanel.activeSelf);
		Menu(null, 1);
		b = Play.Find<BannerController>("Banner");
		// Purchase 0 closes the offer within one frame, yet NoAds stays 0.
		UnityIAPShop.Instance.MarkPurchased(0);
		Host.RunFrames(1);
		Assert.False(b.bannerPanel.activeSelf);
		Assert.Equal(0, I("NoAds"));
		Play.NoErrors();
	}

	[Fact]
	public void FreeOfferFetchesLocalUrlOrShowsOfflinePopup()
	{
		Menu(null, 0);
		BannerControllerFree f = Play.Find<BannerControllerFree>("BannerFree");
		f.Show = true;
		Host.RunFrames(2);
		Assert.Equal("Video in 20 s", f.text1.GetComponent<LocalizedUILabel>().text);
		// No URL answers yet, so the no-net popup opens over the panel.
		f.ShowPaidVersion();
		Assert.True(f.noNet.activeSelf && f.bannerPanel.activeSelf);
		f.closeNetFail();
		using HttpListener http = new HttpListener();
		// Binding port 0 gets a free port from the system. The listener is stopped so HttpListener
		// can take that port.
		System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		free.Start();
		f.URL = "http://localhost:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		http.Prefixes.Add(f.URL);
		http.Start();
		// A slow answer does not hold up the frames: the fetch runs off the main thread.
		Task served = Task.Run(() => { HttpListenerContext c = http.GetContext(); Thread.Sleep(1000); c.Response.OutputStream.Write(new byte[] { 111, 107 }); c.Response.Close(); });
		Stopwatch frames = Stopwatch.StartNew();
		Host.RunFrames(2);
		// The server waits 1000 ms before answering, so frames finishing within 500 ms show they
		// did not wait for the fetch.
		Assert.InRange(frames.ElapsedMilliseconds, 0, 500);
		served.Wait();
		// Gives the finished fetch a moment to be seen before the second try.
		Thread.Sleep(200);
		f.ShowPaidVersion();
		Assert.False(f.noNet.activeSelf || f.bannerPanel.activeSelf);
		Assert.Contains("OpenURL " + f.URL, Host.Log);
		Assert.True(BannerControllerFree.SHOWN);
		Play.NoErrors();
	}

	[Fact]
	public void M11_HeroesLockedByStarsCrutchSantaAndPlayFollowsChoice()
	{
		// 12 stars and 5 crutches unlock the first three heroes; the last three stay locked.
		Menu(() => { PlayerPrefs.SetInt("notFirst", 1); PlayerPrefs.SetInt("stars", 12); PlayerPrefs.SetInt("crutch", 5); });
		Kit.Click(GameObject.Find("PlayButton"));
		Kit.Click(GameObject.Find("RunnersButton"));
		Host.RunFrames(2);
		ChooseHeroLine[] h = GameObject.Find("Heroes").GetComponentsInChildren<ChooseHeroLine>();
		Assert.Equal(new[] { false, false, false, true, true, true }, h.Select(x => x.locked));
		Assert.True(h[3].locker.activeSelf && !h[2].locker.activeSelf);
		UISprite play = GameObject.Find("playModeButton").GetComponent<UISprite>();
		Assert.False(play.enabled);
		Tap(h[2]);
		// Heroes are numbered from 1, so the third line gives 3.
		Assert.Equal(3, LevelSelect.heroRunners);
		Assert.True(play.enabled && play.GetComponent<BoxCollider>().enabled);
		Tap(h[1]);
		Assert.True(h[1].chosen && !h[2].chosen && play.enabled);
		// Tapping the chosen hero again clears the choice: heroRunners 0, locked true, and Play
		// hidden.
		Tap(h[1]);
		Assert.Equal((0, true), (LevelSelect.heroRunners, LevelSelect.locked));
		Assert.False(play.enabled);
		// A locked hero can't enable Play.
		Tap(h[3]);
		Assert.False(play.enabled);
		// The full pack unlocks the sixth hero.
		UnityIAPShop.Instance.MarkPurchased(UnityIAPShop.INAPP.FullPack);
		Host.RunSeconds(3);
		Assert.False(h[5].locked || h[5].locker.activeSelf);
		Play.NoErrors();
	}
}
