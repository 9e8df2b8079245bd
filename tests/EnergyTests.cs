/*
 * Checks the energy economy end to end. Each test seeds PlayerPrefs through Play.Start, presses UI
 * objects found by name with Kit.Click, and advances time with Host.RunFrames and Host.RunSeconds
 * before asserting on prefs, labels and panels. Map and Level1 reach the Story map and tap its
 * first tile. Die goes on into that level and kills the hero, and Later rewinds the stored
 * countdown stamp. A rewarded video becomes available only once a test calls
 * Ad.RewardedVideo.Load.
 */
using System;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;
using Ad = AMEvents.Ad;

// Low-energy panel, energy counter and add-energy buttons, a life for a video.
public class EnergyTests
{
	static GameObject G(string n) => GameObject.Find(n);
	static UILabel Label(string n) => G(n).GetComponent<UILabel>();
	static UITexture Tex(string n) => G(n).GetComponent<UITexture>();
	static bool Sound(string s) => SoundPlayer.Instance.Played.Contains(s);

	// The menu with `energy` spent, on the Story map.
	static LevelSelect Map(int energy, Action prefs = null)
	{
		// The two notFirst flags mark a returning player; in MenuStartTests a player without
		// notFirst is sent to the intro scene. The prefs callback runs after Energy is set, so it
		// can override any of these. M5 shows Energy 4 drawing the label "1", so the counter reads
		// 5 minus this pref.
		Play.Start("menu", () => { PlayerPrefs.SetInt("notFirst", 1); PlayerPrefs.SetInt("notFirst2", 1); PlayerPrefs.SetInt("Energy", energy); prefs?.Invoke(); }, 10);
		Kit.Click(G("PlayButton"));
		Host.RunFrames(2);
		Kit.Click(G("StoryButton"));
		Host.RunFrames(5);
		return G("LevelSelect").GetComponent<LevelSelect>();
	}
	static void Level1(LevelSelect ls) { Kit.Click(ls.levelsObject.transform.GetChild(0).gameObject); Host.RunFrames(2); }

	// The countdown's start stamp moved `s` seconds back: the player comes back later.
	static void Later(int s)
	{
		// The six ints yr..sd hold the countdown's start time, so call this only while they are
		// stored. Rebuilding a DateTime lets AddSeconds carry across fields: 12:00:30 moved back
		// 60 s becomes 11:59:30, and all six keys are rewritten.
		DateTime d = new DateTime(PlayerPrefs.GetInt("yr"), PlayerPrefs.GetInt("mh"), PlayerPrefs.GetInt("dy"), PlayerPrefs.GetInt("hr"), PlayerPrefs.GetInt("me"), PlayerPrefs.GetInt("sd")).AddSeconds(-s);
		foreach (var (k, v) in new[] { ("yr", d.Year), ("mh", d.Month), ("dy", d.Day), ("hr", d.Hour), ("me", d.Minute), ("sd", d.Second) }) PlayerPrefs.SetInt(k, v);
	}

	[Fact]
	public void M4_NoEnergy_CountsDownResumesAndVideoGivesOneBack()
	{
		// Energy 5 is all of it spent, so tile 1 is refused with the locked sound and the
		// low-energy panel starts its countdown.
		LevelSelect ls = Map(5);
		Level1(ls);
		Assert.True(Sound("menu_level_locked"));
		Host.RunSeconds(1f);
		// One second into a three-minute countdown.
		Assert.Equal("02:59", Label("timer").text);
		Kit.Click(G("Close"));
		// With the stamp 60 s earlier, reopening shows about 3:00 minus 61 s, which is 01:59, or
		// 01:58 once the clock rounding noted below is counted.
		Later(60);
		Level1(ls);
		Host.RunFrames(2);
		Assert.Matches("^01:5[89]$", Label("timer").text); // the stamp keeps whole seconds of the real clock
		// Watching the video closes the panel, returns one energy (5 to 4, label "1"), writes
		// RewardTime and removes the countdown stamp, which the missing sd key shows.
		Ad.RewardedVideo.Load();
		Kit.Click(G("rewardButton"));
		Host.RunFrames(2);
		Assert.Null(G("lowEnergyPanel"));
		Assert.Equal(4, PlayerPrefs.GetInt("Energy"));
		Assert.True(PlayerPrefs.HasKey("RewardTime"));
		Assert.False(PlayerPrefs.HasKey("sd"));
		Assert.Equal("1", Label("EnergyLabel").text);
		// Energy spent again: the next wait is a full one, not what was left of the last.
		PlayerPrefs.SetInt("Energy", 5);
		Level1(ls);
		Assert.Matches("^0(3:00|2:59)$", Label("timer").text);
		Play.NoErrors();
	}

