/*
 * Drives a mode-selection screen. The arrows step a shared selected-mode value through the mode
 * list, and each step redraws the lock state, the character icons, the music and the score header
 * for that mode. Confirming saves the choice and destroys the screen's own game object. Most state
 * lives in the GameData and UserData singletons, not in this component. _selectedMode is the
 * central redraw and ends by calling _updateShopScore, which picks a per-mode score helper and a
 * header layout. _updateShopScore and _updateShopBestPanel read GameData.SelectMode rather than
 * their arguments, so SelectMode must be set before _selectedMode runs, as the arrow handlers and
 * initSelectMode do.
 */
using UnityEngine;
using System;

/// <summary>
/// The methods below use these scene references without null checks, so each must be assigned.
/// </summary>
public class SelectModeManager : MonoBehaviour
{
public UILabel ModeNameLabel;

public GameObject ModeSelect;
public GameObject ModeSelectLock;
public GameObject ModeSelectDown;
public UISprite ModeSelectCondition;
public UISprite ModeSelectUnlockText;
public UILabel ModeSelectLabel;
/// <summary>
/// Shown only together with the lock overlay.
/// </summary>
public GameObject ModeSelectColorPanel;

/// <summary>
/// Shown only while hard mode is locked; ModeSelectLabel holds its unlock count.
/// </summary>
public GameObject ModeHardPanel;

/// <summary>
/// Dragon and team modes both use this panel for their locked-state gauge. The next three fields
/// are its fill sprite, its "have/needed" text and its required-count label.
/// </summary>
public GameObject ModeDragonPanel;
public UISprite ModeDragonGauge;
public UILabel ModeDragonGaugeLabel;
public UILabel ModeDragonLabel;

/// <summary>
/// Up to three character icons for the current mode. _updateSelectModeCharacter picks which ones
/// show and their sprites, and _selectedMode then places them at x 270, y -400, -300 and -200.
/// </summary>
public GameObject modeCharacterIcon1;
public GameObject modeCharacterIcon2;
public GameObject modeCharacterIcon3;

/// <summary>
/// Best score and medal for the selected character; this panel is shown only in normal mode.
/// </summary>
public GameObject shopBestPanel;
public UISprite shopBestMedal;
public UILabel shopBestLabel;

/// <summary>
/// Generic score header for most modes. Dragon, battle and team swap in their own panels instead,
/// and normal mode uses ShopModeTopMedal.
/// </summary>
public GameObject ShopModeTop;
public GameObject ShopModeTopDragon;
public GameObject ShopModeTopStage;
public GameObject ShopModeTopMedal;
public UILabel modeBestLabel;
public UILabel modeTotalLabel;
public GameObject ShopModeTopTeam;

/// <summary>
/// Header extras that are enabled only for thief and relay mode respectively.
/// </summary>
public UISprite ModeThiefStageIcon;
public UISprite ModeRelayLevelIcon;

/// <summary>
/// Filled once in initSelectMode from UserData; switching modes does not refresh them.
/// </summary>
public GameObject coinLabel;
public GameObject gemLabel;

public GameObject gameHardPanel;

public GameObject shopTitle;

void Start()
{
}

/// <summary>
/// Entry point once the screen exists: fills the currency labels, then redraws for the mode already
/// held in GameData.SelectMode. _selectedMode draws nothing unless UIScene is UI_SELECT_MODE, so
/// the scene must be set first. The best-panel call runs either way and shows the panel only for
/// normal mode.
/// </summary>
public void initSelectMode()
    {
    coinLabel.GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
    gemLabel.GetComponent<UILabel>().text = Singleton<UserData>.Instance.gemCount.ToString();

    this._selectedMode(Singleton<GameData>.Instance.SelectMode);
    this._updateShopBestPanel(true, Singleton<GameData>.Instance.SelectCharacter);
    }

/// <summary>
/// Both shop buttons only forward to GameMgr; this screen stays open.
/// </summary>
public void onSelectGemShop()
    {
    Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onGemBgButtonTouch();
    }
  
public void onSelectCoinShop()
    {
    Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onCoinBgButtonTouch();
    }  
  
/// <summary>
/// Confirms the shown mode. It flags a UI change to the start scene, copies SelectMode into
/// UserData, and persists it as its underlying integer, so a mode with value 3 is saved as "3". The
/// save is flushed before the screen is destroyed.
/// </summary>
public void onModeSelectButtonTouch()
    {
    Singleton<GameData>.Instance.ChangeUI = true;    
    Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;    
    Singleton<UserData>.Instance.selectedModeID = Singleton<GameData>.Instance.SelectMode;	     

    Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.SELECTED_MODE, Convert.ToInt32(Singleton<GameData>.Instance.SelectMode).ToString());
    Singleton<SaveData>.Instance.updateSaveData();

