using UnityEngine;

/// <summary>
/// Pet shop screen: shows the pet selected in it.
/// </summary>
public class PetShopManager : MonoBehaviour
{
	public void selectedPet(GameData.PET_ID petID) {
		Debug.Log("Pet shop: " + petID + (Singleton<GameData>.Instance.getIsUnlockPet(petID) ? " owned" : " locked"));
	}
}
