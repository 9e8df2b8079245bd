/*
 * Plays Story, Runners and Ragdoll rounds end to end: set-up, steering, distance and coins, hearts
 * and respawn, the finish for each game type, end-screen banking, and the energy rules on restart,
 * next level and play back. Round wraps Play.Start with a level list and the prefs for one round,
 * then returns the scene's controller. Until, Hit and Tap drive the run, while State and Energy
 * read the result. Every helper looks objects up on each call, so it follows the new scene after a
 * restart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using S = NGameMenu.NGameMenuState;

// A Story round from set-up to win or loss, with 2 of 5 energy used and the tutorial done.
public class RoundTests
{
	/// <summary>
	/// Picks the scene by type first, then mode, then map: type 1 loads game_Train, type 3
	/// game_Const, Ragdoll game_ragdoll, and anything else "game_" + map, e.g. Round("Port") loads
	/// game_Port.
	/// </summary>
	static GAME_CONTROLLER Round(string map, int type = 0, int level = 1, string mode = "Story", Action more = null, int levels = 18)
	{
		Play.Start(type == 1 ? "game_Train" : type == 3 ? "game_Const" : mode == "Ragdoll" ? "game_ragdoll" : "game_" + map, () =>
		{
			LevelSelect.maxEnergy = 5;
			LevelSelect.startEnergy = 3;
			string[] maps = { "Street", "Port", "Roof", "Train", "Const" };
			// The level list cycles the five maps; the Train entry gets type 1 and the Const entry
			// type 3, e.g. i = 8 gives "Train" with type 1.
			for (int i = 0; i < levels; i++) { LevelSelect.LevelsArray.Add(maps[i % 5]); LevelSelect.LevelTypeArray.Add(i % 5 == 3 ? 1 : i % 5 == 4 ? 3 : 0); }
			PlayerPrefs.SetString("GameMode", mode);
			PlayerPrefs.SetInt("GameType", type);
			PlayerPrefs.SetInt("Level", level);
			PlayerPrefs.SetString("Map", map);
			PlayerPrefs.SetInt("tutorial", 1);
			PlayerPrefs.SetInt("Energy", 2);
			PlayerPrefs.SetInt("notFirst", 1);
			PlayerPrefs.SetInt("notFirst2", 1);
			// Runs last, so a test's extra prefs can override the ones above.
			more?.Invoke();
		});
		return Main;
	}

	static GAME_CONTROLLER Main => GameObject.FindGameObjectWithTag("Main").GetComponent<GAME_CONTROLLER>();
	static Transform Hero => GAME_CONTROLLER.HeroTransform;
	static S State => NGameMenu.Instance.State;
	static int Energy => PlayerPrefs.GetInt("Energy");
	static bool Anim(string s) => Hero.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(s);
	static void Tap(string button) => Kit.Click(GameObject.Find(button));

	static void Until(Func<bool> done, float seconds)
	{
		// Checks every 0.5 s of play up to the limit, then asserts once more, so a condition never
		// met fails here.
		for (float t = 0; t < seconds && !done(); t += 0.5f) Host.RunSeconds(0.5f);
		Assert.True(done());
	}

	static void Hit()
	{
		// Touches the hero with the first Block-tagged object found, then lets 3 frames pass.
		GameScene.Touch(Hero.gameObject, GameObject.FindGameObjectWithTag("Block"), true);
		Host.RunFrames(3);
	}

	[Fact]
	public void G1_SetUpPicksHeroRivalSkyPoolAndPanels()
	{
		GAME_CONTROLLER gc = Round("Port", level: 4, more: () => PlayerPrefs.SetInt("Costume", 1));
		// Level 4 runs 450 units, and Costume 1 picks the first hero.
		Assert.Equal(450f, GAME_CONTROLLER.Distance);
		Assert.Equal("Hero1(Clone)", Hero.name);
		Assert.Equal(new Vector3(-7, 0.064f, -6), GameObject.Find("Enemy").transform.position);
		Assert.Equal("sky1", RenderSettings.skybox.name);
		// Pool() keeps only the Port pool, which has built its blocks, and the generators use the pools.
		Assert.True(GAME_CONTROLLER._objectPool);
		Assert.Equal(new[] { gc.pool_2 }, new[] { gc.pool_1, gc.pool_2, gc.pool_3, gc.pool_train, gc.pool_ragdoll, gc.pool_constr }.Where(p => p.gameObject.activeSelf));
		Assert.True(gc.pool_2.transform.childCount > 0);
		Assert.True(gc.GetComponent<GenerateCity>().enabled && gc.GetComponent<GenerateRoof>().enabled);
		Assert.False(gc.GetComponent<GenerateTrain>().enabled);
		Assert.True(gc.normalWin.activeSelf && gc.normalLose.activeSelf);
		Assert.False(gc.ragdollGamePanel.activeSelf || gc.runnersGamePanel.activeSelf);
		// The start event is logged with the mode, the type and the level.
		Assert.Contains("Analytics GameMode_Story_GameType_0_Level_start.4 {data=some_data}", Host.Log);
		Assert.Contains(GameObject.Find("Enemy").transform.Cast<Transform>(), c => c.name.StartsWith("Rival"));
		Play.NoErrors();
		// A second round at level 6 brings a boss mesh instead of a rival.
		Round("Port", level: 6);
		Assert.NotNull(GameObject.Find("Enemy").transform.Find("Boss0 mesh"));
		Play.NoErrors();
	}

	[Fact]
	public void RunnersAndRagdollSetUpTheirOwnWay()
	{
		GAME_CONTROLLER gc = Round("Roof", mode: "Runners", more: () => PlayerPrefs.SetInt("Heroes", 2));
		// Runners runs 100000 units with the second runner and hides the rival texture; Ragdoll
		// has no rival and uses its own pool and panels.
		Assert.Equal(100000f, GAME_CONTROLLER.Distance);
		Assert.Equal("Runner2(Clone)", Hero.name);
		Assert.True(gc.GetComponent<GenerateRunners>().enabled && gc.runnersGamePanel.activeSelf && !gc.normalWin.activeSelf);
		Assert.False(gc.EnemyTex.enabled);
		gc = Round("Roof", mode: "Ragdoll", more: () => PlayerPrefs.SetInt("Heroes", 1));
		Assert.Null(GameObject.Find("Enemy"));
		Assert.True(gc.GetComponent<GenerateRagdoll>().enabled && gc.ragdollWin.activeSelf && gc.ragdollGamePanel.activeSelf);
		Assert.False(gc.Arrows.activeSelf || gc.pool_3.gameObject.activeSelf);
		Assert.True(gc.pool_ragdoll.gameObject.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void G2_KeysSwipesAndDragsMoveJumpAndSlowTheFirstTrick()
	{
		GAME_CONTROLLER gc = Round("Street", more: () => PlayerPrefs.SetFloat("Select", 0.5f));
		Host.RunSeconds(1.5f);
		Assert.True(Anim("Run"));
		Input.PressKey(KeyCode.LeftArrow);
		Host.RunSeconds(1);
		Assert.Equal(1, NewBehaviourScript.way);
		// One lane to the left puts the hero at x between -1.4 and -1.2 after a second.
		Assert.InRange(Hero.position.x, -1.4f, -1.2f);
		// The arrows ease toward their sizes.
		Assert.InRange((new Vector3(3.2f, 1.1f, 0.5f) - gc.Arrows.transform.GetChild(0).localScale).magnitude, 0.001f, 0.05f);
		Assert.InRange((new Vector3(2.689284f, 1f, 0.4f) - gc.Arrows.transform.GetChild(1).localScale).magnitude, 0.001f, 0.05f);
		Assert.Equal(Hero.position.z - 4, Camera.main.transform.position.z, 3);
		// A touch swipe to the right.
		Input.SetTouches(new Touch(TouchPhase.Began, new Vector2(100, 100)));
		Host.RunFrames(1);
		// From (100, 100) to (300, 120) is mostly sideways, so it moves the hero right, back to
		// lane 2.
		Input.SetTouches(new Touch(TouchPhase.Ended, new Vector2(300, 120)));
		Host.RunSeconds(1);
		Assert.Equal(2, NewBehaviourScript.way);
		// A mouse drag upwards jumps; the first trick of the run halves time for 1 scaled second.
		Input.mousePosition = new Vector3(100, 100);
		Input.SetMouseButton(0, true);
		Host.RunFrames(1);
		Input.mousePosition = new Vector3(100, 200);
		Host.RunFrames(2);
		Input.SetMouseButton(0, false);
		Assert.True(Anim("Jump"));
		Assert.Equal(0.5f, Time.timeScale);
		Host.RunSeconds(2.5f);
		Assert.Equal(1f, Time.timeScale);
		Input.PressKey(KeyCode.UpArrow);
		Host.RunFrames(2);
		// A second jump leaves time at 1.
		Assert.True(Anim("Jump"));
		Assert.Equal(1f, Time.timeScale);
		Play.NoErrors();
	}

	[Fact]
	public void G3_RunningCountsDistanceAndCoinsEvery50Units()
	{
		GAME_CONTROLLER gc = Round("Street", level: 3);
		Until(() => NewBehaviourScript.dist > 100, 40);
		// Distance is the hero's z plus 6, truncated, e.g. z 95.7 gives 101.
		Assert.Equal((int)(Hero.position.z + 6), NewBehaviourScript.dist);
		Assert.Equal(60, NewBehaviourScript.bonusCoin);
		Assert.Equal("60", GameObject.Find("TimerCoinBonus").GetComponent<UILabel>().text);
		// The bar holds dist / 400 to within one unit, e.g. dist 120 allows 0.2975 to 0.3.
		Assert.InRange(gc.progressBar.fillAmount, (NewBehaviourScript.dist - 1) / 400f, NewBehaviourScript.dist / 400f);
		Assert.Equal(0, NewBehaviourScript.Scores);
		Play.NoErrors();
	}

	[Fact]
	public void G4_HitsCostHeartsTapRespawnsThirdEndsTheRun()
	{
		GAME_CONTROLLER gc = Round("Street");
		Host.RunSeconds(20);
		Hit();
		// After the first hit one heart is counted, the hero is dead and the first heart animates;
		// for the next second the hero does not move.
		Assert.Equal(1, GAME_CONTROLLER.heartCount);
		Assert.True(CollideControl.death && gc.heart1.GetComponent<TweenScale>().enabled);
		float z = Hero.position.z;
		Host.RunSeconds(1);
		Assert.Equal(z, Hero.position.z);
		Input.PressKey(KeyCode.Space);
		// Space respawns the hero 8 units before the death point, and it runs on from there.
		Host.RunFrames(1);
		Assert.False(CollideControl.death);
		Assert.Equal(CollideControl.deathpoint - 8, Hero.position.z, 1);
		Host.RunSeconds(2);
		Assert.True(Hero.position.z > CollideControl.deathpoint - 7);
		Hit();
		// After the second hit, a mouse click respawns the hero as well.
		Input.SetMouseButton(0, true);
		Host.RunFrames(1);
		Input.SetMouseButton(0, false);
		Host.RunFrames(1);
		Assert.False(CollideControl.death);
		Hit();
		// The third hit ends the run: Space no longer respawns, the loss shows, one energy is used
		// (2 to 3) and the timer anchor is saved.
		Input.PressKey(KeyCode.Space);
		Host.RunSeconds(1.5f);
		Assert.True(CollideControl.death);
		Assert.Equal(S.Loss, State);
		Assert.Equal(3, Energy);
		Assert.True(PlayerPrefs.HasKey("TimeAnchor"));
		Play.NoErrors();
	}

	[Theory]
	[InlineData("Street", 0, 1, 18, false, "Win")]   // the rival is beaten
	[InlineData("Street", 0, 2, 18, true, "Loss")]   // the rival's five tricks outscore the finish bonus
	[InlineData("Train", 1, 1, 18, false, "Win")]    // ARCADE always wins
	[InlineData("Const", 3, 5, 18, false, "Win")]    // VERSUS: the rival is caught
	[InlineData("Port", 0, 2, 2, false, "outro")]    // the last level
	public void G5_FinishByGameType(string map, int type, int level, int levels, bool rivalTricks, string end)
	{
		Round(map, type, level, levels: levels);
		if (rivalTricks)
		{
			Host.RunSeconds(3);
			GameObject hips = GameObject.FindGameObjectWithTag("EnemyHips");
			foreach (EnemyTrick t in UnityEngine.Object.FindObjectsOfType<EnemyTrick>().Take(5)) GameScene.Touch(t.gameObject, hips);
			Assert.Equal(500, EnemyControl.Scores);
		}
		// Waits up to 200 s for the outro scene or any state other than running.
		Until(() => SceneManager.GetActiveScene().name == "outro" || State != S.running, 200);
		if (end == "outro")
		{
			Assert.Equal(1, PlayerPrefs.GetInt("fast done_sub"));
			Assert.Equal(1f, Time.timeScale);
		}
		else Assert.Equal(end, State.ToString());
		// Every case uses one energy, 2 to 3.
		Assert.Equal(3, Energy);
		// Only a win opens the next level, e.g. level 1 sets "level2enabled"; the last level goes
		// to the outro instead.
		Assert.Equal(end == "Win" ? 1 : 0, PlayerPrefs.GetInt("level" + (level + 1) + "enabled"));
		Play.NoErrors();
	}

	[Fact]
	public void G6_WinScreenCountsScoreAndBonusCoinsAreBankedOnceOnLeaving()
	{
		GAME_CONTROLLER gc = Round("Street", more: () => PlayerPrefs.SetInt("PayScores", 1000));
		Until(() => State == S.Win, 120);
		Assert.Equal(300, NewBehaviourScript.Scores);
		Assert.Equal(60, NewBehaviourScript.bonusCoin);
		// The win label counts up to 1000 + 300 + 60 = 1360 while the coins and score labels count
		// down to 0; PayScores is written only on leaving.
		Until(() => gc.calculateLabel.text == "1360", 10);
		Assert.Equal("0", gc.coins.text);
		Assert.Equal("0", gc.scoreHero.text);
		Assert.Equal(1000, PlayerPrefs.GetInt("PayScores"));
		int dist = NewBehaviourScript.dist;
		Tap("menuButton");
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
		Assert.Equal(1360, PlayerPrefs.GetInt("PayScores"));
		// Leaving for the menu banks the total once, stores the run's distance and sets ShowMenu.
		Assert.Equal(dist, PlayerPrefs.GetInt("5000 run_count"));
		Assert.Equal(1, PlayerPrefs.GetInt("ShowMenu"));
		Play.NoErrors();
	}

	[Fact]
	public void LoseScreenCountsAndBanksOnlyTheBonus()
	{
		GAME_CONTROLLER gc = Round("Street");
		Host.RunSeconds(20);
		for (int i = 0; i < 3; i++) { Hit(); Input.PressKey(KeyCode.Space); Host.RunFrames(1); }
		// With no points scored, only the bonus of 10 is counted and banked, on top of 0 after the
		// prefs wipe.
		Until(() => gc.coinsLose.text == "0" && gc.calculateLoseLabel.text == "10", 8);
		Tap("restartButton");
		Assert.Equal(10, PlayerPrefs.GetInt("PayScores"));
		Assert.NotSame(gc, Main);
		Play.NoErrors();
	}

	[Fact]
	public void G8_RestartNextAndPlayBackAreGatedAndChargedByEnergy()
	{
		GAME_CONTROLLER gc = Round("Street");
		Tap("restartButton");                           // before halfway: free
		Assert.Equal(2, Energy);
		Assert.NotSame(gc, gc = Main);
		// Waiting until dist passes 150 takes the run past halfway.
		Until(() => NewBehaviourScript.dist > 150, 60);
		Tap("restartButton");                           // past halfway while running: one energy
		Assert.Equal(3, Energy);
		Assert.True(PlayerPrefs.HasKey("TimeAnchor"));
		Assert.NotSame(gc, gc = Main);
		Host.RunFrames(2);
		PlayerPrefs.SetInt("Energy", 5);                // all used: the timer panel instead
		Tap("restartButton");
		Tap("pauseButton");
		Tap("playBackButton");
		// The refused taps keep the same round, paused with the energy timer panel open.
		Assert.Same(gc, Main);
		Assert.Equal(S.paused, State);
		Assert.True(gc.EnergyTimerPanel.activeSelf);
		PlayerPrefs.SetInt("Energy", 4);
		// With one energy free, play back resumes the run.
		Tap("playBackButton");
		Assert.Equal(S.running, State);
		Until(() => State == S.Win, 120);
		PlayerPrefs.SetInt("Energy", 5);
		Tap("nextLevelButton");
		// The refused restart, play back and next taps make three locked sounds in all.
		Assert.Equal(3, SoundPlayer.Instance.Played.Count(s => s == "menu_level_locked"));
		PlayerPrefs.SetInt("Energy", 4);
		Tap("nextLevelButton");                         // next level: the progress screen, then the map
		Assert.True(gc.prBack.activeSelf);
		Host.RunSeconds(2.1f);
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		// Energy stays at 4 after moving to the next level.
		Assert.Equal(4, Energy);
		Play.NoErrors();
	}

	/// <summary>
	/// Joins the active button names in a fixed order, so one string states which buttons show.
	/// </summary>
	static string Buttons() => string.Join(" ", new[] { "pauseButton", "playBackButton", "restartButton", "menuButton", "nextLevelButton" }.Where(b => GameObject.Find(b) != null));

	[Fact]
	public void G9_ButtonsFollowTheStatePauseStopsTheRunRestartAndMenuLeave()
	{
		Round("Street");
		Host.RunSeconds(3);
		Assert.Equal("pauseButton restartButton", Buttons());
		Tap("pauseButton");
		Assert.Equal("playBackButton restartButton menuButton", Buttons());
		// Pause stops time, and a key press then does nothing: the hero keeps its z and lane 2.
		Assert.Equal(0f, Time.timeScale);
		float z = Hero.position.z;
		Input.PressKey(KeyCode.LeftArrow);
		Host.RunSeconds(1);
		Assert.Equal(z, Hero.position.z);
		Assert.Equal(2, NewBehaviourScript.way);
		Tap("playBackButton");
		Assert.Equal(S.running, State);
		Assert.Equal("pauseButton restartButton", Buttons());
		Host.RunSeconds(1);
		// After a second of resumed play, the hero is more than 2 units further on.
		Assert.True(Hero.position.z > z + 2);
		Until(() => State == S.Win, 120);
		// On a win only menu and next show at first; restart joins them later.
		Assert.Equal("menuButton nextLevelButton", Buttons());
		Until(() => Buttons() == "restartButton menuButton nextLevelButton", 10);
		GAME_CONTROLLER gc = Main;
		Tap("restartButton");
		Host.RunFrames(2);
		Assert.NotSame(gc, Main);
		Assert.Equal("pauseButton restartButton", Buttons());
		Tap("pauseButton");
		Tap("menuButton");
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
		// Going to the menu from pause sets time back to 1 and sets ShowMenu.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowMenu"));
		Play.NoErrors();
	}
}
