using UnityEngine;

/// <summary>
/// Gem shop: the gem count, the connecting panel shown while a purchase is checked and the golden
/// pig offer, sold out once the pig is owned.
/// </summary>
public class GemShopManager : MonoBehaviour
{
	public UILabel gemLabel;
	public GameObject connectPanel;
	public GameObject goldenPigSoldOut;

	public void hideConnectPanel() {
		connectPanel.SetActive(false);
	}

	public void updateCell() {
		goldenPigSoldOut.SetActive(Singleton<GameData>.Instance.getIsUnlockPet(GameData.PET_ID.PET_GOLDENPIG));
	}
}