    this.onSelectClose();
    }
    
public void onSelectClose()
    {
    // Unity defers Destroy until the end of the current frame, so the object is still usable for
    // the rest of this call chain.
    Destroy(this.gameObject);
    }
    
/// <summary>
/// Steps one mode back with wrap-around: going below enum value 0 lands on TEAM, the last mode.
/// Enum arithmetic raises no error at the bounds, so the wrap depends on the comparison with 0.
/// </summary>
public void onSelectModeLeftButtonTouch()
    {
    GameData.MODE_ID selectModeID = Singleton<GameData>.Instance.SelectMode;
    GameData.MODE_ID maxModeID = GameData.MODE_ID.TEAM;
	
    selectModeID = selectModeID - 1;
    if(selectModeID < 0)
		selectModeID = maxModeID;
	
    // SelectMode is written before the redraw because _updateShopScore reads it instead of the
    // argument.
    Singleton<GameData>.Instance.SelectMode = selectModeID;
    this._selectedMode(selectModeID);
    }

/// <summary>
/// Steps one mode forward, and past TEAM it wraps to NORMAL. TEAM must therefore stay the last
/// value of MODE_ID for the cycle to reach every mode.
/// </summary>
public void onSelectModeRightButtonTouch()
    {
    GameData.MODE_ID selectModeID = Singleton<GameData>.Instance.SelectMode;
    GameData.MODE_ID maxModeID = GameData.MODE_ID.TEAM;
	
    selectModeID = selectModeID + 1;
    if(selectModeID > maxModeID)
		selectModeID = GameData.MODE_ID.NORMAL;
		
    Singleton<GameData>.Instance.SelectMode = selectModeID;
    this._selectedMode(selectModeID);
    }
  
