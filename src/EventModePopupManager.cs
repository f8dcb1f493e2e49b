/*
 * Shows the event mode entry popup. If not enough completions have been made, it shows the
 * remaining wisp count, the one-based stage and that level's reward, and enables Start. Otherwise
 * it shows the completed state with a claim button. Start stores the current mode and map as the
 * previous ones, switches to event mode on the cemetery map and starts play. The result screen's
 * home button later restores the stored values. Claiming unlocks a character and hides the event
 * mode button.
 */
using UnityEngine;

public class EventModePopupManager : MonoBehaviour, IPopupUI
{
    public UILabel stageLabel;
    public UISprite rewardSprite;
    public UILabel rewardLabel;
    public UILabel wispLabel;
    public GameObject startButton;
    public GameObject complete;
    public GameObject eventCompleteButton;
    public AnimationManager wispIconAnimation;

    private bool _isActiveEventMode = false;

    /// <summary>
    /// Keeps this popup in GameData.popupUIList while enabled. The null check in OnDisable covers
    /// GameData being gone at teardown.
    /// </summary>
    private void OnEnable()
    {
        Singleton<GameData>.Instance.popupUIList.Add(this);
    }

    private void OnDisable()
    {
        if (Singleton<GameData>.Instance != null)
        {
            if (Singleton<GameData>.Instance.popupUIList.Contains(this))
            {
                Singleton<GameData>.Instance.popupUIList.Remove(this);
            }
        }
    }

    public void initEventModePopup()
    {
        string wispAniName = "ui_eventmode_wisp_ani";
        // The wisp animation is registered only once, so reopening the popup reuses the existing
        // clip.
        if (wispIconAnimation.existAnimationName(wispAniName) == false)
        {
            wispIconAnimation.setAnimation(AnimationManager.SPRITE_TYPE.NGUI, wispAniName, 4, 0.15f, false);
        }
        wispIconAnimation.playAnimationLoop(wispAniName);     
       
        int eventModeLevel = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EVENT_MODE_LEVEL);
        int completeCount = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EVENT_MODE_COMPLETE_COUNT);
        // Remaining wisps are the target minus the completions, for example 10 minus 3 shows 7.
        wispLabel.text = (Singleton<GameData>.Instance.EVENT_MODE_COMPLETE - completeCount).ToString();
        // Once the completions reach the target, Start is hidden, claiming is offered, and the
        // method returns before the stage and reward labels are filled.
        if (completeCount >= Singleton<GameData>.Instance.EVENT_MODE_COMPLETE)
        {
            _isActiveEventMode = false;
            complete.SetActive(true);
            startButton.SetActive(false);
            eventCompleteButton.SetActive(true);            
            return;
        }
        else
        {
            _isActiveEventMode = true;
            complete.SetActive(false);
            startButton.SetActive(true);
            eventCompleteButton.SetActive(false);
        }

        // The saved level is zero-based, so level 0 shows as stage 1.
        stageLabel.text = (eventModeLevel + 1).ToString();        
        GameData.RewardInfo rewardInfo = GameLevelData.getInstance().getEventModeReward(eventModeLevel);

        // Any reward type other than gem or crystal shows the coin icon.
        switch(rewardInfo.type)
        {
            case GameData.MONEY_TYPE.GEM:
                rewardSprite.spriteName = "ui_icon_gem_small";
                break;
            case GameData.MONEY_TYPE.CRYSTAL:
                rewardSprite.spriteName = "ui_icon_crystal_small";
                break;
            default:
                rewardSprite.spriteName = "ui_icon_coin_small";
                break;
        }
       
        rewardLabel.text = rewardInfo.count.ToString();     
    }
   
    /// <summary>
    /// Shows the unlock popup, hides the event mode button, and marks the character's path entry
    /// active before closing.
    /// </summary>
    public void onSelectComplete()
    {
        Singleton<GameData>.Instance.spriteMgr.showUnlockRewardPopup(UnlockRewardPopupManager.UNLOCK_REWARD_TYPE.CHARACTER, (int)GameData.CHAR_ID.CHAR_VIRGINGHOST, 0);
        Singleton<GameData>.Instance.spriteMgr.eventModeButton.SetActive(false);

        Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_VIRGINGHOST].isActive = true;
        
        onSelectClose();
    }

    /// <summary>
    /// Ignored unless initEventModePopup found completions still to make. The previous mode and map
    /// are saved before overwriting, for EventModeResultManager.onSelectHome.
    /// </summary>
    public void onSelectStart()
    {
        if (_isActiveEventMode == false)
        {
            return;
        }
        
        onSelectClose();
        
        Singleton<GameData>.Instance.SelectPreviousMode = Singleton<GameData>.Instance.SelectMode;
        Singleton<GameData>.Instance.SelectPreviousMap = Singleton<GameData>.Instance.SelectMap;
        Singleton<GameData>.Instance.SelectMode = GameData.MODE_ID.EVENT_MODE;
        Singleton<GameData>.Instance.SelectMap = GameData.MAP_ID.MAP_CEMETERY;
        Singleton<GameData>.Instance.spriteMgr.createFullEffect(null);
        Singleton<GameData>.Instance.spriteMgr.playBGM();       
        Singleton<GameData>.Instance.GameManager.updateGameManager();
        Singleton<GameData>.Instance.GameManager.onPlayButtonTouch();
    }

    public void onSelectClose()
    {
        Destroy(gameObject);
    }
}
