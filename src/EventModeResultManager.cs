/*
 * Fills the event mode result screen. When virginghostInfo.isCatch is set, it pays the reward for
 * the level just played, advances the level and the completion count, saves, and plays a wisp
 * effect after half a second. Otherwise it shows the failed layout with a retry button. After the
 * final completion, retry is disabled. Home restores the mode and map that EventModePopupManager
 * stored before the run.
 */
using UnityEngine;

public class EventModeResultManager : MonoBehaviour
{
    public UILabel stageLabel;
    public GameObject resultText;
    public GameObject resultTitle;
    public UISprite rewardIconSprite;
    public UILabel rewardLabel;
    public UILabel wispLabel;
    public GameObject clearPanel;
    public GameObject rewardPanel;
    public GameObject retryButton;
    public AnimationManager wispIconAnimation;
    public GameObject wispGetEffect;

    /// <summary>
    /// Checked by onSelectRetry. It is false only after the last required completion.
    /// </summary>
    private bool _isActiveRetryButton;

    private string _wispGetAniName = "ui_eventmode_count_ani";

    public void initEventModeResult()
    {
        // Read before it is incremented, so the stage label and reward belong to the level just
        // played.
        int eventModeLevel = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EVENT_MODE_LEVEL);
        stageLabel.text = (eventModeLevel + 1).ToString();        

        string wispAniName = "ui_eventmode_wisp_ani";
        if (wispIconAnimation.existAnimationName(wispAniName) == false)
        {
            wispIconAnimation.setAnimation(AnimationManager.SPRITE_TYPE.NGUI, wispAniName, 4, 0.15f, false);
        }
        wispIconAnimation.playAnimationLoop(wispAniName);        

        // The effect animation is registered once and kept hidden until _runWispGetEffect.
        if (wispGetEffect.GetComponent<AnimationManager>().existAnimationName(_wispGetAniName) == false)
        {
            wispGetEffect.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, _wispGetAniName, 4, 0.1f, false);
        }
        wispGetEffect.SetActive(false);

        if (Singleton<GameData>.Instance.virginghostInfo.isCatch)
        {
            clearPanel.SetActive(true);
            resultText.SetActive(false);
            rewardPanel.SetActive(true);
            // Runs before the completion count is raised, so it shows the old remaining number.
            // The delayed effect later shows the new one, for example 7 first and then 6.
            _updateWispLabel();
            resultTitle.GetComponent<UISprite>().spriteName = "ui_eventmode_gameover";            

            GameData.RewardInfo rewardInfo = GameLevelData.getInstance().getEventModeReward(eventModeLevel);           

            // Credits the reward and saves it to UserData. Gem and coin also refresh the sprite
            // manager's displays. Crystal does not.
            switch (rewardInfo.type)
            {
                case GameData.MONEY_TYPE.GEM:
                    rewardIconSprite.spriteName = "ui_icon_gem_medium";
                    Singleton<UserData>.Instance.gemCount += rewardInfo.count;
                    Singleton<UserData>.Instance.updateGemCount(false);
                    Singleton<GameData>.Instance.spriteMgr.updateGem();
                    break;
                case GameData.MONEY_TYPE.CRYSTAL:
                    rewardIconSprite.spriteName = "ui_icon_crystal_medium";
                    Singleton<UserData>.Instance.crystalCount += rewardInfo.count;
                    Singleton<UserData>.Instance.updateCrystalCount(false);
                    break;
                default:
                    rewardIconSprite.spriteName = "ui_icon_coin_medium";
                    Singleton<UserData>.Instance.coinCount += rewardInfo.count;
                    Singleton<UserData>.Instance.updateCoinCount(false);
                    Singleton<GameData>.Instance.spriteMgr.updateCoin();
                    break;
            }

            rewardLabel.enabled = true;
            rewardLabel.text = rewardInfo.count.ToString();

            // The next level and the raised completion count are stored, and then saved with
            // updateSaveData.
            eventModeLevel++;            

            Singleton<UserData>.Instance.addEventData(GameData.EVENT_ID.EVENT_MODE_COMPLETE_COUNT, 1);
            Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EVENT_MODE_LEVEL, eventModeLevel);            
            Singleton<SaveData>.Instance.updateSaveData();            

            int completeCount = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EVENT_MODE_COMPLETE_COUNT);
            // Reaching the target turns the retry button into an inactive complete button.
            if (completeCount >= Singleton<GameData>.Instance.EVENT_MODE_COMPLETE)
            {
                _isActiveRetryButton = false;
                retryButton.GetComponent<UISprite>().spriteName = "ui_eventmode_button_complete";
            }
            else
            {
                _isActiveRetryButton = true;
                retryButton.GetComponent<UISprite>().spriteName = "ui_eventmode_button_nextlevel";
            }

            // Invoke finds the method by its name, so renaming _runWispGetEffect requires changing
            // this string.
            Invoke("_runWispGetEffect", 0.5f);
        }
        else
        {
            // Failure grants nothing, and retry stays available.
            clearPanel.SetActive(false);
            rewardPanel.SetActive(false);
            resultText.SetActive(true);
            rewardLabel.enabled = false;            
            resultTitle.GetComponent<UISprite>().spriteName = "ui_eventmode_failed";
            _isActiveRetryButton = true;
            retryButton.GetComponent<UISprite>().spriteName = "ui_eventmode_button_retry";
        }
    }

    private void _runWispGetEffect()
    {
        wispGetEffect.SetActive(true);
        // _completeWispGetEffect hides the effect when the animation finishes.
        wispGetEffect.GetComponent<AnimationManager>().playAnimation(_wispGetAniName, true, _completeWispGetEffect);        
        _updateWispLabel();
    }

    private void _completeWispGetEffect()
    {
        wispGetEffect.SetActive(false);
    }

    private void _updateWispLabel()
    {
        int completeCount = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EVENT_MODE_COMPLETE_COUNT);
        wispLabel.text = (Singleton<GameData>.Instance.EVENT_MODE_COMPLETE - completeCount).ToString();
    }

    /// <summary>
    /// Replays with the still-selected event mode and map. Does nothing after the final completion.
    /// </summary>
    public void onSelectRetry()
    {
        if (!_isActiveRetryButton)
        {
            return;
        }

        Singleton<GameData>.Instance.GameManager.onPlayButtonTouch();
    }

    /// <summary>
    /// Restores the mode and map that were saved when event mode started, then goes home.
    /// </summary>
    public void onSelectHome()
    {
        Singleton<GameData>.Instance.SelectMode = Singleton<GameData>.Instance.SelectPreviousMode;
        Singleton<GameData>.Instance.SelectMap = Singleton<GameData>.Instance.SelectPreviousMap;
        Singleton<GameData>.Instance.GameManager.onHomeButtonTouch(false);
    }
}
