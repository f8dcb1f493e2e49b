/*
 * Checks how Start and messages sent to the Setup object change saved data, the player record and
 * the main screen. It covers first-run setup, once-a-day resets, language-dependent events,
 * mission resets, promotion counts, pet unlocks, cloud restore, and network and match messages,
 * and it also checks the rules for dungeon days, icons and events. Saved data is seeded as JSON
 * with Put, which takes single quotes in place of double ones, and it is read back with Read,
 * Event or Text. Text turns double quotes back into single ones so the expected strings stay
 * readable. Dates are seeded as Day - 1 or Today - 1 so that the next Start treats the day as new.
 */
using System;
using LitJson;
using UnityEngine;
using Xunit;
using static GameData;
using S = SaveData.SAVE_DATA;

public class StateTests : GameTest
{
	/// <summary>
	/// Day feeds the access, dungeon, event and promotion dates, and Today feeds the daily mission
	/// and attendance dates.
	/// </summary>
	static int Day { get { return Data.getNowWeeklyMissionDay(); } }
	static int Today { get { return Data.getNowDay(); } }
	static JsonData Read(S key) { return JsonMapper.ToObject(Save.getData(key)); }
	/// <summary>
	/// Reads one EVENT entry by its enum name and casts it to an int.
	/// </summary>
	static int Event(EVENT_ID id) { return (int)Read(S.EVENT)[id.ToString()]; }
	static bool On(CHAR_ID id) { return Data.CharacterPath[id].isActive; }
	static void Send(string method, string arg) { Scene.Send("Setup", method, arg); }
	// JSON written with ' for ".
	static void Put(S key, string json) { Saved(key, json.Replace('\'', '"')); }
	/// <summary>
	/// Turns double quotes back into single ones so expected strings can be written with '.
	/// </summary>
	static string Text(S key) { return Save.getData(key).Replace('"', '\''); }

	[Fact]
	public void StartBuildsTablesLocksWhatIsNotOwnedAppliesTheSavedPlayerAndSaves()
	{
		// The output of the fresh start each test begins with.
		string output = Output();
		Assert.Contains("sign-in failed", output);
		Assert.DoesNotContain("Exception", output);
		Assert.True(UI.MainUI.activeSelf);
		Assert.Equal("1", Save.getData(S.ACCESS_DATE));
		Assert.False(User.iconDictionary[ICON_ID.IS_SHOW_EXIT_PROMOTION]);
		Assert.True(On(CHAR_ID.CHAR_BOXER));
		Assert.False(On(CHAR_ID.CHAR_WEREWOLF) || On(CHAR_ID.CHAR_HUNTER) || On(CHAR_ID.CHAR_FOOTBALL));
		Assert.False(Data.CharacterPath[CHAR_ID.CHAR_BOXER].skinList[3].isActive);
		Assert.False(Data.PetPath[PET_ID.PET_BULL].isActive);
		// Owning the werewolf is expected to turn on the hunter as well.
		Put(S.USER_CHARACTER, "{'CHAR_WEREWOLF':true}");
		Put(S.USER_MAP, "{'MAP_JUNGLE':true}");
		Put(S.USER_SKIN, "['CHAR_BOXER/3']");
		Put(S.CHAR_SKIN_SELECT, "{'CHAR_BOXER':3}");
		// The selected character is stored as the enum's integer value.
		Saved(S.SELECTED_CHARACTER, ((int)CHAR_ID.CHAR_WEREWOLF).ToString());
		// A pet value of '1/0' is enough to mark that pet active.
		Put(S.USER_PET, "{'PET_BULL':'1/0'}");
		Start();
		Assert.Equal(CHAR_ID.CHAR_WEREWOLF, Data.SelectCharacter);
		Assert.True(On(CHAR_ID.CHAR_WEREWOLF) && On(CHAR_ID.CHAR_HUNTER));
		Assert.True(Data.CharacterPath[CHAR_ID.CHAR_BOXER].skinList[3].isActive);
		Assert.Equal(3, Data.CharacterPath[CHAR_ID.CHAR_BOXER].selectedSkinIndex);
		Assert.True(Data.PetPath[PET_ID.PET_BULL].isActive);
	}

