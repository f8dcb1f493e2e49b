using UnityEngine;
using System;
using System.Collections.Generic;

// GameData's state, constants, rules and the tables Awake builds.
public partial class GameData : Singleton<GameData>
{
	public readonly string VERSION = "1.0.0";
	public readonly int MODE_HARD_UNLOCK_COUNT = 300;
	public readonly int DUNGEON_MAX_LIFE = 5;
	public readonly int EVENT_MODE_COMPLETE = 15;
	public readonly int EVENT_SUMMERVACATION_MAX_WEEK = 4;
	public readonly int DRAGON_UNLOCK_CHARACTER = 30;
	public readonly int TEAM_UNLOCK_CHARACTER = 50;
	public readonly int ITEM_COIN_1 = 5000, ITEM_COIN_2 = 15000, ITEM_COIN_3 = 40000;
	public readonly int ITEM_COIN_BONUS_1 = 10, ITEM_COIN_BONUS_2 = 20, ITEM_COIN_BONUS_3 = 30;
	public readonly int SHOP_GEM_1 = 100, SHOP_GEM_2 = 260, SHOP_GEM_3 = 550, SHOP_GEM_4 = 1150, SHOP_GEM_5 = 3000;
	// Games between two interstitials.
	public readonly int adsMaxCount = 3;

	// Day 0 of getNowWeeklyMissionDay; the summer event ends on day 976 (2017-09-03).
	static readonly DateTime _dayEpoch = new DateTime(2015, 1, 1);

	private List<IPopupUI> _popupUIList;
	private Dictionary<INAPP_ID, int> _priceDic;
	private Dictionary<GAME_ITEM, GameItemInfo> _gameItemInfoDic = new Dictionary<GAME_ITEM, GameItemInfo>();
	private Dictionary<CHAR_ID, CharacterAniInfo> g_mapCharacterInfo;
	private Dictionary<PET_ID, PetAniInfo> g_mapPetInfo;
	private Dictionary<MAP_ID, MapAniInfo> g_mapMapInfo;
	private Dictionary<STAIRS_ID, StairsInfo> g_mapStairsInfo;
	private Dictionary<MISSION_TYPE, List<MissionInfo>> g_mapMissionInfo;
	private List<RelayCharacterInfo> _relayCharacterList;
	private List<EventMissionInfo> _eventMissionList = new List<EventMissionInfo>();
	private Dictionary<ICON_NEW, bool> _iconNewDictionary = new Dictionary<ICON_NEW, bool>();
	private Dictionary<CHAR_ID, Dictionary<string, CharacterTitleConditionInfo>> characterTitleConditionDic;
	private bool _isCompleteVacationEvent;

	private CHAR_ID g_SelectCharacter;
	private PET_ID g_SelectPet;
	private MAP_ID g_SelectMap;
	private MODE_ID g_SelectMode;
	private UI_SCENE g_UIScene;
	private bool g_bChangeUI, g_bFailed, g_bGamePlay, g_bVibration, g_bSound, g_bMusic, g_bSwap, g_bPause;
	private float g_fGauge;
	private int g_nUnityAdsCount, g_nUnityAdsMax, g_nUnityAdsPercent, g_nGameCount, g_nVideoCount;
	private float _startTime, _startTimeUnityAds, _startTimeVideoAds, _startTimeRevive, _minTimeRevive;
	private string _soundName;
	private VirginghostInfo _virginghostInfo = new VirginghostInfo();

	public bool isActiveConnectPopup;
	public bool isActiveWeeklySelectPopup;
	public bool isActiveExitPromotionPopup;
	public bool isActiveMission;
	public bool isConnectedNetwork = true;
	public bool isInstallInfiniteTrain;
	public bool isShowAdColonyRechallenge;
	public VIDEO_TYPE loadVideoType;
	public BGM_TYPE bgmType;
	public MODE_ID SelectPreviousMode;
	public MAP_ID SelectPreviousMap;

	public GameObject UIMgr { get; set; }
	public UISpriteMgr spriteMgr { get; set; }
	public GameObject GameMgr { get; set; }
	public GameMgr GameManager { get; set; }
	public GameObject gemShopUI { get; set; }
	public List<IPopupUI> popupUIList { get { return _popupUIList; } }