	[Fact]
	public void CountdownAtZeroGivesOneBack()
	{
		LevelSelect ls = Map(5);
		Level1(ls);
		// 181 s covers the 180 s countdown plus a second, after which one energy comes back just
		// as with the video.
		Host.RunSeconds(181f);
		Assert.Null(G("lowEnergyPanel"));
		Assert.Equal(4, PlayerPrefs.GetInt("Energy"));
		Assert.True(PlayerPrefs.HasKey("RewardTime"));
		Play.NoErrors();
	}

	[Fact]
	public void NoVideoRecentRewardBuyAndOffline()
	{
		// A RewardTime only 30 s old makes the reward button play the locked sound. Even with a
		// video loaded, the button is still dimmed 5.1 s later.
		LevelSelect ls = Map(5, () => PlayerPrefs.SetString("RewardTime", DateTime.Now.AddSeconds(-30).ToString()));
		Level1(ls);
		SoundPlayer.Instance.Played.Clear();
		Kit.Click(G("rewardButton"));
		Assert.True(Sound("menu_level_locked"));
		Ad.RewardedVideo.Load();
		Host.RunSeconds(5.1f);
		Assert.False(Tex("rewardButton").enabled);
		// Both purchases are logged as not paid, so Energy stays 5, neither EnergyBought nor
		// FullPack is set and the panel stays open.
		Kit.Click(G("buyEnergyButton"));
		Kit.Click(G("buyFullPackButton"));
		Host.RunFrames(5);
		Assert.Equal(5, PlayerPrefs.GetInt("Energy"));
		Assert.Equal(0, PlayerPrefs.GetInt("EnergyBought") + PlayerPrefs.GetInt("FullPack"));
		Assert.Contains(Host.Log, l => l.Contains("purchase 1 not paid"));
		Assert.Contains(Host.Log, l => l.Contains("purchase 2 not paid"));
		Assert.NotNull(G("lowEnergyPanel"));
		// With no network reachability the buy button opens the noNet notice instead of a
		// purchase.
		Application.internetReachability = NetworkReachability.NotReachable;
		Kit.Click(G("buyEnergyButton"));
		Assert.NotNull(G("noNet"));
		Play.NoErrors();
	}

	[Fact]
	public void M5_CounterAndAddEnergyFollowVideo()
	{
		// Energy 4 shows "1" in red, and AddEnergy stays dimmed until a video is loaded.
		Play.Start("menu", () => { PlayerPrefs.SetInt("notFirst2", 1); PlayerPrefs.SetInt("Energy", 4); }, 10);
		UILabel label = Label("EnergyLabel");
		UITexture add = Tex("AddEnergy");
		Assert.Equal("1", label.text);
		Assert.Equal(Color.red, label.color);
		Assert.False(add.enabled);
		Ad.RewardedVideo.Load();
		Assert.True(add.enabled);
		// AddEnergy opens the low-energy panel without its circle timer. The reward then raises
		// the counter to "2" and turns it white.
		Kit.Click(add.gameObject);
		Host.RunFrames(2);
		Assert.NotNull(G("lowEnergyPanel"));
		Assert.Null(G("circleTimerPanel"));
		Kit.Click(G("rewardButton"));
		Assert.False(add.enabled); // the video is used up: MenuAddEnergyButton's closed handler
		Assert.Null(G("lowEnergyPanel"));
		Assert.Equal("2", label.text);
		Assert.Equal(Color.white, label.color);
		Play.NoErrors();
	}

	[Fact]
	public void BoughtEnergyHidesCounterAndStopsItsButton()
	{
		Play.Start("menu", null, 10);
		UITexture add = Tex("AddEnergy");
		// Marking product 1 bought removes EnergySlider within 2.1 s and sets EnergyBought. A
		// video loaded afterwards no longer enables AddEnergy.
		UnityIAPShop.Instance.MarkPurchased(1);
		Host.RunSeconds(2.1f);
		Assert.Null(G("EnergySlider"));
		Assert.Equal(1, PlayerPrefs.GetInt("EnergyBought"));
		Ad.RewardedVideo.Load();
		Host.RunSeconds(1.5f);
		Assert.False(add.enabled);
		Play.NoErrors();
	}

