/*
 * Shows the weekly egg event popup. It reads the current egg day, the last completed day, the week
 * and the hammer and break counts from UserData, and uses them to lay out seven daily slots and
 * the current egg sprite. Breaking is handed to EventEggBrokenPopupManager, which gets the egg
 * tier and two callbacks. The first callback updates the hammer label. The second either grants
 * the day's reward or redraws the egg. While enabled, the popup sits in GameData.popupUIList, and
 * closing it destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventEggPopupManager : MonoBehaviour, IPopupUI
{
    /// <summary>
    /// Egg tier, chosen from the egg day in initEventEggPopup: day 7 is VERY_RARE, days 4 to 6 are
    /// RARE, and any other day is NORMAL.
    /// </summary>
    public enum EVENT_EGG_TYPE
    {
        NORMAL = 0,
        RARE,
        VERY_RARE,
    }
    /// <summary>
    /// UI objects for one day's slot. dailyEggList is indexed by day minus one, so day 1 is index
    /// 0.
    /// </summary>
    [System.Serializable]
    public class DailyEggInfo
    {
        public GameObject on;
        public GameObject complete;
        public GameObject melon;
        public GameObject check;
    }
    public List<DailyEggInfo> dailyEggList = new List<DailyEggInfo>();
    public GameObject egg;
    public GameObject completeCell;    
    public UILabel hammerLabel;
    public GameObject brokenButton;
    public GameObject weekText;

    public GameObject EggBrokenPopup;

    /// <summary>
    /// When true, onSelectBrokenEggButton returns at once. It is set when the final week is reached
    /// or when today's egg is already completed.
    /// </summary>
    private bool _isOffBrokenButton;
    private EVENT_EGG_TYPE _eggType;

    /// <summary>
    /// Registers this popup in GameData's list of open popups. OnDisable removes it again, and that
    /// also happens when onSelectClose destroys the object.
    /// </summary>
    private void OnEnable()
    {
        Singleton<GameData>.Instance.popupUIList.Add(this);
    }

    private void OnDisable()
    {
        // Guards against GameData already being gone when this object is disabled.
        if (Singleton<GameData>.Instance != null)
        {
            if (Singleton<GameData>.Instance.popupUIList.Contains(this))
            {
                Singleton<GameData>.Instance.popupUIList.Remove(this);
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole popup from saved event data. Call it each time the popup opens, because
    /// it also sets _eggType and _isOffBrokenButton, which the break button and the break callback
    /// rely on.
    /// </summary>
    public void initEventEggPopup()
    {

        int eggDate = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_EVENT_DATE);
        int completeEggDate = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_EVENT_COMPLETE_DATE);
        Singleton<GameData>.Instance.spriteMgr.eventButtonNew.GetComponent<NewEffectManager>().hideAnimation();

        int weekCount = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.MELON_EVENT_WEEK);
        // The saved week count is zero-based, so week 0 shows the sprite ending in "weekly1".
        weekText.GetComponent<UISprite>().spriteName = "ui_event_text_weekly" + (weekCount + 1).ToString();        
        completeCell.SetActive(false);

        // Resets every slot, then gives it the egg art for its day. Index 6 (day 7) gets level 3,
        // indices 3 to 5 get level 2, and the rest get level 1, which matches the _eggType tiers
        // below.
        for (int i = 0; i < dailyEggList.Count; i++)
        {
            dailyEggList[i].on.SetActive(false);
            dailyEggList[i].complete.SetActive(false);
            dailyEggList[i].check.SetActive(false);
            if (i == 6)
            {
                dailyEggList[i].melon.GetComponent<UISprite>().spriteName = "ui_event_image_egg_level_3";
            }
            else if (i == 3 || i == 4 || i == 5)
            {
                dailyEggList[i].melon.GetComponent<UISprite>().spriteName = "ui_event_image_egg_level_2";
            }
            else
            {
                dailyEggList[i].melon.GetComponent<UISprite>().spriteName = "ui_event_image_egg_level_1";
            }
        }
        
        // Marks days 1 through completeEggDate as done. completeEggDate must not exceed
        // dailyEggList.Count.
        for (int j = 0; j < completeEggDate; j++)
        {
            dailyEggList[j].complete.SetActive(true);
            dailyEggList[j].check.SetActive(true);
        }

        _isOffBrokenButton = false;

        // Once the week count equals the event's maximum week, the whole event shows as complete
        // and the break button is switched off, whatever the day values are.
        if (weekCount == Singleton<GameData>.Instance.EVENT_SUMMERVACATION_MAX_WEEK)
        {
            completeCell.SetActive(true);
            completeCell.GetComponent<UISprite>().spriteName = "ui_event_cell_complete";
            _isOffBrokenButton = true;
            brokenButton.GetComponent<UISprite>().spriteName = "ui_event_button_egg_off";
        }
        else
        {
            // When the completed day has caught up with the current day, today's egg is already
            // opened, so the button is switched off until the day advances.
            if (eggDate == completeEggDate)
            {
                _isOffBrokenButton = true;
                completeCell.SetActive(true);
                completeCell.GetComponent<UISprite>().spriteName = "ui_event_cell_complete";
                brokenButton.GetComponent<UISprite>().spriteName = "ui_event_button_egg_off";
            }
            else
            {
                // Highlights today's slot. For example, eggDate 3 turns on index 2.
                int date = eggDate - 1;
                if (dailyEggList.Count > date)
                {
                    dailyEggList[date].on.SetActive(true);
                }
            }
        }
        
        if (eggDate == 7)
        {
            _eggType = EVENT_EGG_TYPE.VERY_RARE;
        }
        else if (eggDate == 4 || eggDate == 5 || eggDate == 6)
        {
            _eggType = EVENT_EGG_TYPE.RARE;
        }
        else
        {
            _eggType = EVENT_EGG_TYPE.NORMAL;
        }

        _updateGoldHammer(Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.GOLD_HAMMER));
        int eggBrokenCount = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_BROKEN_COUNT);
        // The break count is passed as the nowHp argument of _updateEgg, and the day decides the
        // maximum.
        _updateEgg(_eggType, eggBrokenCount, getEggHp(eggDate));
    }

    /// <summary>
    /// Egg strength by day: 15 for days 1 to 3, 30 for days 4 to 6, and 45 for day 7. Any other day
    /// keeps the starting value of 15, so the result is never zero.
    /// </summary>
    public static int getEggHp(int date)
    {
        int resultHp = 15;
        switch (date)
        {
            case 1:
                resultHp = 15;
                break;
            case 2:
                resultHp = 15;
                break;
            case 3:
                resultHp = 15;
                break;
            case 4:
                resultHp = 30;
                break;
            case 5:
                resultHp = 30;
                break;
            case 6:
                resultHp = 30;
                break;
            case 7:
                resultHp = 45;
                break;
        }
        return resultHp;
    }

    /// <summary>
    /// Callback from the broken egg popup. When isOpen is true, the egg was opened: the day's
    /// reward is chosen, completion is recorded, and the popup closes. Otherwise only the egg
    /// sprite is redrawn from the current break count.
    /// </summary>
    private void _completeCloseBrokenEggPopup(bool isOpen)
    {
        int eggDate = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_EVENT_DATE);
        int weekCount = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.MELON_EVENT_WEEK);
        if (isOpen)
        {
            // Reward table by day. Currency rewards keep their amount in rewardId. Pet and
            // character rewards keep the enum value there. A day outside 1 to 7 leaves GOLD with
            // 0.
            GameData.MYSTERY_ITEM_TYPE rewardType = GameData.MYSTERY_ITEM_TYPE.GOLD;
            int rewardId = 0;            
            if (eggDate == 1)
            {
                rewardType = GameData.MYSTERY_ITEM_TYPE.GOLD;                
                rewardId = 1500;
            }
            else if (eggDate == 2)
            {
                rewardType = GameData.MYSTERY_ITEM_TYPE.GEM;                
                rewardId = 150;
            }
            else if (eggDate == 3)
            {
                rewardType = GameData.MYSTERY_ITEM_TYPE.CRYSTAL;                
                rewardId = 30;
            }
            else if (eggDate == 4)
            {
                // Week 1 gives the pet and week 3 gives the character, but only while it is still
                // locked. Otherwise, and in every other week, day 4 gives 2000 gold.
                if (weekCount == 1 && Singleton<GameData>.Instance.getIsUnlockPet(GameData.PET_ID.PET_CATERPILLAR) == false)
                {
                    rewardType = GameData.MYSTERY_ITEM_TYPE.PET;
                    rewardId = System.Convert.ToInt32(GameData.PET_ID.PET_CATERPILLAR);
                }
                else if (weekCount == 3 && Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_INSECTCOLLECTOR) == false)
                {
                    rewardType = GameData.MYSTERY_ITEM_TYPE.CHARACTER;
                    rewardId = System.Convert.ToInt32(GameData.CHAR_ID.CHAR_INSECTCOLLECTOR);
                }
                else
                {                    
                    rewardType = GameData.MYSTERY_ITEM_TYPE.GOLD;
                    rewardId = 2000;
                }                
            }
            else if (eggDate == 5)
            {
                rewardType = GameData.MYSTERY_ITEM_TYPE.GEM;                
                rewardId = 200;
            }
            else if (eggDate == 6)
            {
                rewardType = GameData.MYSTERY_ITEM_TYPE.CRYSTAL;                
                rewardId = 60;
            }
            else if (eggDate == 7)
            {
                // Day 7 gives a different unlock in each of weeks 1 to 3. Any other week gives the
                // last pet.
                if (weekCount == 1)
                {
                    rewardType = GameData.MYSTERY_ITEM_TYPE.CHARACTER;
                    rewardId = System.Convert.ToInt32(GameData.CHAR_ID.CHAR_SHARKGIRL);
                }
                else if (weekCount == 2)
                {
                    rewardType = GameData.MYSTERY_ITEM_TYPE.PET;
                    rewardId = System.Convert.ToInt32(GameData.PET_ID.PET_SEAPINEAPPLE);
                }
                else if (weekCount == 3)
                {
                    rewardType = GameData.MYSTERY_ITEM_TYPE.CHARACTER;
                    rewardId = System.Convert.ToInt32(GameData.CHAR_ID.CHAR_SQUIDBOY);
                }
                else
                {
                    rewardType = GameData.MYSTERY_ITEM_TYPE.PET;
                    rewardId = System.Convert.ToInt32(GameData.PET_ID.PET_AXOLOTL);
                }
            }            
            
            // Saving the completed day makes eggDate equal completeEggDate, so the next
            // initEventEggPopup marks the day done and switches the break button off.
            Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EGG_EVENT_COMPLETE_DATE, eggDate);

            // Casts rewardId back to the pet or character enum for those kinds. For currencies it
            // is passed as the amount.
            if (rewardType == GameData.MYSTERY_ITEM_TYPE.PET)
            {
                Singleton<GameData>.Instance.spriteMgr.showRewardPanel(rewardType, characterId: null, coinCount: 0, mapId: null, petId: (GameData.PET_ID) rewardId, moneyCount: 0);
            }
            else if (rewardType == GameData.MYSTERY_ITEM_TYPE.CHARACTER)
            {
                Singleton<GameData>.Instance.spriteMgr.showRewardPanel(rewardType, characterId: (GameData.CHAR_ID) rewardId, coinCount: 0, mapId: null, petId: null, moneyCount: 0);
            }
            else
            {
                Singleton<GameData>.Instance.spriteMgr.showRewardPanel(rewardType, characterId: null, coinCount: 0, mapId: null, petId: null, moneyCount: rewardId);
            }                        
            
            AnalyticsEventManager.getInstance().sendEventEgg(eggDate);
            Singleton<GameData>.Instance.updateEventEgg();
            // Runs after the reward panel and the event update, and destroys this popup.
            onSelectClose();
        }
        else
        {
            int eggBrokenCount = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_BROKEN_COUNT);
            _updateEgg(_eggType, eggBrokenCount, getEggHp(eggDate));
        }
    }

    /// <summary>
    /// Picks the egg sprite from its tier and a suffix. meltPercent is 1 minus nowHp/maxHp. For
    /// example, 5 of 15 gives about 0.667, which is at most 0.67 and adds "_2". 12 of 15 gives 0.2
    /// and adds "_3". 0 gives 1.0, which adds no suffix.
    /// </summary>
    private void _updateEgg(EVENT_EGG_TYPE eggType, int nowHp, int maxHp)
    {        
        float meltPercent = 1.0f - ((float)nowHp/(float)maxHp);
        string spriteName = string.Empty;
        if (eggType == EVENT_EGG_TYPE.NORMAL)
        {
            spriteName = "ui_event_image_egg_level_1";            
        }
        else if (eggType == EVENT_EGG_TYPE.RARE)
        {
            spriteName = "ui_event_image_egg_level_2";
        }
        else if (eggType == EVENT_EGG_TYPE.VERY_RARE)
        {
            spriteName = "ui_event_image_egg_level_3";
        }
        
        if (meltPercent <= 0.34f)
        {
            spriteName += "_3";
        }
        else if (meltPercent <= 0.67f)
        {
            spriteName += "_2";
        }
      
        egg.GetComponent<UISprite>().spriteName = spriteName;
    }

    /// <summary>
    /// Also handed to the broken egg popup as a callback, so the hammer count refreshes while that
    /// popup is open.
    /// </summary>
    private void _updateGoldHammer(int count)
    {
        hammerLabel.text = count.ToString();
    }

    /// <summary>
    /// Does nothing when the button is off. Otherwise it opens the break popup with the current
    /// tier and both callbacks, so initEventEggPopup must have run first.
    /// </summary>
    public void onSelectBrokenEggButton()
    {
        if (_isOffBrokenButton)
        {
            return;
        }

        EggBrokenPopup.SetActive(true);
        EggBrokenPopup.GetComponent<EventEggBrokenPopupManager>().initEventEggBrokenPopup(_eggType, _updateGoldHammer, _completeCloseBrokenEggPopup);
    }

    /// <summary>
    /// Destroying the object also takes it out of popupUIList through OnDisable.
    /// </summary>
    public void onSelectClose()
    {
        Destroy(gameObject);
    }
}
