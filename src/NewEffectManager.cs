using UnityEngine;

/// <summary>
/// The "new" notice badge on a button.
/// </summary>
public class NewEffectManager : MonoBehaviour
{
	public void showNoticeAnimation() {
		gameObject.SetActive(true);
	}

	public void hideAnimation() {
		gameObject.SetActive(false);
	}
}