	// Level 1 of Story from the menu, the hero killed `deaths` times (respawned by a tap in between).
	static void Die(int deaths, Action prefs = null)
	{
		// Map(0) leaves energy to start level 1, and the 3 s wait lets the level come up. Each
		// death is a touch between the hero and a wall tagged Block with a BoxCollider. From the
		// second death on, a Space press and 0.5 s respawn the hero first.
		Level1(Map(0, prefs));
		Host.RunSeconds(3f);
		GameObject wall = Kit.Obj("wall", null, "Block"), hero = GameObject.FindGameObjectWithTag("PlayerAnimator");
		wall.AddComponent<BoxCollider>();
		for (int i = 0; i < deaths; i++)
		{
			if (i > 0) { Input.PressKey(KeyCode.Space); Host.RunSeconds(0.5f); }
			GameScene.Touch(hero, wall, true);
			Host.RunSeconds(0.5f);
		}
	}

	[Fact]
	public void InGameCounterPausesAndFollowsVideo()
	{
		Die(0);
		// The in-game addEnergy button follows the same video rule. Pressing it pauses the game
		// menu and opens EnergyTimerPanel.
		UITexture add = Tex("addEnergy");
		Assert.False(add.enabled);
		Ad.RewardedVideo.Load();
		Assert.True(add.enabled);
		Kit.Click(add.gameObject);
		Host.RunFrames(2);
		Assert.Equal(NGameMenu.NGameMenuState.paused, NGameMenu.Instance.State);
		Assert.NotNull(G("EnergyTimerPanel"));
		Play.NoErrors();
	}

	[Fact]
	public void G7_ThirdHeartOffersLifeForVideo()
	{
		// The video is loaded before the level, so the third death offers LifeForVideo. Watching
		// it restores two hearts and clears death. It writes RewardTime but leaves Energy at 0,
		// unlike the final death in the next test.
		Die(3, () => Ad.RewardedVideo.Load());
		Host.RunSeconds(1.5f);
		Assert.NotNull(G("LifeForVideo"));
		Kit.Click(G("watchVideo"));
		Host.RunSeconds(1f);
		Assert.Null(G("LifeForVideo"));
		Assert.Equal(2, GAME_CONTROLLER.heartCount);
		Assert.False(CollideControl.death);
		Assert.True(PlayerPrefs.HasKey("RewardTime"));
		Assert.Equal(0, PlayerPrefs.GetInt("Energy"));
		Play.NoErrors();
	}

	[Fact]
	public void CancelOrRecentRewardIsFinalDeath()
	{
		foreach (bool cancel in new[] { true, false })
		{
			// With cancel, the panel shows and its cancel button plays menu_buy_fail. Without it,
			// a RewardTime of just now keeps the panel from showing. Both paths end in Loss, which
			// takes Energy from 0 to 1 and the counter to "4".
			Die(3, () => { Ad.RewardedVideo.Load(); if (!cancel) PlayerPrefs.SetString("RewardTime", DateTime.Now.ToString()); });
			Host.RunSeconds(1.5f);
			Assert.Equal(cancel, G("LifeForVideo") != null);
			if (cancel) Kit.Click(G("cancel"));
			Host.RunFrames(2);
			Assert.Equal(NGameMenu.NGameMenuState.Loss, NGameMenu.Instance.State);
			Assert.Equal(1, PlayerPrefs.GetInt("Energy"));
			Assert.Equal("4", Label("energy").text);
			Assert.Equal(cancel, Sound("menu_buy_fail"));
			Play.NoErrors();
		}
	}

	[Fact]
	public void VideoOpenTenSecondsGivesLifeWithoutSuccessCallback()
	{
		Die(3, () => Ad.RewardedVideo.Load());
		Host.RunSeconds(1.5f);
		// Clearing the private static Success field stops the video's success callback from
		// firing. Backdating the private rew_t1 by 10 s then leaves elapsed open time as the only
		// way the life can come.
		typeof(Ad.RewardedVideo).GetField("Success", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		LifeForVideo life = G("LifeForVideo").GetComponent<LifeForVideo>();
		Kit.Click(G("watchVideo"));
		typeof(LifeForVideo).GetField("rew_t1", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(life, DateTime.Now.AddSeconds(-10));
		Host.RunSeconds(1f);
		Assert.Equal(2, GAME_CONTROLLER.heartCount);
		Assert.Null(G("LifeForVideo"));
		Play.NoErrors();
	}
}
