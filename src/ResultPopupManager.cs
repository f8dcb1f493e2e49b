using UnityEngine;

/// <summary>
/// Result screen of a run: the bonus video button and the ad button follow what the device has
/// ready.
/// </summary>
public class ResultPopupManager : MonoBehaviour
{
	public GameObject bonusVideoButton;
	public GameObject unityAdsButton;

	public void showBonusVideo() {
		bonusVideoButton.SetActive(true);
	}

	public void hideBonusVideo() {
		bonusVideoButton.SetActive(false);
	}

	/// <summary>
	/// The video is used up either way, so its button goes.
	/// </summary>
	public void completeShowBonusVideo(bool isSuccess) {
		hideBonusVideo();
		Debug.Log("Bonus video " + (isSuccess ? "watched" : "not watched"));
	}

	public void showUnityAdsButton() {
		unityAdsButton.SetActive(true);
	}

	public void hideUnityAdsButton() {
		unityAdsButton.SetActive(false);
	}
}
