using UnityEngine;

/// <summary>
/// The in-game screen; shows a debug line.
/// </summary>
public class GameUIManager : MonoBehaviour
{
	public UILabel debugLabel;

	public void setGameDebugText(string text) {
		debugLabel.text = text;
	}
}
