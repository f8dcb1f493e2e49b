using UnityEngine;

/// <summary>
/// Kinds of unlock shown by the unlock reward popup.
/// </summary>
public class UnlockRewardPopupManager : MonoBehaviour
{
	public enum UNLOCK_REWARD_TYPE {
		CHARACTER,
	}
}
