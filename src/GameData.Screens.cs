using UnityEngine;

/// <summary>
/// GameData's screen methods: prefabs shown under the UI root and the run's end popups.
/// </summary>
public partial class GameData : Singleton<GameData>
{
	public GameObject showUI(UI_TYPE type, Transform parent) {
		return Instantiate(spriteMgr.getPrefab(type.ToString()), parent);
	}

	public void showCoinShop() {
		GameObject coinShop = Instantiate(spriteMgr.getPrefab("CoinShop"), spriteMgr.transform);
		coinShop.SetActive(true);
		Debug.Log("Coin shop");
	}

	/// <summary>
	/// The revive popup with its video button: the device had a video ready.
	/// </summary>
	public void showContinuePopup() {
		loadVideoType = VIDEO_TYPE.revive;
		spriteMgr.revivePopupUI.SetActive(true);
		spriteMgr.revivePopupUI.GetComponent<RevivePopupManager>().showReviveVideo();
		Debug.Log("Continue popup");
	}

	public void showResultPopup() {
		loadVideoType = VIDEO_TYPE.result_popup;
		spriteMgr.revivePopupUI.SetActive(false);
		spriteMgr.OverUI.SetActive(true);
		Debug.Log("Result popup");
	}

	/// <summary>
	/// The end of a run. An event-mode run goes to its own result; otherwise the device is asked
	/// whether a revive video is ready, and its SetIsLoadedVideo answer shows the continue or the
	/// result popup.
	/// </summary>
	public void showRevivePopup() {
		if (SelectMode == MODE_ID.EVENT_MODE) {
			spriteMgr.eventModeResultUI.SetActive(true);
			spriteMgr.eventModeResultUI.GetComponent<EventModeResultManager>().initEventModeResult();
			Debug.Log("Event mode result");
			return;
		}
		loadVideoType = VIDEO_TYPE.check_revive_popup;
		Debug.Log("Revive popup: asking the device for a video");
	}

	/// <summary>
	/// An interstitial was shown: the games and time counted towards the next one start again.
	/// </summary>
	public void completeCloseInterstitial() {
		nGameCount = 0;
		startTime = Time.time;
	}

	public void completeLoadVideo(bool isLoaded) {
		Debug.Log("Dungeon life video " + (isLoaded ? "ready" : "not ready"));
	}
}
