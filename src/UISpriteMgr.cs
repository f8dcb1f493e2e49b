using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The UI root: holds the screen objects, serves the popup prefabs, carries out GameData's
/// ChangeUI/UIScene requests and plays the menu music.
/// </summary>
public class UISpriteMgr : MonoBehaviour {
	public GameObject MainUI;
	public GameObject GameUI;
	public GameObject OverUI;
	public GameObject revivePopupUI;
	public GameObject eventModeResultUI;
	public GameObject connectPopup;
	public GameObject PetShopUI;
	public GameObject eventButton;
	public GameObject eventModeButton;
	public GameObject eventButtonNew;
	public GameObject cafeButton;
	public GameObject effectWave;
	public GameObject effectHardMode;
	public GameObject effectNight;

	public UILabel coinLabel;
	public UILabel gemLabel;

	public AudioSource bgmAudio;
	public AudioClip bgmMain;
	public AudioClip bgmHard;
	public AudioClip bgmChina;
	public AudioClip bgmWinter;

	public List<GameObject> prefabList = new List<GameObject>();

	private GameObject _exitPopup;

	void Awake () {
		Singleton<GameData>.Instance.UIMgr = gameObject;
		Singleton<GameData>.Instance.spriteMgr = this;
	}

	void Update () {
		if (!Singleton<GameData>.Instance.ChangeUI) {
			return;
		}
		Singleton<GameData>.Instance.ChangeUI = false;

		switch (Singleton<GameData>.Instance.UIScene) {
		case GameData.UI_SCENE.UI_EXIT:
			_showExitPopup();
			break;
		case GameData.UI_SCENE.UI_START:
			if (_exitPopup != null) {
				Destroy(_exitPopup);
			}
			MainUI.SetActive(true);
			updateCoin();
			updateGem();
			Debug.Log("Main screen");
			break;
		case GameData.UI_SCENE.UI_MAP_SHOP:
			// The shop opens on the player's own map.
			Singleton<GameData>.Instance.SelectMap = Singleton<UserData>.Instance.selectedMapID;
			MapShopManager mapShop = _open("MapShop", transform).GetComponent<MapShopManager>();
			mapShop.initMapShop();
			mapShop.selectedMap(Singleton<GameData>.Instance.SelectMap);
			Debug.Log("Map shop");
			break;
		case GameData.UI_SCENE.UI_SELECT_MODE:
			_open("SelectMode", transform).GetComponent<SelectModeManager>().initSelectMode();
			Debug.Log("Mode select");
			break;
		}
	}

	/// <summary>
	/// The promotion dialog advertises the sister game, so it is shown only while the device has not
	/// reported that game installed; otherwise the plain exit dialog opens.
	/// </summary>
	private void _showExitPopup() {
		if (_exitPopup != null) {
			return;
		}
		if (Singleton<GameData>.Instance.isInstallInfiniteTrain) {
			_exitPopup = _open("ExitPopup", transform);
			_exitPopup.GetComponent<ExitManager>().showExitPopup();
			Debug.Log("Exit popup");
		} else {
			_exitPopup = _open("ExitPromotionPopup", transform);
			_exitPopup.GetComponent<ExitPromotionPopupManager>().initExitPopup();
			Debug.Log("Exit promotion popup");
		}
	}

	/// <summary>
	/// The main screen's event button: the egg calendar, filled from the save.
	/// </summary>
	public void showEventEggPopup() {
		_open("EventEggPopup", transform).GetComponent<EventEggPopupManager>().initEventEggPopup();
		Debug.Log("Egg calendar");
	}

	/// <summary>
	/// The main screen's event-mode button: the next level and its reward.
	/// </summary>
	public void showEventModePopup() {
		_open("EventModePopup", transform).GetComponent<EventModePopupManager>().initEventModePopup();
		Debug.Log("Event mode popup");
	}

	public void closeExitPromotionPopup() {
		Singleton<GameData>.Instance.isActiveExitPromotionPopup = false;
		Singleton<GameData>.Instance.ChangeUI = true;
		Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;
	}

	public GameObject getPrefab(string name) {
		return prefabList.Find(prefab => prefab.name == name);
	}

	private GameObject _open(string prefabName, Transform parent) {
		GameObject popup = Instantiate(getPrefab(prefabName), parent);
		popup.SetActive(true);
		return popup;
	}

	/// <summary>
	/// China and Winter have their own music whatever the mode; elsewhere hard mode has its own.
	/// </summary>
	public void playBGM() {
		GameData.BGM_TYPE type = GameData.BGM_TYPE.MAIN;
		AudioClip clip = bgmMain;
		if (Singleton<GameData>.Instance.SelectMap == GameData.MAP_ID.MAP_CHINA) {
			type = GameData.BGM_TYPE.CHINA;
			clip = bgmChina;
		} else if (Singleton<GameData>.Instance.SelectMap == GameData.MAP_ID.MAP_WINTER) {
			type = GameData.BGM_TYPE.WINTER;
			clip = bgmWinter;
		} else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD) {
			type = GameData.BGM_TYPE.HARD;
			clip = bgmHard;
		}
		Singleton<GameData>.Instance.bgmType = type;

