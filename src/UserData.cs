/*
 * Holds the player's saved state as public fields and enum-keyed dictionaries, filled from the
 * SaveData singleton and written back through it. loadData reads each SAVE_DATA key through _int,
 * _bool, _list or _load, and each falls back to a default when the key was never saved; Awake runs
 * it, and SaveData.replaceSaveData runs it again after a restore. Every update or set method
 * changes the value in memory first, then stages the whole value as text through _stage. Nothing
 * reaches PlayerPrefs until some call passes save as true or another caller runs
 * SaveData.updateSaveData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using SAVE = SaveData.SAVE_DATA;

/// <summary>
/// The player's saved state, read from SaveData on Awake (defaults on a first run). The update
/// methods stage their value in SaveData; a `save` argument of true also writes the save at once.
/// </summary>
public class UserData : Singleton<UserData>
{
	/// <summary>
	/// One of the day's missions: progress `count` towards `goal`.
	/// </summary>
	public class DailyMissionData {
		public int missionType;
		public int missionIndex;
		public int count;
		public int goal;
		/// <summary>
		/// Set to true by checkIsCompleteMission once count reaches goal; nothing here sets it back
		/// to false.
		/// </summary>
		public bool isComplete;
	}

	/// <summary>
	/// Paid by completeVideoAds for each completed video, so 12 gems become 17.
	/// </summary>
	private const int VIDEO_REWARD_GEM = 5;

	/// <summary>
	/// Callers change these counts directly and then call the matching update method, which stages
	/// the current value.
	/// </summary>
	public int coinCount, gemCount, crystalCount;

	public int BestScore, TotalScore, HardScore, TimeScore, WaveScore, ThiefScore, VoltScore;
	public int TorchScore, TeamScore, ZombieScore, relayBest, planetBest;
	public Dictionary<GameData.CHAR_ID, int> charBestDictionary;

	public GameData.CHAR_ID selectedCharID, dragonCharacterID;
	public GameData.PET_ID selectedPetID;
	public GameData.MAP_ID selectedMapID;
	public GameData.MODE_ID selectedModeID;
	public Dictionary<GameData.CHAR_ID, int> charSkinSelectDictionary;

	public bool bVibration, bSound, bMusic, bSwap;

	public Dictionary<GameData.ICON_ID, bool> iconDictionary;
	public Dictionary<GameData.INTEGER_ID, int> integerDictionary;
	private Dictionary<GameData.EVENT_ID, int> _eventDictionary;
	private Dictionary<GameData.ONOFF_ID, bool> _onOffDictionary;
	public Dictionary<GameData.DUNGEON_ID, int> dungeonCompletionDictionary;

	public Dictionary<GameData.MAP_ID, bool> mapDictionary;
	public Dictionary<GameData.CHAR_ID, bool> charDictionary;
	/// <summary>Bought skins as "CHAR_ID/skinIndex", e.g. "CHAR_BOXER/3".</summary>
	public List<string> charSkinDictionary;
	/// <summary>"unlocked/exp", e.g. "1/0" for a pet just unlocked.</summary>
	public Dictionary<GameData.PET_ID, string> petDictionary;
	public Dictionary<GameData.PET_ID, int> petLevelDictionary;
	public Dictionary<GameData.STAGE_MODE_ID, int> stageModeLevelDic = new Dictionary<GameData.STAGE_MODE_ID, int>();
	public Dictionary<GameData.BONUS_TYPE, bool> bonusDictionary;

	public Dictionary<GameData.EMOTICON_SLOT_ID, GameData.EMOTICON_ID> emoticonSlotDictionary;
	private Dictionary<GameData.EMOTICON_ID, bool> _emoticonDictionary;

	public List<DailyMissionData> dailyMissionDataList;
	public int missionDailyCompleteDate;
	public bool isGetDailyMissionReward;
	public bool isDailyComplete;
	public int dailyCount, dailyMissionDate, dailyCompleteDate, weeklyItemCount;

	public int attendDate, attendSetCount, accessDate, updateAccessDate;
	public List<int> purchaseItemList;

	public string uuid = string.Empty, countryCode = string.Empty, version;

	/// <summary>
	/// Singleton.Instance adds this component when none exists, which runs Awake, so the first
	/// access to UserData.Instance already returns loaded data.
	/// </summary>
	void Awake() {
		loadData();
	}

	/// <summary>
	/// Reads every saved value; a key never saved keeps its first-run default.
	/// </summary>
	public void loadData() {
		coinCount = _int(SAVE.COIN, 0);
		gemCount = _int(SAVE.GEM, 0);
		crystalCount = _int(SAVE.CRYSTAL, 0);

		BestScore = _int(SAVE.BEST_SCORE, 0);
		TotalScore = _int(SAVE.TOTAL_SCORE, 0);
		HardScore = _int(SAVE.HARD_SCORE, 0);
		TimeScore = _int(SAVE.TIME_SCORE, 0);
		WaveScore = _int(SAVE.WAVE_SCORE, 0);
		ThiefScore = _int(SAVE.THIEF_SCORE, 0);
		VoltScore = _int(SAVE.VOLT_SCORE, 0);
		TorchScore = _int(SAVE.TORCH_SCORE, 0);
		TeamScore = _int(SAVE.TEAM_SCORE, 0);
		ZombieScore = _int(SAVE.ZOMBIE_SCORE, 0);
		relayBest = _int(SAVE.RELAY_BEST, 0);
		planetBest = _int(SAVE.PLANET_BEST, 0);
		// _all gives every CHAR_ID an entry before the saved entries are laid over it, so indexing
		// by any defined id finds a value.
		charBestDictionary = _load(SAVE.CHAR_BEST, _all<GameData.CHAR_ID, int>(0));
		selectedCharID = (GameData.CHAR_ID)_int(SAVE.SELECTED_CHARACTER, 0);
		selectedPetID = (GameData.PET_ID)_int(SAVE.SELECTED_PET, 0);
		// On a first run the selected map is MAP_CITY, which is also the only map unlocked below.
		selectedMapID = (GameData.MAP_ID)_int(SAVE.SELECTED_MAP, (int)GameData.MAP_ID.MAP_CITY);
		selectedModeID = (GameData.MODE_ID)_int(SAVE.SELECTED_MODE, (int)GameData.MODE_ID.NORMAL);
		dragonCharacterID = (GameData.CHAR_ID)_int(SAVE.DRAGON_CHARACTER, 0);
		// Starts empty, so it only has entries for characters whose skin choice was saved.
		charSkinSelectDictionary = _load(SAVE.CHAR_SKIN_SELECT, new Dictionary<GameData.CHAR_ID, int>());

		bVibration = _bool(SAVE.VIBRATION, true);
		bSound = _bool(SAVE.SOUND, true);
		bMusic = _bool(SAVE.MUSIC, true);
		bSwap = _bool(SAVE.SWAP, false);

		iconDictionary = _load(SAVE.ICON, _all<GameData.ICON_ID, bool>(false));
		integerDictionary = _load(SAVE.INTEGER, _all<GameData.INTEGER_ID, int>(0));
		_eventDictionary = _load(SAVE.EVENT, _all<GameData.EVENT_ID, int>(0));
		_onOffDictionary = _load(SAVE.ONOFF, _all<GameData.ONOFF_ID, bool>(false));
		dungeonCompletionDictionary = _load(SAVE.DUNGEON_COMPLETION, _all<GameData.DUNGEON_ID, int>(0));

		// This default only matters on a first run, because _load writes any saved USER_MAP
		// entries over it.
		Dictionary<GameData.MAP_ID, bool> maps = _all<GameData.MAP_ID, bool>(false);
		maps[GameData.MAP_ID.MAP_CITY] = true;
		mapDictionary = _load(SAVE.USER_MAP, maps);
		charDictionary = _load(SAVE.USER_CHARACTER, _all<GameData.CHAR_ID, bool>(false));
		charSkinDictionary = _list<string>(SAVE.USER_SKIN);
		// The default "0/0" marks a pet as locked with no experience, which is the form
		// updatePetUnlock and getPetLevel split on '/'.
		petDictionary = _load(SAVE.USER_PET, _all<GameData.PET_ID, string>("0/0"));
		petLevelDictionary = _load(SAVE.PET_LEVEL, new Dictionary<GameData.PET_ID, int>());
		// Built fresh on every load and never staged, so it only lasts for the session.
		bonusDictionary = _all<GameData.BONUS_TYPE, bool>(false);

		emoticonSlotDictionary = _load(SAVE.EMOTICON_SLOT, new Dictionary<GameData.EMOTICON_SLOT_ID, GameData.EMOTICON_ID>());
		_emoticonDictionary = _load(SAVE.EMOTICON, _all<GameData.EMOTICON_ID, bool>(false));

		dailyMissionDataList = _list<DailyMissionData>(SAVE.DAILY_MISSION);
		missionDailyCompleteDate = _int(SAVE.MISSION_DAILY_COMPLETE_DATE, 0);
		isGetDailyMissionReward = _bool(SAVE.IS_GET_DAILY_MISSION_REWARD, false);
		isDailyComplete = _bool(SAVE.IS_DAILY_COMPLETE, false);
		dailyCount = _int(SAVE.DAILY_COUNT, 0);
		dailyMissionDate = _int(SAVE.DAILY_MISSION_DATE, 0);
		dailyCompleteDate = _int(SAVE.DAILY_COMPLETE_DATE, 0);

		attendDate = _int(SAVE.ATTEND_DATE, 0);
		accessDate = _int(SAVE.ACCESS_DATE, 0);
		updateAccessDate = _int(SAVE.UPDATE_ACCESS_DATE, 0);
		purchaseItemList = _list<int>(SAVE.PURCHASE_ITEM);
		// getData returns null for a version that was never saved, and null is turned into an
		// empty string here.
		version = Singleton<SaveData>.Instance.getData(SAVE.VERSION) ?? string.Empty;
	}

	/// <summary>
	/// Parses the saved text, so "150" gives 150; the default is used only when the key is missing,
	/// not when the text is empty.
	/// </summary>
	private int _int(SAVE key, int value) {
		string text = Singleton<SaveData>.Instance.getData(key);
		return text == null ? value : Convert.ToInt32(text);
	}

	/// <summary>
	/// Convert.ToBoolean accepts "True" and "False" in any case, which matches the text
	/// bool.ToString writes in updateDailyMission.
	/// </summary>
	private bool _bool(SAVE key, bool value) {
		string text = Singleton<SaveData>.Instance.getData(key);
		return text == null ? value : Convert.ToBoolean(text);
	}

	private List<T> _list<T>(SAVE key) {
		string text = Singleton<SaveData>.Instance.getData(key);
		return text == null ? new List<T>() : JsonMapper.ToObject<List<T>>(text);
	}

	/// <summary>
	/// Gives one entry per value of K, all set to the same value; if two enum names share a number,
	/// they share one key.
	/// </summary>
	private static Dictionary<K, V> _all<K, V>(V value) where K : struct, Enum {
		Dictionary<K, V> dic = new Dictionary<K, V>();
		foreach (K id in Enum.GetValues(typeof(K))) {
			dic[id] = value;
		}
		return dic;
	}

	/// <summary>
	/// Puts the saved entries over the defaults; names no longer in the enum are dropped.
	/// </summary>
	private Dictionary<K, V> _load<K, V>(SAVE key, Dictionary<K, V> dic) where K : struct, Enum {
		// Fills in a dictionary that already has defaults, so keys missing from the saved text
		// keep their defaults.
		string text = Singleton<SaveData>.Instance.getData(key);
		if (text != null) {
			foreach (KeyValuePair<string, V> pair in JsonMapper.ToObject<Dictionary<string, V>>(text)) {
				K id;
				// Enum.TryParse also accepts a numeric name such as "3", and it is then stored
				// under that number.
				if (Enum.TryParse(pair.Key, out id)) {
					dic[id] = pair.Value;
				}
			}
		}
		return dic;
	}

	/// <summary>
	/// A second setData for the same key before a write replaces the first value. A write with save
	/// true writes every staged key, including keys staged by other callers.
	/// </summary>
	private void _stage(SAVE key, string value, bool save) {
		Singleton<SaveData>.Instance.setData(key, value);
		if (save) {
			Singleton<SaveData>.Instance.updateSaveData();
		}
	}

	private string _text(object data) {
		return Singleton<SaveData>.Instance.getDictionaryToString(data);
	}

	/// <summary>
	/// Stages the field as it stands, so the caller must change the count before calling.
	/// </summary>
	public void updateCoinCount(bool save) { _stage(SAVE.COIN, coinCount.ToString(), save); }
	public void updateGemCount(bool save) { _stage(SAVE.GEM, gemCount.ToString(), save); }
	public void updateCrystalCount(bool save) { _stage(SAVE.CRYSTAL, crystalCount.ToString(), save); }

	public void updateIconNew(GameData.ICON_ID id, bool value) {
		iconDictionary[id] = value;
		// Always staged without a write; the icon flag is written by whichever later call saves.
		_stage(SAVE.ICON, _text(iconDictionary), false);
	}

	public int getIntegerCount(GameData.INTEGER_ID id) {
		return integerDictionary[id];
	}
	public void setIntegerCount(GameData.INTEGER_ID id, int value, bool save) {
		integerDictionary[id] = value;
		_stage(SAVE.INTEGER, _text(integerDictionary), save);
	}

	public int getEventData(GameData.EVENT_ID id) {
		return _eventDictionary[id];
	}
	public void setEventData(GameData.EVENT_ID id, int value) {
		_eventDictionary[id] = value;
		_stage(SAVE.EVENT, _text(_eventDictionary), false);
	}
	public void addEventData(GameData.EVENT_ID id, int value) {
		// Reads the current value and stages the sum, so 3 plus 2 stages 5.
		setEventData(id, _eventDictionary[id] + value);
	}

	public int getDungeonCompletion(GameData.DUNGEON_ID id) {
		return dungeonCompletionDictionary[id];
	}
	public void setDungeonCompletion(GameData.DUNGEON_ID id, int value, bool save) {
		dungeonCompletionDictionary[id] = value;
		_stage(SAVE.DUNGEON_COMPLETION, _text(dungeonCompletionDictionary), save);
	}

	public void updateOnOff(GameData.ONOFF_ID id, bool isOn, bool save) {
		_onOffDictionary[id] = isOn;
		_stage(SAVE.ONOFF, _text(_onOffDictionary), save);
	}

	public void updateMapUnlock(GameData.MAP_ID id, bool save) {
		// Only ever sets a map to unlocked; nothing here locks a map again.
		mapDictionary[id] = true;
		_stage(SAVE.USER_MAP, _text(mapDictionary), save);
	}

	public void updateCharUnlock(GameData.CHAR_ID id, bool save) {
		charDictionary[id] = true;
		_stage(SAVE.USER_CHARACTER, _text(charDictionary), save);
	}

	public int getHaveCharacterAmount() {
		int count = 0;
		foreach (bool isHave in charDictionary.Values) {
			if (isHave) {
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Unlocking keeps the pet's experience.
	/// </summary>
	public void updatePetUnlock(GameData.PET_ID id, bool save) {
		// Keeps the experience part of the text, so "0/250" becomes "1/250".
		petDictionary[id] = "1/" + petDictionary[id].Split('/')[1];
		_stage(SAVE.USER_PET, _text(petDictionary), save);
	}

	/// <summary>
	/// Level 1 plus each level step the pet's experience covers; each step is the experience for
	/// one more level, so a pet of steps {2000, 3000} is level 3 from 5000. PET_NON stays 1.
	/// </summary>
	public int getPetLevel(GameData.PET_ID id) {
		// The experience is the number after the '/', read fresh on each call.
		int exp = Convert.ToInt32(petDictionary[id].Split('/')[1]);
		int level = 1;
		GameData.PetAniInfo info;
		// A pet with no entry in PetPath has no level steps and stays at level 1.
		if (!Singleton<GameData>.Instance.PetPath.TryGetValue(id, out info)) {
			return level;
		}
		// With steps {2000, 3000, 4000} and 5500 experience, the first step leaves 3500 (level 2)
		// and the second leaves 500 (level 3). 500 is less than 4000, so the loop stops at level
		// 3.
		foreach (int step in info.levelExpList) {
			if (exp < step) {
				break;
			}
			exp -= step;
			level++;
		}
		return level;
	}

	public void updateEmoticonSlot(GameData.EMOTICON_SLOT_ID slot, GameData.EMOTICON_ID id, bool save) {
		emoticonSlotDictionary[slot] = id;
		_stage(SAVE.EMOTICON_SLOT, _text(emoticonSlotDictionary), save);
	}

	public void updateUnlockEmoticon(GameData.EMOTICON_ID id, bool save) {
		_emoticonDictionary[id] = true;
		_stage(SAVE.EMOTICON, _text(_emoticonDictionary), save);
	}

	/// <summary>
	/// Stages the day's missions, their completion date and whether their reward was taken.
	/// </summary>
	public void updateDailyMission(bool save) {
		// Only the last stage passes save, and the first two are already staged by then, so one
		// write covers all three values.
		_stage(SAVE.DAILY_MISSION, _text(dailyMissionDataList), false);
		_stage(SAVE.MISSION_DAILY_COMPLETE_DATE, missionDailyCompleteDate.ToString(), false);
		_stage(SAVE.IS_GET_DAILY_MISSION_REWARD, isGetDailyMissionReward.ToString(), save);
	}

	/// <summary>
	/// Marks the missions that reached their goal; once all are done the day is the completion date.
	/// </summary>
	public void checkIsCompleteMission() {
		bool isChanged = false;
		// An empty list never counts as all complete, so it never sets a completion date.
		bool isAllComplete = dailyMissionDataList.Count > 0;
		foreach (DailyMissionData mission in dailyMissionDataList) {
			if (!mission.isComplete && mission.count >= mission.goal) {
				mission.isComplete = true;
				isChanged = true;
			}
			// One unfinished mission makes isAllComplete false for the rest of the loop.
			isAllComplete &= mission.isComplete;
		}
		int nowDay = Singleton<GameData>.Instance.getNowDay();
		// Comparing with today stops repeat calls on the same day from counting as a change.
		if (isAllComplete && missionDailyCompleteDate != nowDay) {
			missionDailyCompleteDate = nowDay;
			isChanged = true;
		}
		// Writes only when a mission or the date changed, so calling this with no progress does
		// not touch PlayerPrefs.
		if (isChanged) {
			updateDailyMission(true);
		}
	}

	/// <summary>
	/// The bought mission reset: a new set of daily missions, saved.
	/// </summary>
	public void initMission() {
		// Builds the new set for today, then stages and writes the missions with their date and
		// reward flag.
		Singleton<GameData>.Instance.initDailyMission(Singleton<GameData>.Instance.getNowDay());
		updateDailyMission(true);
	}

	/// <summary>
	/// Nothing in the game chooses a character title, so every character has none.
	/// </summary>
	public string getCharTitleSelect(GameData.CHAR_ID id) {
		return string.Empty;
	}

	/// <summary>
	/// A reward video watched to the end pays gems; a skipped one pays nothing.
	/// </summary>
	public void completeVideoAds(bool isComplete) {
		if (!isComplete) {
			return;
		}
		gemCount += VIDEO_REWARD_GEM;
		// Written at once, then the main screen's gem label is refreshed to the new count.
		updateGemCount(true);
		Singleton<GameData>.Instance.spriteMgr.updateGem();
	}
}