/// <summary>
/// Redraws the screen for one mode in a fixed order. It resets to the unlocked layout and adds a
/// lock overlay if the mode is locked. It then syncs the music and refreshes the mode flag, the
/// name, the game manager and the score header.
/// </summary>
private void _selectedMode(GameData.MODE_ID modeID)
    {
    // Outside the select-mode scene nothing is redrawn, including the header that depends on
    // SelectMode.
    if(Singleton<GameData>.Instance.UIScene != GameData.UI_SCENE.UI_SELECT_MODE) return;
	
    // Background effects are switched off before each redraw; the null checks skip effects that do
    // not exist.
    if(Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectWave != null)
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectWave.SetActive(false);

    if(Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectHardMode != null)
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectHardMode.SetActive(false);  
	
    if(Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectNight != null)
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectNight.SetActive(false);
	
    // Default unlocked layout. The lock branches below override it, so a previously locked mode
    // leaves no overlay behind when the next mode is unlocked.
    this.ModeSelect.SetActive(true);
    this.ModeSelectLock.SetActive(false);
    this.ModeSelectDown.SetActive(false);
    this.ModeSelectColorPanel.SetActive(false);

    this.ModeHardPanel.SetActive(false);

    this.ModeDragonPanel.SetActive(false);

    // The name label sits at y -445 when unlocked and moves up to -282 under a lock overlay.
    this.ModeNameLabel.transform.localPosition = new Vector3(0, -445, 0);
	
    ModeSelectUnlockText.spriteName = Singleton<LanguageMgr>.Instance.LanguageLock();	
	
    this._updateSelectModeCharacter(modeID);
	
    this.modeCharacterIcon1.transform.localPosition = new Vector3(270, -400, 0);
    this.modeCharacterIcon2.transform.localPosition = new Vector3(270, -300, 0);
    this.modeCharacterIcon3.transform.localPosition = new Vector3(270, -200, 0);

    // The character best panel is refreshed only for normal mode; for the other modes the header
    // code hides it.
    if(modeID == GameData.MODE_ID.NORMAL)
		{
		this._updateShopBestPanel(true, Singleton<GameData>.Instance.SelectCharacter);
		}
    
    // The owned-character count gates the dragon and team locks.
    int haveCharCount = Singleton<UserData>.Instance.getHaveCharacterAmount();
    
    // At most one lock branch runs. Hard mode is gated by an unlock flag, and dragon and team by
    // the number of owned characters.
    if(modeID == GameData.MODE_ID.HARD && 
       !Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.UNLOCK_MODE_HARD])
		{
		this.ModeSelect.SetActive(false);
		this.ModeSelectLock.SetActive(true);
		this.ModeSelectDown.SetActive(true);
		this.ModeSelectColorPanel.SetActive(true);
		this.ModeHardPanel.SetActive(true);
		
		this.ModeNameLabel.transform.localPosition = new Vector3(0, -282, 0);
		
		// Shows the configured unlock count, not the player's progress toward it.
		ModeSelectLabel.text = Singleton<GameData>.Instance.MODE_HARD_UNLOCK_COUNT.ToString();
		}
    else if(modeID == GameData.MODE_ID.DRAGON &&
            haveCharCount < Singleton<GameData>.Instance.DRAGON_UNLOCK_CHARACTER)
    	{
		this.ModeSelect.SetActive(false);
		this.ModeSelectLock.SetActive(true);
		this.ModeSelectDown.SetActive(true);
		this.ModeDragonPanel.SetActive(true);
		this.ModeSelectColorPanel.SetActive(true);
		this.ModeNameLabel.transform.localPosition = new Vector3(0, -282, 0);

        // Example: with 3 characters owned and 5 needed, the gauge text is "3/5" and the fill is
        // 0.6.
        int maxCount = Singleton<GameData>.Instance.DRAGON_UNLOCK_CHARACTER;

        string gaugeString = haveCharCount.ToString() + "/" + maxCount.ToString();
    
		this.ModeDragonLabel.text = 
			Singleton<GameData>.Instance.DRAGON_UNLOCK_CHARACTER.ToString();
			
		this.ModeDragonGaugeLabel.text = gaugeString;
		// The float cast is required; integer division would give 0 for any count below the
		// target.
		this.ModeDragonGauge.fillAmount = (float)haveCharCount/maxCount;
    	}
    else if(modeID == GameData.MODE_ID.TEAM &&
            haveCharCount < Singleton<GameData>.Instance.TEAM_UNLOCK_CHARACTER)
    	{
		this.ModeSelect.SetActive(false);
		this.ModeSelectLock.SetActive(true);
		this.ModeSelectDown.SetActive(true);
		this.ModeDragonPanel.SetActive(true);
		this.ModeSelectColorPanel.SetActive(true);
		this.ModeNameLabel.transform.localPosition = new Vector3(0, -282, 0);

        // Same gauge as the dragon lock, but fed by the team threshold.
        int maxCount = Singleton<GameData>.Instance.TEAM_UNLOCK_CHARACTER;

        string gaugeString = haveCharCount.ToString() + "/" + maxCount.ToString();
    
		this.ModeDragonLabel.text = 
			Singleton<GameData>.Instance.TEAM_UNLOCK_CHARACTER.ToString();
			
		this.ModeDragonGaugeLabel.text = gaugeString;
		this.ModeDragonGauge.fillAmount = (float)haveCharCount/maxCount;
    	}
	
    // Music is synced on every map except MAP_CHINA. playBGM is called only when the current
    // bgmType differs from the one this mode needs: HARD for hard mode, MAIN for the rest.
    // Stepping between two non-hard modes therefore makes no extra playBGM call.
    if(Singleton<GameData>.Instance.SelectMap != GameData.MAP_ID.MAP_CHINA)
		{
		if(modeID == GameData.MODE_ID.HARD)
			{
			if(Singleton<GameData>.Instance.bgmType != GameData.BGM_TYPE.HARD)
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().playBGM();
			}
		else
			{
			if(Singleton<GameData>.Instance.bgmType != GameData.BGM_TYPE.MAIN)
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().playBGM();
			}
		}
	
    // The remaining steps run for locked and unlocked modes alike.
    Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateModeFlag(modeID);
	
    this.ModeNameLabel.text = Singleton<LanguageMgr>.Instance.getModeName(modeID);

    Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().updateGameManager();

    // Passes the shared header widgets; the helper chooses what to show from GameData.SelectMode.
    this._updateShopScore(ShopModeTop, modeBestLabel, modeTotalLabel);
    }
    
