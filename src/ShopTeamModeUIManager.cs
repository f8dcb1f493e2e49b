using UnityEngine;

/// <summary>
/// Team mode panel: the score, its best-score title and the new-record mark.
/// </summary>
public class ShopTeamModeUIManager : MonoBehaviour
{
	public UILabel scoreLabel;
	public GameObject bestTitle;
	public GameObject newRecord;

	public void initTeamModeUI(int score, bool isBest, bool isNewRecord) {
		scoreLabel.text = score.ToString();
		bestTitle.SetActive(isBest);
		newRecord.SetActive(isNewRecord);
	}
}
