using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player's save: one JSON object of text values, one per SAVE_DATA key, kept in PlayerPrefs
/// under "SaveData". setData only stages a value; updateSaveData writes every staged value at once.
/// </summary>
public class SaveData : Singleton<SaveData>
{
	public enum SAVE_DATA {
		COIN, GEM, CRYSTAL,
		BEST_SCORE, TOTAL_SCORE, HARD_SCORE, TIME_SCORE, WAVE_SCORE, THIEF_SCORE, VOLT_SCORE,
		TORCH_SCORE, TEAM_SCORE, ZOMBIE_SCORE, RELAY_BEST, PLANET_BEST, CHAR_BEST,
		ICON, INTEGER, EVENT, ONOFF, DUNGEON_COMPLETION,
		USER_MAP, USER_CHARACTER, USER_SKIN, USER_PET, PET_LEVEL, CHAR_SKIN_SELECT,
		EMOTICON_SLOT, EMOTICON,
		SELECTED_CHARACTER, SELECTED_PET, SELECTED_MAP, SELECTED_MODE, DRAGON_CHARACTER, LANGUAGE,
		VIBRATION, SOUND, MUSIC, SWAP,
		ACCESS_DATE, UPDATE_ACCESS_DATE, ATTEND_DATE,
		DAILY_MISSION, MISSION_DAILY_COMPLETE_DATE, IS_GET_DAILY_MISSION_REWARD,
		IS_DAILY_COMPLETE, DAILY_COUNT, DAILY_MISSION_DATE, DAILY_COMPLETE_DATE,
		PURCHASE_ITEM, VERSION,
	}

	private const string PREFS_KEY = "SaveData";

	private Dictionary<SAVE_DATA, string> _staged = new Dictionary<SAVE_DATA, string>();
	private JsonData _saved;

	private JsonData _savedData {
		get {
			if (_saved == null) {
				_saved = JsonMapper.ToObject(PlayerPrefs.HasKey(PREFS_KEY) ? PlayerPrefs.GetString(PREFS_KEY) : "{}");
			}
			return _saved;
		}
	}

	public void setData(SAVE_DATA key, string value) {
		_staged[key] = value;
	}

	/// <summary>
	/// The written value of a key, or null when it was never saved.
	/// </summary>
	public string getData(SAVE_DATA key) {
		string name = key.ToString();
		return _savedData.ContainsKey(name) ? (string)_savedData[name] : null;
	}

	public void updateSaveData() {
		foreach (KeyValuePair<SAVE_DATA, string> pair in _staged) {
			_savedData[pair.Key.ToString()] = pair.Value;
		}
		_staged.Clear();
		PlayerPrefs.SetString(PREFS_KEY, _savedData.ToJson());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A dictionary becomes a JSON object keyed by enum names, a list a JSON array.
	/// </summary>
	public string getDictionaryToString(object data) {
		return JsonMapper.ToJson(data);
	}

	/// <summary>
	/// A cloud restore: the whole saved text replaces the save, and the player is reloaded from it.
	/// </summary>
	public void replaceSaveData(string text) {
		_saved = JsonMapper.ToObject(text);
		_staged.Clear();
		PlayerPrefs.SetString(PREFS_KEY, text);
		PlayerPrefs.Save();
		Singleton<UserData>.Instance.loadData();
	}
}