/// <summary>
/// Hides all three icons and resets the button sprite, then shows one to three icons for modes that
/// feature characters. Each icon gets its lit sprite if the character is unlocked and its off
/// sprite otherwise. Modes without a case, such as NORMAL, DRAGON and RELAY, end up with no icons.
/// </summary>
private void _updateSelectModeCharacter(GameData.MODE_ID modeID)
    {
    this.modeCharacterIcon1.SetActive(false);
    this.modeCharacterIcon2.SetActive(false);
    this.modeCharacterIcon3.SetActive(false);
    
    ModeSelect.GetComponent<UISprite>().spriteName = "ui_button_select";
	
    switch(modeID)
	{
	case GameData.MODE_ID.TIME_ATTACK:
	    this.modeCharacterIcon1.SetActive(true);
	    this.modeCharacterIcon2.SetActive(true);
	    this.modeCharacterIcon3.SetActive(true);
		
	    if(Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_FOOTBALL))
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_americanfootball";
	    else
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_americanfootball";
		
	    if(Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_MUAYTHAI))
			this.modeCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_muaythai";
	    else
			this.modeCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_muaythai";
		
	    if(Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_RHYTHMIC))
			this.modeCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_rhythmicgymnast";
	    else
			this.modeCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_off_rhythmicgymnast";
	    break;
	case GameData.MODE_ID.WAVE:
	    this.modeCharacterIcon1.SetActive(true);
	    this.modeCharacterIcon2.SetActive(true);
		
	    if(Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_SURFER))
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_surfer";
	    else
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_surfer";
		
	    if(Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_VOLLEYBALL))
			this.modeCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_volleyball";
	    else
			this.modeCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_volleyball";
	    break;
	case GameData.MODE_ID.THIEF:
	    this.modeCharacterIcon1.SetActive(true);
		
	    if(Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_SECRETAGENT))
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_secretagent";
	    else
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_secretagent";
	    break;
	case GameData.MODE_ID.MEGAVOLT:
	    this.modeCharacterIcon1.SetActive(true);
		
	    if(Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_FRANKENSTEIN))
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_frankenstein";
	    else
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_frankenstein";
	    break;
	case GameData.MODE_ID.HARD:
	    this.modeCharacterIcon1.SetActive(true);
		
	    if(Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_OFFICER))
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_officer";
	    else
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_officer";
	    break;
	// From here on the sprite names come from CharacterPath, using the character's iconName or
	// iconNameOff instead of literal strings.
	case GameData.MODE_ID.STAGE:
	    this.modeCharacterIcon1.SetActive(true);
	
	    if(Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_LITTLEPRINCE))
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_LITTLEPRINCE].aniName.iconName;
	    else
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_LITTLEPRINCE].aniName.iconNameOff;
	    break;
	case GameData.MODE_ID.TORCH:
	    this.modeCharacterIcon1.SetActive(true);
	
	    if(Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_GUARD))
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_GUARD].aniName.iconName;
	    else
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_GUARD].aniName.iconNameOff;
	    break;
	case GameData.MODE_ID.BATTLE:
	    this.modeCharacterIcon1.SetActive(true);
	
	    if(Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_JESTER))
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_JESTER].aniName.iconName;
	    else
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_JESTER].aniName.iconNameOff;
	    break;
	case GameData.MODE_ID.TEAM:
	    this.modeCharacterIcon1.SetActive(true);
	
	    if(Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_WUSHU))
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_WUSHU].aniName.iconName;
	    else
			this.modeCharacterIcon1.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_WUSHU].aniName.iconNameOff;
	    break;
	}
    }

