/*
 * Drives the exit dialogs, the map shop, the mode select screen, stage mode cells and sound
 * messages by sending taps to them by name, then checks the labels, sprites, panels, saved fields
 * and printed output they leave behind. Each screen exists as a clone object, so the helpers add
 * "(Clone)" to a screen name: Find<MapShopManager>("MapShop") looks up "MapShop(Clone)". Several
 * tests change a field and then check it again after Start. A bare Output() call empties earlier
 * output, so the next check sees only what the following steps print.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using MAP = GameData.MAP_ID;
using MODE = GameData.MODE_ID;
using CHAR = GameData.CHAR_ID;
using UI_SCENE = GameData.UI_SCENE;

public class ScreenTests : GameTest
{
	static T Find<T>(string screen) { return GameObject.Find(screen + "(Clone)").GetComponent<T>(); }
	static bool Exists(string screen) { return GameObject.Find(screen + "(Clone)") != null; }
	static string Sprite(GameObject go) { return go.GetComponent<UISprite>().spriteName; }
	/// <summary>
	/// The handler is invoked with a null argument, so only parameterless handlers are reached this
	/// way.
	/// </summary>
	static void Tap(string screen, string method) { Scene.Send(screen + "(Clone)", method, null); }
	static MapShopManager Shop { get { return Find<MapShopManager>("MapShop"); } }
	static SelectModeManager Mode { get { return Find<SelectModeManager>("SelectMode"); } }
	static ExitPromotionPopupManager Promo { get { return Find<ExitPromotionPopupManager>("ExitPromotionPopup"); } }
	static void Map(string arrow) { Tap("MapShop", "onMapShop" + arrow + "ButtonTouch"); }
	/// <summary>
	/// Sets the mode before the wanted one and presses right, so the screen lands on the mode that
	/// follows: ModeTo(MODE.TEAM) shows NORMAL because the list wraps past its end.
	/// </summary>
	static void ModeTo(MODE before) { Data.SelectMode = before; Tap("SelectMode", "onSelectModeRightButtonTouch"); }
	/// <summary>
	/// Advances one frame after the exit request, before the caller looks for the popup.
	/// </summary>
	static void Exit() { Scene.Send("Setup", "showExitPopup", null); Engine.Frame(); }
	static void OpenShop() { Scene.Change(UI_SCENE.UI_MAP_SHOP); }
	static void OpenModes() { Scene.Change(UI_SCENE.UI_SELECT_MODE); }

	[Fact]
	public void ExitOpensThePromotionDialogWhoseNoWaitsHalfASecondThenShowsTheMainScreen()
	{
		// Turned off first, so the last check proves that closing the dialog turns the main screen
		// back on.
		UI.MainUI.SetActive(false);
		Exit();
		// This first No arrives before half a second has passed and is ignored, so the popup is
		// still there; after Engine.Run(0.5f) the same tap closes it.
		Tap("ExitPromotionPopup", "onSelectNoButton");
		Assert.True(Exists("ExitPromotionPopup"));
		Engine.Run(0.5f);
		Tap("ExitPromotionPopup", "onSelectNoButton");
		Assert.False(Exists("ExitPromotionPopup"));
		Assert.True(UI.MainUI.activeSelf);
		Assert.DoesNotContain("Exception", Output());
	}

	[Fact]
	public void PromotionDialogLayoutFollowsTheIconAndItsArtAndStorePageTheLanguage()
	{
		// With no promotion icon saved, the small layout appears with the English temple art, and
		// Download opens the first store page.
		Exit();
		Assert.True(Promo.smallBg.activeSelf);
		Assert.False(Promo.bg.activeSelf || Promo.savePanel.activeSelf);
		Assert.Equal("ui_exit_temple_title_en", Promo.promotionTitle.spriteName);
		Tap("ExitPromotionPopup", "onSelectDownloadButton");
		Assert.Contains("Analytics: promotion exit_download\nDevice: store page com.pelrobex.InfiniteTemple", Output());

		// With the promotion icon saved and a Korean start, the large layout appears with the save
		// panel, the second game's art and "_kr" sprites.
		Saved(SaveData.SAVE_DATA.ICON, "{\"IS_SHOW_EXIT_PROMOTION\":true}");
		Start("ko");
		Exit();
		Assert.True(Promo.bg.activeSelf && Promo.savePanel.activeSelf && !Promo.smallBg.activeSelf);
		Assert.Equal("ui_exit_train_title_kr", Promo.promotionTitle.spriteName);
		Assert.StartsWith("ui_exit_train", Sprite(Promo.promotionAnimation));
		Assert.Equal("ui_setting_save_kr", Sprite(Promo.saveButton));
		Tap("ExitPromotionPopup", "onSelectDownloadButton");
		Assert.Contains("store page com.pelrobex.InfiniteTrain", Output());
	}

	[Fact]
	public void PromotionDialogYesQuitsAndSaveOpensTheSavePopupOnlyOnline()
	{
		Exit();
		Tap("ExitPromotionPopup", "onSelectYesButton");
		Assert.Contains("Application.Quit", Output());
		// Offline, Save opens nothing; the same tap online opens the save popup.
		Application.internetReachability = NetworkReachability.NotReachable;
		Tap("ExitPromotionPopup", "onSelectSaveButton");
		Assert.False(Exists("SavePopup"));
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Tap("ExitPromotionPopup", "onSelectSaveButton");
		Assert.True(Exists("SavePopup"));
	}

	[Fact]
	public void SisterGameReportedInstalledOpensThePlainExitDialogOnlyWithThePromotionIcon()
	{
		// Without the promotion icon, a report that the sister game is installed still leaves the
		// promotion dialog in place.
		Scene.Send("Setup", "setIsInstallInfiniteTrain", "true");
		Exit();
		Assert.True(Exists("ExitPromotionPopup"));

		Saved(SaveData.SAVE_DATA.ICON, "{\"IS_SHOW_EXIT_PROMOTION\":true}");
		Start();
		Scene.Send("Setup", "setIsInstallInfiniteTrain", "true");
		Exit();
		ExitManager exit = Find<ExitManager>("ExitPopup");
		Assert.Equal("Quit", exit.titleLabel.text);
		Assert.Equal("Do you want to quit the game?", exit.descriptionLabel.text);
		Assert.True(exit.exitPanel.activeSelf && !exit.exitText.activeSelf);
		// Empties earlier output so the next check sees only what the No tap prints.
		Output();
		Tap("ExitPopup", "onSelectNoButton");
		Assert.Contains("Main screen", Output());
		Assert.False(Exists("ExitPopup"));
	}

	[Fact]
	public void MapShopOpensWithCountsAndScoreAndItsShopButtons()
	{
		User.coinCount = 1234;
		User.gemCount = 56;
		User.BestScore = 77;
		OpenShop();
		Assert.Equal("1234", Shop.coinLabel.GetComponent<UILabel>().text);
		Assert.Equal("56", Shop.gemLabel.GetComponent<UILabel>().text);
		Assert.Equal("77", Shop.mapShopBestLabel.text);
		// With no map bought, the select button shows the plain select sprite for the default map.
		Assert.Equal("ui_button_select", Sprite(GameObject.Find("map_select")));
		Tap("MapShop", "onSelectGemShop");
		Tap("MapShop", "onSelectCoinShop");
		Assert.True(Exists("GemShop") && Exists("CoinShop"));
		Assert.DoesNotContain("Exception", Output());
	}

	[Fact]
	public void MapArrowsClampAtBothEndsAndSkipTheArcadeMapWhileLocked()
	{
		OpenShop();
		// From the default map, right gives CITY. At BEACH, left stays at BEACH because it is the
		// first map. From WINTER, left skips the locked ARCADE and lands on DESERT, and right goes
		// back to WINTER. Once ARCADE is owned, left from WINTER stops on it.
		Map("Right");
		Assert.Equal(MAP.MAP_CITY, Data.SelectMap);
		Data.SelectMap = MAP.MAP_BEACH;
		Map("Left");
		Assert.Equal(MAP.MAP_BEACH, Data.SelectMap);
		Data.SelectMap = MAP.MAP_WINTER;
		Map("Left");
		Assert.Equal(MAP.MAP_DESERT, Data.SelectMap);
		Map("Right");
		Assert.Equal(MAP.MAP_WINTER, Data.SelectMap);
		User.mapDictionary[MAP.MAP_ARCADE] = true;
		Map("Left");
		Assert.Equal(MAP.MAP_ARCADE, Data.SelectMap);
	}

	[Fact]
	public void OwnedMapIsSelectedSavedAndTheShopClosed()
	{
		User.mapDictionary[MAP.MAP_JUNGLE] = true;
		OpenShop();
		Map("Left");
		Tap("MapShop", "onMapSelectButtonTouch");
		Assert.False(Exists("MapShop"));
		Assert.Contains("Main screen", Output());
		// Selecting the map also sets the jungle music path.
		Assert.Equal("map/sound_jungle", Data.soundName);
		Start();
		Assert.Equal(MAP.MAP_JUNGLE, User.selectedMapID);
	}

	[Fact]
	public void BuyWithEnoughCoinsConfirmsPaysUnlocksAndShowsTheMapOwned()
	{
		// Exactly the map's price, so the purchase leaves 0 coins.
		User.coinCount = 5000;
		OpenShop();
		Map("Left");
		Assert.Equal("ui_button_coin_buy", Sprite(GameObject.Find("map_select")));
		Assert.Equal("5000", Shop.MapCoinBuyLabel.GetComponent<UILabel>().text);
		Assert.Equal("ui_character_sale60", Sprite(Shop.mapShopSale));
		Tap("MapShop", "onMapSelectButtonTouch");
		Assert.True(Shop.mapBuyPanel.activeSelf);
		Tap("MapShop", "onMapBuyButton");
		Assert.False(Shop.mapBuyPanel.activeSelf);
		Assert.Equal(0, User.coinCount);
		Assert.Contains("Analytics: use coin coin_map 11", Output());
		// The purchase sound plays only after a delay, so the clock is run past one second before
		// it is checked.
		Engine.Run(1.1f);
		Assert.Contains("play once sound_buy", Output());
		Assert.Equal("ui_button_select", Sprite(GameObject.Find("map_select")));
		Start();
		Assert.True(User.mapDictionary[MAP.MAP_JUNGLE]);
		Assert.Equal(0, User.coinCount);
	}

	[Fact]
	public void BuyWithTooFewCoinsOpensTheCoinShopAndBuysNothing()
	{
		// One coin short of the 5000 price: the tap opens the coin shop instead of the buy panel,
		// and nothing changes.
		User.coinCount = 4999;
		OpenShop();
		Map("Left");
		Tap("MapShop", "onMapSelectButtonTouch");
		Assert.True(Exists("CoinShop"));
		Assert.False(Shop.mapBuyPanel.activeSelf);
		Assert.Equal(4999, User.coinCount);
		Assert.False(User.mapDictionary[MAP.MAP_JUNGLE]);
	}

	[Fact]
	public void ChinaAndWinterShowTheMusicBadgeInTheLanguage()
	{
		// The badge sprite carries the language suffix, "en" or "ko". One step further right, the
		// next map has no badge and the badge object is hidden.
		OpenShop();
		Data.SelectMap = MAP.MAP_CHINA;
		Map("Left");
		Assert.Equal("ui_bgm_en", Sprite(Shop.mapBGM));
		Start("ko");
		OpenShop();
		Data.SelectMap = MAP.MAP_WINTER;
		Map("Right");
		Assert.Equal("ui_bgm_ko", Sprite(Shop.mapBGM));
		Map("Right");
		Assert.False(Shop.mapBGM.activeSelf);
	}

	[Fact]
	public void ClosingTheStairsSkinPopupRefreshesTheGame()
	{
		OpenShop();
		Tap("MapShop", "onSelectStairsSkinButton");
		// Empties the output so the check sees only what closing the skin popup prints.
		Output();
		Tap("STAIRS", "onSelectClose");
		Assert.Contains("Game set: NORMAL, city", Output());
		Assert.False(Exists("STAIRS"));
	}

	[Fact]
	public void ScorePanelShowsEachModesRecord()
	{
		Data.SelectMode = MODE.TIME_ATTACK;
		// The time score is read as hundredths of a second: 6005 gives 60.05 seconds, shown as
		// "1:00.05".
		User.TimeScore = 6005;
		OpenShop();
		Assert.Equal("1:00.05", Shop.mapShopBestLabel.text);
		Data.SelectMode = MODE.RELAY;
		User.relayBest = 4;
		Tap("MapShop", "onSelectClose");
		OpenShop();
		// relayBest counts from 1: the fourth relay entry is the boxer's second skin.
		Assert.Equal(Data.CharacterPath[CHAR.CHAR_BOXER].skinList[1].aniName.iconName, Shop.MapShopRelayLevelIcon.spriteName);
		// The shop is closed and reopened for each mode so that it reads the new mode. Only that
		// mode's top panel is active, and the best score label is disabled.
		foreach (MODE mode in new[] { MODE.DRAGON, MODE.BATTLE, MODE.TEAM })
		{
			Data.SelectMode = mode;
			Tap("MapShop", "onSelectClose");
			OpenShop();
			Assert.Equal(mode == MODE.DRAGON, Shop.ShopMapTopDragon.activeSelf);
			Assert.Equal(mode == MODE.BATTLE, Shop.ShopMapTopStage.activeSelf);
			Assert.Equal(mode == MODE.TEAM, Shop.ShopMapTopTeam.activeSelf);
			Assert.False(Shop.mapShopBestLabel.enabled);
		}
		Assert.DoesNotContain("Exception", Output());
	}

	[Fact]
	public void ModeSelectWrapsNamesTheModeSavesTheChoiceAndCloses()
	{
		// Starts in Korean so the mode name label shows the Korean text.
		Start("ko");
		OpenModes();
		Assert.Equal("일반 모드", Mode.ModeNameLabel.text);
		Tap("SelectMode", "onSelectModeLeftButtonTouch");
		Assert.Equal(MODE.TEAM, Data.SelectMode);
		ModeTo(MODE.TEAM);
		Assert.Equal(MODE.NORMAL, Data.SelectMode);
		ModeTo(MODE.NORMAL);
		Tap("SelectMode", "onModeSelectButtonTouch");
		Assert.False(Exists("SelectMode"));
		Assert.Contains("Main screen", Output());
		Start();
		Assert.Equal(MODE.TIME_ATTACK, User.selectedModeID);
	}

	[Fact]
	public void HardIsLockedByItsIconAndDragonAndTeamByTheCharacterCount()
	{
		// Owns the first 30 characters in enum order; the character-count locks below compare
		// against this number.
		foreach (var id in Enum.GetValues(typeof(CHAR)).Cast<CHAR>().Take(30))
		{
			User.charDictionary[id] = true;
		}
		OpenModes();
		ModeTo(MODE.MEGAVOLT);
		// The mode after MEGAVOLT stays locked and its label shows 300 until the hard mode icon is
		// set.
		Assert.True(Mode.ModeHardPanel.activeSelf && Mode.ModeSelectLock.activeSelf);
		Assert.Equal("300", Mode.ModeSelectLabel.text);
		User.iconDictionary[GameData.ICON_ID.UNLOCK_MODE_HARD] = true;
		ModeTo(MODE.MEGAVOLT);
		Assert.False(Mode.ModeSelectLock.activeSelf || Mode.ModeHardPanel.activeSelf);

		ModeTo(MODE.TORCH);
		Assert.False(Mode.ModeSelectLock.activeSelf || Mode.ModeDragonPanel.activeSelf);
		// The mode after BATTLE needs 50 characters: 30 owned gives "30/50" and a gauge filled to
		// 0.6.
		ModeTo(MODE.BATTLE);
		Assert.True(Mode.ModeSelectLock.activeSelf && Mode.ModeDragonPanel.activeSelf);
		Assert.Equal("30/50", Mode.ModeDragonGaugeLabel.text);
		Assert.Equal(0.6f, Mode.ModeDragonGauge.fillAmount, 3);
		// Removing the boxer drops the count to 29, below the 30 needed by the mode after TORCH,
		// which ModeTo(MODE.TORCH) at 269 showed as unlocked with 30.
		User.charDictionary[CHAR.CHAR_BOXER] = false;
		ModeTo(MODE.TORCH);
		Assert.Equal("29/30", Mode.ModeDragonGaugeLabel.text);
	}

	[Fact]
	public void ModeTurnsOnItsEffectAndSwitchesTheMusicOnlyWhenItsTypeChanges()
	{
		// Empties the output so the music checks see only what the mode changes print.
		OpenModes();
		Output();
		ModeTo(MODE.TIME_ATTACK);
		Assert.True(UI.effectWave.activeSelf);
		ModeTo(MODE.MEGAVOLT);
		Assert.False(UI.effectWave.activeSelf);
		Assert.True(UI.effectHardMode.activeSelf);
		Assert.Contains("play bgm_hard", Output());
		ModeTo(MODE.HARD);
		Assert.Contains("play bgm_main", Output());
		ModeTo(MODE.STAGE);
		Assert.True(UI.effectNight.activeSelf);
		// Moving from the mode after HARD to the mode after STAGE leaves the music type unchanged,
		// so no music switch is printed.
		Assert.DoesNotContain("BGM", Output());
	}

	[Fact]
	public void UnlockedStageCellShowsLevelAndStarsAndReportsItsIndex()
	{
		// The arguments give a cell index of 7, unlocked, and 2 stars, so two of the three star
		// objects are lit.
		var cell = Scene.Open("StageModeCell", "3", "7", "false", "2").GetComponent<StageModeCellManager>();
		Assert.Equal("ui_stage_button", Sprite(cell.cell));
		Assert.True(cell.levelLabel.enabled);
		Assert.Equal(new[] { true, true, false }, cell.starList.Select(s => s.activeSelf));
		Tap("StageModeCell", "onSelectCell");
		Assert.Contains("Stage cell selected: 7", Output());
	}

	[Fact]
	public void LockedStageCellHidesLevelAndStarsAndIgnoresTaps()
	{
		// Locked with "true": the lock sprite is shown, and a tap on the cell prints nothing at
		// all.
		var cell = Scene.Open("StageModeCell", "4", "8", "true", "3").GetComponent<StageModeCellManager>();
		Assert.Equal("ui_stage_lock_button", Sprite(cell.cell));
		Assert.False(cell.levelLabel.enabled);
		Assert.DoesNotContain(cell.starList, s => s.activeSelf);
		Output();
		Tap("StageModeCell", "onSelectCell");
		Assert.Equal("", Output());
	}

	[Fact]
	public void StopAndResumeSoundActOnlyWhenMusicIsOn()
	{
		Output();
		Scene.Send("Setup", "StopSound", null);
		Assert.Contains("Audio bgmAudio: stop", Output());
		Scene.Send("Setup", "ResumeSound", null);
		Assert.Contains("Audio bgmAudio: play bgm_main", Output());
		// With music off, neither message prints anything, and the music type stays MAIN even
		// though the mode is now HARD.
		Data.Music = false;
		Data.SelectMode = MODE.HARD;
		Scene.Send("Setup", "StopSound", null);
		Scene.Send("Setup", "ResumeSound", null);
		Assert.Equal("", Output());
		Assert.Equal(GameData.BGM_TYPE.MAIN, Data.bgmType);
	}
}
