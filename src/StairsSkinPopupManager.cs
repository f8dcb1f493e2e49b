using UnityEngine;
using System;

/// <summary>
/// Stairs skin popup; closing it (its button) calls back the opener.
/// </summary>
public class StairsSkinPopupManager : MonoBehaviour
{
	private Action _onClose;

	public void initStairsSkinPopup(Action onClose) {
		_onClose = onClose;
		Debug.Log("Stairs skin popup");
	}

	public void onSelectClose() {
		Destroy(gameObject);
		if (_onClose != null) {
			_onClose();
		}
	}
}
