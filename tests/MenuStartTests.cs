/*
 * Covers the menu scene from launch to the start of a level: first-run seeding, mode choice, which
 * tile loads which scene, energy refill over time and the map's tile states. Back starts a
 * returning player, Story presses through to the Story map and optionally taps a tile, and Anchor
 * backdates the refill stamp. Energy here counts spent units, so the EnergyLabel shows 5 minus it,
 * e.g. Energy 2 gives "3".
 */
using System;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Menu start, choosing a mode and starting a level, energy refill, the map.
public class MenuStartTests
{
	static string Scene => SceneManager.GetActiveScene().name;
	static LevelSelect Ls => GameObject.FindGameObjectWithTag("Main").GetComponent<LevelSelect>();
	/// <summary>
	/// Tiles are numbered from 1 but children from 0, so tile 4 is child 3.
	/// </summary>
	static Transform Tile(int n) => Ls.levelsObject.transform.GetChild(n - 1);
	static string Label => GameObject.FindGameObjectWithTag("EnergyLabel").GetComponent<UILabel>().text;
	// A returning player (intro seen, energy seeded before).
	static void Back(Action more = null) => Play.Start("menu", () => { PlayerPrefs.SetInt("notFirst", 1); PlayerPrefs.SetInt("notFirst2", 1); more?.Invoke(); });
	static void Click(string n) { Kit.Click(GameObject.Find(n)); Host.RunFrames(2); }
	static void Story(int tile) { Click("PlayButton"); Click("StoryButton"); if (tile > 0) { Kit.Click(Tile(tile).gameObject); Host.RunFrames(2); } }
	/// <summary>
	/// TimeAnchor is the refill clock's start; age seconds back makes that much time look already
	/// passed.
	/// </summary>
	static void Anchor(int age) => PlayerPrefs.SetString("TimeAnchor", DateTime.Now.AddSeconds(-age).ToString());
	/// <summary>
	/// Sends Win to the hero, presses Next Level, then waits 2.5 s for the scene change.
	/// </summary>
	static void WinAndGoOn() { GAME_CONTROLLER.HeroTransform.gameObject.SendMessage("Win"); NGameMenu.Instance.OnNextLevelButton_Click(); Host.RunSeconds(2.5f); }

	[Fact]
	public void M1_FirstLaunchSeedsEnergyAndBuildsLevelList()
	{
		Play.Start("menu");
		// A first launch seeds Energy 2 (label "3"), unlocks level 1, picks Story mode and lists
		// 18 levels. LevelTypeArray gives the first five tiles types 0, 0, 0, 1 and 3.
		Assert.Equal(2, PlayerPrefs.GetInt("Energy"));
		Assert.Equal("3", Label);
		Assert.Equal(1, PlayerPrefs.GetInt("level1enabled"));
		Assert.Equal("Story", PlayerPrefs.GetString("GameMode"));
		Assert.Equal(18, LevelSelect.LevelsArray.Count);
		Assert.Equal(new[] { "Street", "Port", "Roof", "Train", "Const" }, LevelSelect.LevelsArray.GetRange(0, 5));
		Assert.Equal(new[] { 0, 0, 0, 1, 3 }, LevelSelect.LevelTypeArray.GetRange(0, 5));
		Assert.Null(GameObject.Find("FullScreenPanel"));
		Assert.Null(GameObject.Find("SelectPanel"));
		Play.NoErrors();
	}

	[Fact]
	public void ReturningWithShowMenuGoesToChoiceAndThirdLoadShowsFullPack()
	{
		// FScount 2 makes this the third load, so the full-pack panel shows and the count resets
		// to 0. ShowMenu opens straight on the mode choice, and the stars and crutch prefs appear
		// on their labels.
		Back(() => { PlayerPrefs.SetInt("ShowMenu", 1); PlayerPrefs.SetInt("FScount", 2); PlayerPrefs.SetInt("stars", 7); PlayerPrefs.SetInt("crutch", 4); });
		Assert.NotNull(GameObject.Find("ChoicePanel"));
		Assert.NotNull(GameObject.Find("FullScreenPanel"));
		Assert.Equal(0, PlayerPrefs.GetInt("FScount"));
		Assert.Equal("7", Ls.starsLabel.text);
		Assert.Equal("4", Ls.crutchLabel.text);
		Play.NoErrors();
	}