	[Fact]
	public void StartRunsTheDailyStepsOnceADay()
	{
		// The raw save string is kept so the next line can show that a same-day Start writes
		// nothing.
		string text = PlayerPrefs.GetString("SaveData");
		Start();
		Assert.Equal(text, PlayerPrefs.GetString("SaveData")); // the same day: nothing written
		Assert.Equal(1, User.accessDate);
		// Dating the last access to yesterday makes the next Start run the daily steps. These
		// raise the access count from 1 to 2, zero the slot rewards, refill dungeon lives from 0
		// to 5, zero every dungeon completion, clear both daily flags and replace version 0.9 with
		// 1.0.0.
		Saved(S.UPDATE_ACCESS_DATE, (Day - 1).ToString());
		Put(S.INTEGER, "{'SLOT_REWARD_COUNT':3,'DUNGEON_LIFE':0,'DUNGEON_UPDATE_DATE':" + (Day - 1) + "}");
		Put(S.DUNGEON_COMPLETION, "{'SOILEDCITY':2,'SPACECITY':1,'HELLCITY':2}");
		Saved(S.IS_DAILY_COMPLETE, "True");
		Saved(S.DAILY_MISSION_DATE, (Today - 1).ToString());
		Saved(S.IS_GET_DAILY_MISSION_REWARD, "True");
		Saved(S.VERSION, "0.9");
		Put(S.USER_PET, "{'PET_DOG':'1/2000'}");
		Start();
		Assert.Equal("2", Save.getData(S.ACCESS_DATE));
		Assert.Equal(Day.ToString(), Save.getData(S.UPDATE_ACCESS_DATE));
		// StartsWith is used because more integer keys follow these three.
		Assert.StartsWith("{'SLOT_REWARD_COUNT':0,'DUNGEON_LIFE':5,'DUNGEON_UPDATE_DATE':" + Day + ",", Text(S.INTEGER));
		Assert.Equal("{'SOILEDCITY':0,'SPACECITY':0,'HELLCITY':0}", Text(S.DUNGEON_COMPLETION));
		Assert.Equal("False", Save.getData(S.IS_GET_DAILY_MISSION_REWARD));
		Assert.Equal("False", Save.getData(S.IS_DAILY_COMPLETE));
		Assert.Equal(Today.ToString(), Save.getData(S.DAILY_MISSION_DATE));
		Assert.True((bool)Read(S.ICON)["PVP_NEW"]);
		Assert.True((bool)Read(S.ICON)["IS_SHOW_EXIT_PROMOTION"]); // the second counted access
		// The pet level is written from the saved pet value: '1/2000' gives 2.
		Assert.Equal("{'PET_DOG':2}", Text(S.PET_LEVEL));
		Assert.Equal("1.0.0", Save.getData(S.VERSION));
	}

	[Fact]
	public void KoreanShowsTitleEndsTheUnstartedEventAndTheSaveNoticeOnce()
	{
		Start("ko");
		Assert.Equal("ui_title_ko", GameObject.Find("Setup").GetComponent<Setup>().Title.GetComponent<UISprite>().spriteName);
		// A Korean start whose event was never started ends it at once by setting the week to its
		// maximum.
		Assert.Equal(Data.EVENT_SUMMERVACATION_MAX_WEEK, Event(EVENT_ID.MELON_EVENT_WEEK));
		Assert.False(UI.eventButton.activeSelf || UI.eventModeButton.activeSelf);
		Assert.True(UI.cafeButton.activeSelf && On(CHAR_ID.CHAR_ALCHEMIST));
		Assert.True(GameObject.Find("NOTIFICATION(Clone)").activeSelf);
		// The language is saved as "0" for Korean and "1" for English.
		Assert.Equal("0", Save.getData(S.LANGUAGE));
		Assert.Equal("{'slot1':0,'slot2':1}", Text(S.EMOTICON_SLOT));
		Output();
		// The second Korean start no longer shows the save notice and opens attendance instead,
		// dated today.
		Start("ko");
		Assert.Null(GameObject.Find("NOTIFICATION(Clone)"));
		Assert.Contains("Attendance popup", Output());
		Assert.Equal(Today.ToString(), Save.getData(S.ATTEND_DATE));
		// The third start reaches the weekly missions.
		Start("ko");
		Assert.Contains("Weekly missions", Output());
	}

