/*
 * Builds the game's shared runtime state when the singleton wakes. It fills the price, item, mode,
 * character, pet, map, mission and furniture tables, then overlays what UserData has stored:
 * selections, settings, and unlock flags that switch catalog entries off. It then runs
 * once-per-day resets for access count, dungeons and daily missions, plus a one-time pet-level
 * migration when the stored version differs. At most one SaveData flush happens, at the end. The
 * remaining methods are small queries over the same state: icon flags, stage stars, the weekday
 * dungeon schedule and the summer event button.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;


public partial class GameData : Singleton<GameData>
{
	void Awake()
	{
        // Awake must fill every table before the loops further down, because those loops index
        // g_mapCharacterInfo and g_mapPetInfo directly and throw KeyNotFoundException for any ID
        // the init calls did not add.
        _popupUIList = new List<IPopupUI>();

		// Prices are keyed by in-app product; dictionary indexer assignment adds each key or
		// overwrites an earlier value.
		_priceDic = new Dictionary<INAPP_ID, int>();
		_priceDic[INAPP_ID.GEM_01] = 2200;
		_priceDic[INAPP_ID.GEM_02] = 5500;
		_priceDic[INAPP_ID.GEM_03] = 11000;
		_priceDic[INAPP_ID.GEM_04] = 22000;
		_priceDic[INAPP_ID.GEM_05] = 55000;
		_priceDic[INAPP_ID.GOLDEN_PIG] = 11000;
		_priceDic[INAPP_ID.ARCADE_TOWER] = 5500;
		_priceDic[INAPP_ID.INIT_MISSION] = 2200;

		// Each shop item is paired with the currency it is paid in and its cost in that currency.
		_gameItemInfoDic[GAME_ITEM.ADD_GAUGE] = new GameItemInfo(MONEY_TYPE.GEM, 30);
        _gameItemInfoDic[GAME_ITEM.PET_EXP] = new GameItemInfo(MONEY_TYPE.GEM, 5);
        _gameItemInfoDic[GAME_ITEM.ELEVATOR] = new GameItemInfo(MONEY_TYPE.GOLD, 200);
        _gameItemInfoDic[GAME_ITEM.ELEVATOR_HIGH] = new GameItemInfo(MONEY_TYPE.GEM, 600);

		_initRelayMode();
		_initStageMode();

		_initCharacterAndroid();
		_initItem();
		_initPetExpItem();
		_initPet();
		_initMap();
        _initStairs();
		_initMission();
        _initCharacterTitleCondition();
        _initCharacterUnlockSkin();
		_initFurniture();
		// This runs after _initMission, so whatever that call put under CHAR_TOTAL is replaced by
		// this single-entry list.
		g_mapMissionInfo[MISSION_TYPE.CHAR_TOTAL] = new List<MissionInfo>();
		g_mapMissionInfo[MISSION_TYPE.CHAR_TOTAL].Add(new MissionInfo(0, 3000, 3000, 30, MODE_ID.NORMAL));

		// Stored skin choices are copied only for character IDs present in the catalog; stale or
		// unknown IDs in the save are skipped rather than throwing.
		foreach(var pair in Singleton<UserData>.Instance.charSkinSelectDictionary) {
			if (g_mapCharacterInfo.ContainsKey (pair.Key)) {
				g_mapCharacterInfo [pair.Key].selectedSkinIndex = pair.Value;
			}
		}

        isActiveConnectPopup = false;
        isActiveWeeklySelectPopup = false;

		g_SelectCharacter = Singleton<UserData>.Instance.selectedCharID;
		g_SelectPet = Singleton<UserData>.Instance.selectedPetID;
		g_SelectMap = Singleton<UserData>.Instance.selectedMapID;
		g_SelectMode = Singleton<UserData>.Instance.selectedModeID;

		// These UI and play flags are reset on every launch and are not taken from UserData.
		g_UIScene = UI_SCENE.UI_START;
		g_bChangeUI = true;
		g_bFailed = false;
		g_fGauge = 0.5f;
		g_bGamePlay = false;

		g_bVibration = Singleton<UserData>.Instance.bVibration;
		g_bSound = Singleton<UserData>.Instance.bSound;
		g_bMusic = Singleton<UserData>.Instance.bMusic;
		g_bSwap = Singleton<UserData>.Instance.bSwap; // 오른손, 왼손
		g_bPause = false;

		g_nUnityAdsCount = 0;

		// The ad cap and percentage are fixed constants here, not persisted values.
		g_nUnityAdsMax = 2;
		g_nUnityAdsPercent = 50;


		g_nGameCount = 0;
		g_nVideoCount = 0;

		// All timers start from Time.time at Awake, so later elapsed-time checks measure from this
		// moment.
		_startTime = UnityEngine.Time.time;
		_startTimeUnityAds = Time.time;
		_startTimeVideoAds = _startTimeUnityAds;
		_startTimeRevive = Time.time;
		_minTimeRevive = 0.0f;

		_soundName = string.Empty;
        
        LanguageMgr.Instance.AppLanguageType("en");
		LanguageMgr.Instance.LanguageText(); // Language ready!


		// The hard-mode unlock flag flips only once, when BestScore first reaches
		// MODE_HARD_UNLOCK_COUNT; on its own it does not set isUpdateSaveData.
		if (Singleton<UserData>.Instance.iconDictionary[ICON_ID.UNLOCK_MODE_HARD] == false &&
		    Singleton<UserData>.Instance.BestScore >= MODE_HARD_UNLOCK_COUNT) {
			Singleton<UserData>.Instance.iconDictionary[ICON_ID.UNLOCK_MODE_HARD] = true;
		}

		// Awake runs once per instance, so each GameData instance adds exactly one handler.
		RequestServer.Instance.OnHttpRequest += HandleOnHttpRequest;

		// Each pet in this array is deactivated below unless getIsUnlockPet reports it unlocked.
		PET_ID[] petArr = {
			PET_ID.PET_CATERPILLAR,
			PET_ID.PET_BULL,
			PET_ID.PET_GRIFFIN,
			PET_ID.PET_COOKIE,
			PET_ID.PET_AXOLOTL,
			PET_ID.PET_SEAPINEAPPLE,
		};
		// Characters in this list are deactivated below unless getIsUnlockCharacter reports them
		// unlocked; any character left out keeps the isActive value set by the init calls.
		List<CHAR_ID> charIDlist = new List<CHAR_ID>();
		charIDlist.Add (CHAR_ID.CHAR_RANDOM);
		charIDlist.Add (CHAR_ID.CHAR_WEREWOLF);
		charIDlist.Add (CHAR_ID.CHAR_MECHANICAL);
		charIDlist.Add (CHAR_ID.CHAR_DRAGONRIDER);
		charIDlist.Add (CHAR_ID.CHAR_MAGICALGIRL);
		charIDlist.Add (CHAR_ID.CHAR_PROGAMER);
		charIDlist.Add (CHAR_ID.CHAR_GUANYU);
		charIDlist.Add (CHAR_ID.CHAR_ZHANGFEI);
		charIDlist.Add (CHAR_ID.CHAR_DIAOCHAN);
		charIDlist.Add (CHAR_ID.CHAR_HERMES);
		charIDlist.Add (CHAR_ID.CHAR_ATHENA);
		charIDlist.Add (CHAR_ID.CHAR_HADES);
		charIDlist.Add (CHAR_ID.CHAR_POSEIDON);
		charIDlist.Add (CHAR_ID.CHAR_GRIMREAPER);
		charIDlist.Add (CHAR_ID.CHAR_GHOST);
		charIDlist.Add (CHAR_ID.CHAR_PUPPET);
		charIDlist.Add (CHAR_ID.CHAR_INVISIBLE);
		charIDlist.Add (CHAR_ID.CHAR_WEATHERMASTER);
		charIDlist.Add (CHAR_ID.CHAR_PSYCHOKINESIS);

		charIDlist.Add (CHAR_ID.CHAR_ARCHER);
		charIDlist.Add (CHAR_ID.CHAR_GYMNAST);
		charIDlist.Add (CHAR_ID.CHAR_SWIMMER);
		charIDlist.Add (CHAR_ID.CHAR_MEDUSA);
		charIDlist.Add (CHAR_ID.CHAR_CENTAUR);
		charIDlist.Add (CHAR_ID.CHAR_ENT);
		charIDlist.Add (CHAR_ID.CHAR_MARATHONRUNNER);
		charIDlist.Add (CHAR_ID.CHAR_ASSASSIN);
		charIDlist.Add (CHAR_ID.CHAR_SKATEBOARDER);
		charIDlist.Add (CHAR_ID.CHAR_CYCLIST);
		charIDlist.Add (CHAR_ID.CHAR_INLINE);
		charIDlist.Add (CHAR_ID.CHAR_RANDOMCHARACTER);
		charIDlist.Add (CHAR_ID.CHAR_FISHERMAN);
		charIDlist.Add (CHAR_ID.CHAR_SOCCER);
		charIDlist.Add (CHAR_ID.CHAR_ELEMENTALIST);
		charIDlist.Add (CHAR_ID.CHAR_ICEQUEEN);
		charIDlist.Add (CHAR_ID.CHAR_FIGHTER);
		charIDlist.Add (CHAR_ID.CHAR_JUGGLER);
		charIDlist.Add (CHAR_ID.CHAR_DOKKAEBI);
		charIDlist.Add (CHAR_ID.CHAR_FLORIST);
		charIDlist.Add (CHAR_ID.CHAR_CATCHER);
		charIDlist.Add (CHAR_ID.CHAR_GROOM);
		charIDlist.Add (CHAR_ID.CHAR_BRIDE);
		charIDlist.Add (CHAR_ID.CHAR_ORC);
		charIDlist.Add (CHAR_ID.CHAR_TROLL);
		charIDlist.Add (CHAR_ID.CHAR_FAIRY);
		charIDlist.Add (CHAR_ID.CHAR_KID);
		charIDlist.Add (CHAR_ID.CHAR_TINWOODMAN);
		charIDlist.Add (CHAR_ID.CHAR_DOROTHY);
		charIDlist.Add (CHAR_ID.CHAR_COWARDLYLION);
		charIDlist.Add (CHAR_ID.CHAR_HOLMES);
		charIDlist.Add (CHAR_ID.CHAR_LESTRADE);
		charIDlist.Add (CHAR_ID.CHAR_CLIENT);
		charIDlist.Add (CHAR_ID.CHAR_REDDRAGON);
		charIDlist.Add (CHAR_ID.CHAR_BLUEDRAGON);
		charIDlist.Add (CHAR_ID.CHAR_FALLENANGEL);
		charIDlist.Add (CHAR_ID.CHAR_MOUNTAINDRAGON);
		charIDlist.Add (CHAR_ID.CHAR_SKELETONKING);
		charIDlist.Add (CHAR_ID.CHAR_FLOWERDRAGON);
		charIDlist.Add (CHAR_ID.CHAR_ASTAROTH);
		charIDlist.Add (CHAR_ID.CHAR_DEVILKING);
		charIDlist.Add (CHAR_ID.CHAR_ABADDON);
		charIDlist.Add (CHAR_ID.CHAR_BOYHERO);
		charIDlist.Add (CHAR_ID.CHAR_MADWARRIOR);
		charIDlist.Add (CHAR_ID.CHAR_ZHUGELIANG);
		charIDlist.Add (CHAR_ID.CHAR_PANGTONG);
		charIDlist.Add (CHAR_ID.CHAR_SIMAYI);

		charIDlist.Add (CHAR_ID.CHAR_BLACKDRAGON);
		charIDlist.Add (CHAR_ID.CHAR_BATTLESUITGIRL);
		charIDlist.Add (CHAR_ID.CHAR_INSECTCOLLECTOR);
		charIDlist.Add (CHAR_ID.CHAR_ELEVATORGIRL);
		charIDlist.Add (CHAR_ID.CHAR_EMPEROR);
		charIDlist.Add (CHAR_ID.CHAR_TRIBECHIEF);
		charIDlist.Add (CHAR_ID.CHAR_REVIVEALGEL);
        charIDlist.Add(CHAR_ID.CHAR_HOLYDRAGON);

        charIDlist.Add(CHAR_ID.CHAR_ALICE);
        charIDlist.Add(CHAR_ID.CHAR_HEARTQUEEN);
        charIDlist.Add(CHAR_ID.CHAR_CARDSOLDIER);
        charIDlist.Add(CHAR_ID.CHAR_NEWBRIDE);
		charIDlist.Add(CHAR_ID.CHAR_SHARKGIRL);
		charIDlist.Add(CHAR_ID.CHAR_BONEDRAGON);
		charIDlist.Add(CHAR_ID.CHAR_SQUIDBOY);
		charIDlist.Add(CHAR_ID.CHAR_VIRGINGHOST);

		// Map-bound characters are considered for locking only when UNLOCK_MAP_CHARACTER is false
		// and the matching map is not owned. If the map is owned, its characters stay active
		// whatever getIsUnlockCharacter says. Example: MAP_TOWER owned puts WIZARD, KNIGHT and
		// PRINCESS outside the list.
		if (!Singleton<UserData>.Instance.iconDictionary[ICON_ID.UNLOCK_MAP_CHARACTER]) {
			if (!Singleton<UserData>.Instance.mapDictionary[MAP_ID.MAP_JUNGLE]) {
				charIDlist.Add (CHAR_ID.CHAR_HUNTER);
				charIDlist.Add (CHAR_ID.CHAR_WOLFGIRL);
				charIDlist.Add (CHAR_ID.CHAR_SORCERER);
			}
			if (!Singleton<UserData>.Instance.mapDictionary[MAP_ID.MAP_SPACECITY]) {
				charIDlist.Add (CHAR_ID.CHAR_SPACECOP);
				charIDlist.Add (CHAR_ID.CHAR_ALIEN);
				charIDlist.Add (CHAR_ID.CHAR_CYBORG);
			}
			if (!Singleton<UserData>.Instance.mapDictionary[MAP_ID.MAP_TOWER]) {
				charIDlist.Add (CHAR_ID.CHAR_WIZARD);
				charIDlist.Add (CHAR_ID.CHAR_KNIGHT);
				charIDlist.Add (CHAR_ID.CHAR_PRINCESS);
			}
			if (!Singleton<UserData>.Instance.mapDictionary[MAP_ID.MAP_TREE]) {
				charIDlist.Add (CHAR_ID.CHAR_SWORDMAN);
				charIDlist.Add (CHAR_ID.CHAR_TROUBADO);
				charIDlist.Add (CHAR_ID.CHAR_WITCH);
			}
			if (!Singleton<UserData>.Instance.mapDictionary[MAP_ID.MAP_CANDY]) {
				charIDlist.Add (CHAR_ID.CHAR_SANTA);
				charIDlist.Add (CHAR_ID.CHAR_CUPID);
				charIDlist.Add (CHAR_ID.CHAR_TOMBOY);
			}
			if (!Singleton<UserData>.Instance.mapDictionary[MAP_ID.MAP_CEMETERY]) {
				charIDlist.Add (CHAR_ID.CHAR_ZOMBIE);
				charIDlist.Add (CHAR_ID.CHAR_MUMMY);
			}
			if (!Singleton<UserData>.Instance.mapDictionary[MAP_ID.MAP_CHINA]) {
				charIDlist.Add (CHAR_ID.CHAR_CHINESEFAIRY);  
				charIDlist.Add (CHAR_ID.CHAR_XIAN);
			}
			if (!Singleton<UserData>.Instance.mapDictionary[MAP_ID.MAP_WINTER]) {
				charIDlist.Add (CHAR_ID.CHAR_LITTLESNOWMAN);	
			}
			if (!Singleton<UserData>.Instance.mapDictionary[MAP_ID.MAP_DESERT]) {
				charIDlist.Add (CHAR_ID.CHAR_MERCHANT);	
			}
			if (!Singleton<UserData>.Instance.mapDictionary[MAP_ID.MAP_BEACH]) {
				charIDlist.Add (CHAR_ID.CHAR_LIFEGUARD);
			}
		}

		// Unlocks are checked per ID; the pass only ever clears isActive and never sets it back to
		// true.
		for(int i = 0; i < petArr.Length; i++){
			if(!getIsUnlockPet(petArr[i])){
				g_mapPetInfo[petArr[i]].isActive = false;
			}
		}
		for(int i = 0; i < charIDlist.Count; i++){
			if(!getIsUnlockCharacter(charIDlist[i])){
				g_mapCharacterInfo[charIDlist[i]].isActive = false;
			}
		}
        // Each pair is a character and a skin index. WUSHU appears twice, for skins 1 and 2. The
        // index must be inside that character's skinList, or the list indexer throws.
        List<KeyValuePair<CHAR_ID, int>> charSkinIDlist = new List<KeyValuePair<CHAR_ID, int>>();
		charSkinIDlist.Add (new KeyValuePair<CHAR_ID, int>(CHAR_ID.CHAR_BOXER, 3));
		charSkinIDlist.Add (new KeyValuePair<CHAR_ID, int>(CHAR_ID.CHAR_PIZZA, 2));
		charSkinIDlist.Add (new KeyValuePair<CHAR_ID, int>(CHAR_ID.CHAR_WUSHU, 1));
		charSkinIDlist.Add (new KeyValuePair<CHAR_ID, int>(CHAR_ID.CHAR_WUSHU, 2));
        for (int i = 0; i < charSkinIDlist.Count; i++) {
			if(!getIsUnlockSkin(charSkinIDlist[i].Key, charSkinIDlist[i].Value)){
				g_mapCharacterInfo[charSkinIDlist[i].Key].skinList[charSkinIDlist[i].Value].isActive = false;
			}
		}
        // Runs after the character and skin locks, so it sees the final isActive values.
        updateHiddenItem();



		// Without UNLOCK_MODE these eight characters are switched off. With it, the three mode
		// icons are forced on every launch instead.
		if (!Singleton<UserData>.Instance.iconDictionary[ICON_ID.UNLOCK_MODE]) {
			g_mapCharacterInfo[CHAR_ID.CHAR_FOOTBALL].isActive = false;
			g_mapCharacterInfo[CHAR_ID.CHAR_MUAYTHAI].isActive = false;
			g_mapCharacterInfo[CHAR_ID.CHAR_RHYTHMIC].isActive = false;
			g_mapCharacterInfo[CHAR_ID.CHAR_SURFER].isActive = false;
			g_mapCharacterInfo[CHAR_ID.CHAR_VOLLEYBALL].isActive = false;
			g_mapCharacterInfo[CHAR_ID.CHAR_SECRETAGENT].isActive = false;
			g_mapCharacterInfo[CHAR_ID.CHAR_FRANKENSTEIN].isActive = false;
			g_mapCharacterInfo[CHAR_ID.CHAR_OFFICER].isActive = false;

		} else {
			Singleton<UserData>.Instance.iconDictionary[ICON_ID.UNLOCK_MODE_WAVE] = true;
			Singleton<UserData>.Instance.iconDictionary[ICON_ID.UNLOCK_MODE_THIEF] = true;
			Singleton<UserData>.Instance.iconDictionary[ICON_ID.UNLOCK_MODE_VOLT] = true;
		}

		// Two day values are used: nDay drives the daily mission and PvP resets, and nNowDay
		// drives the access count and dungeon resets.
		int nDay = getNowDay();
		int nNowDay = getNowWeeklyMissionDay();

		bool isUpdateSaveData = false;


		// Runs once per distinct nNowDay. The exit-promotion flag depends on accessDate before it
		// is incremented. Example: first launch, accessDate 0 gives no flag and becomes 1; on the
		// next new day, 1 meets the condition, so the flag is set and the count becomes 2.
		if (Singleton<UserData>.Instance.updateAccessDate != nNowDay) {

			if (Singleton<UserData>.Instance.iconDictionary[ICON_ID.IS_SHOW_EXIT_PROMOTION] == false && 
				Singleton<UserData>.Instance.accessDate >= 1) {
				Singleton<UserData>.Instance.updateIconNew(ICON_ID.IS_SHOW_EXIT_PROMOTION, true);
			}
            Singleton<UserData>.Instance.accessDate++;
			Singleton<UserData>.Instance.updateAccessDate = nNowDay;

            // The slot reward count starts again from zero each new access day.
            Singleton<UserData>.Instance.setIntegerCount(INTEGER_ID.SLOT_REWARD_COUNT, 0, false);

            Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.ACCESS_DATE, Singleton<UserData>.Instance.accessDate.ToString());
			Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.UPDATE_ACCESS_DATE, Singleton<UserData>.Instance.updateAccessDate.ToString());

			isUpdateSaveData = true;
		}


		// On a new day all DUNGEON_ID completions go back to zero and lives are refilled to
		// DUNGEON_MAX_LIFE. The date is stored, so the reset runs only once per day.
		if (nNowDay != Singleton<UserData>.Instance.getIntegerCount(INTEGER_ID.DUNGEON_UPDATE_DATE))
		{
			foreach (DUNGEON_ID value in Enum.GetValues(typeof(DUNGEON_ID)))
			{
				Singleton<UserData>.Instance.setDungeonCompletion (value, 0, false);
			}
			Singleton<UserData>.Instance.setIntegerCount(INTEGER_ID.DUNGEON_LIFE, DUNGEON_MAX_LIFE, false);
			Singleton<UserData>.Instance.setIntegerCount (INTEGER_ID.DUNGEON_UPDATE_DATE, nNowDay, false);
			// The whole completion dictionary is serialized into one SaveData entry.
			Singleton<SaveData>.Instance.setData (SaveData.SAVE_DATA.DUNGEON_COMPLETION, Singleton<SaveData>.Instance.getDictionaryToString (Singleton<UserData>.Instance.dungeonCompletionDictionary));

			isUpdateSaveData = true;
		}


		// An empty list always gets missions. Otherwise new missions are made only once the last
		// reward was claimed. The first pass with IS_UPDATE_DAILY_MISSION false does not compare
		// dates, then sets that icon so later launches also require a day change.
		if (Singleton<UserData>.Instance.dailyMissionDataList.Count == 0)
		{
			initDailyMission (nDay);
		} else {
			if (Singleton<UserData>.Instance.iconDictionary[ICON_ID.IS_UPDATE_DAILY_MISSION] == false) {
				if (Singleton<UserData>.Instance.isGetDailyMissionReward == true) {
					initDailyMission (nDay);
				}
				Singleton<UserData>.Instance.updateIconNew (ICON_ID.IS_UPDATE_DAILY_MISSION, true);
			} else {
				if (Singleton<UserData>.Instance.missionDailyCompleteDate != nDay && 
					Singleton<UserData>.Instance.isGetDailyMissionReward == true) 
				{
					initDailyMission (nDay);
				}
			}
		}

		Singleton<GameData>.Instance.isActiveMission = true;

		// The reset needs both the stored completion date and the mission date to be earlier than
		// nDay. It clears the count, stamps today, saves the three values and flags PVP_NEW.
		if (Singleton<UserData>.Instance.dailyCompleteDate < nDay &&
			Singleton<UserData>.Instance.isDailyComplete == true && 
			Singleton<UserData>.Instance.isDailyComplete == true && 
			Singleton<UserData>.Instance.dailyMissionDate < nDay) {
			Singleton<UserData>.Instance.isDailyComplete = false;
			Singleton<UserData>.Instance.dailyCount = 0;
			Singleton<UserData>.Instance.dailyMissionDate = nDay;


			Singleton<SaveData>.Instance.setData (SaveData.SAVE_DATA.IS_DAILY_COMPLETE, Singleton<UserData>.Instance.isDailyComplete.ToString ());
			Singleton<SaveData>.Instance.setData (SaveData.SAVE_DATA.DAILY_COUNT, Singleton<UserData>.Instance.dailyCount.ToString ());
			Singleton<SaveData>.Instance.setData (SaveData.SAVE_DATA.DAILY_MISSION_DATE, Singleton<UserData>.Instance.dailyMissionDate.ToString ());
			isUpdateSaveData = true;


			Singleton<UserData>.Instance.updateIconNew (ICON_ID.PVP_NEW, true);
		}


		// Runs only when the stored version differs from VERSION. Pet levels above 1 from
		// getPetLevel are copied into petLevelDictionary, then the version is stamped so the
		// migration does not repeat.
		if( Singleton<UserData>.Instance.version != Singleton<GameData>.Instance.VERSION) {
			foreach (KeyValuePair<PET_ID, string> pair in Singleton<UserData>.Instance.petDictionary) {
				int level = Singleton<UserData>.Instance.getPetLevel (pair.Key);
				if (level > 1) {
					Singleton<UserData>.Instance.petLevelDictionary [pair.Key] = level;
				}
			}
			Singleton<SaveData>.Instance.setData (SaveData.SAVE_DATA.PET_LEVEL, Singleton<SaveData>.Instance.getDictionaryToString (Singleton<UserData>.Instance.petLevelDictionary));

			Singleton<UserData>.Instance.version = Singleton<GameData>.Instance.VERSION;
			Singleton<SaveData>.Instance.setData (SaveData.SAVE_DATA.VERSION, Singleton<UserData>.Instance.version);
			isUpdateSaveData = true;
		}



		// Add appends, so these five entries join whatever _eventMissionList already holds.
		_eventMissionList.Add (new EventMissionInfo (EVENT_MISSION_TYPE.TOTAL, 1000));
		_eventMissionList.Add (new EventMissionInfo (EVENT_MISSION_TYPE.GOLDPIG, 3));
		_eventMissionList.Add (new EventMissionInfo (EVENT_MISSION_TYPE.BONUS, 2));
		_eventMissionList.Add (new EventMissionInfo (EVENT_MISSION_TYPE.PET, 1500));
		_eventMissionList.Add (new EventMissionInfo (EVENT_MISSION_TYPE.GEMDUCK, 2));

		// updateSaveData runs once, and only if an access, dungeon, daily or version block changed
		// data; setData calls made without any of those blocks firing are not followed by it.
		if (isUpdateSaveData) {
			Singleton<SaveData>.Instance.updateSaveData ();
		}

	}


	/// <summary>
	/// An icon never set reads as false instead of throwing.
	/// </summary>
	public bool getIconNew(ICON_NEW iconNew) {
		if (!_iconNewDictionary.ContainsKey (iconNew)) {
			return false;
		}
		return _iconNewDictionary [iconNew];
	}
	/// <summary>
	/// Adds the key or overwrites it.
	/// </summary>
	public void setIconNew(ICON_NEW iconNew, bool isNew) {
		_iconNewDictionary [iconNew] = isNew;
	}
    /// <summary>
    /// Sums every stored stage level as stars; for example, two stages at 3 and 2 give 5, and an
    /// empty dictionary gives 0.
    /// </summary>
    public int getStageModeStar() {
        int star = 0;
        foreach (KeyValuePair<STAGE_MODE_ID, int> pair in Singleton<UserData>.Instance.stageModeLevelDic) {
            star += pair.Value;
        }
        return star;
    }


	/// <summary>
	/// Forwards the text to the GameUIManager component on spriteMgr.GameUI.
	/// </summary>
	public void setGameDebugText(string text) {
		spriteMgr.GameUI.GetComponent<GameUIManager> ().setGameDebugText (text);
	}

	/// <summary>
	/// Weekends allow one completion per dungeon; every other day allows two.
	/// </summary>
	public int getMaxDungeonCompletion(System.DayOfWeek week) {
		if (week == DayOfWeek.Saturday || week == DayOfWeek.Sunday) {
			return 1;
		}
		return 2;
	}

	/// <summary>
	/// Only these three dungeons have a weekday; any other ID falls back to Sunday.
	/// </summary>
	public System.DayOfWeek getDungeonWeek(DUNGEON_ID dungeonID) {
		if (dungeonID == DUNGEON_ID.SOILEDCITY) {
			return DayOfWeek.Tuesday;
		} else if (dungeonID == DUNGEON_ID.HELLCITY) {
			return DayOfWeek.Thursday;
		} else if (dungeonID == DUNGEON_ID.SPACECITY) {
			return DayOfWeek.Wednesday;
		}
		return DayOfWeek.Sunday;
	}
	/// <summary>
	/// Days with no dungeon of their own return SOILEDCITY. The mapping is therefore not a true
	/// inverse: Monday returns SOILEDCITY, whose own day is Tuesday.
	/// </summary>
	public DUNGEON_ID getWeekDungeon(System.DayOfWeek week) {
		if (week == DayOfWeek.Tuesday) {
			return DUNGEON_ID.SOILEDCITY;
		} else if (week == DayOfWeek.Thursday) {
			return DUNGEON_ID.HELLCITY;
		} else if (week == DayOfWeek.Wednesday) {
			return DUNGEON_ID.SPACECITY;
		}
		return DUNGEON_ID.SOILEDCITY;
	}

	/// <summary>
	/// The event counts as complete once the stored melon-week count reaches
	/// EVENT_SUMMERVACATION_MAX_WEEK.
	/// </summary>
	public bool getIsCompleteEvent() {
		if (Singleton<UserData>.Instance.getEventData(EVENT_ID.MELON_EVENT_WEEK) >= EVENT_SUMMERVACATION_MAX_WEEK) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the device's local date. Tuesday to Thursday check only that day's dungeon against the
	/// limit of 2. On weekends any dungeon below 1 is enough; for example, a Saturday dungeon at 0
	/// returns true. Monday and Friday always return false.
	/// </summary>
	public bool isActiveDungeon() {
		DayOfWeek week = System.DateTime.Today.DayOfWeek;

		if (week == DayOfWeek.Tuesday) {
			int completionCount = Singleton<UserData>.Instance.getDungeonCompletion (getWeekDungeon (week));
			if (completionCount < getMaxDungeonCompletion (week)) {
				return true;
			}
		} else if (week == DayOfWeek.Wednesday) {
			int completionCount = Singleton<UserData>.Instance.getDungeonCompletion (getWeekDungeon (week));
			if (completionCount < getMaxDungeonCompletion (week)) {
				return true;
			}
		} else if (week == DayOfWeek.Thursday) {
			int completionCount = Singleton<UserData>.Instance.getDungeonCompletion (getWeekDungeon (week));
			if (completionCount < getMaxDungeonCompletion (week)) {
				return true;
			}
		} else if (week == DayOfWeek.Saturday || week == DayOfWeek.Sunday) {
			foreach (DUNGEON_ID value in Enum.GetValues(typeof(DUNGEON_ID))) {
				int completionCount = Singleton<UserData>.Instance.getDungeonCompletion (value);
				if (completionCount < getMaxDungeonCompletion (week)) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Once completion is seen, _isCompleteVacationEvent makes every later call return at once, so
	/// the button changes below happen a single time.
	/// </summary>
	public void updateEventEgg() {
		if (_isCompleteVacationEvent) {
			return;
		}
		int eggEventDate = Singleton<UserData>.Instance.getEventData (EVENT_ID.EGG_EVENT_DATE);
		int eggEventCompleteDate = Singleton<UserData>.Instance.getEventData (EVENT_ID.EGG_EVENT_COMPLETE_DATE);
		int completeCount = Singleton<UserData>.Instance.getEventData (EVENT_ID.MELON_EVENT_WEEK);

		if (completeCount >= EVENT_SUMMERVACATION_MAX_WEEK) {
			_isCompleteVacationEvent = true;
			Singleton<GameData>.Instance.spriteMgr.eventButton.SetActive (false);
			Singleton<GameData>.Instance.spriteMgr.eventModeButton.transform.localPosition = new Vector3(290.0f, -18.0f, 0.0f);
		} else { 
			// The notice animation plays only when the egg event date differs from its completion
			// date and at least one gold hammer is held.
			if (eggEventDate != eggEventCompleteDate) {
				if (Singleton<UserData>.Instance.getEventData (EVENT_ID.GOLD_HAMMER) > 0) {
					Singleton<GameData>.Instance.spriteMgr.eventButtonNew.GetComponent<NewEffectManager> ().showNoticeAnimation ();
				}
			}
		}
	}

    /// <summary>
    /// Overwrites the stored currencies, scores and counters with fixed values and unlocks a set of
    /// characters and every bonus letter.
    /// </summary>
    private void _setDebugData(){
		Singleton<UserData>.Instance.gemCount = 50000;
		Singleton<UserData>.Instance.BestScore = 400;
		Singleton<UserData>.Instance.TotalScore = 30000;
		Singleton<UserData>.Instance.crystalCount = 10000;
		Singleton<UserData>.Instance.attendSetCount = 11;
		Singleton<UserData>.Instance.coinCount = 500000;
		Singleton<UserData>.Instance.weeklyItemCount = 139;
		Singleton<UserData>.Instance.setIntegerCount (INTEGER_ID.SLOT_REWARD_COUNT, 1, true);

		Singleton<UserData>.Instance.updateCharUnlock (CHAR_ID.CHAR_SKATING, true);
		Singleton<UserData>.Instance.updateCharUnlock (CHAR_ID.CHAR_DEVIL, true);
		Singleton<UserData>.Instance.updateCharUnlock (CHAR_ID.CHAR_VIKING, true);

		Singleton<UserData>.Instance.bonusDictionary [BONUS_TYPE.B] = true;
		Singleton<UserData>.Instance.bonusDictionary [BONUS_TYPE.O] = true;
		Singleton<UserData>.Instance.bonusDictionary [BONUS_TYPE.N] = true;
		Singleton<UserData>.Instance.bonusDictionary [BONUS_TYPE.U] = true;
		Singleton<UserData>.Instance.bonusDictionary [BONUS_TYPE.S] = true;

		Singleton<UserData>.Instance.updateOnOff (ONOFF_ID.NEXT_ELEVATOR, true, true);

		Singleton<UserData>.Instance.updateCharUnlock (CHAR_ID.CHAR_REDDRAGON, true);
		Singleton<UserData>.Instance.updateCharUnlock (CHAR_ID.CHAR_GUARD, true);
		Singleton<UserData>.Instance.updateCharUnlock (CHAR_ID.CHAR_RHYTHMIC, true);
    }


    /// <summary>
    /// Reads the selected character's chosen title. An empty string means none is set; otherwise
    /// the condition is looked up by character and then title, and either indexer throws if that
    /// pair is absent.
    /// </summary>
    public void updateCharacterTitleAnimation() {
        CHAR_ID characterID = SelectCharacter;
        string curTitle = Singleton<UserData>.Instance.getCharTitleSelect(characterID);
        if (curTitle != string.Empty) {
            CharacterTitleConditionInfo cond = characterTitleConditionDic[characterID][curTitle];
            if (cond.type == CHARACTER_TITLE_TYPE.SPECIAL) {
            } else if (cond.type == CHARACTER_TITLE_TYPE.HIDDEN) {
            }
        }
    }
	
}
