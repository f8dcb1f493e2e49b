using UnityEngine;
using System;

/// <summary>
/// Egg cracking popup: each hit (its button) spends a gold hammer and adds one to the broken count;
/// at the day's egg HP the egg opens and the popup closes with true. Closing by hand gives false.
/// </summary>
public class EventEggBrokenPopupManager : MonoBehaviour
{
	private Action<int> _onHammer;
	private Action<bool> _onClose;

	public void initEventEggBrokenPopup(EventEggPopupManager.EVENT_EGG_TYPE eggType, Action<int> onHammer, Action<bool> onClose) {
		_onHammer = onHammer;
		_onClose = onClose;
		int eggDate = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_EVENT_DATE);
		Debug.Log("Egg popup " + eggType + ": " + Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_BROKEN_COUNT) + "/" + EventEggPopupManager.getEggHp(eggDate));
	}

	public void onSelectHit() {
		if (Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.GOLD_HAMMER) <= 0) {
			Debug.Log("No gold hammer");
			return;
		}
		Singleton<UserData>.Instance.addEventData(GameData.EVENT_ID.GOLD_HAMMER, -1);
		Singleton<UserData>.Instance.addEventData(GameData.EVENT_ID.EGG_BROKEN_COUNT, 1);
		Singleton<SaveData>.Instance.updateSaveData();

		int hammer = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.GOLD_HAMMER);
		int broken = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_BROKEN_COUNT);
		int eggHp = EventEggPopupManager.getEggHp(Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_EVENT_DATE));
		Debug.Log("Egg hit " + broken + "/" + eggHp + ", hammers " + hammer);
		_onHammer(hammer);
		if (broken >= eggHp) {
			_close(true);
		}
	}

	public void onSelectClose() {
		_close(false);
	}

	private void _close(bool isOpen) {
		gameObject.SetActive(false);
		_onClose(isOpen);
	}
}