	[Fact]
	public void EnglishHidesTheEventsCafeAndCharacters()
	{
		Start("en");
		Assert.Equal("1", Save.getData(S.LANGUAGE));
		Assert.False(UI.eventButton.activeSelf || UI.eventModeButton.activeSelf || UI.cafeButton.activeSelf);
		Assert.False(On(CHAR_ID.CHAR_ALCHEMIST) || On(CHAR_ID.CHAR_DRAGONHUNTER));
	}

	// A Korean start with a started event: its init flag on and these event values.
	void StartedEvent(string events)
	{
		// Without this flag a Korean start ends the event, as the test above shows.
		Put(S.ICON, "{'INIT_SUMMERVACATION_EVENT':true}");
		Put(S.EVENT, "{" + events + "}");
		Start("ko");
	}

	[Fact]
	public void KoreanStartedEventAdvancesDaysThenWeeksAndEndsAfterTheLast()
	{
		string newDay = ",'EGG_EVENT_UPDATE_DATE':" + (Day - 1);
		// Yesterday's update date with today's egg done (date 3, complete 3) moves the date to 4,
		// resets the gold hammers to 0 and stamps today.
		StartedEvent("'EGG_EVENT_DATE':3,'EGG_EVENT_COMPLETE_DATE':3,'GOLD_HAMMER':2" + newDay);
		Assert.True(UI.eventButton.activeSelf);
		Assert.Equal(4, Event(EVENT_ID.EGG_EVENT_DATE));
		Assert.Equal(0, Event(EVENT_ID.GOLD_HAMMER));
		Assert.Equal(Day, Event(EVENT_ID.EGG_EVENT_UPDATE_DATE));
		// Complete 2 is behind date 3, so the date stays at 3.
		StartedEvent("'EGG_EVENT_DATE':3,'EGG_EVENT_COMPLETE_DATE':2" + newDay);
		Assert.Equal(3, Event(EVENT_ID.EGG_EVENT_DATE)); // today's egg not done
		// Day 7 done wraps to day 1, clears the completion and moves the week from 1 to 2.
		StartedEvent("'EGG_EVENT_DATE':7,'EGG_EVENT_COMPLETE_DATE':7,'MELON_EVENT_WEEK':1");
		Assert.Equal(1, Event(EVENT_ID.EGG_EVENT_DATE));
		Assert.Equal(0, Event(EVENT_ID.EGG_EVENT_COMPLETE_DATE));
		Assert.Equal(2, Event(EVENT_ID.MELON_EVENT_WEEK));
		// Finishing at week 4 completes the event: its button is hidden, and the event mode button
		// moves to (290, -18, 0).
		StartedEvent("'EGG_EVENT_DATE':3,'EGG_EVENT_COMPLETE_DATE':3,'MELON_EVENT_WEEK':4");
		Assert.True(Data.isCompleteVacationEvent);
		Assert.False(UI.eventButton.activeSelf);
		Assert.Equal(new Vector3(290, -18, 0), UI.eventModeButton.transform.localPosition);
	}

	[Fact]
	public void EventModeButtonAnimatesResetsTheLevelDailyAndHidesOnceTheGhostIsUnlocked()
	{
		// A stale update date resets the event mode level from 5 to 0 and stamps today.
		Put(S.EVENT, "{'EVENT_MODE_COMPLETE_COUNT':11,'EVENT_MODE_LEVEL':5,'EVENT_MODE_UPDATE_DATE':" + (Day - 1) + "}");
		Start("ko");
		Assert.True(UI.eventModeButton.activeSelf);
		Assert.StartsWith("ui_eventmode_button_", UI.eventModeButton.GetComponent<UISprite>().spriteName);
		Assert.Equal(0, Event(EVENT_ID.EVENT_MODE_LEVEL));
		Assert.Equal(Day, Event(EVENT_ID.EVENT_MODE_UPDATE_DATE));
		// Owning the ghost character hides the event mode button.
		Put(S.USER_CHARACTER, "{'CHAR_VIRGINGHOST':true}");
		Start("ko");
		Assert.False(UI.eventModeButton.activeSelf);
	}

