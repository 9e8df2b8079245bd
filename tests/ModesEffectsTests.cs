/*
 * Plays Ragdoll and Runners rounds and the Story-mode effects through whole scenes, checking
 * scores, saved prefs, sounds and UI as they end. Each test starts through Play.Start, with Mode
 * plus extra keys as its prefs callback, so the scene reads them at load. It then steps frames
 * with Host and fakes collisions with GameScene.Touch. Hero, Hips and Sounds are looked up on each
 * use, so they follow whatever the current scene holds.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// Ragdoll mode, Runners result, effects: run in the example's game scenes.
public class ModesEffectsTests
{
	/// <summary>
	/// Runs inside the Play.Start callback, after prefs are cleared and statics reset but before
	/// the scene loads, so the scene's start-up code sees these values; "Heroes" 2 and maxEnergy 3
	/// hold for every test here.
	/// </summary>
	static void Mode(string mode, int type, int level)
	{
		PlayerPrefs.SetString("GameMode", mode);
		PlayerPrefs.SetInt("GameType", type);
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("Heroes", 2);
		LevelSelect.maxEnergy = 3;
	}

	static GameObject Go(string n) => GameObject.Find(n);
	/// <summary>
	/// The ragdoll body is the object tagged "fall"; it is searched on each use, so read it only
	/// once the scene has one.
	/// </summary>
	static GameObject Hips => GameObject.FindGameObjectWithTag("fall");
	static Transform Hero => GAME_CONTROLLER.HeroTransform;
	static List<string> Sounds => SoundPlayer.Instance.Played;

	/// <summary>
	/// Makes a bare Block-tagged collider and reports it touching the hero; the tests use it as a
	/// fatal hit, and three of them end a Runners run in a loss.
	/// </summary>
	static void Wall()
	{
		GameObject w = new GameObject("w") { tag = "Block" };
		w.AddComponent<BoxCollider>();
		GameScene.Touch(Hero.gameObject, w, true);
	}

	// The hero runs into the roof edge; the body then lies still below 0.4.
	static void FallAndRest(float seconds)
	{
		GameScene.Touch(Hero.gameObject, Go("roofEdge"), true);
		// The frame lets the roof-edge touch take effect before the body is moved below the 0.4
		// rest height.
		Host.RunFrames(1);
		Hips.transform.position = new Vector3(0, 0.1f, 30);
		Host.RunSeconds(seconds);
	}

	[Fact]
	public void G16_RagdollHitsScoreThenRestAfterLastHeartWins()
	{
		Play.Start("game_ragdoll", () => { Mode("Ragdoll", 2, 1); PlayerPrefs.SetInt("crutch", 5); }, 60);
		Transform fan = Go("fan").transform;
		float a = fan.eulerAngles.z;
		Host.RunFrames(1);
		// The fan turns 8 degrees a frame; adding 360 before the modulo keeps a wrap readable,
		// e.g. 355 to 3 gives (3 - 355 + 360) % 360 = 8.
		Assert.Equal(8f, (fan.eulerAngles.z - a + 360) % 360, 1);
		// The roof edge starts the fall, then each prop touch scores on the body; the total
		// checked is 71, and the crutch label shows the running score.
		GameScene.Touch(Hero.gameObject, Go("roofEdge"), true);
		Host.RunFrames(1);
		GameScene.Touch(Hero.gameObject, Go("building"), true);
		GameScene.Touch(Go("fonar"), Hips, true);
		GameScene.Touch(Go("konder"), Hips, true);
		GameScene.Touch(Go("bak"), Hips);
		GameScene.Touch(Go("scream"), Hips);
		Go("push").SendMessage("OnTriggerStay", Hips.GetComponent<Collider>());
		Assert.Equal(71, GenerateRagdoll.currentScore);
		Assert.Equal("71", Go("crutch").GetComponent<UILabel>().text);
		// Each listed prefix must appear somewhere among the played sounds, in any order.
		foreach (string s in new[] { "female_pain", "bone_break", "glass_break", "conditioner_hit", "menu_buy", "fall3" })
			Assert.Contains(Sounds, p => p.StartsWith(s));
		// The lamp falls freely after the body's touch; the other ragdoll test shows a building or
		// plain collider leaves it kinematic.
		Rigidbody lamp = Go("fonar").GetComponent<Rigidbody>();
		Assert.True(lamp.useGravity && !lamp.isKinematic);
		Assert.False(fan.GetComponent<RotateProps>().enabled);
		Assert.Equal(2000f, Hips.GetComponent<Rigidbody>().velocity.z, 1);
		Transform wall = Go("wallMover").transform;
		// With the body at y -5, the wall mover takes the body's height and keeps x and z at zero
		// after two frames.
		Hips.transform.position = new Vector3(1, -5, 30);
		Host.RunFrames(2);
		Assert.Equal(new Vector3(0, -5, 0), wall.position);
		// At y 0.2 the body is below the 0.4 rest height, and 1.2 s of rest makes the respawn
		// ready.
		Hips.transform.position = new Vector3(0, 0.2f, 30);
		Host.RunSeconds(1.2f);
		Assert.True(GenerateRagdoll.readyRespawn);
		// Hearts two and three each get a Space respawn, with the wall mover back at zero, and
		// another fall; after the third rest the round ends in a win.
		for (int d = 2; d <= 3; d++)
		{
			Input.PressKey(KeyCode.Space);
			Host.RunFrames(30);
			Assert.False(CollideControl.death);
			Assert.Equal(Vector3.zero, wall.position);
			FallAndRest(d == 2 ? 1.2f : 3.2f);
		}
		Assert.Equal(NGameMenu.NGameMenuState.Win, NGameMenu.Instance.State);
		Assert.Equal("71", Go("ragdollScoreLabel").GetComponent<UILabel>().text);
		Assert.True(Go("ragdollScore").GetComponent<TweenScale>().enabled);
		// The 71 points are banked on top of the 5 set at start: 5 + 71 = 76.
		Assert.Equal(76, PlayerPrefs.GetInt("crutch"));
		Assert.StartsWith("vozglas", Sounds.Last());
		Assert.False(Hero.Find("shadow").GetComponent<Projector>().enabled || Hero.Find("deathShadow").GetComponent<Projector>().enabled);
		Play.NoErrors();
	}

	[Fact]
	public void G17_RunnersEndSavesRecordAddsStarsAndAsksName()
	{
		// Level 17 Runners with a record of 50 and 7 stars, so the score of 120 set below beats
		// the record.
		Play.Start("game_Street", () => { Mode("Runners", 0, 17); PlayerPrefs.SetString("Map", "Street"); PlayerPrefs.SetInt("Record", 50); PlayerPrefs.SetInt("stars", 7); }, 60);
		GenerateRunners gr = Go("GAME_CONTROLLER").GetComponent<GenerateRunners>();
		Assert.True(gr.normalScorePanel.activeSelf);
		Assert.False(gr.progressBar.activeSelf || gr.coinsPanel.activeSelf || gr.heroIcon.activeSelf || gr.enemyBonus.activeSelf || gr.enemyScore.GetComponent<UILabel>().enabled);
		NewBehaviourScript.Scores = 120;
		for (int d = 1; d <= 3; d++)
		{
			Wall();
			Host.RunFrames(5);
			// Space respawns after the first two hits only; the third hit ends the run.
			if (d < 3) { Input.PressKey(KeyCode.Space); Host.RunFrames(30); }
		}
		Host.RunSeconds(1.5f);
		Assert.Equal(NGameMenu.NGameMenuState.Loss, NGameMenu.Instance.State);
		// 120 beats the stored 50 and replaces it, and the stars add the score: 7 + 120 = 127.
		Assert.Equal(120, PlayerPrefs.GetInt("Record"));
		Assert.Equal(127, PlayerPrefs.GetInt("stars"));
		Assert.Equal("120", Go("starsResult").GetComponent<UILabel>().text);
		Assert.Equal("120", Go("recordStarsResult").GetComponent<UILabel>().text);
		Assert.NotNull(Go("newRec"));
		UILabel name = Go("playerName").GetComponent<UILabel>();
		// A click on the name field while it holds its old text brings no active ok button; once a
		// name is typed, a click shows it, and ok saves the name and closes the record panel.
		Kit.Click(name.gameObject);
		Assert.Null(Go("ok"));
		name.text = "Ann";
		Kit.Click(name.gameObject);
		Kit.Click(Go("ok"));
		Assert.Null(Go("recordPanel"));
		Assert.Equal("Ann", PlayerPrefs.GetString("YourName"));
		Assert.Equal(new[] { "Parcour Win Final", "click" }, Sounds.Skip(Sounds.Count - 2));
		Play.NoErrors();
	}

	[Fact]
	public void RunnersKnownNameAndNoRecordSkipsPanels()
	{
		Play.Start("game_Street", () => { Mode("Runners", 0, 17); PlayerPrefs.SetString("Map", "Street"); PlayerPrefs.SetInt("Record", 500); PlayerPrefs.SetString("YourName", "Bob"); }, 60);
		// 80 is below the record of 500, so the record stays; stars start at 0 after the prefs
		// wipe and become 80, and with a name saved neither panel shows.
		NewBehaviourScript.Scores = 80;
		GameObject.FindGameObjectWithTag("Main").GetComponent<GAME_CONTROLLER>().OrdinaryDeath();
		Host.RunFrames(2);
		Assert.Equal(500, PlayerPrefs.GetInt("Record"));
		Assert.Equal(80, PlayerPrefs.GetInt("stars"));
		Assert.Equal("80", Go("starsResult").GetComponent<UILabel>().text);
		Assert.Null(Go("recordPanel"));
		Assert.Null(Go("newRec"));
		Play.NoErrors();
	}

	[Fact]
	public void G18_EffectsFollowHeroAndDeath()
	{
		Play.Start("game_Const", () => { Mode("Story", 3, 1); PlayerPrefs.SetInt("tutorial", 1); }, 80);
		Transform rival = GameObject.FindGameObjectWithTag("Enemy").transform;
		SkinnedMeshRenderer rm = rival.GetComponentInChildren<SkinnedMeshRenderer>(), girl = Go("girl").GetComponent<SkinnedMeshRenderer>();
		LensFlare flare = Go("lamp").GetComponent<LensFlare>();
		// The flare brightness falls off with the hero's distance to z 40, e.g. a hero at z 20
		// gives 10 / 20 = 0.5.
		Assert.Equal(10f / (40 - Hero.position.z), flare.brightness, 2);
		Assert.False(girl.enabled);
		Assert.Equal(Vector3.one, Go("Pad").transform.localScale);
		// Standing level with the rival makes its renderer blink: 20 frames must hold runs of five
		// frames hidden and five shown.
		Hero.position = new Vector3(0, Hero.position.y, rival.position.z);
		string blink = "";
		for (int i = 0; i < 20; i++) { Host.RunFrames(1); blink += rm.enabled ? 1 : 0; }
		Assert.Contains("00000", blink);
		Assert.Contains("11111", blink);
		// After 4 s with NoAds set and the hero at z 280, both renderers show, the flare reads
		// 0.5, and the noAds, spark and dust objects are gone.
		PlayerPrefs.SetInt("NoAds", 1);
		Hero.position = new Vector3(0, Hero.position.y, 280);
		Host.RunSeconds(4);
		Assert.True(rm.enabled && girl.enabled);
		Assert.Equal(0.5f, flare.brightness);
		Assert.Null(Go("noAds"));
		Assert.Null(Go("spark"));
		Assert.Null(Go("dust"));
		Projector live = Hero.Find("shadow").GetComponent<Projector>(), dead = Hero.Find("deathShadow").GetComponent<Projector>();
		Assert.True(live.enabled && !dead.enabled);
		// After the fatal hit the death shadow replaces the live one; the hidden live projector
		// still follows the hips' x and z at height level + 2, turned 90 degrees about x.
		Wall();
		Hero.Find("hips").position = new Vector3(1, -2, 290);
		Host.RunFrames(2);
		Assert.True(!live.enabled && dead.enabled);
		Assert.Equal(new Vector3(1, NewBehaviourScript.level + 2, 290), live.transform.position);
		Assert.Equal(90f, live.transform.eulerAngles.x, 1);
		// At a 4:3 aspect, a new CorrectScale object gets an x scale of 0.7 after one frame.
		Camera.main.aspect = 4f / 3;
		Transform pad = new GameObject("pad2").transform;
		pad.gameObject.AddComponent<CorrectScale>();
		Host.RunFrames(1);
		Assert.Equal(0.7f, pad.localScale.x, 3);

		// A roof block as the generator lays it: the body starts the roof jump, leaving restores speed.
		Input.PressKey(KeyCode.Space);
		Host.RunFrames(5);
		GameObject block = ObjectPool.Spawn(ObjectPool.instance.startupPools[2].prefab, Hero.position, Quaternion.identity);
		Host.RunFrames(1);
		// Time is slowed first, so the roofOut touch can be seen setting it back to 1.
		Time.timeScale = 0.5f;
		GameScene.Touch(block.transform.Find("roofIn").gameObject, Hips);
		Assert.True(NewBehaviourScript.roofJump && NewBehaviourScript.animator.GetBool("roof") && GAME_CONTROLLER.helpJump);
		GameScene.Touch(block.transform.Find("roofOut").gameObject, rival.gameObject);
		Assert.False(NewBehaviourScript.roofJump);
		Assert.Equal(1.2f, NewBehaviourScript.animator.GetFloat("roofSpeed"));
		Assert.Equal(1f, Time.timeScale);
		Play.NoErrors();
	}

	[Fact]
	public void RagdollPropsPainAndRestRules()
	{
		Play.Start("game_ragdoll", () => Mode("Ragdoll", 2, 1), 60);
		GameScene.Touch(Hero.gameObject, Go("roofEdge"), true);
		GameObject fonar = Go("fonar"), plain = new GameObject("plain");
		plain.AddComponent<BoxCollider>();
		// Touching the building or a plain collider leaves the lamp kinematic.
		GameScene.Touch(fonar, Go("building"), true);
		GameScene.Touch(fonar, plain, true);
		Assert.True(fonar.GetComponent<Rigidbody>().isKinematic);
		// Two body hits score 10 in all, and each breaks glass.
		GameScene.Touch(fonar, Hips, true);
		GameScene.Touch(fonar, Hips, true);
		Assert.Equal(10, GenerateRagdoll.currentScore);
		Assert.Equal(2, Sounds.Count(s => s.StartsWith("glass_break")));
		// Pain sounds at most once per 0.3 s, a point for every hit.
		for (int i = 0; i < 4; i++) { GameScene.Touch(Hero.gameObject, Go("wallMover"), true); Host.RunSeconds(0.12f); }
		// Four hits 0.12 s apart give four points, 10 to 14, but only the hits at 0 and 0.36 s are
		// at least 0.3 s apart, so two bone sounds play.
		Assert.Equal(14, GenerateRagdoll.currentScore);
		Assert.Equal(2, Sounds.Count(s => s.StartsWith("bone_break")));
		// A move while resting below 0.4 cancels the pending respawn; resting again restarts the wait.
		Hips.transform.position = new Vector3(0, 0.1f, 30);
		Host.RunSeconds(0.6f);
		Hips.transform.position = new Vector3(0, 0.3f, 30);
		Host.RunSeconds(0.6f);
		// The 0.6 s before the move plus 0.6 s after it add up to 1.2 s, yet no respawn is ready,
		// so the wait counts from the move; 1.1 s after the move, it is ready.
		Assert.False(GenerateRagdoll.readyRespawn);
		Host.RunSeconds(0.5f);
		Assert.True(GenerateRagdoll.readyRespawn);
		Play.NoErrors();
	}
}
