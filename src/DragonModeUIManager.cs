/*
 * Sets the dragon panel's character icon from GameData: the lit shop icon when the character is
 * unlocked, the off icon otherwise.
 */
using UnityEngine;

/// <summary>
/// Dragon mode panel: the player's dragon character.
/// </summary>
public class DragonModeUIManager : MonoBehaviour
{
	public UISprite dragonIcon;

	public void updateDragonModeUI(GameData.CHAR_ID charID) {
		if (Singleton<GameData>.Instance.getIsUnlockCharacter(charID)) {
			dragonIcon.spriteName = Singleton<GameData>.Instance.CharacterPath[charID].aniName.iconName;
		} else {
			dragonIcon.spriteName = Singleton<GameData>.Instance.CharacterPath[charID].aniName.iconNameOff;
		}
	}
}
