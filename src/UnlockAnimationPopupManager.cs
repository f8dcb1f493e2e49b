using UnityEngine;
using System;

/// <summary>
/// Plays the unlock animation for one second, then calls back and closes.
/// </summary>
public class UnlockAnimationPopupManager : MonoBehaviour
{
	private Action _onComplete;

	public void initUnlockAnimationPopup(UnlockAnimationManager.UNLOCK_ANIMATION_TYPE type, Action onComplete) {
		_onComplete = onComplete;
		gameObject.SetActive(true);
		Debug.Log("Unlock animation " + type);
		Invoke("_completeAnimation", 1f);
	}

	private void _completeAnimation() {
		Destroy(gameObject);
		if (_onComplete != null) {
			_onComplete();
		}
	}
}