	[Fact]
	public void SetDifferentTimeResetsMissionsForcedOrOnANewDayWithTheRewardTaken()
	{
		// "true" forces the mission reset and stamps today's date.
		Send("SetDifferentTime", "true");
		Assert.Equal(Today.ToString(), Save.getData(S.MISSION_DAILY_COMPLETE_DATE));
		User.dailyMissionDataList[0].count = 5;
		// The reward is not taken yet, so a stale date alone leaves the count at 5.
		User.missionDailyCompleteDate = Today - 1;
		Send("SetDifferentTime", "false");
		Assert.Equal(5, User.dailyMissionDataList[0].count); // reward not taken
		User.isGetDailyMissionReward = true;
		User.missionDailyCompleteDate = Today;
		Send("SetDifferentTime", "false");
		Assert.Equal(5, User.dailyMissionDataList[0].count); // same day
		// With the reward taken and the date from yesterday, the count is reset to 0 and the flag
		// is cleared.
		User.missionDailyCompleteDate = Today - 1;
		Send("SetDifferentTime", "false");
		Assert.Equal(0, User.dailyMissionDataList[0].count);
		Assert.False(User.isGetDailyMissionReward);
	}

	[Fact]
	public void PromotionPanelAtMostThreeTimesOnceADay()
	{
		// This is still the first counted access, so no panel is shown.
		Send("setIsInstallInfiniteTrain", "false");
		Assert.DoesNotContain("Promotion panel", Output()); // before the second access
		Put(S.ICON, "{'IS_SHOW_EXIT_PROMOTION':true}");
		Start();
		Output();
		Send("setIsInstallInfiniteTrain", "false");
		Send("setIsInstallInfiniteTrain", "false");
		// Splitting on a text that occurs once gives 2 pieces, so two reports show one panel.
		Assert.Equal(2, Output().Split("Promotion panel").Length); // one panel
		Assert.Equal(1, (int)Read(S.INTEGER)["INFINITETRAIN_PROMOTION"]);
		// A count of 3 blocks the panel even on a new day.
		Put(S.INTEGER, "{'INFINITETRAIN_PROMOTION':3,'INFINITETRAIN_UPDATE_DATE':" + (Day - 1) + "}");
		Start();
		Output();
		Send("setIsInstallInfiniteTrain", "false");
		Assert.DoesNotContain("Promotion panel", Output());
	}

	[Fact]
	public void UnlockPetUnlocksRaikyOnceAndRefreshesAnOpenPetShop()
	{
		// With the pet shop marked as the open scene, the unlock also refreshes it.
		Data.UIScene = UI_SCENE.UI_PET_SHOP;
		Send("UnlockPet", "1");
		Assert.Contains("Pet shop: PET_RAIKY owned", Output());
		Assert.Equal("1/0", (string)Read(S.USER_PET)["PET_RAIKY"]);
		// A Raiky already owned with '1/700' is left as it is and causes no refresh.
		Put(S.USER_PET, "{'PET_RAIKY':'1/700'}");
		Start();
		Data.UIScene = UI_SCENE.UI_PET_SHOP;
		Send("UnlockPet", "1");
		Assert.DoesNotContain("Pet shop", Output());
		Assert.Equal("1/700", (string)Read(S.USER_PET)["PET_RAIKY"]);
	}

