/*
 * Exit popup that also promotes one of two other games, chosen by GameData.promotionProject.
 * initExitPopup sets the animation, picks a full or compact layout from an icon flag, and places a
 * localized title sprite. It then starts a half-second coroutine, and the No button is ignored
 * until that coroutine finishes. Download sends an analytics event and opens the promoted game's
 * review page through the Android plugin. Yes quits, and Save needs network reachability.
 */
using UnityEngine;
using System.Collections;

public class ExitPromotionPopupManager : MonoBehaviour 
{   
    public GameObject promotionAnimation;
    public UISprite promotionTitle;
    public GameObject bg;
    public GameObject smallBg;

    public UILabel titleLabel;
    public UILabel descriptionLabel;

    public GameObject promotionPanel;
    public GameObject savePanel;
    public GameObject yesNoPanel;
    public GameObject saveButton;

    private string _promotionAniName;
    private bool _isCompleteOpen = false;
    
    /// <summary>
    /// Localized labels and the save button sprite depend only on language, so they are set once
    /// here rather than on each init.
    /// </summary>
    void Start()
    {
        titleLabel.text = Singleton<LanguageMgr>.Instance.getExitTitleText();
        descriptionLabel.text = Singleton<LanguageMgr>.Instance.getExitDescriptionText();

        if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.Korean)
        {
            saveButton.GetComponent<UISprite>().spriteName = "ui_setting_save_kr";
        }
        else
        {
            saveButton.GetComponent<UISprite>().spriteName = "ui_setting_save";
        }
    }

    public void initExitPopup()
    {
        // Marks the popup as active in GameData and resets the open gate for this showing.
        Singleton<GameData>.Instance.isActiveExitPromotionPopup = true;
        _isCompleteOpen = false;        
        
        bool isSmallBg = false;
        // When the IS_SHOW_EXIT_PROMOTION icon flag is false, the compact layout is used, without
        // the save panel.
        if (Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.IS_SHOW_EXIT_PROMOTION] == false)
        {
            isSmallBg = true;
        }

        if (Singleton<GameData>.Instance.promotionProject == GameData.PROMOTION_PROJECT.TRAIN)
        {
            _promotionAniName = "ui_exit_train";            
            // The train clip has 8 frames and the temple clip has 6, both at 0.2 seconds per
            // frame. The clip is registered again on every init.
            promotionAnimation.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, _promotionAniName, 8, 0.2f, false);
        }
        else
        {
            _promotionAniName = "ui_exit_temple";            
            promotionAnimation.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, _promotionAniName, 6, 0.2f, false);
        }
        promotionAnimation.GetComponent<AnimationManager>().playAnimationLoop(_promotionAniName);

        bg.SetActive(false);
        smallBg.SetActive(false);
        // The two layouts move the yes/no panel, the promotion panel and the title label to fixed
        // local positions.
        if (isSmallBg)
        {
            smallBg.SetActive(true);
            savePanel.SetActive(false);
            yesNoPanel.transform.localPosition = new Vector3(0, 120f, 0f);
            promotionPanel.transform.localPosition = new Vector3(0, 10f, 0f);
            titleLabel.transform.localPosition = new Vector3(0f, 405f, 0f);
        }
        else
        {
            bg.SetActive(true);
            savePanel.SetActive(true);            
            promotionPanel.transform.localPosition = new Vector3(0, 200f, 0f);
            yesNoPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
            titleLabel.transform.localPosition = new Vector3(0f, -100f, 0f);
        }
        if (Singleton<GameData>.Instance.promotionProject == GameData.PROMOTION_PROJECT.TRAIN)
        {
            if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.Korean)
            {
                promotionTitle.spriteName = "ui_exit_train_title_kr";
            }
            else
            {
                promotionTitle.spriteName = "ui_exit_train_title_en";
            }
            // MakePixelPerfect sizes the widget to its sprite first. The transform is then doubled
            // and placed at a position that differs per project.
            promotionTitle.GetComponent<UISprite>().MakePixelPerfect();
            promotionTitle.transform.localScale = new Vector3(2f, 2f, 1f);
            promotionTitle.transform.localPosition = new Vector3(0f, -35f, 0f);
        }
        else
        {
            if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.Korean)
            {
                promotionTitle.spriteName = "ui_exit_temple_title_kr";

            }
            else
            {
                promotionTitle.spriteName = "ui_exit_temple_title_en";
            }                  

            promotionTitle.GetComponent<UISprite>().MakePixelPerfect();
            promotionTitle.transform.localScale = new Vector3(2f, 2f, 1f);            
            promotionTitle.transform.localPosition = new Vector3(100f, 170f, 0f);           
        }

        titleLabel.text = Singleton<LanguageMgr>.Instance.getExitTitleText();
        // The coroutine is started by name, so this string must match openExitPromotionPopup.
        StartCoroutine("openExitPromotionPopup");
    }    

    /// <summary>
    /// Adds up time on each fixed step until 0.5 seconds have passed, then opens the gate for the
    /// No button.
    /// </summary>
    IEnumerator openExitPromotionPopup()
    {
        float nowTime = 0;
        while (true)
        {
            if (nowTime >= 0.5f)
            {
                _completeOpenExitPromotionPopup();
                break;
            }
            nowTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }

    private void _completeOpenExitPromotionPopup()
    {
        _isCompleteOpen = true;
    }

    /// <summary>
    /// The analytics event is sent before the review page opens, whichever project is promoted.
    /// </summary>
    public void onSelectDownloadButton()
    {
        AnalyticsEventManager.getInstance().sendPromotion(GameData.ANALYTICS_PROMOTION.exit_download);
        if (Singleton<GameData>.Instance.promotionProject == GameData.PROMOTION_PROJECT.TRAIN)
        {    
             AndroidPluginManager.GetInstance().AndroidPluginMoveReviewPage("com.pelrobex.InfiniteTrain");
        }
        else
        {
            AndroidPluginManager.GetInstance().AndroidPluginMoveReviewPage("com.pelrobex.InfiniteTemple");
        }
    }

    public void onSelectYesButton()
    {
        Application.Quit();   
    }
    
    /// <summary>
    /// Ignored until the opening delay has finished. After that, UISpriteMgr closes the popup.
    /// </summary>
    public void onSelectNoButton()
    {
        if (!_isCompleteOpen)
        {
            return;
        }

        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().closeExitPromotionPopup();        
    }

    /// <summary>
    /// Does nothing when no network is reachable.
    /// </summary>
    public void onSelectSaveButton()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        Singleton<GameData>.Instance.spriteMgr.showSavePopup(SavePopupManager.SAVE_POPUP_TYPE.SAVE);
    }
}
