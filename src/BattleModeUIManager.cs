using UnityEngine;

/// <summary>
/// Battle mode panel: the stars won over the stages.
/// </summary>
public class BattleModeUIManager : MonoBehaviour
{
	public UILabel starLabel;

	public void initStageMode() {
		starLabel.text = Singleton<GameData>.Instance.getStageModeStar().ToString();
	}
}
