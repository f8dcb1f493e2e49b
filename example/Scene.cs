// The scene Unity would load, built in code: the Setup object, the UI root with its screens, the
// game object with the event-mode ghost, the objects the scripts find by name and the prefabs,
// with the fields a scene wires. Art stays blank. Open/Change/Send/Show are the example's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;
using WrapMode = tk2dSpriteAnimationClip.WrapMode;

public static class Scene
{
	public static UISpriteMgr UIRoot { get; private set; }

	// Builds everything anew; call Engine.Reset() first to run it again.
	public static void Build()
	{
		// GameData first: its Awake builds the tables and loads the save.
		var _ = Singleton<GameData>.Instance;

		Add(new GameObject("Setup").AddComponent<Setup>().Title, typeof(UISprite));
		new GameObject("Camera").AddComponent<UICamera>();

		UISpriteMgr ui = UIRoot = new GameObject("UIRoot").AddComponent<UISpriteMgr>();
		ui.bgmMain = Sound("bgm_main");
		ui.bgmHard = Sound("bgm_hard");
		ui.bgmChina = Sound("bgm_china");
		ui.bgmWinter = Sound("bgm_winter");
		Add(ui.GameUI, typeof(GameUIManager));
		Add(ui.OverUI, typeof(ResultPopupManager));
		Add(ui.revivePopupUI, typeof(RevivePopupManager));
		Add(ui.connectPopup, typeof(ConnectPopupManager));
		Add(ui.PetShopUI, typeof(PetShopManager));
		Add(ui.eventButton, typeof(AnimationManager), typeof(UISprite), typeof(EventButtonManager));
		Add(ui.eventButtonNew, typeof(NewEffectManager));
		Add(ui.eventModeButton, typeof(AnimationManager), typeof(UISprite));
		var result = Add(ui.eventModeResultUI, typeof(EventModeResultManager)).GetComponent<EventModeResultManager>();
		Add(result.wispIconAnimation.gameObject, typeof(UISprite));
		Add(result.wispGetEffect, typeof(AnimationManager), typeof(UISprite));
		Add(result.retryButton, typeof(UISprite));
		Add(result.resultTitle, typeof(UISprite));
		// The main screen is shown by the first frame (GameData starts on UI_START); the rest wait.
		foreach (GameObject go in new[] { ui.MainUI, ui.GameUI, ui.OverUI, ui.revivePopupUI, ui.eventModeResultUI,
			ui.connectPopup, ui.PetShopUI, ui.eventButtonNew, ui.effectWave, ui.effectHardMode, ui.effectNight })
		{
			go.SetActive(false);
		}

		var game = new GameObject("GameMgr");
		game.AddComponent<AudioSource>();
		GameMgr gm = game.AddComponent<GameMgr>();
		gm.SoundBuy = Sound("sound_buy");
		GameObject ghost = gm.virginghost;
		ghost.name = "Virginghost";
		ghost.SetActive(false);
		ghost.AddComponent<tk2dSprite>();
		// Step clips raise event 1 (step sound) on a frame; the drop clip raises 2 (the fall).
		ghost.AddComponent<tk2dSpriteAnimator>().clips = new[] {
			Clip("virginghost_idle", WrapMode.Loop, 4, -1, 0), Clip("virginghost_left", WrapMode.Once, 4, 1, 1),
			Clip("virginghost_right", WrapMode.Once, 4, 1, 1), Clip("virginghost_eventmode_drop", WrapMode.Once, 6, 2, 2) };
		ghost.AddComponent<AudioSource>().clip = Sound("sound_step");
		VirginghostMove move = ghost.AddComponent<VirginghostMove>();
		move.DropSound = Sound("sound_drop");
		move.ClearSound = Sound("sound_clear");

		Prefab("ExitPopup", typeof(ExitManager));
		var exit = Prefab("ExitPromotionPopup", typeof(ExitPromotionPopupManager)).GetComponent<ExitPromotionPopupManager>();
		Add(exit.promotionAnimation, typeof(AnimationManager), typeof(UISprite));
		Add(exit.saveButton, typeof(UISprite));
		Prefab("GemShop", typeof(GemShopManager));
		Prefab("unlockAnimationPopupPrefab", typeof(UnlockAnimationPopupManager));
		Prefab("STAIRS", typeof(StairsSkinPopupManager));
		foreach (string name in new[] { "NOTIFICATION", "CoinShop", "PromotionPanel", "AttendPopup", "RestorePopup",
			"SavePopup", "RewardPanel", "UnlockRewardPopup", "FullEffect" })
		{
			Prefab(name);
		}

		var shop = Prefab("MapShop", typeof(MapShopManager)).GetComponent<MapShopManager>();
		Add(shop.coinLabel, typeof(UILabel), typeof(TweenColor));
		Add(shop.gemLabel, typeof(UILabel), typeof(TweenColor));
		Add(shop.MapCoinBuyLabel, typeof(UILabel));
		foreach (GameObject go in new[] { shop.mapCharacterIcon1, shop.mapCharacterIcon2, shop.mapCharacterIcon3,
			shop.mapShopSale, shop.mapBGM, shop.ShopMapTop })
		{
			Add(go, typeof(UISprite));
		}
		Add(shop.ShopMapTopDragon, typeof(DragonModeUIManager));
		Add(shop.ShopMapTopStage, typeof(BattleModeUIManager));
		Add(shop.ShopMapTopTeam, typeof(ShopTeamModeUIManager));
		shop.mapBuyPanel.SetActive(false);
		shop.mapShopCoinOn.SetActive(false);
		// The shop's arrows, select button and coin label, which the script finds by name.
		Child(shop.gameObject, "map_left_on", typeof(TweenAlpha));
		Child(shop.gameObject, "map_right_on", typeof(TweenAlpha));
		Child(shop.gameObject, "map_select", typeof(UISprite));
		Child(shop.gameObject, "map_coin", typeof(UILabel));

		var mode = Prefab("SelectMode", typeof(SelectModeManager)).GetComponent<SelectModeManager>();
		Add(mode.coinLabel, typeof(UILabel));
		Add(mode.gemLabel, typeof(UILabel));
		foreach (GameObject go in new[] { mode.ModeSelect, mode.modeCharacterIcon1, mode.modeCharacterIcon2,
			mode.modeCharacterIcon3, mode.ShopModeTop })
		{
			Add(go, typeof(UISprite));
		}
		Add(mode.ShopModeTopDragon, typeof(DragonModeUIManager));
		Add(mode.ShopModeTopStage, typeof(BattleModeUIManager));
		Add(mode.ShopModeTopTeam, typeof(ShopTeamModeUIManager));

		var egg = Prefab("EventEggPopup", typeof(EventEggPopupManager)).GetComponent<EventEggPopupManager>();
		foreach (GameObject go in new[] { egg.egg, egg.completeCell, egg.brokenButton, egg.weekText })
		{
			Add(go, typeof(UISprite));
		}
		Add(egg.EggBrokenPopup, typeof(EventEggBrokenPopupManager)).SetActive(false);
		for (int i = 1; i <= 7; i++)
		{
			GameObject day = Child(egg.gameObject, "day" + i);
			egg.dailyEggList.Add(new EventEggPopupManager.DailyEggInfo {
				on = Art(Child(day, "on"), "ui_event_cell_on"), complete = Art(Child(day, "complete"), "ui_event_cell_complete"),
				melon = Child(day, "melon", typeof(UISprite)), check = Art(Child(day, "check"), "ui_event_check") });
		}

		var eventMode = Prefab("EventModePopup", typeof(EventModePopupManager)).GetComponent<EventModePopupManager>();
		Add(eventMode.wispIconAnimation.gameObject, typeof(UISprite));

		var cell = Prefab("StageModeCell", typeof(StageModeCellManager)).GetComponent<StageModeCellManager>();
		Add(cell.cell, typeof(UISprite));
		for (int i = 1; i <= 3; i++)
		{
			cell.starList.Add(Child(cell.gameObject, "star" + i));
		}
	}

