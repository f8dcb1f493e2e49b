using UnityEngine;

/// <summary>
/// The game object: keeps the run's screens in step with the selection, starts and ends runs and
/// opens the shops. Its AudioSource is shared by the shops for the buy sound.
/// </summary>
public class GameMgr : MonoBehaviour {
	public AudioClip SoundBuy;
	public GameObject virginghost;

	void Awake () {
		Singleton<GameData>.Instance.GameMgr = gameObject;
		Singleton<GameData>.Instance.GameManager = this;
	}

	public void onGemBgButtonTouch() {
		if (Singleton<GameData>.Instance.gemShopUI != null) {
			return;
		}
		UISpriteMgr spriteMgr = Singleton<GameData>.Instance.spriteMgr;
		GameObject gemShop = Instantiate(spriteMgr.getPrefab("GemShop"), spriteMgr.transform);
		gemShop.SetActive(true);
		gemShop.GetComponent<GemShopManager>().gemLabel.text = Singleton<UserData>.Instance.gemCount.ToString();
		Singleton<GameData>.Instance.gemShopUI = gemShop;
		Debug.Log("Gem shop");
	}

	public void onCoinBgButtonTouch() {
		Singleton<GameData>.Instance.showCoinShop();
	}

	public void changeMap(GameData.MAP_ID mapID) {
		Debug.Log("Game map " + Singleton<GameData>.Instance.MapPath[mapID].name);
	}

	public void updateGameManager() {
		Debug.Log("Game set: " + Singleton<GameData>.Instance.SelectMode + ", " + Singleton<GameData>.Instance.MapPath[Singleton<GameData>.Instance.SelectMap].name + ", " + Singleton<GameData>.Instance.SelectCharacter);
	}

	/// <summary>
	/// Starts a run; in the event mode the ghost is shown and started, with the last catch cleared.
	/// </summary>
	public void onPlayButtonTouch() {
		UISpriteMgr spriteMgr = Singleton<GameData>.Instance.spriteMgr;
		Singleton<GameData>.Instance.Failed = false;
		spriteMgr.MainUI.SetActive(false);
		spriteMgr.OverUI.SetActive(false);
		spriteMgr.revivePopupUI.SetActive(false);
		spriteMgr.eventModeResultUI.SetActive(false);
		spriteMgr.GameUI.SetActive(true);

		bool isEventMode = Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.EVENT_MODE;
		virginghost.SetActive(isEventMode);
		if (isEventMode) {
			Singleton<GameData>.Instance.virginghostInfo.isCatch = false;
			virginghost.GetComponent<VirginghostMove>().initVirginghost();
		}
		Debug.Log("Run started: " + Singleton<GameData>.Instance.SelectMode);
	}

	/// <summary>
	/// Leaves the run for the main screen. Its only caller passes false; nothing here depends on it.
	/// </summary>
	public void onHomeButtonTouch(bool isShowAds) {
		UISpriteMgr spriteMgr = Singleton<GameData>.Instance.spriteMgr;
		spriteMgr.GameUI.SetActive(false);
		spriteMgr.OverUI.SetActive(false);
		spriteMgr.revivePopupUI.SetActive(false);
		spriteMgr.eventModeResultUI.SetActive(false);
		virginghost.SetActive(false);

		Singleton<GameData>.Instance.ChangeUI = true;
		Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;
		updateGameManager();
		spriteMgr.playBGM();
	}

	public void reviveCharacter() {
		Singleton<GameData>.Instance.Failed = false;
		Singleton<GameData>.Instance.spriteMgr.revivePopupUI.SetActive(false);
		Debug.Log("Character revived");
	}

	public void getArcadeMap() {
		Singleton<UserData>.Instance.updateMapUnlock(GameData.MAP_ID.MAP_ARCADE, true);
		Debug.Log("Arcade map unlocked");
	}
}