	public UI_SCENE UIScene { get { return g_UIScene; } set { g_UIScene = value; } }
	public bool ChangeUI { get { return g_bChangeUI; } set { g_bChangeUI = value; } }
	public MODE_ID SelectMode { get { return g_SelectMode; } set { g_SelectMode = value; } }
	public MAP_ID SelectMap { get { return g_SelectMap; } set { g_SelectMap = value; } }
	public CHAR_ID SelectCharacter { get { return g_SelectCharacter; } set { g_SelectCharacter = value; } }
	public bool Sound { get { return g_bSound; } set { g_bSound = value; } }
	public bool Music { get { return g_bMusic; } set { g_bMusic = value; } }
	public string soundName { get { return _soundName; } set { _soundName = value; } }
	public int unityAdsMax { get { return g_nUnityAdsMax; } set { g_nUnityAdsMax = value; } }
	public int nGameCount { get { return g_nGameCount; } set { g_nGameCount = value; } }
	public float startTime { get { return _startTime; } set { _startTime = value; } }
	public bool isCompleteVacationEvent { get { return _isCompleteVacationEvent; } set { _isCompleteVacationEvent = value; } }
	public Dictionary<CHAR_ID, CharacterAniInfo> CharacterPath { get { return g_mapCharacterInfo; } }
	public Dictionary<MAP_ID, MapAniInfo> MapPath { get { return g_mapMapInfo; } }
	public Dictionary<PET_ID, PetAniInfo> PetPath { get { return g_mapPetInfo; } }
	public VirginghostInfo virginghostInfo { get { return _virginghostInfo; } }

	public bool Failed { get { return g_bFailed; } set { g_bFailed = value; } }

	// The exit dialog advertises the train game in Korean, the temple game elsewhere.
	public PROMOTION_PROJECT promotionProject {
		get { return LanguageMgr.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.Korean ? PROMOTION_PROJECT.TRAIN : PROMOTION_PROJECT.TEMPLE; }
	}

	/// <summary>
	/// The device date as yyyymmdd (e.g. 20261213): grows day by day, for the daily missions and
	/// the attendance.
	/// </summary>
	public int getNowDay() {
		DateTime today = DateTime.Today;
		return today.Year * 10000 + today.Month * 100 + today.Day;
	}

	/// <summary>
	/// Days since 2015-01-01 (its week is the value / 7), for the daily resets and the events.
	/// </summary>
	public int getNowWeeklyMissionDay() {
		return (DateTime.Today - _dayEpoch).Days;
	}

	public bool getIsUnlockCharacter(CHAR_ID charID) {
		return Singleton<UserData>.Instance.charDictionary[charID];
	}

	// petDictionary holds "unlocked/exp".
	public bool getIsUnlockPet(PET_ID petID) {
		string value;
		if (!Singleton<UserData>.Instance.petDictionary.TryGetValue(petID, out value)) {
			return false;
		}
		return value.Split('/')[0] == "1";
	}

	public bool getIsUnlockMap(MAP_ID mapID) {
		return Singleton<UserData>.Instance.mapDictionary[mapID];
	}

	/// <summary>
	/// The base costume comes with the character; the other skins are owned once bought.
	/// </summary>
	public bool getIsUnlockSkin(CHAR_ID charID, int skinIndex) {
		if (skinIndex == 0) {
			return getIsUnlockCharacter(charID);
		}
		return Singleton<UserData>.Instance.charSkinDictionary.Contains(charID + "/" + skinIndex);
	}

	/// <summary>
	/// A new set of daily missions, one of each type with its goal drawn by the day; staged, and
	/// its reward not yet taken.
	/// </summary>
	public void initDailyMission(int nDay) {
		System.Random random = new System.Random(nDay);
		UserData user = Singleton<UserData>.Instance;
		user.dailyMissionDataList.Clear();
		foreach (KeyValuePair<MISSION_TYPE, List<MissionInfo>> pair in g_mapMissionInfo) {
			int index = random.Next(pair.Value.Count);
			UserData.DailyMissionData mission = new UserData.DailyMissionData();
			mission.missionType = (int)pair.Key;
			mission.missionIndex = index;
			mission.goal = random.Next(pair.Value[index].minCount, pair.Value[index].maxCount + 1);
			user.dailyMissionDataList.Add(mission);
		}
		user.isGetDailyMissionReward = false;
		user.updateDailyMission(false);
	}

