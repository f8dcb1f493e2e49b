using UnityEngine;

/// <summary>
/// The "connecting" popup shown while the store or the server answers.
/// </summary>
public class ConnectPopupManager : MonoBehaviour
{
	public void showConnectPopup(GameData.CONNECT_TYPE type) {
		gameObject.SetActive(true);
		Singleton<GameData>.Instance.isActiveConnectPopup = true;
		Debug.Log("Connecting popup " + type);
	}

	public void hideConnectPopup() {
		if (gameObject.activeSelf) {
			Debug.Log("Connecting popup hidden");
		}
		gameObject.SetActive(false);
		Singleton<GameData>.Instance.isActiveConnectPopup = false;
	}
}