	[Fact]
	public void M2_StoryTileStartsItsLevel()
	{
		Back();
		Story(1);
		Assert.Equal("game_Street", Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Story", PlayerPrefs.GetString("GameMode"));
		Assert.Equal("Street", PlayerPrefs.GetString("Map"));
		Play.NoErrors();
	}

	// Out of energy opens the low-energy panel, tested with it.
	[Theory]
	[InlineData(4, "game_Train")]
	[InlineData(5, "game_Const")]
	[InlineData(6, "menu")]
	public void TileLoadsByTypeUnlessLocked(int tile, string scene)
	{
		// Levels 2 to 5 are unlocked: tiles 4 and 5 load their own scenes, while tile 6 stays
		// locked in the menu with the locked sound and no low-energy panel.
		Back(() => { for (int i = 2; i <= 5; i++) PlayerPrefs.SetInt("level" + i + "enabled", 1); });
		Story(tile);
		Assert.Equal(scene, Scene);
		if (scene == "menu") Assert.True(SoundPlayer.Instance.Played.Contains("menu_level_locked") && !Ls.lowEnergyPanel.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void NewPlayerGoesToIntroRagdollAndRunnersPickTheirScene()
	{
		// Without notFirst, Play leads to the intro scene.
		Play.Start("menu");
		Click("PlayButton");
		Assert.Equal("intro", Scene);
		Back(() => PlayerPrefs.SetInt("Energy", 5));
		Click("PlayButton"); Click("RagdollButton");
		// Ragdoll mode needs an energy check call to load game_ragdoll.
		Ls.Play_EnergyCheck();
		Assert.Equal("game_ragdoll", Scene);
		Back();
		Click("PlayButton"); Click("RunnersButton");
		Kit.Click(GameObject.Find("Heroes").transform.GetChild(0).gameObject);
		Click("playModeButton");
		// Runners pick one of the first three maps as level 17, and the scene matches the stored
		// Map.
		Assert.Contains(Scene, new[] { "game_Street", "game_Port", "game_Roof" });
		Assert.Equal("game_" + PlayerPrefs.GetString("Map"), Scene);
		Assert.Equal(17, PlayerPrefs.GetInt("Level"));
		Play.NoErrors();
	}

	[Fact]
	public void M3_EnergyRefillsInMenuAndInRound()
	{
		// 400 s on the anchor refills two units (5 to 3) and restarts the anchor at now.
		Back(() => { PlayerPrefs.SetInt("Energy", 5); Anchor(400); });
		Assert.Equal(3, PlayerPrefs.GetInt("Energy"));
		Assert.Equal("2", Label);
		Assert.True(DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("TimeAnchor")) < TimeSpan.FromSeconds(5));
		Story(1);
		Assert.Equal("game_Street", Scene);
		// In the level, 200 s more refills one unit (3 to 2) within 2.5 s; the anchor is then
		// removed, as 2 is the floor.
		Anchor(200);
		Host.RunSeconds(2.5f);
		Assert.Equal(2, PlayerPrefs.GetInt("Energy"));
		Assert.False(PlayerPrefs.HasKey("TimeAnchor"));
		Assert.Equal("3", Label);
		Play.NoErrors();
	}

	[Theory]
	[InlineData(5, -1, 5, false)]
	[InlineData(5, 100, 5, true)]
	[InlineData(4, 1000, 2, false)]
	public void RefillNeedsAWholeStepAndStopsAtTheFloor(int spent, int age, int left, bool anchor)
	{
		// With no anchor nothing changes. 100 s is too short for a step, so the anchor stays. From
		// 4, 1000 s stops at the floor of 2 and drops the anchor.
		Back(() => { PlayerPrefs.SetInt("Energy", spent); if (age >= 0) Anchor(age); });
		Assert.Equal(left, PlayerPrefs.GetInt("Energy"));
		Assert.Equal(anchor, PlayerPrefs.HasKey("TimeAnchor"));
		Play.NoErrors();
	}

	[Fact]
	public void M8_MapDimsLockedTilesAndPulsesTheFrontier()
	{
		// Unlocking levels 2 and 3 makes tile 3 the frontier. Tiles up to 3 are opaque and tile 4
		// is dimmed to 0.4.
		Back(() => { PlayerPrefs.SetInt("level2enabled", 1); PlayerPrefs.SetInt("level3enabled", 1); });
		Story(0);
		Host.RunFrames(2);
		Assert.Equal(1f, Tile(3).GetComponent<UITexture>().alpha);
		Assert.Equal(0.4f, Tile(4).GetComponent<UITexture>().alpha);
		// The frontier marker is a "3(Clone)" box in tempColor behind the tiles, ping-pong scaling
		// and without LevelEnabled.
		Transform box = Ls.levelsObject.transform.Find("3(Clone)");
		Assert.Equal((Color)Ls.tempColor, box.GetComponent<UITexture>().color);
		Assert.Equal(-1, box.GetComponent<UITexture>().depth);
		Assert.Equal(UITweener.Style.PingPong, box.GetComponent<TweenScale>().style);
		Assert.Null(box.GetComponent<LevelEnabled>());
		Play.NoErrors();
	}

	[Fact]
	public void ReturnFromWonLevelHighlightsTheNewLevelOnce()
	{
		Back();
		Story(1);
		WinAndGoOn();
		Assert.Equal("menu", Scene);
		// Winning level 1 brings the menu back with tile 2 fading and marked by a "2(Clone)" box.
		Assert.True(Tile(2).GetComponent<TweenAlpha>().enabled);
		Assert.NotNull(Ls.levelsObject.transform.Find("2(Clone)"));
		// then the menu opens on its main screen again, and a replayed level goes straight on to the next
		SceneManager.LoadScene("menu");
		Host.RunFrames(3);
		// A plain reload opens on the main screen. Replaying level 1 then moves straight on to
		// level 2, game_Port.
		Assert.Null(GameObject.Find("Map"));
		Story(1);
		WinAndGoOn();
		Assert.Equal("game_Port", Scene);
		Play.NoErrors();
	}
}