	// The stage cell, a widget of a stage list this code does not hold: under the UI root, its
	// init with LEVEL INDEX ISLOCK STARS, a frame. A second open replaces the first.
	public static GameObject Open(string screen, params string[] args)
	{
		if (screen != "StageModeCell" || args.Length != 4)
		{
			Console.WriteLine("Only StageModeCell LEVEL INDEX ISLOCK STARS opens here; the game opens its screens itself");
			return null;
		}
		GameObject open = GameObject.Find(screen + "(Clone)");
		if (open != null)
		{
			open.SetActive(false);
			Object.Destroy(open);
		}
		GameObject go = Object.Instantiate(UIRoot.getPrefab(screen), UIRoot.transform);
		go.SetActive(true);
		go.GetComponent<StageModeCellManager>().initStageModeCell(int.Parse(args[0]), int.Parse(args[1]),
			index => Console.WriteLine("Stage cell selected: " + index), bool.Parse(args[2]), int.Parse(args[3]));
		Engine.Frame();
		return go;
	}

	// Asks the game for a screen as its own code does: UIScene with ChangeUI, then the frame that
	// opens it and the next, whose Start of the new screen Unity runs before any tap reaches it.
	public static void Change(GameData.UI_SCENE scene)
	{
		Singleton<GameData>.Instance.UIScene = scene;
		Singleton<GameData>.Instance.ChangeUI = true;
		Engine.Frame();
		Engine.Frame();
	}

