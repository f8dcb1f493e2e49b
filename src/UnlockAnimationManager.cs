using UnityEngine;

/// <summary>
/// Unlock animation kinds, by what paid for the unlock.
/// </summary>
public class UnlockAnimationManager : MonoBehaviour
{
	public enum UNLOCK_ANIMATION_TYPE {
		COIN,
	}
}
