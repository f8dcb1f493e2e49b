/*
 * Exit confirmation screen. Start fills the localized title and description and shows the panel.
 * Yes quits the application. No sets GameData's UI scene to the start screen and raises ChangeUI.
 * Save opens the save popup, but only while a network is reachable.
 */
using UnityEngine;

public class ExitManager : MonoBehaviour 
{    
    public GameObject exitPanel;
    public GameObject exitText;
    public GameObject exitBg;
    public GameObject saveButton;

    public UILabel titleLabel;
    public UILabel descriptionLabel;

	// Use this for initialization
	void Start () 
    {
        titleLabel.text = Singleton<LanguageMgr>.Instance.getExitTitleText();
        descriptionLabel.text = Singleton<LanguageMgr>.Instance.getExitDescriptionText();

        exitPanel.SetActive(true);
		exitText.SetActive(false);
	}

    public void showExitPopup()
    {
    }

    public void onSelectYesButton()
	{
		Application.Quit();
	}
		
	public void onSelectNoButton()
	{
        Singleton<GameData>.Instance.ChangeUI = true;
        Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;
	}

    public void onSelectSaveButton()
    {
        // With no network reachable, the save button silently does nothing.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        Singleton<GameData>.Instance.spriteMgr.showSavePopup(SavePopupManager.SAVE_POPUP_TYPE.SAVE);
    }
}