	// GameObject.Find(name).SendMessage(method, arg), arg converted to the receiving method's
	// parameter type (null when absent), then a frame so Destroy lands.
	public static void Send(string objectName, string method, string arg)
	{
		GameObject go = GameObject.Find(objectName);
		if (go == null)
		{
			Console.WriteLine("No active object named " + objectName);
			return;
		}
		MethodInfo m = arg == null ? null : Object.FindObjectsOfType<MonoBehaviour>().Where(c => c.gameObject == go)
			.SelectMany(c => Methods(c.GetType())).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1);
		Type p = m == null ? typeof(string) : m.GetParameters()[0].ParameterType;
		object value = arg == null || p == typeof(string) ? arg
			: p.IsEnum ? Enum.Parse(p, arg) : Convert.ChangeType(arg, p, CultureInfo.InvariantCulture);
		go.SendMessage(method, value);
		Engine.Frame();
	}

	// Active objects by hierarchy (top-level ones, the UI root's screens, clones, those showing a
	// sprite or text, tk2d sprites with their place), then the player's counts and the save's values.
	public static string Show()
	{
		var text = new StringBuilder();
		GameObject[] active = Object.FindObjectsOfType<GameObject>();
		foreach (GameObject go in active.Where(g => g.transform.parent == null))
		{
			Print(text, go, active, 0, "");
		}
		UserData user = Singleton<UserData>.Instance;
		text.AppendLine("coins " + user.coinCount + ", gems " + user.gemCount + ", crystals " + user.crystalCount);
		foreach (SaveData.SAVE_DATA key in Enum.GetValues(typeof(SaveData.SAVE_DATA)))
		{
			string value = Singleton<SaveData>.Instance.getData(key);
			if (value != null) text.AppendLine("save " + key + " = " + value);
		}
		return text.ToString();
	}

	// Objects not shown put their name before their children's ("day1/melon").
	static void Print(StringBuilder text, GameObject go, GameObject[] active, int indent, string path)
	{
		UISprite sprite = go.GetComponent<UISprite>();
		UILabel label = go.GetComponent<UILabel>();
		tk2dSprite tk2d = go.GetComponent<tk2dSprite>();
		string what = sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName) ? " [" + sprite.spriteName + "]"
			: label != null && label.enabled && !string.IsNullOrEmpty(label.text) ? " \"" + label.text + "\""
			: tk2d != null ? " [" + tk2d.spriteName + "] at " + go.transform.position + (go.transform.localScale.x < 0 ? ", flipped" : "") : null;
		bool shown = what != null || go.transform.parent == null || go.transform.parent == UIRoot.transform || go.name.EndsWith("(Clone)");
		if (shown) text.AppendLine(new string(' ', indent * 2) + path + go.name + what);
		foreach (GameObject child in active.Where(c => c.transform.parent == go.transform))
		{
			Print(text, child, active, shown ? indent + 1 : indent, shown ? "" : path + go.name + "/");
		}
	}

	static IEnumerable<MethodInfo> Methods(Type type)
	{
		for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				yield return m;
			}
		}
	}

	static GameObject Add(GameObject go, params Type[] components)
	{
		MethodInfo add = typeof(GameObject).GetMethod("AddComponent");
		foreach (Type t in components) add.MakeGenericMethod(t).Invoke(go, null);
		return go;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return Add(go, components);
	}

	// Inactive, wired, listed in the UI root's prefabList; Instantiate deep-clones it.
	static GameObject Prefab(string name, params Type[] components)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		UIRoot.prefabList.Add(go);
		return Add(go, components);
	}

	// A fixed sprite, so that show tells the calendar's marks apart.
	static GameObject Art(GameObject go, string spriteName)
	{
		go.AddComponent<UISprite>().spriteName = spriteName;
		return go;
	}

	static AudioClip Sound(string name)
	{
		return new AudioClip { name = name };
	}

	static tk2dSpriteAnimationClip Clip(string name, WrapMode wrap, int frames, int eventFrame, int eventInt)
	{
		var clip = new tk2dSpriteAnimationClip { name = name, fps = 10f, wrapMode = wrap, frames = new tk2dSpriteAnimationFrame[frames] };
		for (int i = 0; i < frames; i++)
		{
			clip.frames[i] = new tk2dSpriteAnimationFrame { triggerEvent = i == eventFrame, eventInt = i == eventFrame ? eventInt : 0 };
		}
		return clip;
	}
}