	/// <summary>
	/// Today's attendance is done: the week's missions are shown.
	/// </summary>
	public void initWeeklyMission() {
		List<string> missions = _eventMissionList.ConvertAll(mission => mission.type + " " + mission.count);
		Debug.Log("Weekly missions (week " + getNowWeeklyMissionDay() / 7 + "): " + string.Join(", ", missions));
	}

	public string getMedalIconName(MEDAL_TYPE medal) {
		return "ui_icon_medal_" + medal.ToString().ToLower();
	}

	/// <summary>
	/// The relay level's character; levels past the table repeat its last entry.
	/// </summary>
	public RelayCharacterInfo getRelayCharacterInfo(int index) {
		return _relayCharacterList[Math.Max(0, Math.Min(index, _relayCharacterList.Count - 1))];
	}

	/// <summary>
	/// A locked COMBINE pet is shown only while its partner character is.
	/// </summary>
	public void updateHiddenItem() {
		foreach (PetAniInfo pet in g_mapPetInfo.Values) {
			if (pet.unlockType == PET_UNLOCK_TYPE.COMBINE && !getIsUnlockPet(pet.petID)) {
				pet.isActive = g_mapCharacterInfo[pet.combineCharID].isActive;
			}
		}
	}

	/// <summary>
	/// Answers to the game's server requests: an answer means the network is up.
	/// </summary>
	private void HandleOnHttpRequest(int id, string resData) {
		isConnectedNetwork = resData != string.Empty;
	}

	void _initRelayMode() {
		_relayCharacterList = new List<RelayCharacterInfo>();
		CHAR_ID[] chars = { CHAR_ID.CHAR_BOXER, CHAR_ID.CHAR_PIZZA, CHAR_ID.CHAR_WUSHU };
		for (int skin = 0; skin < 3; skin++) {
			foreach (CHAR_ID charID in chars) {
				_relayCharacterList.Add(new RelayCharacterInfo(charID, skin));
			}
		}
	}

	/// <summary>
	/// Every character with its costume name (the animation sets' name) and extra skins.
	/// </summary>
	void _initCharacterAndroid() {
		g_mapCharacterInfo = new Dictionary<CHAR_ID, CharacterAniInfo>();
		foreach (CHAR_ID charID in Enum.GetValues(typeof(CHAR_ID))) {
			string name = charID.ToString().Substring(5).ToLower();
			if (charID == CHAR_ID.CHAR_FOOTBALL) {
				name = "americanfootball";
			} else if (charID == CHAR_ID.CHAR_RHYTHMIC) {
				name = "rhythmicgymnast";
			} else if (charID == CHAR_ID.CHAR_REVIVEALGEL) {
				name = "revivalangel";
			}
			g_mapCharacterInfo[charID] = new CharacterAniInfo(name);
		}
		g_mapCharacterInfo[CHAR_ID.CHAR_BOXER] = new CharacterAniInfo("boxer", "championboxer", "goldenboxer", "vacationboxer");
		g_mapCharacterInfo[CHAR_ID.CHAR_PIZZA] = new CharacterAniInfo("pizza", "girlpizza", "fastfood");
		g_mapCharacterInfo[CHAR_ID.CHAR_WUSHU] = new CharacterAniInfo("wushu", "wushuspear", "wushusword");
	}

	void _initMission() {
		g_mapMissionInfo = new Dictionary<MISSION_TYPE, List<MissionInfo>>();
	}

	void _initCharacterTitleCondition() {
		characterTitleConditionDic = new Dictionary<CHAR_ID, Dictionary<string, CharacterTitleConditionInfo>>();
	}

	// No screen here reads a stage, item, pet-exp item, skin-unlock or furniture table.
	void _initStageMode() { }
	void _initItem() { }
	void _initPetExpItem() { }
	void _initCharacterUnlockSkin() { }
	void _initFurniture() { }
}
