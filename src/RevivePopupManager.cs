using UnityEngine;

/// <summary>
/// Revive popup: its video button is shown only while the device has a video ready.
/// </summary>
public class RevivePopupManager : MonoBehaviour
{
	public GameObject videoButton;

	public void showReviveVideo() {
		videoButton.SetActive(true);
	}

	public void hideReviveVideo() {
		videoButton.SetActive(false);
	}
}