	[Fact]
	public void CloudRestoreReplacesTheSaveAndReloadsThePlayer()
	{
		UI.connectPopup.SetActive(true);
		// The restore replaces the whole save with the payload, closes the connect popup and
		// updates the coin label at once.
		Send("loadCompleteData", "{'COIN':'777','GEM':'12','ACCESS_DATE':'9'}".Replace('\'', '"'));
		Assert.Contains("Restore popup", Output());
		Assert.False(UI.connectPopup.activeSelf);
		Assert.Equal(9, User.accessDate);
		// VERSION is absent from the payload, so it is gone after the restore.
		Assert.Null(Save.getData(S.VERSION));
		Assert.Equal("777", UI.coinLabel.text);
		// Start reads the restored coins and gems back into the player and the labels.
		Start();
		Assert.Equal(777, User.coinCount);
		Assert.Equal(("777", "12"), (UI.coinLabel.text, UI.gemLabel.text));
		UI.connectPopup.SetActive(true);
		Send("showCompleteSaveData", null);
		Assert.False(UI.connectPopup.activeSelf);
	}

	[Fact]
	public void SavedRecordsAndSettingsUnlockHardFillTheShopScoresAndSilenceTheMusic()
	{
		// CHAR_BEST holds nested JSON, so its inner quotes are escaped.
		Send("loadCompleteData", "{'BEST_SCORE':'350','TOTAL_SCORE':'9000','CHAR_BEST':'{\\'CHAR_BOXER\\':120}','MUSIC':'False'}".Replace('\'', '"'));
		Start();
		Assert.True(User.iconDictionary[ICON_ID.UNLOCK_MODE_HARD]);
		Scene.Change(UI_SCENE.UI_MAP_SHOP);
		var shop = GameObject.Find("MapShop(Clone)").GetComponent<MapShopManager>();
		Assert.Equal(("350", "9000", "120"), (shop.mapShopBestLabel.text, shop.mapShopTotalLabel.text, shop.shopBestLabel.text));
		Output();
		// The restored MUSIC 'False' leaves ResumeSound silent.
		Send("ResumeSound", null);
		Assert.Equal("", Output());
	}

	[Fact]
	public void DeviceIdCountryNetworkAndMatchMessagesAreHandedOn()
	{
		Send("SetDeviceID", "device-1");
		Send("SetCountryCode", "KR");
		Assert.Equal("device-1", User.uuid);
		Assert.Equal("KR", User.countryCode);
		// Outside a real-time match, a dropped network only clears the flag and prints nothing
		// about it.
		Send("networkConnect", "true");
		Assert.True(Data.isConnectedNetwork);
		Send("networkConnect", "false");
		Assert.False(Data.isConnectedNetwork);
		Assert.DoesNotContain("disconnected", Output());
		// In real-time mode the same message reports the player disconnected, and the match
		// messages are passed on in order.
		Data.SelectMode = MODE_ID.REALTIME;
		Send("networkConnect", "false");
		Send("pvpReceiveData", "hello");
		Send("pvpReceivePlayerName", "rival");
		Send("pvpDisconnectPlayer", "x");
		Assert.True(GPGSManager.getInstance().isLeftPlayer && GPGSManager.getInstance().isLeftEnemy);
		// Lines are trimmed, joined and stripped of carriage returns so the comparison does not
		// depend on line endings.
		Assert.Equal("Match: player disconnected|Match: received hello|Match: opponent rival|Match: opponent disconnected",
			string.Join("|", Output().Trim().Split('\n')).Replace("\r", ""));
	}

	[Fact]
	public void IconNewStageStarsEventCompletionAndTitleRules()
	{
		// Value 0 of the enum starts false and is set by setIconNew.
		ICON_NEW unknown = (ICON_NEW)0;
		Assert.False(Data.getIconNew(unknown));
		Data.setIconNew(unknown, true);
		Assert.True(Data.getIconNew(unknown));
		Assert.Equal(0, Data.getStageModeStar());
		// Stars are summed over the stage levels: 2 + 3 gives 5.
		User.stageModeLevelDic[(STAGE_MODE_ID)0] = 2;
		User.stageModeLevelDic[(STAGE_MODE_ID)1] = 3;
		Assert.Equal(5, Data.getStageModeStar());
		// The event counts as complete only at the maximum week, not one week before it.
		User.setEventData(EVENT_ID.MELON_EVENT_WEEK, Data.EVENT_SUMMERVACATION_MAX_WEEK - 1);
		Assert.False(Data.getIsCompleteEvent());
		User.setEventData(EVENT_ID.MELON_EVENT_WEEK, Data.EVENT_SUMMERVACATION_MAX_WEEK);
		Assert.True(Data.getIsCompleteEvent());
		Data.updateCharacterTitleAnimation(); // no title: nothing looked up
	}