/// <summary>
/// Shows charID's best score and medal, but only while normal mode is selected; any other mode
/// hides the panel and returns at once.
/// </summary>
private void _updateShopBestPanel(bool isUnlock, GameData.CHAR_ID charID)
    {
    if(Singleton<GameData>.Instance.SelectMode != GameData.MODE_ID.NORMAL)
		{
		this.shopBestPanel.SetActive(false);
		return;
		}
	
    if(isUnlock)
		{
		this.shopBestPanel.SetActive(true);

		int bestScore = Singleton<UserData>.Instance.charBestDictionary[charID];

		this.shopBestLabel.text = bestScore.ToString();

		// A best of 0 hides the medal. Any other score is mapped to a medal type by GameLevelData,
		// and that type to a sprite name.
		if(bestScore == 0)
			{
			this.shopBestMedal.enabled = false;
			}
		else
			{
			this.shopBestMedal.enabled = true;
			
			GameData.MEDAL_TYPE bestMedal = GameLevelData.getInstance().getMedalType(bestScore);

			string spriteName = Singleton<GameData>.Instance.getMedalIconName(bestMedal);
			this.shopBestMedal.spriteName = spriteName;
			}

		}
    else
		{
		this.shopBestPanel.SetActive(false);
		}
    }

/// <summary>
/// Fills the score header for GameData.SelectMode in two passes. The first sets a per-mode header
/// sprite and label text. The second picks the layout for normal, dragon, battle, team or the
/// generic header. Its one caller passes ShopModeTop as topBg.
/// </summary>
private void _updateShopScore(GameObject topBg, UILabel bestLabel, UILabel totalLabel)
    {
    bool isNormal = false;
	
    // Mode-specific extras are hidden first, so only the current mode's extra is shown.
    this.ModeThiefStageIcon.enabled = false;
    this.ModeRelayLevelIcon.enabled = false;
    this.ShopModeTopDragon.SetActive(false);
    this.ShopModeTopStage.SetActive(false);
    this.ShopModeTopTeam.SetActive(false);
    if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK)
		{
		topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_timemode";	
		this._updateTimeModeScore(bestLabel, totalLabel);
		}
    else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE)
		{
		topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_wavemode";
		this._updateWaveModeScore(bestLabel, totalLabel);
		}
    else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF)
		{
		this.ModeThiefStageIcon.enabled = true;
		topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_thiefmode";
		this._updateThiefModeScore(bestLabel, totalLabel);
		}
    else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT)
		{
		topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_megavoltmode";
		this._updateMegavoltModeScore(bestLabel, totalLabel);
		}
    else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD)
		{
		topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_hardmode";
		this._updateHardModeScore(bestLabel, totalLabel);
		}
    else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.RELAY)
		{
		this.ModeRelayLevelIcon.enabled = true;	
		
		// relayBest is used as a 1-based level. A best of 5 looks up relay entry 4, and 0 stays 0,
		// so the first entry is used.
		int relayLevel = Singleton<UserData>.Instance.relayBest;
		if(relayLevel > 0)
			relayLevel--;
	
		GameData.RelayCharacterInfo relayCharInfo = Singleton<GameData>.Instance.getRelayCharacterInfo(relayLevel);
		GameData.CHAR_ID charID = relayCharInfo.charID;
		int charSkinIdx = relayCharInfo.skinIndex;

		// The icon comes from the character's skin list, at the skin index given by the relay
		// entry.
		string iconName = Singleton<GameData>.Instance.CharacterPath[charID].skinList[charSkinIdx].aniName.iconName;
		this.ModeRelayLevelIcon.spriteName = iconName;
	
		topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_relay";
		this._updateRelayModeScore(bestLabel, totalLabel);
		}
    else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.STAGE)
		{
		topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_stage";
		this._updateStageModeScore(bestLabel, totalLabel);
		}
    else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TORCH)
		{
		topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_night";
		this._updateTorchModeScore(bestLabel, totalLabel);
		}
    else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TEAM)
		{
		topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_team";
		// Team mode writes only the best label; the total label is disabled further down.
		this._updateTeamModeScore(bestLabel);
		}
    else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.DRAGON ||
	        Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.BATTLE)
		{
		}
    else
		{
		// Any mode not listed above, NORMAL included, takes the normal header.
		topBg.GetComponent<UISprite>().spriteName = "ui_stop_top_normal";
		this._updateNormalModeScore(bestLabel, totalLabel);
		isNormal = true;
		}

	
    // Labels are re-enabled on every call because the dragon, battle and team layouts disable
    // them.
    bestLabel.enabled = true;
    totalLabel.enabled = true;		
		
    // Normal layout: medal header plus best panel, with the title at y 440 and the labels at y 263
    // and 190.
    if(isNormal)
		{
		this.ShopModeTop.SetActive(false);
		this.ShopModeTopMedal.SetActive(true);
			
		this.shopBestPanel.SetActive(true);		

		this.shopTitle.transform.localPosition = new Vector3(0, 440, 0);
		bestLabel.transform.localPosition = new Vector3(-18, 263, 0);
		totalLabel.transform.localPosition = new Vector3(-18, 190, 0);
		}
    else
		{
		this.ShopModeTop.SetActive(false);
		this.ShopModeTopMedal.SetActive(false);
		
		
        // Dragon, battle and team each show their own panel and hide the best panel and both
        // labels.
        if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.DRAGON)
            {
            ShopModeTopDragon.SetActive(true);
            ShopModeTopDragon.GetComponent<DragonModeUIManager>().updateDragonModeUI(Singleton<UserData>.Instance.dragonCharacterID);

            this.shopBestPanel.SetActive(false);
            bestLabel.enabled = false;
            totalLabel.enabled = false;
            }
        else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.BATTLE)
            {
            ShopModeTopStage.SetActive(true);
            ShopModeTopStage.GetComponent<BattleModeUIManager>().initStageMode();

            this.shopBestPanel.SetActive(false);
            bestLabel.enabled = false;
            totalLabel.enabled = false;
            }
        else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TEAM)
            {
            ShopModeTopTeam.SetActive(true);
            ShopModeTopTeam.GetComponent<ShopTeamModeUIManager>().initTeamModeUI(Singleton<UserData>.Instance.TeamScore, true, false);
            this.shopBestPanel.SetActive(false);
            bestLabel.enabled = false;
            totalLabel.enabled = false;
            }
		else
			{
			// Generic header: the title moves to y 430 and the labels shift down to y 231 and 159.
			this.ShopModeTop.SetActive(true);
			this.ShopModeTopMedal.SetActive(false);
			
            ShopModeTopDragon.SetActive(false);

			this.shopBestPanel.SetActive(false);

			this.shopTitle.transform.localPosition = new Vector3(0, 430, 0);
			bestLabel.transform.localPosition = new Vector3(-18, 231, 0);
			totalLabel.transform.localPosition = new Vector3(-18, 159, 0);
			}
		}
    }
    