		if (Singleton<GameData>.Instance.Music) {
			Debug.Log("BGM " + type);
			bgmAudio.clip = clip;
			bgmAudio.Play();
		}
	}

	public void stopBGM() {
		bgmAudio.Stop();
	}

	public void updateGem() {
		gemLabel.text = Singleton<UserData>.Instance.gemCount.ToString();
	}

	public void updateCoin() {
		coinLabel.text = Singleton<UserData>.Instance.coinCount.ToString();
	}

	/// <summary>
	/// Turns on the effect of the mode; SelectModeManager turns all of them off before calling this.
	/// </summary>
	public void updateModeFlag(GameData.MODE_ID modeID) {
		if (modeID == GameData.MODE_ID.WAVE && effectWave != null) {
			effectWave.SetActive(true);
		} else if (modeID == GameData.MODE_ID.HARD && effectHardMode != null) {
			effectHardMode.SetActive(true);
		} else if (modeID == GameData.MODE_ID.TORCH && effectNight != null) {
			effectNight.SetActive(true);
		}
	}

	public void createPromotionPanel() {
		_open("PromotionPanel", MainUI.transform);
		Debug.Log("Promotion panel");
	}

	/// <summary>
	/// Shown once a day: today counts as attended (staged; DeviceLanguages saves it).
	/// </summary>
	public void showAttendPopup() {
		Singleton<UserData>.Instance.attendDate = Singleton<GameData>.Instance.getNowDay();
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.ATTEND_DATE, Singleton<UserData>.Instance.attendDate.ToString());
		_open("AttendPopup", transform);
		Debug.Log("Attendance popup");
	}

	/// <summary>
	/// After a cloud restore the counts shown come from the restored save.
	/// </summary>
	public void showRestorePopup() {
		updateCoin();
		updateGem();
		_open("RestorePopup", transform);
		Debug.Log("Restore popup");
	}

	public void showSavePopup(SavePopupManager.SAVE_POPUP_TYPE type) {
		_open("SavePopup", transform);
		Debug.Log("Save popup " + type);
	}

	/// <summary>
	/// Grants the reward, saves everything staged so far (the caller's event data too), then shows it.
	/// Currencies come in moneyCount; coinCount and mapId are not used by any reward given here.
	/// </summary>
	public void showRewardPanel(GameData.MYSTERY_ITEM_TYPE type, GameData.CHAR_ID? characterId, int coinCount, GameData.MAP_ID? mapId, GameData.PET_ID? petId, int moneyCount) {
		string reward = moneyCount.ToString();
		switch (type) {
		case GameData.MYSTERY_ITEM_TYPE.GOLD:
			Singleton<UserData>.Instance.coinCount += moneyCount;
			Singleton<UserData>.Instance.updateCoinCount(false);
			updateCoin();
			break;
		case GameData.MYSTERY_ITEM_TYPE.GEM:
			Singleton<UserData>.Instance.gemCount += moneyCount;
			Singleton<UserData>.Instance.updateGemCount(false);
			updateGem();
			break;
		case GameData.MYSTERY_ITEM_TYPE.CRYSTAL:
			Singleton<UserData>.Instance.crystalCount += moneyCount;
			Singleton<UserData>.Instance.updateCrystalCount(false);
			break;
		case GameData.MYSTERY_ITEM_TYPE.PET:
			Singleton<UserData>.Instance.updatePetUnlock(petId.Value, false);
			reward = petId.Value.ToString();
			break;
		case GameData.MYSTERY_ITEM_TYPE.CHARACTER:
			Singleton<UserData>.Instance.updateCharUnlock(characterId.Value, false);
			Singleton<GameData>.Instance.CharacterPath[characterId.Value].isActive = true;
			reward = characterId.Value.ToString();
			break;
		}
		Singleton<SaveData>.Instance.updateSaveData();

		_open("RewardPanel", transform);
		Debug.Log("Reward panel: " + type + " " + reward);
	}

	public void showUnlockRewardPopup(UnlockRewardPopupManager.UNLOCK_REWARD_TYPE type, int id, int value) {
		if (type == UnlockRewardPopupManager.UNLOCK_REWARD_TYPE.CHARACTER) {
			Singleton<UserData>.Instance.updateCharUnlock((GameData.CHAR_ID)id, true);
		}
		_open("UnlockRewardPopup", transform);
		Debug.Log("Unlock reward popup: " + type + " " + (GameData.CHAR_ID)id);
	}

	public void createFullEffect(Action onComplete) {
		StartCoroutine(_fullEffect(_open("FullEffect", transform), onComplete));
	}

	IEnumerator _fullEffect(GameObject effect, Action onComplete) {
		yield return new WaitForSeconds(0.5f);
		Destroy(effect);
		if (onComplete != null) {
			onComplete();
		}
	}
}