	[Fact]
	public void DungeonDayRulesAndIsActiveDungeonOnToday()
	{
		// Index by DayOfWeek: Sunday and Saturday allow 1 completion, and Monday to Friday allow
		// 2.
		Assert.Equal(new[] { 1, 2, 2, 2, 2, 2, 1 }, Array.ConvertAll(new[] { 0, 1, 2, 3, 4, 5, 6 }, d => Data.getMaxDungeonCompletion((DayOfWeek)d)));
		foreach (DUNGEON_ID id in Enum.GetValues(typeof(DUNGEON_ID)))
		{
			// Every dungeon maps to a weekday and back to itself.
			Assert.Equal(id, Data.getWeekDungeon(Data.getDungeonWeek(id)));
		}
		DayOfWeek day = DateTime.Today.DayOfWeek;
		bool weekend = day == DayOfWeek.Saturday || day == DayOfWeek.Sunday;
		int max = Data.getMaxDungeonCompletion(day);
		// Before any completion, a dungeon is active on weekends and from Tuesday to Thursday.
		Assert.Equal(weekend || (day >= DayOfWeek.Tuesday && day <= DayOfWeek.Thursday), Data.isActiveDungeon());
		// Today's dungeon done: only a weekend still has others.
		User.setDungeonCompletion(Data.getWeekDungeon(day), max, false);
		Assert.Equal(weekend, Data.isActiveDungeon());
		foreach (DUNGEON_ID id in Enum.GetValues(typeof(DUNGEON_ID)))
		{
			// With every dungeon at today's maximum, none is active on any day.
			User.setDungeonCompletion(id, max, false);
		}
		Assert.False(Data.isActiveDungeon());
	}

	[Fact]
	public void UpdateEventEggShowsTheNoticeWithAHammerAndEndsAfterTheLastWeek()
	{
		User.setEventData(EVENT_ID.EGG_EVENT_DATE, 2);
		User.setEventData(EVENT_ID.EGG_EVENT_COMPLETE_DATE, 1);
		Data.updateEventEgg();
		// A date ahead of its completion shows no notice without a hammer.
		Assert.False(UI.eventButtonNew.activeSelf); // no hammer
		User.setEventData(EVENT_ID.GOLD_HAMMER, 1);
		Data.updateEventEgg();
		Assert.True(UI.eventButtonNew.activeSelf);
		// Reaching the maximum week ends the event just as a Korean start does.
		User.setEventData(EVENT_ID.MELON_EVENT_WEEK, Data.EVENT_SUMMERVACATION_MAX_WEEK);
		Data.updateEventEgg();
		Assert.True(Data.isCompleteVacationEvent);
		Assert.False(UI.eventButton.activeSelf);
		Assert.Equal(new Vector3(290, -18, 0), UI.eventModeButton.transform.localPosition);
	}

	[Fact]
	public void AnimationLookUpsFindTheListedSetOrFallBack()
	{
		AnimationCollectionManager m = AnimationCollectionManager.getInstance();
		Assert.Equal(ANIMATION_ID.CharacterAnimation24, m.getCharacterAnimation("wushuspear"));
		// A name listed in two sets gets the first one, and an unknown name falls back to the base
		// CharacterAnimation.
		Assert.Equal(ANIMATION_ID.CharacterAnimation3, m.getCharacterAnimation("gladiator")); // first of its two sets
		Assert.Equal(ANIMATION_ID.CharacterAnimation, m.getCharacterAnimation("nobody"));
		Assert.Equal(ANIMATION_ID.PetAnimation3, m.getPetAnimation(PET_ID.PET_GRIFFIN));
		Assert.Equal(ANIMATION_ID.PetAnimation1, m.getPetAnimation(PET_ID.PET_RICECAKE));
	}
}