/// <summary>
/// Each of these helpers writes one mode's best value to bestLabel and the shared TotalScore to
/// totalLabel.
/// </summary>
private void _updateMegavoltModeScore(UILabel bestLabel, UILabel totalLabel)
    {
    bestLabel.text = Singleton<UserData>.Instance.VoltScore.ToString();
    totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }
    
private void _updateHardModeScore(UILabel bestLabel, UILabel totalLabel)
    {
    bestLabel.text = Singleton<UserData>.Instance.HardScore.ToString();
    totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }
    
private void _updateRelayModeScore(UILabel bestLabel, UILabel totalLabel)
    {
    bestLabel.text = Singleton<UserData>.Instance.relayBest.ToString();
    totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

private void _updatePlanetModeScore(UILabel bestLabel, UILabel totalLabel)
    {
    bestLabel.text = Singleton<UserData>.Instance.planetBest.ToString();
    totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }
    
private void _updateNormalModeScore(UILabel bestLabel, UILabel totalLabel)
    {
    bestLabel.text = Singleton<UserData>.Instance.BestScore.ToString();
    totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

/// <summary>
/// Stage mode's best field shows the star total from GameData instead of a UserData score.
/// </summary>
private void _updateStageModeScore(UILabel bestLabel, UILabel totalLabel)
    {
    bestLabel.text = Singleton<GameData>.Instance.getStageModeStar().ToString();
    totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

private void _updateTorchModeScore(UILabel bestLabel, UILabel totalLabel)
    {
    bestLabel.text = Singleton<UserData>.Instance.TorchScore.ToString();
    totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

private void _updateTeamModeScore(UILabel bestLabel)
    {
    bestLabel.text = Singleton<UserData>.Instance.TeamScore.ToString();
    }
    
private void _updateZombieModeScore(UILabel bestLabel, UILabel totalLabel)
    {
    bestLabel.text = Singleton<UserData>.Instance.ZombieScore.ToString();
    totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }
    
private void _updateWaveModeScore(UILabel bestLabel, UILabel totalLabel)
    {
    bestLabel.text = Singleton<UserData>.Instance.WaveScore.ToString();
    totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }
    
private void _updateThiefModeScore(UILabel bestLabel, UILabel totalLabel)
    {
    bestLabel.text = Singleton<UserData>.Instance.ThiefScore.ToString();
    totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }
    
/// <summary>
/// TimeScore is read as hundredths of a second, and 0 shows a placeholder. Example: 12345 gives 45
/// hundredths and 123 whole seconds, which is 2 minutes 3 seconds, shown as "2:03.45".
/// </summary>
private void _updateTimeModeScore(UILabel bestLabel, UILabel totalLabel)
    {
    int bestScore = Singleton<UserData>.Instance.TimeScore;
    
    if(bestScore == 0)
		{
		bestLabel.text = "-:--.--";
		}
    else
		{
		// Hundredths run from 0 to 99, so they are padded to two digits like the seconds.
		int hundredths = bestScore % 100;
		// Seconds wrap at 60 and the rest becomes minutes, which are neither padded nor capped.
		int sec = (bestScore/100) % 60;
		int min = (bestScore/100) / 60;
		
		string secString = sec.ToString();
		if(sec < 10)
			secString = "0"+sec;
		
		string hundredthsString = hundredths.ToString();
		if(hundredths < 10)
			hundredthsString = "0"+hundredthsString;
	
		string timeString = min.ToString()+":"+secString+"."+hundredthsString;
	
		bestLabel.text = timeString;
		}

    totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }
}
