/*
 * Builds one game scene in code from its scene name. A root is held inactive while the
 * GAME_CONTROLLER object, its six object pools, the disabled track generators, the environment,
 * HUD, result and menu panels and the tutorial zones are created and linked to each other. The
 * root is then activated in one step, so every component wakes with its references already set.
 * Hero and rival runners and the track pieces the pools hold are inactive, parentless template
 * objects handed to Host.Prefab. Touch delivers a trigger or collision message by hand, and the
 * nested Controller steps the runners' animation states on timers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	// The game scenes built as the editor would: GAME_CONTROLLER (tagged "Main") with its generators and pools,
	// HUD, panels, hero/rival prefabs and the blank track prefabs the pools hold. Only the scene's own pool differs.
	public static class GameScene
	{
		/// <summary>
		/// scenes and pools are parallel by index: a scene's position in scenes picks its pool, and
		/// Build reads ps at that position, so the name passed to Build must be one of these six.
		/// </summary>
		static readonly string[] scenes = { "game_Street", "game_Port", "game_Roof", "game_Train", "game_ragdoll", "game_Const" };
		static readonly string[] pools = { "pool_1", "pool_2", "pool_3", "pool_train", "pool_ragdoll", "pool_constr" };
		/// <summary>
		/// Block indexes this by block number modulo 6, not by scene.
		/// </summary>
		static readonly string[] rivalZones = { "ctrl_Jump", "ctrl_Slide", "ctrl_Left", "ctrl_Right", "ctrl_Roof", "ctrl_Jump2" };

		/// <summary>
		/// The same builder serves all six scenes; besides which pool gets track pieces, the scene
		/// name only decides whether the ragdoll wall mover starts active.
		/// </summary>
		public static void Build(string scene)
		{
			// The root is created inactive, so nothing added below it runs Awake until the last
			// line of Build activates it.
			Transform root = Kit.Obj(scene, null, null, false).transform;
			GameObject main = Kit.Obj("GAME_CONTROLLER", root, "Main");
			int mine = Array.IndexOf(scenes, scene);
			// Pools wake after GAME_CONTROLLER (children) but start before it (added first). Others first:
			// ObjectPool.instance is the last pool to wake, which must be the scene's own.
			ObjectPool[] ps = new ObjectPool[6];
			for (int i = 0; i < 6; i++)
			{
				// Starts at the slot after mine and wraps, so the scene's own pool is added last;
				// for game_Roof (mine 2) the order is 3, 4, 5, 0, 1, 2.
				int k = (mine + 1 + i) % 6;
				ps[k] = Kit.Add<ObjectPool>(pools[k], main.transform);
				ps[k].startupPoolMode = ObjectPool.StartupPoolMode.Start;
				// Only the scene's own pool gets track prefabs; Content(null) returns an empty
				// array for the other five.
				ps[k].startupPools = Content(k == mine ? scene : null);
			}
			GAME_CONTROLLER gc = main.AddComponent<GAME_CONTROLLER>();
			// Reflection assigns each pool to the public GAME_CONTROLLER field named exactly as in
			// pools; GetField returns null for a name with no such field, so the names here and
			// the fields must match.
			for (int k = 0; k < 6; k++) typeof(GAME_CONTROLLER).GetField(pools[k]).SetValue(gc, ps[k]);
			// pool_active is the same pool that is added last and so becomes ObjectPool.instance.
			gc.pool_active = ps[mine];
			// The five generators share GAME_CONTROLLER's object and are added disabled through
			// Off, so their Start and Update wait until something enables them.
			GenerateRoof roof = Off(main.AddComponent<GenerateRoof>());
			GenerateCity city = Off(main.AddComponent<GenerateCity>());
			GenerateTrain train = Off(main.AddComponent<GenerateTrain>());
			GenerateRunners runners = Off(main.AddComponent<GenerateRunners>());
			GenerateRagdoll rag = Off(main.AddComponent<GenerateRagdoll>());
			gc.lifeForVideo = true;
			gc.Help = true;
			gc.objectPool = true;
			gc.waitingTime = 60;
			gc.fogColor = new Color32(128, 128, 140, 255);
			gc.light = Kit.Add<Light>("light", root);
			gc.Sky = new Material[4];
			// Four placeholder sky materials named sky0 to sky3.
			for (int i = 0; i < 4; i++) gc.Sky[i] = new Material { name = "sky" + i };
			gc.Hero = new Transform[4];
			// Hero3 is the only female hero; each Runner call returns a template's transform, and
			// every hero template carries its own camera.
			for (int i = 0; i < 4; i++) gc.Hero[i] = Runner("Hero" + i, i == 3, false);
			gc.HeroesRR = new Transform[6];
			// Odd i makes Runner2, Runner4 and Runner6 female.
			for (int i = 0; i < 6; i++) gc.HeroesRR[i] = Runner("Runner" + (i + 1), i % 2 == 1, false);
			gc.Enemy = new GameObject[3];
			gc.EnemyBoss = new GameObject[3];
			// Three rivals and three bosses, all built as rival runners tagged Enemy, with no
			// camera.
			for (int i = 0; i < 3; i++)
			{
				gc.Enemy[i] = Runner("Rival" + i, false, true).gameObject;
				gc.EnemyBoss[i] = Runner("Boss" + i, false, true).gameObject;
			}

			// Environment, locations and effects.
			Transform env = Kit.Obj("Environment", root).transform;
			// The location roots and city lights start inactive.
			city.street_env = Kit.Obj("street_env", env, null, false).transform;
			city.port_env = Kit.Obj("port_env", env, null, false).transform;
			city.city_env = Kit.Obj("city_env", env, null, false).transform;
			city.constr_env = Kit.Obj("constr_env", env, null, false).transform;
			city.sceneObjects = new[] { Kit.Obj("cityLights", env, null, false) };
			// AutoWire comes after the explicit assignments, so these references are in place
			// before Kit.AutoWire fills the rest.
			Kit.AutoWire(city);
			train.Loc_Train = Kit.Obj("Loc_Train", env, null, false);
			train.girls = Kit.Obj("girls", train.Loc_Train.transform);
			// The wall mover exists in every scene but starts active only in game_ragdoll.
			rag.wallMover = Kit.Obj("wallMover", env, "wall", scene == "game_ragdoll");
			rag.wallMover.AddComponent<BoxCollider>();
			rag.wallMover.AddComponent<MoveWallCollider>();
			gc.girl = Kit.Obj("girl", env);
			gc.girl.AddComponent<SkinnedMeshRenderer>();
			gc.girl.AddComponent<GirlHider>();
			GameObject lamp = Kit.Obj("lamp", env);
			lamp.transform.position = new Vector3(3, 5, 40);
			lamp.AddComponent<LensFlare>();
			lamp.AddComponent<FlareActivator>();
			Kit.Obj("spark", env).AddComponent<ControlSpark>();
			GameObject dust = Kit.Obj("dust", env);
			dust.AddComponent<ParticleSystem>();
			dust.AddComponent<AutoDestroyParticles>();

			// HUD.
			Transform ui = Kit.Obj("UI Root", root).transform;
			gc.interfacePanel = Kit.Obj("interfacePanel", ui);
			Transform hud = gc.interfacePanel.transform;
			Score("timer", hud, false);
			Score("bonus", hud, true);
			GameObject rivalHud = Kit.Obj("rivalHud", hud);
			// The rival's time and bonus labels sit under rivalHud, the one object that train.ui
			// and rag.ui both receive.
			UILabel timerEnemy = Score("timerEnemy", rivalHud.transform, false);
			UILabel bonusEnemy = Score("bonusEnemy", rivalHud.transform, true);
			gc.EnemyTex = Kit.Add<UITexture>("EnemyTex", rivalHud.transform);
			train.ui = rivalHud;
			rag.ui = new[] { rivalHud.transform };
			runners.enemyScore = timerEnemy.gameObject;
			runners.enemyBonus = bonusEnemy.gameObject;
			runners.coinsPanel = Kit.Add<UISprite>("coinsPanel", hud).gameObject;
			Kit.Label("TimerCoinBonus", hud, "0");
			runners.normalScorePanel = Kit.Obj("normalScorePanel", hud);
			runners.heroIcon = Kit.Add<UITexture>("heroIcon", hud).gameObject;
			gc.progressBar = Kit.Add<UITexture>("progressBar", hud);
			runners.progressBar = gc.progressBar.gameObject;
			GameObject[] hearts = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				hearts[i] = Kit.Add<UITexture>("heart" + (i + 1), hud).gameObject;
				// Each heart's TweenScale targets zero scale; heart3's tween is also the one
				// LifeForVideo holds.
				Kit.Tween<TweenScale>(hearts[i]).to = Vector3.zero;
			}
			gc.heart1 = hearts[0];
			gc.heart2 = hearts[1];
			gc.heart3 = hearts[2];
			gc.Arrows = Kit.Obj("Arrows", hud);
			// The arrows are children named 1, 2 and 3, each ArrowColor with its own new material.
			for (int i = 1; i <= 3; i++) Kit.Add<ArrowColor>("" + i, gc.Arrows.transform).mat = new Material();
			gc.lineOff = Kit.Add<UITexture>("lineOff", hud).gameObject;
			gc.catchText = Kit.Label("catchText", hud, "Catch him!").gameObject;
			// catchText starts hidden; its scale tween is given gc.AnimationSpeedNorm.
			gc.catchText.SetActive(false);
			Kit.Tween<TweenScale>(gc.catchText, true, gc.AnimationSpeedNorm);
			gc.achiv = Kit.Add<UITexture>("achiv", hud).gameObject;
			Kit.Tween<TweenScale>(gc.achiv);
			Kit.Tween<TweenAlpha>(gc.achiv);
			// The EnergySlider tag here and the EnergyLabel tag on its label match the tags on the
			// menu scene's energy counter.
			GameObject energy = Kit.Obj("EnergyPanel", hud, "EnergySlider");
			energy.AddComponent<UISlider>();
			EnergyMenuPanel emp = energy.AddComponent<EnergyMenuPanel>();
			emp.energySlider = energy.GetComponent<UISlider>();
			emp.energyLabel = Kit.Label("energy", energy.transform, "", "EnergyLabel");
			emp.button = Kit.Add<UITexture>("addEnergy", energy.transform);
			Kit.OnClick(emp.button.gameObject, new EventDelegate(emp.PressButton));
			Tap tap = Kit.Add<Tap>("Tap", hud);
			tap.tap = Kit.Add<UISprite>("tap", tap.transform).gameObject;
			// The line switch button is a child of the tap sprite and calls gc.LineSwitcher.
			Button("lineSwitch", tap.tap.transform, gc.LineSwitcher);
			HelpHandsController hands = Kit.Obj("hands", hud).AddComponent<HelpHandsController>();
			hands.gameObject.AddComponent<UITexture>();
			hands.Left = Hand("handLeft", hands.transform);
			hands.Right = Hand("handRight", hands.transform);
			hands.Up = Hand("handUp", hands.transform);
			hands.Down = Hand("handDown", hands.transform);
			hands.Pad = Kit.Add<UITexture>("Pad", hands.transform).gameObject;
			hands.Pad.AddComponent<CorrectScale>();
			// HideObject is keyed on the NoAds preference.
			Kit.Obj("noAds", hud).AddComponent<HideObject>().prefsKey = new[] { "NoAds" };

			// Mode panels.
			gc.ragdollGamePanel = Kit.Obj("ragdollGamePanel", ui);
			// One crutch label is shared across ragdoll mode: it is rag's score label and the
			// score label of every falling prop and of the bonus tank that Ragdoll builds.
			rag.scoreLabel = Kit.Label("crutch", gc.ragdollGamePanel.transform, "0", "GameCrutchLabel");
			rag.scoreIcon = Kit.Add<UITexture>("crutchIcon", gc.ragdollGamePanel.transform);
			rag.Loc_Ragdoll = Ragdoll(env, rag.scoreLabel);
			gc.runnersGamePanel = Kit.Obj("runnersGamePanel", ui);
			Kit.Label("best", gc.runnersGamePanel.transform).gameObject.AddComponent<ScoreView>();

			// Win: the cup slides in; the coin panel comes 1 s later; its tweens count score, then bonus, into coins.
			gc.normalWin = Kit.Obj("normalWin", ui);
			Transform win = gc.normalWin.transform;
			// The cup's TweenPosition carries gc.EndLevel; below, panelScore's scale tween carries
			// CalculateScores and panelBonusCoin's carries CalculateBonus.
			gc.cupTween = Kit.Tween<TweenPosition>(Kit.Add<UITexture>("cup", win).gameObject, false, gc.EndLevel);
			gc.panelCoin = Kit.Add<UISprite>("panelCoin", win).gameObject;
			Kit.Tween<TweenAlpha>(gc.panelCoin);
			gc.coinScale = Kit.Tween<TweenScale>(Kit.Add<UITexture>("coin", win).gameObject);
			gc.calculateLabel = Kit.Label("calculate", win, "0");
			gc.coinBonus = Kit.Label("coinBonus", win);
			gc.panelScore = Kit.Obj("panelScore", win);
			Kit.Tween<TweenScale>(gc.panelScore, true, gc.CalculateScores);
			gc.scoreHero = Kit.Label("scoreHero", gc.panelScore.transform, "0");
			Kit.Tween<TweenAlpha>(gc.scoreHero.gameObject);
			gc.panelBonusCoin = Kit.Obj("panelBonusCoin", win);
			Kit.Tween<TweenScale>(gc.panelBonusCoin, true, gc.CalculateBonus);
			gc.coins = Kit.Label("coins", gc.panelBonusCoin.transform, "0");
			// The lose screen has the same shape without a score panel: cupLose carries EndLevel
			// and panelLoseBonusCoin carries CalculateLoseBonus.
			gc.normalLose = Kit.Obj("normalLose", ui);
			Transform lose = gc.normalLose.transform;
			gc.cupLoseTween = Kit.Tween<TweenPosition>(Kit.Add<UITexture>("cupLose", lose).gameObject, false, gc.EndLevel);
			gc.panelLoseCoin = Kit.Add<UISprite>("panelLoseCoin", lose).gameObject;
			gc.coinLoseScale = Kit.Tween<TweenScale>(Kit.Add<UITexture>("coinLose", lose).gameObject);
			gc.calculateLoseLabel = Kit.Label("calculateLose", lose, "0");
			gc.panelLoseBonusCoin = Kit.Obj("panelLoseBonusCoin", lose);
			Kit.Tween<TweenScale>(gc.panelLoseBonusCoin, true, gc.CalculateLoseBonus);
			gc.coinsLose = Kit.Label("coinsLose", gc.panelLoseBonusCoin.transform, "0");
			// ragdollWin starts inactive while normalWin is active; rag holds both.
			gc.ragdollWin = Kit.Obj("ragdollWin", ui, null, false);
			rag.RagdollPanel = gc.ragdollWin;
			rag.NormalPanel = gc.normalWin;
			rag.RagdollScorePanel = Kit.Add<UISprite>("ragdollScore", gc.ragdollWin.transform).gameObject;
			Kit.Tween<TweenAlpha>(rag.RagdollScorePanel);
			Kit.Tween<TweenRotation>(rag.RagdollScorePanel);
			Kit.Tween<TweenScale>(rag.RagdollScorePanel);
			rag.scoreWinLabel = Kit.Label("ragdollScoreLabel", rag.RagdollScorePanel.transform, "0");
			Kit.AutoWire(rag);
			gc.runnersWin = Kit.Obj("runnersWin", ui);
			ScoreResultActivator sra = gc.runnersWin.AddComponent<ScoreResultActivator>();
			Kit.Tween<TweenAlpha>(sra.gameObject);
			Kit.Tween<TweenScale>(sra.gameObject);
			Kit.Tween<TweenRotation>(sra.gameObject);
			sra.starsResult = Kit.Label("starsResult", sra.transform, "0");
			// Restart on the runners' result goes through the same energy check as the game menu's
			// restart.
			sra.restart = Button("restart", sra.transform, gc.Restart_EnergyCheck);
			sra.recordPanel = Kit.Obj("recordPanel", sra.transform);
			sra.recordStarsResult = Kit.Label("recordStarsResult", sra.recordPanel.transform, "0");
			sra.playerName = Kit.Label("playerName", sra.recordPanel.transform);
			// Clicking the player name label runs sra.EnterName.
			Kit.OnClick(sra.playerName.gameObject, new EventDelegate(sra.EnterName));
			sra.okButton = Button("ok", sra.recordPanel.transform, sra.Ok);
			Kit.AutoWire(sra);

			// Life for a video, progress screen, energy timer.
			LifeForVideo life = Kit.Add<LifeForVideo>("LifeForVideo", ui);
			gc.lifeForVideoPanel = life.transform;
			life.panel = life.gameObject;
			// The life-for-video panel animates the third heart, the same tween the HUD built
			// above.
			life.heart = gc.heart3.GetComponent<TweenScale>();
			Button("watchVideo", life.transform, life.PLayReward);
			Button("cancel", life.transform, life.Cancel);
			gc.prBack = Kit.Add<UITexture>("prBack", ui).gameObject;
			// The progress backdrop's alpha tween carries gc.ShowHero.
			Kit.Tween<TweenAlpha>(gc.prBack, true, gc.ShowHero);
			gc.prSlider = Kit.Obj("prSlider", ui);
			gc.prSlider.AddComponent<UISlider>();
			Off(gc.prSlider.AddComponent<SliderMove>());
			// Reflection fills GAME_CONTROLLER's fields cos1 to cos4 with textures of the same
			// names.
			for (int i = 1; i <= 4; i++) typeof(GAME_CONTROLLER).GetField("cos" + i).SetValue(gc, Kit.Add<UITexture>("cos" + i, ui).gameObject);
			gc.EnergyTimerPanel = Kit.Obj("EnergyTimerPanel", ui, null, false);
			// The timer controller is disabled on a panel that is itself inactive.
			EnergyTimerController etc = Off(gc.EnergyTimerPanel.AddComponent<EnergyTimerController>());
			etc.rewardButton = Button("rewardButton", etc.transform, etc.OnRewardButtonPress, true);
			etc.buyEnergyButton = Button("buyEnergy", etc.transform, etc.BuyINAPPItemsEnergy).transform;
			etc.buyFullPackButton = Button("buyFullPack", etc.transform, etc.BuyINAPPItemsFullPack).transform;
			etc.backPanel = Button("close", etc.transform, etc.ClosePanel).transform;
			etc.timer = Kit.Label("energyTimer", etc.transform);
			// The game's energy counter and the low-energy panel point at each other and share one
			// UISlider, as in the menu scene.
			etc.energyPanel = energy;
			etc.energySlider = emp.energySlider;
			emp.lowEnergyPanel = gc.EnergyTimerPanel;
			Kit.AutoWire(etc);
			gc.noNet = Kit.Obj("noNet", ui, null, false);
			gc.adsPanel = Kit.Obj("adsPanel", ui, null, false);

			// Menus: buttons go through GAME_CONTROLLER's energy checks as the scene's click events do.
			NGameMenu menu = Kit.Add<NGameMenu>("NGameMenu", ui);
			// Chained assignment: the menu's restart button and gc.Restart are one object, as are
			// playBackButton and gc.Play.
			menu.restartButton = gc.Restart = Button("restartButton", menu.transform, gc.Restart_EnergyCheck);
			menu.menuButton = Button("menuButton", menu.transform, gc.ShowMenuAfterExit);
			menu.playBackButton = gc.Play = Button("playBackButton", menu.transform, gc.PlayBack_EnergyCheck);
			menu.pauseButton = Button("pauseButton", menu.transform, menu.OnPauseButton_Click);
			menu.nextLevelButton = Button("nextLevelButton", menu.transform, gc.NextLevel_EnergyCheck);
			Kit.AutoWire(menu);
			MacGameMenu mac = Kit.Add<MacGameMenu>("MacGameMenu", ui);
			Kit.Obj("globalWidget", mac.transform);
			// MacGameMenu's buttons are labels whose text is their own name.
			mac.BackButton = Label("Back", mac.transform, mac.Resume);
			mac.RestartButton = Label("Restart", mac.transform, mac.RestartGame);
			mac.ExitButton = Label("Exit", mac.transform, mac.Exit);
			mac.NextLevel = Label("NextLevel", mac.transform, mac.OnNextLevel);
			Kit.AutoWire(mac);
			// The white screen fades from alpha 0 and carries gc.AfterWhiteActivated.
			gc.whiteBack = Kit.Tween<TweenAlpha>(Kit.Add<UITexture>("white", ui).gameObject, false, gc.AfterWhiteActivated);
			gc.whiteBack.from = 0;

			// Tutorial track before the start line (z -132 .. -6): zones named by the move they teach.
			string[] moves = { "Right", "Left", "Up", "Down", "Up" };
			for (int i = 0; i < moves.Length; i++)
			{
				BoxCollider zone = Box(moves[i], env, null, true);
				// Zones sit 20 apart from z -115: Right -115, Left -95, Up -75, Down -55, Up -35;
				// each block is 4 further on, so the last is at -31.
				zone.transform.position = new Vector3(0, 0, -115 + 20 * i);
				tutorial t = zone.gameObject.AddComponent<tutorial>();
				// All five zones share the four hint hands built in the HUD.
				t.Left = hands.Left;
				t.Right = hands.Right;
				t.Up = hands.Up;
				t.Down = hands.Down;
				// Only the fifth zone, the second Up, is flagged roof.
				t.roof = i == 4;
				t.currentBlock = Kit.Obj("tutorialBlock" + i, env);
				t.currentBlock.transform.position = zone.transform.position + Vector3.forward * 4;
			}

			// Sound, music (its AudioSource a child named music) and the IAP shop sit directly
			// under the scene root.
			Kit.Add<SoundPlayer>("SoundPlayer", root);
			Kit.Add<AudioSource>("music", Kit.Add<MusicPlayer>("MusicPlayer", root).transform);
			Kit.Add<UnityIAPShop>("UnityIAPShop", root);
			// Each AutoWire follows that component's last explicit field; gc comes last because
			// its fields are set throughout Build.
			Kit.AutoWire(train);
			Kit.AutoWire(runners);
			Kit.AutoWire(roof);
			Kit.AutoWire(gc);
			// Activating the root wakes the whole scene at once; the prefab templates have no
			// parent and stay inactive.
			root.gameObject.SetActive(true);
		}

		// The physics engine's part: a trigger (default) or collision message from other to target.
		public static void Touch(GameObject target, GameObject other, bool collision = false)
		{
			// other must carry a Collider; SendMessage reaches every MonoBehaviour on target that
			// has a method of that name.
			Collider c = other.GetComponent<Collider>();
			if (collision) target.SendMessage("OnCollisionEnter", new Collision(c));
			else target.SendMessage("OnTriggerEnter", c);
		}

		/// <summary>
		/// Disables the component and returns it, so it can be switched off inline as it is added.
		/// </summary>
		static T Off<T>(T b) where T : Behaviour
		{
			b.enabled = false;
			return b;
		}

		/// <summary>
		/// texture picks a UITexture instead of the default UISprite as the visible widget; a click
		/// runs cb.
		/// </summary>
		static GameObject Button(string name, Transform parent, Action cb, bool texture = false)
		{
			GameObject g = Kit.Obj(name, parent);
			if (texture) g.AddComponent<UITexture>();
			else g.AddComponent<UISprite>();
			Kit.OnClick(g, new EventDelegate(cb));
			return g;
		}

		/// <summary>
		/// A clickable label whose text is its own name.
		/// </summary>
		static UILabel Label(string name, Transform parent, Action cb)
		{
			UILabel l = Kit.Label(name, parent, name);
			Kit.OnClick(l.gameObject, new EventDelegate(cb));
			return l;
		}

		// Score labels flash (colour, scale, turn); bonus labels fly up and fade.
		static UILabel Score(string name, Transform parent, bool bonus)
		{
			// Bonus labels start disabled and empty, and their alpha tween targets 0; score labels
			// start at "0".
			UILabel l = Kit.Label(name, parent, bonus ? "" : "0");
			if (bonus)
			{
				l.enabled = false;
				Kit.Tween<TweenAlpha>(l.gameObject).to = 0;
				Kit.Tween<TweenPosition>(l.gameObject);
			}
			else
			{
				Kit.Tween<TweenColor>(l.gameObject);
				Kit.Tween<TweenScale>(l.gameObject);
				Kit.Tween<TweenRotation>(l.gameObject);
			}
			return l;
		}

		static GameObject Hand(string name, Transform parent)
		{
			// Hint hands loop both their position and their alpha tweens.
			GameObject g = Kit.Add<UITexture>(name, parent).gameObject;
			Kit.Tween<TweenPosition>(g, true).style = UITweener.Style.Loop;
			Kit.Tween<TweenAlpha>(g, true).style = UITweener.Style.Loop;
			return g;
		}

		static BoxCollider Box(string name, Transform parent, string tag = null, bool trigger = false)
		{
			BoxCollider b = Kit.Add<BoxCollider>(name, parent, tag);
			b.isTrigger = trigger;
			return b;
		}

		/// <summary>
		/// Prefab templates are inactive and parentless, so they never wake with the scene root.
		/// </summary>
		static GameObject Template(string name, string tag = null)
		{
			return Kit.Obj(name, null, tag, false);
		}

		/// <summary>
		/// Hands the component's GameObject to Host.Prefab and returns the component, so calls can
		/// chain.
		/// </summary>
		static T Prefab<T>(T c) where T : Component
		{
			Host.Prefab(c.gameObject);
			return c;
		}

		// Hero or rival: Animator with its controller, body, hips bone ("fall" / "EnemyHips"); the hero carries the camera.
		static Transform Runner(string name, bool female, bool rival)
		{
			// Rivals are tagged Enemy and heroes PlayerAnimator; the runner's own Rigidbody has
			// gravity off.
			GameObject g = Template(name, rival ? "Enemy" : "PlayerAnimator");
			Transform t = g.transform;
			g.AddComponent<Animator>();
			g.AddComponent<Rigidbody>().useGravity = false;
			g.AddComponent<BoxCollider>();
			// Controller's Awake takes the first child as hips, so hips must stay the first child
			// created below it.
			g.AddComponent<Controller>();
			GameObject hips = Kit.Obj("hips", t, rival ? "EnemyHips" : "fall");
			hips.transform.localPosition = Vector3.up;
			hips.AddComponent<Rigidbody>().isKinematic = true;
			BoxCollider bone = hips.AddComponent<BoxCollider>();
			// Only the hero's mesh is tagged Player.
			Kit.Add<SkinnedMeshRenderer>(name + " mesh", t, rival ? null : "Player");
			TrailRenderer trail2 = Kit.Add<TrailRenderer>("trail2", t);
			ParticleSystem ps = Kit.Add<ParticleSystem>("particles", t);
			// Rivals return here: no shoes, first trail, collision scripts, camera or shadow.
			if (rival)
			{
				EnemyControl e = g.AddComponent<EnemyControl>();
				e.trail2 = trail2;
				e.particle = ps;
				return Prefab(Kit.AutoWire(e)).transform;
			}
			NewBehaviourScript h = g.AddComponent<NewBehaviourScript>();
			g.AddComponent<Shoes>();
			h.Female = female;
			h.trail = Kit.Add<TrailRenderer>("trail", t);
			h.trail2 = trail2;
			h.particle = ps;
			h.partColor = Color.red;
			// The hips object is the rig for CollideControl, Collisions, the camera and the
			// shadow's rotation.
			g.AddComponent<CollideControl>().rigtransform = hips;
			Collisions c = g.AddComponent<Collisions>();
			c.rigtransform = hips;
			c.bone = bone;
			g.AddComponent<PainGenerator>();
			// Each hero's camera is tagged MainCamera and follows it: 4 back and 2.5 up while
			// running, 6 back and 3 up as a ragdoll.
			ThirdPersonCamera cam = Kit.Add<ThirdPersonCamera>("Camera", t, "MainCamera");
			cam.gameObject.AddComponent<Camera>();
			cam.fol = t;
			cam.hips = hips;
			cam.distanceAway = 4;
			cam.distanceUp = 2.5f;
			cam.smooth = 3;
			cam.distanceAwayRagdoll = 6;
			cam.distanceUpRagdoll = 3;
			cam.rttnRagdoll = 2;
			cam.smoothRagdoll = 3;
			GameObject shadow = Kit.Obj("shadow", t, "LiveProjector");
			shadow.AddComponent<Projector>();
			ProjectorOff po = shadow.AddComponent<ProjectorOff>();
			// deathShadow is a second projector beside the live shadow, handed to ProjectorOff.
			po.deathProjector = Kit.Add<Projector>("deathShadow", t).gameObject;
			shadow.AddComponent<ProjectorRotate>().rig = hips;
			return Prefab(t);
		}

		// Pool layouts as the generators index them. Roof maps: gap, 10 blocks, rival gap, 10 rival blocks, city.
		// Construction: gap, 13 blocks, city. Train and ragdoll: wagon, plain tunnel, 6 tunnel pieces, end wagon.
		static ObjectPool.StartupPool[] Content(string scene)
		{
			// Every entry becomes a StartupPool of size 2. Street, Port and Roof give 23 prefabs
			// (idle, R1..R10, idle enemy, RE1..RE10, City), game_Const 15, Train and ragdoll 9,
			// and null none.
			List<GameObject> l = new List<GameObject>();
			if (scene == "game_Train" || scene == "game_ragdoll")
			{
				l.Add(Train("Wagon", -1));
				// Tunnel_0 is kind 0, the plain tunnel; Tunnel_1 to Tunnel_6 are the pieces.
				for (int i = 0; i < 7; i++) l.Add(Train("Tunnel_" + i, i));
				l.Add(Train("Wagon_end", -1));
			}
			else if (scene != null)
			{
				bool c = scene == "game_Const";
				l.Add(Idle(false));
				// Construction blocks run to 13, and construction has no rival section.
				for (int i = 1; i <= (c ? 13 : 10); i++) l.Add(Block(i, false, c));
				if (!c)
				{
					l.Add(Idle(true));
					for (int i = 1; i <= 10; i++) l.Add(Block(i, true, false));
				}
				GameObject city = Template("City");
				city.AddComponent<DestroyCity>();
				Kit.Add<MeshRenderer>("buildings", city.transform);
				l.Add(Prefab(city.transform).gameObject);
			}
			return l.ConvertAll(g => new ObjectPool.StartupPool { size = 2, prefab = g }).ToArray();
		}

		/// <summary>
		/// An idle gap block whose floor is its only listed collider; rival marks the gap before
		/// the rival blocks.
		/// </summary>
		static GameObject Idle(bool rival)
		{
			GameObject g = Template(rival ? "Block_idle_enemy" : "Block_idle");
			g.AddComponent<MeshRenderer>();
			DestroyIdleBlock d = g.AddComponent<DestroyIdleBlock>();
			d.Enemy = rival;
			d.boxColliders = new[] { Box("floor", g.transform) };
			return Prefab(g.transform).gameObject;
		}

		// An obstacle block: a wall in lane (i % 3), the others to jump (odd i) or slide (even i); trick and help zones.
		static GameObject Block(int i, bool rival, bool constr)
		{
			GameObject g = Template((constr ? "Stroika_Block_" : rival ? "Block_RE" : "Block_R") + i);
			Transform t = g.transform;
			g.AddComponent<MeshRenderer>();
			if (constr) g.AddComponent<Rotator>();
			DestroyBlock d = g.AddComponent<DestroyBlock>();
			d.Enemy = rival;
			d.jumpAble = new float[3];
			// Example: i = 4 puts the wall in lane 1 and -1 in the others, {-1, 2, -1}; i = 5
			// gives {0, 0, 2}.
			for (int k = 0; k < 3; k++) d.jumpAble[k] = k == i % 3 ? 2 : i % 2 == 0 ? -1 : 0;
			// Blocks 4, 8 and 12 tag their wall metal, the rest Block.
			BoxCollider wall = Box("wall", t, i % 4 == 0 ? "metal" : "Block");
			d.boxColliders = new[] { wall };
			if (rival)
			{
				// Rival blocks take one steering zone from rivalZones by i % 6 (Block_RE7 gets
				// ctrl_Slide) and return before any hero extras.
				Box(rivalZones[i % 6], t, null, true).gameObject.AddComponent<EnemyMovement>();
				Box("trick", t, null, true).gameObject.AddComponent<EnemyTrick>();
				return Prefab(t).gameObject;
			}
			Box("trick", t, null, true).gameObject.AddComponent<Timefortrick>();
			HelpJump help = Box("help", t, null, true).gameObject.AddComponent<HelpJump>();
			// Even blocks, the slide ones, ask for the higher jump help.
			help.heigherJumpHelp = i % 2 == 0;
			help.frontCollider = wall;
			help.removeCollider = Box("helpRemove", t, null, true);
			help.removeCollider.transform.localPosition = Vector3.forward * 2; // past the help: a flipped piece keeps the nearer
			Box("help2", t, null, true).gameObject.AddComponent<HelpJump_v2>();
			// The extras below go by block number, so construction blocks 2, 3, 5 and 6 get them
			// as well, and blocks 11 to 13 get none.
			if (i == 2)
			{
				Box("roofIn", t, null, true).gameObject.AddComponent<RoofIn>();
				Box("roofOut", t, null, true).gameObject.AddComponent<RoofOut>();
			}
			if (i == 3)
			{
				Activator a = g.AddComponent<Activator>();
				g.AddComponent<AudioSource>().enabled = false;
				g.AddComponent<Animation>();
				// The activator works at a distance of 10, with one before and one after child for
				// the rival.
				a.onDist = 10;
				a.enemyActivatedBefore = new[] { Kit.Obj("before", t).transform };
				a.enemyActivatedAfter = new[] { Kit.Obj("after", t).transform };
			}
			// Block 5 adds a solid Block-tagged mover whose ChangeMovements points back at this
			// block's DestroyBlock.
			if (i == 5) Box("mover", t, "Block").gameObject.AddComponent<ChangeMovements>().dest = d;
			if (i == 6)
			{
				// The props box is a kinematic body with PropsForce.
				GameObject props = Box("props", t).gameObject;
				props.AddComponent<PropsForce>();
				props.AddComponent<Rigidbody>().isKinematic = true;
			}
			return Prefab(t).gameObject;
		}

		// kind -1: wagon; 0: plain tunnel; 1..6: tunnel piece with a wall and a trick zone, coming at the runner.
		static GameObject Train(string name, int kind)
		{
			GameObject g = Template(name);
			g.AddComponent<MeshRenderer>();
			DestroyTrainBlock d = g.AddComponent<DestroyTrainBlock>();
			// Tunnel_0 is both tunnel and idle block; wagons are idle only; pieces 1 to 6 are
			// tunnel only.
			d.tunnelBlock = kind >= 0;
			d.idleBlock = kind <= 0;
			d.jumpAble = new float[3];
			// Pieces put the wall in lane kind % 3: Tunnel_3 and Tunnel_6 in lane 0, Tunnel_1 and
			// Tunnel_4 in lane 1, Tunnel_2 and Tunnel_5 in lane 2; every other lane, and both
			// wagons, get 0.
			for (int k = 0; k < 3; k++) d.jumpAble[k] = kind > 0 && k == kind % 3 ? 2 : 0;
			if (kind > 0)
			{
				Box("wall", g.transform, "Block");
				Box("trick", g.transform, null, true).gameObject.AddComponent<Timefortrick>();
				g.AddComponent<MoveTunnel>();
			}
			return Prefab(g.transform).gameObject;
		}

		// The ragdoll location: walls to hit, props that fall and score, a bonus tank, a scream zone, a pushing fan,
		// and the roof edge that stops the runner.
		static GameObject Ragdoll(Transform env, UILabel score)
		{
			GameObject loc = Kit.Obj("Loc_Ragdoll", env, null, false);
			Transform t = loc.transform;
			// The building sits at (0, -10, 30), below and beyond the roof edge at z 20.
			Box("building", t, "RagdollBlock").transform.position = new Vector3(0, -10, 30);
			Box("roofEdge", t, "Block").transform.position = new Vector3(0, 0, 20);
			// Each of the four props is a kinematic body whose activator reports into the shared
			// score label.
			RagdollFallActivator.Thing[] things = { RagdollFallActivator.Thing.fonar, RagdollFallActivator.Thing.podokonnik, RagdollFallActivator.Thing.gorshok, RagdollFallActivator.Thing.konder };
			foreach (RagdollFallActivator.Thing th in things)
			{
				BoxCollider b = Box(th.ToString(), t);
				b.gameObject.AddComponent<Rigidbody>().isKinematic = true;
				RagdollFallActivator r = b.gameObject.AddComponent<RagdollFallActivator>();
				r.thing = th;
				r.objects = new[] { b.gameObject };
				r.scoresLabel = score;
				// konder's object list is replaced so its activator holds both the unit and its
				// spinning fan.
				if (th == RagdollFallActivator.Thing.konder)
				{
					GameObject fan = Kit.Obj("fan", b.transform);
					fan.AddComponent<Rigidbody>().isKinematic = true;
					fan.AddComponent<RotateProps>();
					r.objects = new[] { b.gameObject, fan };
				}
			}
			// The bonus tank, scream and push zones are triggers; the tank writes to the same
			// score label.
			Box("bak", t, null, true).gameObject.AddComponent<BakBonus>().label = score;
			Box("scream", t, null, true).gameObject.AddComponent<FallScream>();
			Box("push", t, null, true).gameObject.AddComponent<PropsForce>();
			return loc;
		}

		// What the animator controller asset does: entry "start", then Run; Jump/JumpRoof/Slide/StrafeLeft/StrafeRight
		// from Run by the bools, back to Run at the clip's end with its events (FlagOn, ColOff, StrafeOff, JumpUpEnd);
		// "End" goes to End_Run. While enabled it holds the hips (first child) in the running pose; disabled, the
		// body is the ragdoll the host moves. Clip lengths in scaled seconds; tests may change them or disable this.
		public class Controller : MonoBehaviour
		{
			/// <summary>
			/// Shared by every Controller, so a change affects all runners at once; JumpTime serves
			/// Jump, JumpRoof and Slide, StrafeTime both strafes.
			/// </summary>
			public static float StartTime = 1f, JumpTime = 0.8f, StrafeTime = 0.3f;
			/// <summary>
			/// Only these names are recognised; Array.Find returns the first one the animator's
			/// current state matches.
			/// </summary>
			static readonly string[] states = { "start", "Run", "Jump", "JumpRoof", "Slide", "StrafeLeft", "StrafeRight", "End_Run" };
			Animator a;
			Transform hips;
			Vector3 pose;
			string s;
			float t;

			void Awake()
			{
				a = GetComponent<Animator>();
				// The first child is taken as hips and its rest position kept as the running pose.
				hips = transform.GetChild(0);
				pose = hips.localPosition;
			}

			// After the scripts' Update, as the animator evaluates.
			void LateUpdate()
			{
				// With the Animator disabled, the hips are left alone and no state advances.
				if (!a.enabled) return;
				hips.localPosition = pose;
				AnimatorStateInfo info = a.GetCurrentAnimatorStateInfo(0);
				string now = Array.Find(states, info.IsName);
				// A state outside the list, as before the controller has played anything, is
				// forced to start.
				if (now == null) { Go("start"); return; }
				// A state change not made through Go still resets the timer.
				if (now != s) { s = now; t = 0; }
				// Time is scaled by the animator's speed: at speed 2 a jump of JumpTime 0.8 ends
				// after 0.4 real seconds.
				t += Time.deltaTime * a.speed;
				// End wins over every other bool and End_Run is never left; Jump, JumpRoof and
				// Slide fall to the last branch, returning to Run after JumpTime and sending
				// JumpUpEnd first for JumpRoof, then FlagOn and ColOff.
				if (a.GetBool("End") && s != "End_Run") Go("End_Run");
				else if (s == "start") { if (t >= StartTime) Go("Run"); }
				else if (s == "Run")
				{
					// Run checks Jump, then Slide, strLeft and strRight; only the first true bool
					// counts, and roof turns Jump into JumpRoof.
					if (a.GetBool("Jump")) Go(a.GetBool("roof") ? "JumpRoof" : "Jump");
					else if (a.GetBool("Slide")) Go("Slide");
					else if (a.GetBool("strLeft")) Go("StrafeLeft");
					else if (a.GetBool("strRight")) Go("StrafeRight");
				}
				else if (s.StartsWith("Strafe"))
				{
					// dbl restarts the strafe timer and is cleared, so a double strafe lasts
					// another StrafeTime before StrafeOff.
					if (a.GetBool("dbl")) { a.SetBool("dbl", false); t = 0; }
					else if (t >= StrafeTime) Go("Run", "StrafeOff");
				}
				else if (s != "End_Run" && t >= JumpTime) Go("Run", s == "JumpRoof" ? "JumpUpEnd" : null, "FlagOn", "ColOff");
			}

			/// <summary>
			/// Plays the state, resets the timer and sends each non-null event in order to this
			/// object's scripts; DontRequireReceiver lets an event with no handler pass, and a null
			/// slot is how JumpUpEnd is left out for plain jumps and slides.
			/// </summary>
			void Go(string state, params string[] events)
			{
				a.Play(state);
				s = state;
				t = 0;
				foreach (string e in events)
					if (e != null) SendMessage(e, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
