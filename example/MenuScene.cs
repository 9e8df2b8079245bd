using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	// The "menu" scene as the editor holds it. Built under inactive roots, then activated: all Awakes run, then Starts.
	public static class MenuScene
	{
		static readonly List<GameObject> roots = new List<GameObject>();

		static GameObject O(string n, Object p, bool on = true, string tag = null)
		{
			Transform t = p as Transform ?? (p as GameObject)?.transform ?? (p as Component)?.transform;
			GameObject g = Kit.Obj(n, t, tag, on && t != null);
			if (t == null) roots.Add(g);
			return g;
		}
		static GameObject Tex(string n, Object p, bool on = true) { GameObject g = O(n, p, on); g.AddComponent<UITexture>(); return g; }
		static T Tw<T>(GameObject g) where T : UITweener { T t = g.AddComponent<T>(); t.enabled = false; return t; }
		static UILabel Lbl(string n, Object p, string s = "") { UILabel l = O(n, p).AddComponent<UILabel>(); l.text = s; return l; }

		// A button: its UIEventTrigger runs the methods on click, as wired in the inspector.
		static GameObject On(GameObject g, MonoBehaviour t, params string[] m)
		{
			UIEventTrigger e = g.GetComponent<UIEventTrigger>();
			if (e == null) { e = g.AddComponent<UIEventTrigger>(); g.AddComponent<BoxCollider>(); }
			foreach (string s in m) e.onClick.Add(new EventDelegate(t, s));
			return g;
		}
		static GameObject On(string n, Object p, MonoBehaviour t, params string[] m) => On(O(n, p), t, m);

		static UISlider Slider(string n, Object p, MonoBehaviour t, string m)
		{
			UISlider s = O(n, p).AddComponent<UISlider>();
			s.onChange.Add(new EventDelegate(t, m));
			return s;
		}

		// A price label filled from the store stand-in (0 no ads, 1 energy, 2 full pack).
		static UILabel Price(Object p, int k)
		{
			UILabel l = Lbl("Price", p);
			LabelPrice lp = l.gameObject.AddComponent<LabelPrice>();
			lp.noads = k == 0; lp.energy = k == 1; lp.fullpack = k == 2;
			Kit.AutoWire(lp);
			return l;
		}

		// Fields take the descendant named like them, the rest get Kit.AutoWire's placeholders.
		static T Wire<T>(T c) where T : Component
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Transform t = Find(c.transform, f.Name);
				if (t == null || f.GetValue(c) as Object != null) continue;
				if (f.FieldType == typeof(GameObject)) f.SetValue(c, t.gameObject);
				else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, t.GetComponent(f.FieldType));
			}
			return Kit.AutoWire(c);
		}
		static Transform Find(Transform p, string n)
		{
			foreach (Transform c in p) if (c.name == n) return c;
			foreach (Transform c in p) { Transform r = Find(c, n); if (r != null) return r; }
			return null;
		}

		// A shop tile named by its number, price label first child, bought on click.
		static T Tile<T>(int n, Object p, string price) where T : MonoBehaviour
		{
			GameObject g = Tex(n.ToString(), p);
			Tw<TweenScale>(g);
			Lbl("Price", g, price);
			T s = g.AddComponent<T>();
			On(g, s, "Buy");
			return Kit.AutoWire(s);
		}

		public static void Build()
		{
			roots.Clear();
			Camera cam = O("Camera", null, true, "MainCamera").AddComponent<Camera>();

			GameObject ui = O("UI Root", null);
			LevelSelect ls = O("LevelSelect", ui, true, "Main").AddComponent<LevelSelect>();
			ls._maxEnergy = 5;
			ls._startEnergy = 3;
			ls.iosAdMobMediation = true;
			ls.INAPP = true;
			ls.tempColor = new Color32(0, 255, 0, 255);
			ls.gameObject.AddComponent<HoursSpent>();
			ls.gameObject.AddComponent<SecondsSpent>();
			Transform l = ls.transform;

			// main screen
			On("PlayButton", l, ls, "CustomePlayButtonClick");
			On("SettingsButton", l, ls, "OnSettingsClick");
			On("menuStoreButton", l, ls, "ShowShopFromMenu");
			On(O("shopIcon", l, false), ls, "ShowShop");
			On(O("shopBackButton", l, false), ls, "OutShop");
			On(O("menuBackButton", l, false), ls, "OutMenu");
			O("SelectPanel", l, false);
			O("cupIcon", l, false);
			Lbl("starsLabel", l);
			Lbl("crutchLabel", l);
			O("LineOffLogo", l).AddComponent<LineOffLogo>();

			// mode choice
			GameObject ch = O("ChoicePanel", l, false);
			On("StoryButton", ch, ls, "ChooseStory", "ShowMap");
			On("RunnersButton", ch, ls, "ChooseRunners", "ShowRunners");
			On("RagdollButton", ch, ls, "ChooseRagdoll", "Play_EnergyCheck");
			On("AchievesButton", ch, ls, "ShowAch");

			// map: the level tiles, in level order, named by number
			GameObject map = O("Map", l, false);
			ls.levelsObject = map;
			for (int i = 1; i <= 18; i++)
			{
				GameObject t = Tex(i.ToString(), map);
				t.transform.localPosition = new Vector3(i * 0.2f, 0, 0);
				int k = "SPRTC".IndexOf("SPRTCSPRTCSPRTCSPR"[i - 1]);
				GameTypeActivator ga = t.AddComponent<GameTypeActivator>();
				ga.map = (GameTypeActivator.Map)k;
				ga.GameType = k == 3 ? 1 : k == 4 ? 3 : 0;
				LevelEnabled le = t.AddComponent<LevelEnabled>();
				le.current = i;
				le.next = i + 1;
				TweenAlpha a = Tw<TweenAlpha>(t);
				a.from = 0.4f;
				a.to = 1f;
				if (i == 1) On(t, ls, "Level_1");
				On(t, le, "SelectLevel");
			}
			GameObject bar = O("ScrollBar", map);
			ScrollViewBar sb = bar.AddComponent<ScrollViewBar>();
			UIProgressBar pb = bar.AddComponent<UIProgressBar>();
			pb.onChange.Add(new EventDelegate(sb, "OnBarChange"));
			GameObject th = O("Thumb", map);
			ScrollViewDragThumb dt = th.AddComponent<ScrollViewDragThumb>();
			UISlider ts = th.AddComponent<UISlider>();
			ts.onChange.Add(new EventDelegate(dt, "OnChangePosition"));
			sb.slider = ts;
			dt.bar = pb;

			// achievements: each named by its PlayerPrefs key
			GameObject ac = O("Achieves", l, false);
			foreach (string s in new[] { "not die", "5000 run", "100 jump", "100 slide", "see all end", "back after week", "buy all", "fast done" })
				Tex(s, ac).AddComponent<Achievka>();
			GameObject av = Tex("achiv", l);
			Tw<TweenScale>(av);
			Tw<TweenAlpha>(av);

			// Runners heroes, named by number; 6 is Santa
			GameObject rn = O("Runners", l, false);
			int[] st = { 0, 5, 10, 20, 30, 0 }, cr = { 0, 0, 5, 10, 20, 0 };
			Transform line = O("Heroes", rn).transform;
			for (int i = 1; i <= 6; i++)
			{
				GameObject h = Tex(i.ToString(), line);
				h.AddComponent<TweenScale>();
				ChooseHeroLine c = h.AddComponent<ChooseHeroLine>();
				c.stars = st[i - 1];
				c.crutch = cr[i - 1];
				c.Santa = i == 6;
				if (i > 1) { c.starsLabel = Lbl("Stars", h); c.crutchLabel = Lbl("Crutch", h); }
				c.child = Tex("Icon", h).GetComponent<UITexture>();
				c.locker = Tex("Locker", h);
				GameObject a = Tex("Avatar", h);
				a.AddComponent<TweenAlpha>();
				c.avatarPos = a.AddComponent<TweenPosition>();
				On(h, c, "ButtonClick");
				Kit.AutoWire(c);
			}
			GameObject pm = On("playModeButton", rn, ls, "Play_EnergyCheck");
			pm.AddComponent<UISprite>();
			O("Ragdoll", l, false);

			// shops: coins in the IAP build's panels, real money in the store panel
			O("Shop", l, false);
			GameObject si = O("ShopINAPP", l, false);
			On("Clothes", si, ls, "onClothesPanelClick");
			On("Shoes", si, ls, "onShoesPanelClick");
			On("Tricks", si, ls, "onTricksPanelClick");
			On("Store", si, ls, "onINAPPStorePanelClick");
			GameObject pc = O("PanelClothesINAPP", si), ps = O("PanelShoesINAPP", si), pt = O("PanelTricksINAPP", si), st2 = O("PanelStoreINAPP", si);
			O("PanelStoreINAPP_IOS", si, false);
			string[] cp = { "60", "120" }, sp = { "100", "250" }, tp = { "100", "200", "100", "200" };
			for (int i = 1; i <= 2; i++) { Tile<BuyCostume>(i, pc, cp[i - 1]); Tile<BuyShoes>(i, ps, sp[i - 1]); }
			for (int i = 1; i <= 4; i++)
			{
				BuyTricks b = Tile<BuyTricks>(i, pt, tp[i - 1]);
				AnimateTrick at = b.gameObject.AddComponent<AnimateTrick>();
				at.texture.Add(null);
				at.texture.Add(null);
				at.timer = 0.5f;
			}
			// store tiles: 1 no ads (in the store), 2 costume 3, 3 shoes 3; all sell product 0
			Transform[] sp3 = { st2.transform, pc.transform, ps.transform };
			for (int i = 1; i <= 3; i++)
			{
				GameObject g = Tex(i.ToString(), sp3[i - 1]);
				Tw<TweenScale>(g);
				Price(g, 0);
				BuyINAPP b = g.AddComponent<BuyINAPP>();
				On(g, ls, "BuyINAPPItemsAds");
				Kit.AutoWire(b);
			}
			On("Restore", st2, ls, "RestorePur");
			GameObject coins = O("PanelCoins", l, false);
			Lbl("yourCoins", coins);
			Lbl("yourCoinsINAPP", coins);

			// pop-ups
			GameObject w = O("warning", l, false);
			Tw<TweenScale>(w);
			On("Close", w, ls, "CloseWarning");
			GameObject na = O("NoAdsPanel", l);
			Price(On("Buy", na, ls, "BuyINAPPItemsAds"), 0);
			On("Close", na, ls, "CloseNoAdsPanel");
			GameObject fs = O("FullScreenPanel", l);
			On("Close", fs, ls, "CloseFSPanel");

			// energy counter and its add-energy button, then the low-energy panel
			GameObject es = O("EnergySlider", l, true, "EnergySlider");
			EnergyMenuPanel ep = es.AddComponent<EnergyMenuPanel>();
			ep.energyLabel = Lbl("EnergyLabel", es);
			ep.energyLabel.tag = "EnergyLabel";
			GameObject add = On(Tex("AddEnergy", es), ep, "PressButton");
			add.AddComponent<MenuAddEnergyButton>();
			ep.button = add.GetComponent<UITexture>();
			ls.ObjSliderEnergy = es;
			GameObject lp = O("lowEnergyPanel", l, false);
			EnergyTimerController et = lp.AddComponent<EnergyTimerController>();
			ep.lowEnergyPanel = lp;
			et.energyPanel = es;
			et.sdvig = 0.3f;
			GameObject ct = O("circleTimerPanel", lp);
			ct.transform.localPosition = new Vector3(-0.5f, 0, 0);
			Lbl("timer", ct);
			Tex("fill", ct);
			On(Tex("rewardButton", lp), et, "OnRewardButtonPress");
			Price(On("buyEnergyButton", lp, et, "BuyINAPPItemsEnergy"), 1);
			GameObject fp = On("buyFullPackButton", lp, et, "BuyINAPPItemsFullPack");
			fp.transform.localPosition = new Vector3(0.5f, 0, 0);
			Price(fp, 2);
			Price(On("Buy", fs, et, "BuyINAPPItemsFullPack"), 2);
			O("noNet", lp, false);
			On("Close", lp, et, "ClosePanel");
			Wire(et);
			Kit.AutoWire(ep);

			// settings
			GameObject sg = O("SettingsPanel", l, false);
			GameSettingPanel gs = sg.AddComponent<GameSettingPanel>();
			gs.Music = Slider("Music", sg, gs, "SetMusicVolume");
			gs.Sound = Slider("Sound", sg, gs, "SetSoundVolume");
			On("MusicButton", sg, gs, "MusicButtonClick");
			On("SoundButton", sg, gs, "SoundButtonClick");
			Kit.AutoWire(gs);

			// start-up offer: the paid one shows, the free one stays off (no URL to fetch)
			for (int i = 0; i < 2; i++)
			{
				GameObject bo = O(i == 0 ? "Banner" : "BannerFree", ui);
				GameObject bp = O("bannerPanel", bo, false);
				O("text1", bp).AddComponent<LocalizedUILabel>();
				O("text2", bp).AddComponent<LocalizedUILabel>();
				GameObject nn = O("noNet", bp, false), bt = Tex("button", bp);
				Tw<TweenScale>(nn);
				Tw<TweenAlpha>(O("blackScreen", bp, false));
				O("spinner", bp);
				MonoBehaviour b;
				if (i == 0) { BannerController c = bo.AddComponent<BannerController>(); c.Show = true; c.camera = cam; b = c; }
				else { BannerControllerFree c = bo.AddComponent<BannerControllerFree>(); c.camera = cam; c.URL = ""; b = c; }
				On(bt, b, i == 0 ? "BuyINAPPItemsCombo2" : "ShowPaidVersion");
				On("Close", nn, b, "closeNetFail");
				Wire(b);
			}

			// timed content lock
			timerContent tc = O("TimerContent", ui).AddComponent<timerContent>();
			O("ActiveButton", tc);
			tc.textTimer = O("TimerObj", tc, false).AddComponent<Text>();
			Wire(tc);

			Wire(ls);
			foreach (GameObject r in roots) r.SetActive(true);
		}
	}
}
