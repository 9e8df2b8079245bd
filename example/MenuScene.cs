/*
 * Builds the menu scene in code: every parentless object is recorded in roots and created
 * inactive, children are made under them, click and slider events are attached to methods by name,
 * and a last loop activates the roots in creation order. O, Add, Tex and Lbl create objects; On
 * and Slider attach events; Price and Tile make shop pieces. Wire fills a component's public
 * fields from descendants named like them before Kit.AutoWire fills the rest, so it must run after
 * those descendants exist.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	// The "menu" scene as the editor holds it. Built under inactive roots, then activated: all Awakes run, then Starts.
	public static class MenuScene
	{
		/// <summary>
		/// Static, so Build clears it first; it holds the parentless objects in creation order.
		/// </summary>
		static readonly List<GameObject> roots = new List<GameObject>();

		static GameObject O(string n, Object p = null, bool on = true, string tag = null)
		{
			// p may be a Transform, a GameObject or any other Component; anything else counts as
			// no parent.
			Transform t = p as Transform ?? (p as GameObject)?.transform ?? (p as Component)?.transform;
			// Roots are always created inactive, whatever on says, and are switched on by the last
			// loop of Build; children follow on.
			GameObject g = Kit.Obj(n, t, tag, on && t != null);
			if (t == null) roots.Add(g);
			return g;
		}
		static T Add<T>(string n, Object p = null, bool on = true) where T : Component => O(n, p, on).AddComponent<T>();
		static GameObject Tex(string n, Object p, bool on = true) => Add<UITexture>(n, p, on).gameObject;
		static UILabel Lbl(string n, Object p, string s = "") { UILabel l = Add<UILabel>(n, p); l.text = s; return l; }
		/// <summary>
		/// A texture object with only its name set.
		/// </summary>
		static Texture Art(string n) => new Texture { name = n };

		// A button: its UIEventTrigger runs the methods on click, as wired in the inspector.
		static GameObject On(GameObject g, MonoBehaviour t, params string[] m)
		{
			// The collider is added only when no UIEventTrigger is on the object yet; each method
			// name becomes a click delegate on t.
			if (g.GetComponent<UIEventTrigger>() == null) g.AddComponent<BoxCollider>();
			foreach (string s in m) Kit.OnClick(g, new EventDelegate(t, s));
			return g;
		}
		static GameObject On(string n, Object p, MonoBehaviour t, params string[] m) => On(O(n, p), t, m);

		static UISlider Slider(string n, Object p, MonoBehaviour t, string m)
		{
			UISlider s = Add<UISlider>(n, p);
			s.onChange.Add(new EventDelegate(t, m));
			return s;
		}

		// A price label filled from the store stand-in (0 no ads, 1 energy, 2 full pack).
		static void Price(Object p, int k)
		{
			LabelPrice lp = Add<LabelPrice>("Price", p);
			lp.gameObject.AddComponent<UILabel>();
			// Exactly one flag is set for k 0, 1 or 2; any other k sets none.
			lp.noads = k == 0; lp.energy = k == 1; lp.fullpack = k == 2;
			Kit.AutoWire(lp);
		}

		// Fields take the descendant named like them (nearest first); the rest get Kit.AutoWire's placeholders.
		static T Wire<T>(T c) where T : Component
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Transform t = Find(c.transform, f.Name);
				// A field is skipped when no descendant has its name or when it already holds an
				// object.
				if (t == null || f.GetValue(c) as Object != null) continue;
				// GameObject fields take the object itself and Component fields take GetComponent
				// of the field's type, null when that component is missing; fields of other types
				// are left alone here.
				if (f.FieldType == typeof(GameObject)) f.SetValue(c, t.gameObject);
				else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, t.GetComponent(f.FieldType));
			}
			return Kit.AutoWire(c);
		}
		static Transform Find(Transform p, string n)
		{
			// Direct children are checked first; after that each child's whole subtree is searched
			// in turn, so a deep match under an earlier child beats a shallower one under a later
			// child.
			foreach (Transform c in p) if (c.name == n) return c;
			foreach (Transform c in p) { Transform r = Find(c, n); if (r != null) return r; }
			return null;
		}

		// A shop tile named by its number, its price label the first label in it, bought on click.
		static T Tile<T>(int n, Object p, string price) where T : MonoBehaviour
		{
			// The tile's number is its name, its price is the label Price inside it, and a click
			// runs Buy.
			GameObject g = Tex(n.ToString(), p);
			Kit.Tween<TweenScale>(g);
			Lbl("Price", g, price);
			T s = g.AddComponent<T>();
			On(g, s, "Buy");
			return Kit.AutoWire(s);
		}

		public static void Build()
		{
			roots.Clear();
			Add<UnityIAPShop>("UnityIAPShop");
			Add<SoundPlayer>("SoundPlayer");
			Add<AudioSource>("Music", Add<MusicPlayer>("MusicPlayer"));
			MacMainMenu mac = Add<MacMainMenu>("MacMainMenu");
			mac.NeedThemeColor = mac.HasShadowLine = true;
			mac.ThemeColor = new Color32(255, 200, 0, 255);
			mac.FontSize = 42;
			mac.MenuFontStyle = MacMainMenu.enStyle.bold;
			Camera cam = O("Camera", null, true, "MainCamera").AddComponent<Camera>();
			NMenu nm = Add<NMenu>("NMenu");

			GameObject ui = O("UI Root");
			LevelSelect ls = Add<LevelSelect>("LevelSelect", ui);
			// LevelSelect carries the Main tag, as GAME_CONTROLLER does in the game scenes.
			ls.tag = "Main";
			// Energy tops out at 5 and starts at 3.
			ls._maxEnergy = 5;
			ls._startEnergy = 3;
			ls.iosAdMobMediation = true;
			ls.INAPP = true;
			ls.tempColor = new Color32(0, 255, 0, 255);
			ls.buyall = Art("buyall"); ls.fastdone = Art("fastdone"); ls.seeallend = Art("seeallend"); ls.back = Art("back");
			ls.gameObject.AddComponent<HoursSpent>();
			ls.gameObject.AddComponent<SecondsSpent>();
			Transform l = ls.transform;

			// main screen; Play swaps it for SelectPanel, which holds the level select screens and the shop
			GameObject sel = O("SelectPanel", l, false);
			nm.selectLevelMenu = new[] { sel };
			// The three main buttons call CustomePlayButtonClick, OnSettingsClick and
			// ShowShopFromMenu; each gets a GlobalSelect label with CurStateSelect 0, 1 or 2.
			nm.mainMenu = new[] { On("PlayButton", l, ls, "CustomePlayButtonClick"), On("SettingsButton", l, ls, "OnSettingsClick"), On("menuStoreButton", l, ls, "ShowShopFromMenu") };
			for (int i = 0; i < 3; i++)
			{
				GlobalSelect gl = Add<GlobalSelect>("Label", nm.mainMenu[i]);
				gl.gameObject.AddComponent<UILabel>().text = new[] { "Play", "Settings", "Store" }[i];
				gl.gameObject.AddComponent<TweenScale>().to = Vector3.one * 1.2f;
				gl.SceneType = GlobalSelect.enScene.menu;
				gl.CurStateSelect = i;
			}
			Add<LineOffLogo>("Logo", l);
			On(O("shopIcon", sel, false), ls, "ShowShop");
			On(O("menuBackButton", sel, false), ls, "OutMenu");
			Lbl("starsLabel", l);
			Lbl("crutchLabel", l);

			// mode choice
			GameObject ch = O("ChoicePanel", sel, false);
			On("StoryButton", ch, ls, "ChooseStory", "ShowMap");
			On("RunnersButton", ch, ls, "ChooseRunners", "ShowRunners");
			On("RagdollButton", ch, ls, "ChooseRagdoll", "ShowRunners");
			On("AchievesButton", ch, ls, "ShowAch");
			foreach (string s in new[] { "ChoosePanel", "ButtonMap", "ButtonAch", "Ragdoll" }) O(s, sel, false);

			// map: the level tiles named by number in level order; maps Street Port Roof Train Const in turn
			GameObject map = O("Map", sel, false);
			ls.levelsObject = map;
			for (int i = 1; i <= 18; i++)
			{
				GameObject t = Tex(i.ToString(), map);
				t.transform.localPosition = new Vector3(i * 0.2f, 0, 0);
				GameTypeActivator ga = t.AddComponent<GameTypeActivator>();
				// k cycles 0 to 4 with the tile number: tile 9 gives k 3, map 3 and GameType 1; k
				// 4 gives GameType 3, every other k 0; tile 18 gives k 2.
				int k = (i - 1) % 5;
				ga.map = (GameTypeActivator.Map)k;
				ga.GameType = k == 3 ? 1 : k == 4 ? 3 : 0;
				LevelEnabled le = t.AddComponent<LevelEnabled>();
				le.current = i;
				// next is one past the tile, 19 for the last.
				le.next = i + 1;
				TweenAlpha a = Kit.Tween<TweenAlpha>(t);
				a.from = 0.4f;
				// Tile 1 runs Level_1 as well as SelectLevel.
				if (i == 1) On(t, ls, "Level_1");
				On(t, le, "SelectLevel");
			}
			// the map's scroll bar and drag thumb follow each other
			ScrollViewBar sb = Add<ScrollViewBar>("ScrollBar", sel);
			// The bar reports to sb.OnBarChange and the thumb's slider to dt.OnChangePosition,
			// while each holds the other's control.
			UIProgressBar pb = sb.gameObject.AddComponent<UIProgressBar>();
			pb.onChange.Add(new EventDelegate(sb, "OnBarChange"));
			ScrollViewDragThumb dt = Add<ScrollViewDragThumb>("Thumb", sel);
			sb.slider = dt.gameObject.AddComponent<UISlider>();
			sb.slider.onChange.Add(new EventDelegate(dt, "OnChangePosition"));
			dt.bar = pb;

			// achievements, each named by its PlayerPrefs key
			GameObject ac = O("Achieves", sel, false);
			foreach (string s in new[] { "not die", "5000 run", "100 jump", "100 slide", "see all end", "back after week", "buy all", "fast done" })
				Tex(s, ac).AddComponent<Achievka>().lockTex = Art("locked");
			GameObject av = Tex("achiv", l);
			Kit.Tween<TweenScale>(av);
			Kit.Tween<TweenAlpha>(av);

			// heroes for Runners and Ragdoll, named by number, locked by stars and crutch; 6 is Santa
			GameObject rn = O("Runners", sel, false);
			// Hero i needs st[i-1] stars and cr[i-1] crutches: hero 4 needs 20 and 10, heroes 1
			// and 6 nothing.
			int[] st = { 0, 5, 10, 20, 30, 0 }, cr = { 0, 0, 5, 10, 20, 0 };
			Transform line = O("Heroes", rn).transform;
			for (int i = 1; i <= 6; i++)
			{
				GameObject h = Tex(i.ToString(), line);
				h.AddComponent<TweenScale>().to = Vector3.one * 1.2f;
				ChooseHeroLine c = h.AddComponent<ChooseHeroLine>();
				c.stars = st[i - 1];
				c.crutch = cr[i - 1];
				c.Santa = i == 6;
				// Heroes 2 to 6 get Stars and Crutch labels; hero 1 has none.
				if (i > 1) { c.starsLabel = Lbl("Stars", h); c.crutchLabel = Lbl("Crutch", h); }
				c.on = Art("on"); c.off = Art("off"); c.avatarOpen = Art("open"); c.avatarLock = Art("lock");
				c.child = Tex("Icon", h).GetComponent<UITexture>();
				c.locker = Tex("Locker", h);
				GameObject a = Tex("Avatar", h);
				a.AddComponent<TweenAlpha>().from = 0;
				c.avatarPos = a.AddComponent<TweenPosition>();
				On(h, c, "ButtonClick");
				Kit.AutoWire(c);
			}
			On("playModeButton", rn, ls, "Play_EnergyCheck").AddComponent<UISprite>();
			O("cupIcon", rn, false);

			// shops: this is the IAP build, so ShopINAPP shows; coins buy costumes, shoes, tricks; money buys product 0
			GameObject sh = O("Shop", sel, false);
			foreach (string s in new[] { "PanelClothes", "PanelShoes", "PanelTricks" }) O(s, sh);
			GameObject si = O("ShopINAPP", sel, false);
			On(O("shopBackButton", si, false), ls, "OutShop");
			On("ClothesTab", si, ls, "onClothesPanelClick");
			On("ShoesTab", si, ls, "onShoesPanelClick");
			On("TricksTab", si, ls, "onTricksPanelClick");
			On("StoreTab", si, ls, "onINAPPStorePanelClick");
			GameObject pc = O("PanelClothesINAPP", si), ps = O("PanelShoesINAPP", si), pt = O("PanelTricksINAPP", si), store = O("PanelStoreINAPP", si);
			O("PanelStoreINAPP_IOS", si, false);
			// Coin prices by index: costumes 1 and 2 take 60 and 120, shoes 1 and 2 take 100 and
			// 250, tricks 1 to 4 take 100, 200, 100 and 200.
			string[] prices = { "60", "120", "100", "250", "100", "200", "100", "200" };
			for (int i = 1; i <= 2; i++) { Tile<BuyCostume>(i, pc, prices[i - 1]); Tile<BuyShoes>(i, ps, prices[i + 1]); }
			for (int i = 1; i <= 4; i++)
			{
				AnimateTrick at = Tile<BuyTricks>(i, pt, prices[i + 3]).gameObject.AddComponent<AnimateTrick>();
				at.texture.Add(Art("trick" + i + "a"));
				at.texture.Add(Art("trick" + i + "b"));
				at.timer = 0.5f;
			}
			// real-money tiles: 1 no ads, 2 costume 3, 3 shoes 3
			GameObject[] home = { store, pc, ps };
			for (int i = 1; i <= 3; i++)
			{
				GameObject g = Tex(i.ToString(), home[i - 1]);
				Kit.Tween<TweenScale>(g);
				Price(g, 0);
				BuyINAPP b = Kit.AutoWire(g.AddComponent<BuyINAPP>());
				// On with no method names only adds the collider; the click calls BuyINAPPItemsAds
				// with the tile's own Id, and each of these tiles gets a LabelPrice with the noads
				// flag.
				Kit.OnClick(On(g, b), new EventDelegate(() => b.BuyINAPPItemsAds(b.Id)));
			}
			On("RestoreButton", store, ls, "RestorePur");
			GameObject coins = O("PanelCoins", si, false);
			Lbl("yourCoins", coins);
			Lbl("yourCoinsINAPP", coins);

			// pop-ups
			GameObject w = O("warning", l, false);
			Kit.Tween<TweenScale>(w);
			On("Close", w, ls, "CloseWarning");
			On("NoAdsButton", l, ls, "ShowNoAdsPanel");
			GameObject na = O("NoAdsPanel", l);
			// The no-ads panel's Buy goes to LevelSelect and carries the no-ads price label.
			Price(On("Buy", na, ls, "BuyINAPPItemsAds"), 0);
			On("Close", na, ls, "CloseNoAdsPanel");
			GameObject fs = O("FullScreenPanel", l);
			On("Close", fs, ls, "CloseFSPanel");

			// energy counter with its add-energy button, and the low-energy panel
			GameObject es = O("EnergySlider", l, true, "EnergySlider");
			EnergyMenuPanel ep = es.AddComponent<EnergyMenuPanel>();
			ep.energyLabel = Lbl("EnergyLabel", es);
			ep.energyLabel.tag = "EnergyLabel";
			GameObject add = On(Tex("AddEnergy", es), ep, "PressButton");
			add.AddComponent<MenuAddEnergyButton>();
			ep.button = add.GetComponent<UITexture>();
			ls.ObjSliderEnergy = es;
			EnergyTimerController et = Add<EnergyTimerController>("lowEnergyPanel", l, false);
			// The menu's energy counter and low-energy panel reference each other; the panel
			// starts inactive.
			GameObject lp = ep.lowEnergyPanel = et.gameObject;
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
			// FullScreenPanel's Buy goes to the energy timer controller's full-pack purchase and
			// carries the full-pack price.
			Price(On("Buy", fs, et, "BuyINAPPItemsFullPack"), 2);
			O("noNet", lp, false);
			On("Close", lp, et, "ClosePanel");
			// Wire(et) comes after its children exist; timer, under circleTimerPanel, is found as
			// a grandchild.
			Wire(et);
			Kit.AutoWire(ep);

			// settings, opened over the main screen
			GameSettingPanel gs = Add<GameSettingPanel>("SettingsPanel", l, false);
			GameObject sg = gs.gameObject;
			// The Settings button gets a second click delegate that opens this panel; Back gets
			// one that hides it.
			Kit.OnClick(nm.mainMenu[1], new EventDelegate(() => sg.SetActive(true)));
			gs.Music = Slider("Music", sg, gs, "SetMusicVolume");
			gs.Sound = Slider("Sound", sg, gs, "SetSoundVolume");
			On("MusicButton", sg, gs, "MusicButtonClick");
			On("SoundButton", sg, gs, "SoundButtonClick");
			Kit.OnClick(On("Back", sg, ls, "OutMenu"), new EventDelegate(() => sg.SetActive(false)));
			Kit.AutoWire(gs);

			// start-up offer: the paid one shows; the free one stays off and has no URL to fetch
			for (int i = 0; i < 2; i++)
			{
				GameObject bo = O(i == 0 ? "Banner" : "BannerFree", ui);
				GameObject bp = O("bannerPanel", bo, false);
				Add<LocalizedUILabel>("text1", bp);
				Add<LocalizedUILabel>("text2", bp);
				O("spinner", bp);
				GameObject nn = O("noNet", bp, false), bt = Tex("button", bp);
				Kit.Tween<TweenScale>(nn);
				Kit.Tween<TweenAlpha>(O("blackScreen", bp, false));
				MonoBehaviour b;
				// Only the paid banner is set to show; both controllers get the scene camera.
				if (i == 0) { BannerController c = bo.AddComponent<BannerController>(); c.Show = true; c.camera = cam; b = c; }
				else { BannerControllerFree c = bo.AddComponent<BannerControllerFree>(); c.camera = cam; c.URL = ""; b = c; }
				On(bt, b, i == 0 ? "BuyINAPPItemsCombo2" : "ShowPaidVersion");
				On("Close", nn, b, "closeNetFail");
				// Wire uses b's runtime type, so the concrete banner controller's fields are
				// filled.
				Wire(b);
			}

			// timed content lock
			timerContent tc = Add<timerContent>("TimerContent", ui);
			// The one button runs Set and timerActivate on the timer content.
			On("ActiveButton", tc, tc, "Set", "timerActivate");
			tc.textTimer = Add<Text>("TimerObj", tc, false);
			Wire(tc);

			// result panel switching normal / ragdoll score panels, shown on demand
			Switcher sw = Add<Switcher>("Switcher", ui, false);
			GameObject rs = O("RagdollScorePanel", sw);
			Kit.Tween<TweenAlpha>(rs); Kit.Tween<TweenPosition>(rs); Kit.Tween<TweenRotation>(rs); Kit.Tween<TweenScale>(rs);
			O("NormalPanel", sw, false);
			O("RagdollPanel", sw, false);
			Wire(sw);

			// LevelSelect is wired last, once every descendant under it exists.
			Wire(ls);
			Add<GlobalMenuSetting>("GlobalMenuSetting");
			// Roots wake in creation order, starting with UnityIAPShop.
			foreach (GameObject r in roots) r.SetActive(true);
		}
	}
}
