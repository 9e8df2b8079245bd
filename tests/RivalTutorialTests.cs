/*
 * Checks the rival's run, zone actions and trick scoring, the hero's trick bonus and phrases, the
 * tutorial zones and both jump helps in Story rounds. St names the animator state, Hands lists the
 * hint hands shown, and Swipe feeds a two-frame touch gesture. Tests wait in frame loops capped by
 * a count, then assert.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Rival, trick zones, tutorial and help.
public class RivalTutorialTests
{
	/// <summary>
	/// Returns the first listed name that the layer-0 state matches, or null when it matches none
	/// of them.
	/// </summary>
	static string St(Animator a) => new[] { "start", "Run", "Jump", "JumpRoof", "Slide", "StrafeLeft", "StrafeRight", "End_Run" }.FirstOrDefault(a.GetCurrentAnimatorStateInfo(0).IsName);
	static UILabel L(string name) => Play.Find<UILabel>(name);
	static GameObject Hero => GameObject.FindGameObjectWithTag("fall");
	/// <summary>
	/// GameObject.Find sees only active objects, so this lists the hands shown, in Left, Right, Up,
	/// Down order, without the "hand" prefix.
	/// </summary>
	static string[] Hands() => new[] { "Left", "Right", "Up", "Down" }.Where(n => GameObject.Find("hand" + n) != null).ToArray();

	/// <summary>
	/// A touch that begins at (200, 200) and ends offset by (x, y) one frame later; e.g. (0, 100)
	/// is an upward swipe.
	/// </summary>
	static void Swipe(float x, float y)
	{
		Input.SetTouches(new Touch(TouchPhase.Began, new Vector2(200, 200)));
		Host.Frame();
		Input.SetTouches(new Touch(TouchPhase.Ended, new Vector2(200 + x, 200 + y)));
		Host.Frame();
	}

	[Fact]
	public void G10_RivalRunsAtItsLevelsSpeed_ActsInItsZones_ScoresTricks_FinishesWithItsBonus()
	{
		Play.Start("game_Street", () => Play.Story(4), 80);
		GameObject e = GameObject.Find("Enemy"), hips = e.transform.GetChild(0).gameObject;
		Assert.Equal("Run", St(EnemyControl.animator));
		float z = e.transform.position.z;
		Host.RunFrames(10);
		// Level 4: 0.3*4 + 0.3 + 0.2*4*2/3 units a second, and the body's 0.002 * the hero's speed 3 a step.
		Assert.Equal(10 * (0.02f * (1.5f + 1.6f / 3) + 0.006f), e.transform.position.z - z, 3);

		// Takes the first rival zone found; its name picks the expected state and lane from the
		// table, lane 1 being left, 2 the middle and 3 right.
		EnemyMovement zone = Object.FindObjectsOfType<EnemyMovement>().First();
		GameScene.Touch(zone.gameObject, hips);
		Host.RunFrames(2);
		var acts = new Dictionary<string, (string, int)> { ["ctrl_Jump"] = ("Jump", 2), ["ctrl_Jump2"] = ("Jump", 2), ["ctrl_Slide"] = ("Slide", 2),
			["ctrl_Left"] = ("StrafeLeft", 1), ["ctrl_Right"] = ("StrafeRight", 3), ["ctrl_Roof"] = ("JumpRoof", 2) };
		Assert.Equal(acts[zone.name], (St(EnemyControl.animator), EnemyControl.way));

		// One rival trick adds 100 to its score, shown on the timer label and as a "+100" popup.
		GameScene.Touch(Object.FindObjectsOfType<EnemyTrick>().First().gameObject, hips);
		Assert.Equal((100, "100", "+100"), (EnemyControl.Scores, L("timerEnemy").text, L("bonusEnemy").text));

		e.transform.position = new Vector3(-6, 0.064f, 445);
		Host.RunFrames(3);
		// Past the 450 of level 4: 4*200 + 100 + 4*100 more, and the popup shows as much.
		Assert.Equal((1400, "1400", "+1300", "End_Run"), (EnemyControl.Scores, L("timerEnemy").text, L("bonusEnemy").text, St(EnemyControl.animator)));
		Assert.True(GAME_CONTROLLER.whoisfirst);
		Assert.Contains("is_that_all_youve_got", SoundPlayer.Instance.Played);
		Play.NoErrors();
	}

	[Fact]
	public void G11_TrickZoneAddsTheBonus_AfterThreeTricksTheLeaderIsPraisedTheTrailerTaunted()
	{
		Play.Start("game_Street", () => Play.Story(4), 80);
		GameObject trick = Object.FindObjectsOfType<Timefortrick>().First().gameObject;
		// The hero's trick zone adds 100, shows the popup and plays only "points".
		GameScene.Touch(trick, Hero);
		Assert.Equal((100, "100", "+100", true), (NewBehaviourScript.Scores, L("timer").text, L("bonus").text, L("bonus").enabled));
		Assert.Equal(new[] { "points" }, SoundPlayer.Instance.Played);

		// Three upward swipes, each given 50 frames to finish, count three phrases.
		for (int i = 0; i < 3; i++)
		{
			Swipe(0, 100);
			Host.RunFrames(50);
		}
		Assert.Equal(3, NewBehaviourScript.phraseCount);
		// At three phrases, the next trick with the hero ahead ends in a "_rev" sound and resets
		// the count.
		GameScene.Touch(trick, Hero);
		Assert.Equal(200, NewBehaviourScript.Scores);
		Assert.EndsWith("_rev", SoundPlayer.Instance.Played.Last());
		Assert.Equal(0, NewBehaviourScript.phraseCount);

		// With the rival moved 30 units ahead, the same count gives "points" and a last sound
		// without "_rev".
		NewBehaviourScript.phraseCount = 3;
		EnemyControl.animator.transform.position += Vector3.forward * 30;
		GameScene.Touch(trick, Hero);
		Assert.Equal("points", SoundPlayer.Instance.Played[^2]);
		Assert.DoesNotContain("_rev", SoundPlayer.Instance.Played.Last());
		Play.NoErrors();
	}

	[Fact]
	public void G12_TutorialZonesSlowTimeAndShowTheHandUntilTheRightMove_ThenResume()
	{
		// Level 0 with the tutorial not done, after only 5 frames, so the run still starts at z
		// -132.
		Play.Start("game_Street", () => Play.Story(0, tutorial: 0), 5);
		Assert.Equal(-132, Hero.transform.position.z, 0);
		tutorial[] zones = Object.FindObjectsOfType<tutorial>().OrderBy(t => t.transform.position.z).ToArray();
		string[] moves = { "StrafeRight", "StrafeLeft", "Jump", "Slide", "JumpRoof" };
		for (int i = 0; i < zones.Length; i++)
		{
			// Each zone is entered as the hero reaches it; the first zone also gets a wrong left
			// swipe, which must leave time slowed and the hand shown.
			string n = zones[i].name;
			while (Hero.transform.position.z < zones[i].transform.position.z) Host.Frame();
			GameScene.Touch(zones[i].gameObject, Hero);
			Host.RunFrames(3);
			if (i == 0) Swipe(-100, 0);
			Assert.True(Time.timeScale < 0.5f, n);
			Assert.Equal(new[] { n }, Hands());
			// Left and Down are answered with arrow keys, Right and Up with swipes; the right move
			// restores time and hides the hand, then the hero must leave Run for the expected move
			// within 150 frames.
			if (n == "Left" || n == "Down") Input.PressKey(n == "Left" ? KeyCode.LeftArrow : KeyCode.DownArrow);
			else Swipe(n == "Right" ? 100 : 0, n == "Up" ? 100 : 0);
			Host.RunFrames(2);
			Assert.Equal(1, Time.timeScale);
			Assert.Empty(Hands());
			for (int k = 0; k < 150 && St(NewBehaviourScript.animator) == "Run"; k++) Host.Frame();
			Assert.Equal(moves[i], St(NewBehaviourScript.animator));
		}
		Host.RunFrames(60);
		// Passing all the zones marks the tutorial done.
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
		// Past z 80 ahead of the rival: slow motion and the white fade, then "intro2".
		for (int k = 0; k < 3000 && SceneManager.GetActiveScene().name != "intro2"; k++) Host.Frame();
		Assert.Equal("intro2", SceneManager.GetActiveScene().name);
		Assert.Equal(1, Time.timeScale);
		Play.NoErrors();
	}

	[Fact]
	public void HelpJump_TapInTheZoneQueuesTheJumpPastTheBlock_HandsFollowTheHint_LineSwitchTurnsThemOff()
	{
		Play.Start("game_Street", () => { Play.Story(4); PlayerPrefs.SetInt("Line", 1); }, 5);
		Assert.NotNull(GameObject.Find("tap"));
		NewBehaviourScript.Direction d = NewBehaviourScript.Direction.None;
		// The direction is read before each frame, so when a hand first appears it must name the
		// direction from the frame before.
		for (int k = 0; k < 600 && Hands().Length == 0; k++)
		{
			d = NewBehaviourScript.instance.direction;
			Host.Frame();
		}
		Assert.NotEqual(NewBehaviourScript.Direction.None, d);
		Assert.Equal(new[] { d.ToString() }, Hands());

		// The line switch sets Line to 0 and Tap to 1, hides the lineOff texture, and removes the
		// tap object and the hands.
		Kit.Click(GameObject.Find("lineSwitch"));
		Host.RunFrames(2);
		Assert.Equal((0, 1, false), (PlayerPrefs.GetInt("Line"), PlayerPrefs.GetInt("Tap"), Play.Find<UITexture>("lineOff").enabled));
		Assert.Null(GameObject.Find("tap"));
		Assert.Empty(Hands());

		// Picks the nearest plain help more than 3 units ahead; the hero is then run to 1 unit
		// short of it.
		HelpJump help = Object.FindObjectsOfType<HelpJump>().Where(h => !h.heigherJumpHelp && h.transform.position.z > Hero.transform.position.z + 3)
			.OrderBy(h => h.transform.position.z).First();
		while (Hero.transform.position.z < help.transform.position.z - 1) Host.Frame();
		GameScene.Touch(help.gameObject, Hero);
		// A tap inside the zone queues the jump and turns off both of the help's colliders; the
		// jump then starts 2.1 to 2.3 units past the help's parent.
		Input.SetTouches(new Touch(TouchPhase.Began, Vector2.zero));
		Host.Frame();
		Assert.True(GAME_CONTROLLER.helpJump && NewBehaviourScript.willJump);
		Assert.False(help.frontCollider.enabled || help.removeCollider.enabled);
		for (int k = 0; k < 100 && St(NewBehaviourScript.animator) != "Jump"; k++) Host.Frame();
		Assert.Equal("Jump", St(NewBehaviourScript.animator));
		Assert.InRange(Hero.transform.position.z - help.transform.parent.position.z, 2.1f, 2.3f);
		Play.NoErrors();
	}

	[Fact]
	public void HelpJumpV2_AJumpAskedForWithin16UnitsOpensItsBox_UntilTheHeroIsPast()
	{
		Play.Start("game_Street", () => Play.Story(4), 80);
		// Picks a help more than 20 units ahead, so the hero can be run to within 15 of it before
		// jumping.
		HelpJump_v2 v2 = Object.FindObjectsOfType<HelpJump_v2>().Where(h => h.transform.position.z > Hero.transform.position.z + 20).OrderBy(h => h.transform.position.z).First();
		BoxCollider box = v2.GetComponent<BoxCollider>();
		while (v2.transform.position.z - Hero.transform.position.z > 15) Host.Frame();
		Swipe(0, 100);
		Assert.Equal("Jump", St(NewBehaviourScript.animator));
		Input.PressKey(KeyCode.UpArrow); // the next jump asked for during this one
		Host.Frame();
		// A jump asked for during a jump this close keeps the box off until the hero is 1.1 units
		// past it and one more frame has run.
		Assert.False(box.enabled);
		while (Hero.transform.position.z < v2.transform.position.z + 1.1f) Host.Frame();
		Host.Frame();
		Assert.True(box.enabled);
		Play.NoErrors();
	}

	[Fact]
	public void HelpJump_OnConstructionPiecesTheHelpStaysAndDropsTheFartherCollider()
	{
		Play.Start("game_Const", () => Play.Story(4, type: 3), 5);
		HelpJump[] helps = Object.FindObjectsOfType<HelpJump>();
		Assert.NotEmpty(helps);
		// Unity's overloaded == reports a destroyed object as null, which Assert.Null, comparing
		// the plain reference, would not.
		Assert.All(helps, h => Assert.True(h.removeCollider == null));
		Play.NoErrors();
	}
}
