/*
 * Walks the menu scene, the loading scene and a first game level through their UI, checking which
 * panels appear, what PlayerPrefs keep and how timers and tweens move. Each test starts a scene
 * via Play.Start or Menu, presses objects by name and advances time through Host. Click waits two
 * frames after each press so panel changes settle before the next lookup. Stamp and Left turn the
 * hour lock's stored start time and its on-screen countdown into numbers the tests can compare.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Menu navigation, achievements, settings, loading screen, timed lock, desktop menus, small parts.
public class MenuPartsTests
{
	static GameObject G(string n) => GameObject.Find(n);
	/// <summary>
	/// An object counts as shown when GameObject.Find returns it.
	/// </summary>
	static bool Shown(string n) => G(n) != null;
	/// <summary>
	/// Hidden goes through the stub Transform.Find, which walks children by name with no active
	/// check, so it reaches panels that are switched off.
	/// </summary>
	static GameObject Hidden(string n) => G("UI Root").transform.Find(n).gameObject;
	static void Click(string n) { Kit.Click(G(n)); Host.RunFrames(2); }
	/// <summary>
	/// notFirst skips the intro, and Level 1 is stored for every menu start; the optional callback
	/// runs last and can override both.
	/// </summary>
	static void Menu(Action prefs = null) => Play.Start("menu", () => { PlayerPrefs.SetInt("notFirst", 1); PlayerPrefs.SetInt("Level", 1); prefs?.Invoke(); });
	static void Stamp(DateTime d)
	{
		// timerReward marks the lock as running, and the six keys store d's fields.
		PlayerPrefs.SetInt("timerReward", 1);
		int[] v = { d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second };
		string[] k = { "yr", "mh", "dy", "hr", "me", "sd" };
		for (int i = 0; i < 6; i++) PlayerPrefs.SetInt(k[i], v[i]);
	}
	/// <summary>
	/// Turns "h:m:s" into seconds, e.g. "0:39:10" gives 0*3600 + 39*60 + 10 = 2350.
	/// </summary>
	static int Left(string s) { int[] p = s.Split(':').Select(int.Parse).ToArray(); return p[0] * 3600 + p[1] * 60 + p[2]; }

	[Fact]
	public void M7_EachScreenShowsItsPanelsAndBackGoesWhereItsStateSays()
	{
		Menu();
		Click("PlayButton");
		// Each Click swaps one panel for the next; the pairs of asserts check the new panel is
		// present and the old one gone.
		Assert.True(Shown("ChoicePanel") && !Shown("PlayButton"));
		Click("RunnersButton");
		Assert.True(Shown("Runners") && !Shown("ChoicePanel"));
		Click("shopIcon");
		Assert.True(Shown("PanelStoreINAPP") && Shown("PanelCoins") && !Shown("Runners"));
		Click("ShoesTab");
		Assert.True(Shown("PanelShoesINAPP") && !Shown("PanelStoreINAPP"));
		// Back from the shop returns to Runners, where it was opened, and hides the shop and its
		// back button.
		Click("shopBackButton");
		Assert.True(Shown("Runners") && !Shown("ShopINAPP") && !Shown("shopBackButton"));
		Click("menuBackButton");
		Assert.True(Shown("ChoicePanel") && !Shown("Runners"));
		Click("menuBackButton");
		Assert.True(Shown("PlayButton") && !Shown("SelectPanel"));
		Click("SettingsButton");
		Assert.True(Shown("SettingsPanel"));
		Click("Back");
		Assert.True(Shown("PlayButton") && !Shown("SettingsPanel"));
		// Back from a shop opened at the main screen returns there instead, so the back target
		// depends on where the shop came from.
		Click("menuStoreButton");
		Assert.True(Shown("PanelStoreINAPP") && !Shown("PlayButton"));
		Click("shopBackButton");
		Assert.True(Shown("PlayButton") && !Shown("SelectPanel"));
		Play.NoErrors();
	}

	[Fact]
	public void M12_EarnedAchievementsPopOnceAndUnlockTheirTiles()
	{
		Menu(() =>
		{
			// These flags, a LastVisit 8 days old and a session start 2 hours old satisfy four
			// achievements. The first popped is fastdone, with four "Parcour Win" sounds.
			foreach (string k in new[] { "Good", "Bad", "cos3enabled", "boot3enabled", "trick1enabled", "trick2enabled", "trick3enabled", "trick4enabled", "fast done_sub" }) PlayerPrefs.SetInt(k, 1);
			PlayerPrefs.SetString("LastVisit", DateTime.Now.AddDays(-8).ToString());
			PlayerPrefs.SetString("HourInitialized", DateTime.Now.AddHours(-2).ToString());
		});
		Click("PlayButton");
		Click("StoryButton");
		Assert.Equal("fastdone", G("achiv").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal(4, SoundPlayer.Instance.Played.Count(s => s == "Parcour Win"));
		Click("menuBackButton");
		Click("AchievesButton");
		// Only tiles still drawing the "locked" texture are listed, in child order.
		string[] locked = G("Achieves").GetComponentsInChildren<Achievka>().Where(a => a.GetComponent<UITexture>().mainTexture?.name == "locked").Select(a => a.name).ToArray();
		Assert.Equal(new[] { "not die", "5000 run", "100 jump", "100 slide" }, locked);
		Click("menuBackButton");
		Click("StoryButton");
		// The count still being 4 after a second visit to Story shows each achievement pops once.
		Assert.Equal(4, SoundPlayer.Instance.Played.Count);
		Play.NoErrors();
	}

	[Fact]
	public void AchievementsWaitForAllTheirConditions()
	{
		Menu(() =>
		{
			// Fewer flags, a 6-day LastVisit and a 5-hour session start meet none of the four, so
			// nothing pops and all four keys stay 0.
			foreach (string k in new[] { "Good", "cos3enabled", "fast done_sub" }) PlayerPrefs.SetInt(k, 1);
			PlayerPrefs.SetString("LastVisit", DateTime.Now.AddDays(-6).ToString());
			PlayerPrefs.SetString("HourInitialized", DateTime.Now.AddHours(-5).ToString());
		});
		Click("PlayButton");
		Click("StoryButton");
		Assert.False(Shown("achiv"));
		Assert.Empty(SoundPlayer.Instance.Played);
		Assert.All(new[] { "see all end", "back after week", "buy all", "fast done" }, k => Assert.Equal(0, PlayerPrefs.GetInt(k)));
		// The game started again later still counts from the first launch.
		SceneManager.LoadScene("menu");
		Host.RunFrames(5);
		Click("PlayButton");
		Click("StoryButton");
		Assert.Equal(0, PlayerPrefs.GetInt("fast done"));
		Play.NoErrors();
	}

	[Fact]
	public void SessionStartIsKeptAcrossSceneLoads()
	{
		Menu();
		string start = PlayerPrefs.GetString("HourInitialized");
		// Sleeping over a second means a re-stamped session start would differ from the one read
		// before.
		System.Threading.Thread.Sleep(1100);
		SceneManager.LoadScene("menu");
		Host.RunFrames(5);
		Assert.Equal(start, PlayerPrefs.GetString("HourInitialized"));
		Play.NoErrors();
	}

	[Fact]
	public void M13_MusicSliderAndButtonSetTheVolumeAndAreKept()
	{
		Menu();
		AudioSource music = G("Music").GetComponent<AudioSource>();
		Click("SettingsButton");
		GameSettingPanel gs = Play.Find<GameSettingPanel>("SettingsPanel");
		Assert.Equal(1f, gs.Music.value);
		gs.Music.value = 0.4f;
		// Music volume is 0.3 times the slider value, so 0.4 gives 0.12.
		Assert.Equal(0.3f * 0.4f, music.volume, 4);
		Click("MusicButton");
		// The button mutes the music, zeroes the slider and shows MusicDisable; pressed again, it
		// restores 0.4.
		Assert.True(gs.Music.value == 0 && music.volume == 0 && gs.MusicDisable.activeSelf && !UserSettings.MusicEnabled);
		Click("MusicButton");
		Assert.True(gs.Music.value == 0.4f && UserSettings.MusicEnabled && gs.MusicEnable.activeSelf);
		gs.Sound.value = 0.7f;
		// The reload of the menu checks both slider values were kept in prefs.
		Click("Back");
		SceneManager.LoadScene("menu");
		Host.RunFrames(3);
		Click("SettingsButton");
		gs = Play.Find<GameSettingPanel>("SettingsPanel");
		Assert.Equal(0.4f, gs.Music.value);
		Assert.Equal(0.7f, gs.Sound.value);
		Play.NoErrors();
	}

	[Fact]
	public void SoundSliderAtZeroMutesAndTheButtonRestoresIt()
	{
		Menu();
		Click("SettingsButton");
		GameSettingPanel gs = Play.Find<GameSettingPanel>("SettingsPanel");
		// A sound slider at 0 drops sounds from Played. The Sound button then re-enables them and
		// sets the slider to 1.
		gs.Sound.value = 0;
		SoundPlayer.Instance.Play("x");
		Assert.Empty(SoundPlayer.Instance.Played);
		Assert.True(gs.SoundDisable.activeSelf);
		Click("SoundButton");
		SoundPlayer.Instance.Play("x");
		Assert.Equal(new[] { "x" }, SoundPlayer.Instance.Played);
		Assert.Equal(1f, gs.Sound.value);
	}

	[Fact]
	public void M14_LoadingScreenStopsAtHalfForTheInterstitialOrWaitsForTheFallbackThenLoadsTheMenu()
	{
		foreach (bool ad in new[] { true, false })
		{
			// Runs twice, once with an interstitial loaded before the scene and once with none.
			Play.Start("loading", () => { if (ad) AMEvents.Ad.Interstitial.Load(); }, 1);
			CustomeStartLoading cl = Play.Find<CustomeStartLoading>("Loading");
			Host.RunSeconds(9.7f);
			// At 9.7 s the bar sits just under half, where it stops for the ad.
			Assert.InRange(cl.progress.fillAmount, 0.45f, 0.5f);
			Host.RunSeconds(0.5f);
			// After 10.2 s the interstitial has been consumed, and only the ad path shows "Almost
			// there" so soon.
			Assert.False(AMEvents.Ad.Interstitial.IsVideoLoaded());
			Assert.Equal(ad, cl.mainText.text == "Almost there");
			if (!ad)
			{
				// No ad came: the bar creeps to 0.9 and waits for the 20 s fallback.
				Host.RunSeconds(8);
				Assert.InRange(cl.progress.fillAmount, 0.89f, 0.93f);
				Host.RunSeconds(2);
				Assert.Equal("Almost there", cl.mainText.text);
			}
			Assert.True(cl.progress.fillAmount >= 0.9f);
			Host.RunSeconds(2.5f);
			// 2.5 s after the bar passes 0.9 the loading object is gone, firstLoad is set and the
			// menu scene is active with its Play button.
			Assert.True(cl == null && CustomLevelLoader.firstLoad);
			Assert.Equal("menu", SceneManager.GetActiveScene().name);
			Assert.True(Shown("PlayButton"));
			Play.NoErrors();
		}
	}

	[Fact]
	public void WithNoAdsTheBarFillsWithoutStopping()
	{
		// With NoAds the text starts as "Loading". The scene switches to the menu between 4.5 s
		// and 5.5 s, with no half-way stop.
		Play.Start("loading", () => PlayerPrefs.SetInt("NoAds", 1), 1);
		Text text = Play.Find<Text>("mainText");
		Assert.Equal("Loading", text.text);
		Host.RunSeconds(4.5f);
		Assert.Equal("loading", SceneManager.GetActiveScene().name);
		Host.RunSeconds(1);
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
		Play.NoErrors();
	}

	[Fact]
	public void M15_TheButtonLocksForAnHourAndTheCountdownSurvivesARestart()
	{
		Menu();
		timerContent tc = timerContent.Instance;
		Click("ActiveButton");
		Assert.True(!tc.ActiveButton.activeSelf && tc.TimerObj.activeSelf);
		// A fresh lock shows 3598 to 3600 seconds, allowing for the frames that ran.
		Assert.InRange(Left(tc.textTimer.text), 3598, 3600);
		// A stamp 1250 s old on a restarted menu leaves 3600 - 1250 = 2350 s, give or take two.
		Menu(() => Stamp(DateTime.Now.AddSeconds(-1250)));
		Assert.InRange(Left(timerContent.Instance.textTimer.text), 2348, 2350);
		Play.NoErrors();
	}

	[Fact]
	public void AnEndedLockGivesTheButtonBack()
	{
		// A stamp 3700 s old is past the hour, so the button returns, the timer hides and
		// timerReward is reset to 0.
		Menu(() => Stamp(DateTime.Now.AddSeconds(-3700)));
		timerContent tc = timerContent.Instance;
		Assert.True(tc.ActiveButton.activeSelf && !tc.TimerObj.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("timerReward"));
	}

	[Fact]
	public void M16_MenuStyleAndSelectionCarryIntoTheGameWhereTheDesktopMenuStaysOff()
	{
		Menu();
		GlobalMenuSetting gms = GlobalMenuSetting.Instance;
		// The menu starts with bold 42-point text, a shadow line and theme colour.
		Assert.True(gms.FontStyle == GlobalMenuSetting.enStyle.bold && gms.FontSize == 42 && gms.HasShadowLine && gms.NeedThemeColor);
		Transform play = G("PlayButton").transform.GetChild(0), set = G("SettingsButton").transform.GetChild(0);
		Host.RunSeconds(1);
		// The selected entry's first child grows past 1.1 while the others stay at 1; OnLabel
		// moves the selection to Settings, state 1.
		Assert.True(play.localScale.x > 1.1f && set.localScale.x == 1f);
		set.GetComponent<GlobalSelect>().OnLabel();
		Host.RunSeconds(1);
		Assert.True(MacMainMenu.CurSelectState == 1 && set.localScale.x > 1.1f && play.localScale.x < 1.1f);
		Click("PlayButton");
		Click("StoryButton");
		Click("1");
		Host.RunSeconds(1);
		Assert.Equal("game_Street", SceneManager.GetActiveScene().name);
		// The same GlobalMenuSetting instance survives the load into game_Street. The desktop game
		// menu starts with its panel, back button and black screen all off.
		Assert.Same(gms, GlobalMenuSetting.Instance);
		MacGameMenu mac = MacGameMenu.Instance;
		Assert.False(mac.transform.GetChild(0).gameObject.activeSelf || mac.BackButton.gameObject.activeSelf || mac.BlackScreen.activeSelf);
		Click("pauseButton");
		// With the game paused, Down and Return leave it paused with selection 0. Exit then
		// returns to the menu and destroys the setting object, so gms compares equal to null.
		Input.PressKey(KeyCode.DownArrow);
		Host.RunFrames(1);
		Input.PressKey(KeyCode.Return);
		Host.RunFrames(1);
		Assert.True(NGameMenu.Instance.State == NGameMenu.NGameMenuState.paused && MacGameMenu.CurSelectState == 0);
		mac.Exit();
		Host.RunFrames(2);
		Assert.True(gms == null && SceneManager.GetActiveScene().name == "menu");
		Play.NoErrors();
	}

	[Fact]
	public void M17_SmallPartsRunFromTheirStarts()
	{
		Play.Start("loading", null, 1);
		Transform text = G("mainText").transform;
		// The loading title starts at a scale of about 1.45 and settles at 1 within 3 s.
		Assert.InRange(text.localScale.x, 1.4f, 1.5f);
		Host.RunSeconds(3);
		Assert.InRange(text.localScale.x, 1f, 1.01f);
		Menu();
		Assert.Equal("Video in 10 s", Hidden("Banner/bannerPanel/text1").GetComponent<LocalizedUILabel>().text);
		Click("PlayButton");
		UIProgressBar bar = G("ScrollBar").GetComponent<UIProgressBar>();
		UISlider thumb = G("Thumb").GetComponent<UISlider>();
		// The scroll bar and its thumb mirror each other's value in both directions.
		bar.value = 0.3f;
		Assert.Equal(0.3f, thumb.value);
		thumb.value = 0.8f;
		Assert.Equal(0.8f, bar.value);
		Play.Find<LevelSelect>("LevelSelect").ShowShop();
		Click("TricksTab");
		// The second trick tile switches from trick2a to trick2b within 0.55 s.
		UITexture trick = G("PanelTricksINAPP").transform.Find("2").GetComponent<UITexture>();
		Assert.Equal("trick2a", trick.mainTexture.name);
		Host.RunSeconds(0.55f);
		Assert.Equal("trick2b", trick.mainTexture.name);
		Click("shopBackButton");
		Click("StoryButton");
		Click("1");
		Host.RunSeconds(1);
		GAME_CONTROLLER gc = G("GAME_CONTROLLER").GetComponent<GAME_CONTROLLER>();
		gc.ShowHero();
		Host.RunSeconds(3);
		// Three seconds after ShowHero, the progress slider sits within 0.005 above 1/18, and
		// "points" has been played exactly once.
		Assert.InRange(gc.prSlider.GetComponent<UISlider>().value, 1f / 18, 1f / 18 + 0.005f);
		Assert.Single(SoundPlayer.Instance.Played, "points");
		Play.NoErrors();
	}

	[Fact]
	public void SwitcherShowsThePanelOfTheModeWhenEnabled()
	{
		Menu();
		GameObject sw = Hidden("Switcher");
		// The switcher reads GameMode when enabled, so the mode must be set before
		// SetActive(true). In Ragdoll mode every tweener on the score panel is running.
		GAME_CONTROLLER.GameMode = "Story";
		sw.SetActive(true);
		Assert.True(Shown("NormalPanel") && !Shown("RagdollPanel"));
		sw.SetActive(false);
		GAME_CONTROLLER.GameMode = "Ragdoll";
		sw.SetActive(true);
		Assert.True(Shown("RagdollPanel") && G("RagdollScorePanel").GetComponentsInChildren<UITweener>().All(t => t.enabled));
	}
}
