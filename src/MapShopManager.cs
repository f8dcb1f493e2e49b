/*
 * Runs a map-selection shop screen. The left and right buttons step through maps, and each map
 * shows either its unlocked state (background music, select button, character icons) or its coin
 * price and sale badge. The select button then either saves the chosen map and closes the screen,
 * or opens a confirmation panel. Confirming a purchase deducts coins and records the unlock, then
 * shows an unlock animation popup whose completion callback re-runs selectedMap. State is shared
 * through Singleton<GameData>.SelectMap, bSelect, isActiveMapBuyButton and _buyMapID. initMapShop
 * fills the currency labels and the mode-specific score header, and it must run before any
 * purchase completes because it caches the audio source.
 */
using System;
using System.Collections;
using UnityEngine;

public class MapShopManager : MonoBehaviour {
    
    /// <summary>
    /// True only while the buy confirmation panel is open. onMapSelectButtonTouch sets it and
    /// hideMapBuyButton clears it. The left and right handlers check it so they close the panel
    /// before changing map.
    /// </summary>
    public bool isActiveMapBuyButton;

    public GameObject mapBuyPanel;
    public GameObject MapCoinBuyLabel;
    
    public GameObject MapNameEnglish;
    public GameObject MapName;
    public UILabel mapNameLabel;

    /// <summary>
    /// True when the currently shown map is unlocked, which decides whether the select button
    /// commits the map or starts a purchase. selectedMap rewrites it on every map change.
    /// </summary>
    public bool bSelect;


    /// <summary>
    /// Up to three icon slots for the characters tied to a map. _updateSelectMapCharacter hides all
    /// three first and then enables zero to three of them, depending on the map.
    /// </summary>
    public GameObject mapCharacterIcon1;
    public GameObject mapCharacterIcon2;
    public GameObject mapCharacterIcon3;

    public GameObject mapShopCoinOn;
    //캐릭터 최고 점수 
    public GameObject shopBestPanel;
    public UISprite shopBestMedal;
	public UILabel shopBestLabel;

	/// <summary>
	/// Alternative header widgets for the top of the shop. _updateShopScore deactivates the
	/// mode-specific ones and then activates the one that fits the selected mode.
	/// </summary>
	public GameObject ShopMapTop;
	public GameObject ShopMapTopDragon;
	public GameObject ShopMapTopStage;
	public GameObject ShopMapTopMedal;
	public UILabel mapShopBestLabel;
    public UILabel mapShopTotalLabel;
    public UISprite MapShopThiefStageIcon;
    public UISprite MapShopRelayLevelIcon;

    public GameObject ShopMapTopTeam;

    /// <summary>
    /// Filled with the coin and gem counts in initMapShop. After a purchase the coin count is
    /// written to the object named "map_coin" instead.
    /// </summary>
    public GameObject coinLabel;
    public GameObject gemLabel;

    public GameObject mapShopSale;
    public GameObject shopTitle;

    /// <summary>
    /// Badge shown only for MAP_CHINA and MAP_WINTER, with a Korean or an English sprite chosen
    /// from the current language.
    /// </summary>
    public GameObject mapBGM;
    public GameObject mapStairsNewAnimation;

    /// <summary>
    /// Cached in initMapShop from the GameMgr object and used by _completeBuyMap to play the buy
    /// sound.
    /// </summary>
    private AudioSource _audio;

    /// <summary>
    /// Pairs a map id with an audio clip. Marking it Serializable lets Unity store and edit
    /// instances of it in the Inspector.
    /// </summary>
    [System.Serializable]
    public class MapSoundInfo {
        public GameData.MAP_ID mapID;
        public AudioClip sound;
    }

    /// <summary>
    /// Default state is an unlocked map and a closed buy panel. The first selectedMap call
    /// overwrites bSelect with the real unlock state.
    /// </summary>
    void Start() { 
        bSelect = true;
        isActiveMapBuyButton = false;
    }

    /// <summary>
    /// Coroutine that waits fTime seconds by adding Time.deltaTime once per fixed-update yield. It
    /// then resets the label found by name to white, stops its colour tween and hides coinOn.
    /// Finally it re-enables touch input on the object named "Camera".
    /// </summary>
    IEnumerator NeedCoinAction(float fTime, string name, GameObject coinOn) {
		float nowTime = 0;
		while (true) {
			if (nowTime >= fTime) {

				// The label lookup is done by name, so if no such object exists the reset steps
				// are skipped. Touch input is still restored below.
				if (GameObject.Find(name) != null) {
					GameObject.Find(name).GetComponent<UILabel>().color = Color.white;
					GameObject.Find(name).GetComponent<TweenColor>().enabled = false;
					coinOn.SetActive(false);
				}

				// Runs whether or not the label was found, so input always comes back once the
				// wait ends.
				GameObject.Find("Camera").GetComponent<UICamera>().useTouch = true;
				break;
			}

			nowTime += Time.deltaTime;
			yield return new WaitForFixedUpdate();
		}
	}

    /// <summary>
    /// Holds the map being bought between _buyMap and the unlock-popup callback. _completeBuyMap
    /// takes no arguments, so it reads the map from this field.
    /// </summary>
    private GameData.MAP_ID _buyMapID;
    /// <summary>
    /// Caches the audio source, shows the current coin and gem counts, and puts the coin label back
    /// into its plain white, untweened state. It then refreshes the best-score panel for the
    /// selected character and the mode-specific header.
    /// </summary>
    public void initMapShop() {
        _audio = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().GetComponent<AudioSource>();
        coinLabel.GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
        gemLabel.GetComponent<UILabel>().text = Singleton<UserData>.Instance.gemCount.ToString();
        coinLabel.GetComponent<UILabel>().color = Color.white;
        coinLabel.GetComponent<TweenColor>().enabled = false;
        _updateShopBestPanel(true, Singleton<GameData>.Instance.SelectCharacter);
        _updateShopScore(ShopMapTop, mapShopBestLabel, mapShopTotalLabel);
    }

    public void onSelectGemShop() {
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onGemBgButtonTouch();
    }

    public void onSelectCoinShop() {
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onCoinBgButtonTouch();
    }

    /// <summary>
    /// Tapping the backdrop of the buy panel cancels the purchase without spending coins.
    /// </summary>
    void onMapBuyBg() {
        hideMapBuyButton();
    }

    /// <summary>
    /// Charges the price of the map in SelectMap, so SelectMap must still be the map whose panel
    /// was opened. Affordability is checked earlier, in onMapSelectButtonTouch, not here.
    /// </summary>
    void onMapBuyButton() {
        GameData.MapAniInfo info = Singleton<GameData>.Instance.MapPath[Singleton<GameData>.Instance.SelectMap];
        _buyMap(Singleton<GameData>.Instance.SelectMap, info.price);
        hideMapBuyButton();
    }

    /// <summary>
    /// Closes the confirmation and restarts the alpha tweens on the two arrow buttons, which
    /// onMapSelectButtonTouch stops while the panel is open.
    /// </summary>
    public void hideMapBuyButton() {
        isActiveMapBuyButton = false;
        mapBuyPanel.SetActive(false);
        GameObject.Find("map_left_on").GetComponent<TweenAlpha>().enabled = true;
        GameObject.Find("map_right_on").GetComponent<TweenAlpha>().enabled = true;
    }

    /// <summary>
    /// Creates the stairs-skin popup under the sprite manager's transform and activates it. It
    /// passes a close callback that refreshes GameManager so the chosen skin is reflected.
    /// </summary>
    public void onSelectStairsSkinButton() {
        //계단 스킨 선택 팝업 창 띄워준다. (unlock popup처럼)
        GameObject stairsSkinPopup = Singleton<GameData>.Instance.showUI(GameData.UI_TYPE.STAIRS, Singleton<GameData>.Instance.spriteMgr.transform);
        stairsSkinPopup.SetActive(true);

        stairsSkinPopup.GetComponent<StairsSkinPopupManager>().initStairsSkinPopup(_completeCloseStairsSkinPopup);
    }

    void _completeCloseStairsSkinPopup() {
        Singleton<GameData>.Instance.GameManager.updateGameManager();
    }

    /// <summary>
    /// Ignored unless the map-shop scene is active. It steps SelectMap down by one, skipping
    /// inactive maps, and clamps to MAP_BEACH when the result goes below zero. Example: from enum
    /// value 0 the step gives -1. _isActiveMap returns true for -1 because it is not MAP_ARCADE,
    /// and the clamp then sets MAP_BEACH.
    /// </summary>
    public void onMapShopLeftButtonTouch() {
        if (Singleton<GameData>.Instance.UIScene != GameData.UI_SCENE.UI_MAP_SHOP)
            return;

        if (isActiveMapBuyButton) {
            hideMapBuyButton();
        }

        GameData.MAP_ID mapID = Singleton<GameData>.Instance.SelectMap;
        mapID -= 1;


        // Skips maps that _isActiveMap rejects. Only a locked MAP_ARCADE is rejected, so the loop
        // moves at most one extra step.
        for (; !_isActiveMap(mapID); mapID -= 1) { 
        }

        // Applied after the skip loop, so a negative value produced by it is also caught here.
        if (mapID < 0) {
            mapID = GameData.MAP_ID.MAP_BEACH;
        }

        Singleton<GameData>.Instance.SelectMap = mapID;
        
        selectedMap(mapID);

    }

    /// <summary>
    /// Mirror of the left button. It steps up, skips a locked MAP_ARCADE, and clamps anything past
    /// MAP_CITY back to MAP_CITY.
    /// </summary>
    public void onMapShopRightButtonTouch() {

        if (Singleton<GameData>.Instance.UIScene != GameData.UI_SCENE.UI_MAP_SHOP)
            return;

        if (isActiveMapBuyButton) {
            hideMapBuyButton();
        }

        GameData.MAP_ID mapID = Singleton<GameData>.Instance.SelectMap;
        mapID += 1;

        for (; !_isActiveMap(mapID); mapID += 1) { 
        }

        if (mapID > GameData.MAP_ID.MAP_CITY) {
            mapID = GameData.MAP_ID.MAP_CITY;
        }

        Singleton<GameData>.Instance.SelectMap = mapID;

        
        selectedMap(mapID);

    }

    /// <summary>
    /// Every value, including values outside the enum's named range, counts as active except
    /// MAP_ARCADE while it is still locked. This hides that map from arrow navigation until it is
    /// unlocked.
    /// </summary>
    bool _isActiveMap(GameData.MAP_ID mapID) {
        if (mapID == GameData.MAP_ID.MAP_ARCADE && !Singleton<GameData>.Instance.getIsUnlockMap(GameData.MAP_ID.MAP_ARCADE)) {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Redraws the shop for mapID. It hides the price, sale and name widgets, tells GameMgr to
    /// switch the shown map, and refreshes the character icons. It then branches on unlock state to
    /// set the select button, bSelect and either the music or the price. Finally it sets the music
    /// badge and map name and refreshes GameManager.
    /// </summary>
    public void selectedMap(GameData.MAP_ID mapID) {
        MapCoinBuyLabel.SetActive(false);
        mapShopSale.SetActive(false);
        mapNameLabel.enabled = false;
        

        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().changeMap(mapID);

        _updateSelectMapCharacter(mapID);
        
        //또한 해금 여부에 대한 데이터를 보여줘야 한다. 
        if (Singleton<GameData>.Instance.getIsUnlockMap(mapID)) {
            //마을 배경음악 수정 
            _updateMapSound(mapID);
            // The select-button sprite mirrors bSelect: "ui_button_select" when unlocked and
            // "ui_button_coin_buy" when locked.
            UnityEngine.GameObject.Find("map_select").GetComponent<UISprite>().spriteName = "ui_button_select";
            bSelect = true;

        }   else {
            GameData.MapAniInfo info = Singleton<GameData>.Instance.MapPath[mapID];
            // Default price-label position. It is moved 15 units lower, from y -50 to -65, when
            // the sale badge is shown.
            MapCoinBuyLabel.transform.localPosition = new Vector3(-45, -50, 0);
            int sale = info.sale;
            if (sale > 0) {
                mapShopSale.SetActive(true);
                MapCoinBuyLabel.transform.localPosition = new Vector3(-45, -65, 0);
                // Only sale values 60 and 40 have matching sprites. Any other positive value shows
                // the badge with whatever sprite it already had.
                if (sale == 60) {
                    mapShopSale.GetComponent<UISprite>().spriteName = "ui_character_sale60";
                } else if (sale == 40 ) {
                    mapShopSale.GetComponent<UISprite>().spriteName = "ui_character_sale40";
                }
            }
            UnityEngine.GameObject.Find("map_select").GetComponent<UISprite>().spriteName = "ui_button_coin_buy";
            bSelect = false;
            MapCoinBuyLabel.SetActive(true);
            // Shows MapPath's price unchanged, which is the same value onMapBuyButton deducts. The
            // sale value only affects the badge and the label offset here.
            MapCoinBuyLabel.GetComponent<UILabel>().text = Singleton<GameData>.Instance.MapPath[mapID].price.ToString();

        }
        
        // The music badge depends only on the map, so it also appears on locked China or Winter
        // maps.
        if (mapID == GameData.MAP_ID.MAP_CHINA || mapID == GameData.MAP_ID.MAP_WINTER) {
            mapBGM.SetActive(true);
            if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.Korean) {
                mapBGM.GetComponent<UISprite>().spriteName = "ui_bgm_ko";
            } else {
                mapBGM.GetComponent<UISprite>().spriteName = "ui_bgm_en";
            }
        } else {
            mapBGM.SetActive(false);
        }
        
        mapNameLabel.enabled = true;
        mapNameLabel.text = Singleton<GameData>.Instance.MapPath[mapID].getNameText();

        Singleton<GameData>.Instance.GameManager.updateGameManager();

    }

	/// <summary>
	/// Decides whether to call playBGM, which takes no map argument. The expected type is CHINA or
	/// WINTER for those two maps, otherwise HARD in hard mode, otherwise MAIN. The call is skipped
	/// when bgmType already equals the expected type.
	/// </summary>
	private void _updateMapSound(GameData.MAP_ID mapID) {
		if (mapID == GameData.MAP_ID.MAP_CHINA) { 
			if (Singleton<GameData>.Instance.bgmType != GameData.BGM_TYPE.CHINA) { 
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().playBGM();
			}
        } else if (mapID == GameData.MAP_ID.MAP_WINTER) { 
            if (Singleton<GameData>.Instance.bgmType != GameData.BGM_TYPE.WINTER) {
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().playBGM();
            }
        } else {
			if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD) {
				if (Singleton<GameData>.Instance.bgmType != GameData.BGM_TYPE.HARD) {
					Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().playBGM();
				}
			}else {
				if (Singleton<GameData>.Instance.bgmType != GameData.BGM_TYPE.MAIN) {
					Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().playBGM();
				}
			}
        }
    }

    /// <summary>
    /// For an unlocked map it switches the UI to the start scene and stores the map as the user's
    /// selection. It sets the map sound path only when sound is on, persists the selection and
    /// destroys this shop. For a locked map it opens the confirmation panel if the player can
    /// afford it, or the coin shop if not. Example: with 300 coins and a price of 500, the coin
    /// shop opens.
    /// </summary>
    public void onMapSelectButtonTouch() {
        if (bSelect) {
            Singleton<GameData>.Instance.ChangeUI = true;
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;

            Singleton<UserData>.Instance.selectedMapID = Singleton<GameData>.Instance.SelectMap;

            GameData.MAP_ID mapID = Singleton<GameData>.Instance.SelectMap;
            string mapSoundName = Singleton<GameData>.Instance.MapPath[mapID].name;
            // A MapPath name n yields the resource path "map/sound_n".
            string mapSoundFileName = "map/sound_" + mapSoundName;

            if (Singleton<GameData>.Instance.Sound)
            {
                Singleton<GameData>.Instance.soundName = mapSoundFileName; 
            }

            // The enum is saved as its integer value in text form, so enum value 3 is stored as
            // "3". updateSaveData is then called to write the change out.
            Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.SELECTED_MAP, Convert.ToInt32(Singleton<UserData>.Instance.selectedMapID).ToString());
            Singleton<SaveData>.Instance.updateSaveData();
            
            onSelectClose();

        } else {
            GameData.MapAniInfo info = Singleton<GameData>.Instance.MapPath[Singleton<GameData>.Instance.SelectMap];

            if (Singleton<UserData>.Instance.coinCount >= info.price) {
                isActiveMapBuyButton = true;
                mapBuyPanel.SetActive(true);
                // Stopping the arrow tweens while the panel is open pairs with hideMapBuyButton,
                // which re-enables them.
                UnityEngine.GameObject.Find("map_left_on").GetComponent<TweenAlpha>().enabled = false;
                UnityEngine.GameObject.Find("map_right_on").GetComponent<TweenAlpha>().enabled = false;

            } else {
                Singleton<GameData>.Instance.showCoinShop();
            }

        }
    }

    /// <summary>
    /// Completion callback of the unlock popup. It plays the buy sound if sound is enabled, then
    /// redraws the bought map. Because the unlock was already recorded, selectedMap now takes the
    /// unlocked branch and sets bSelect to true.
    /// </summary>
    void _completeBuyMap() {
        if (Singleton<GameData>.Instance.Sound) {
            _audio.PlayOneShot(Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().SoundBuy);
        }

        selectedMap(_buyMapID); 
    }

	/// <summary>
	/// Deducts the price with no further check; onMapSelectButtonTouch compared coins and price
	/// before the panel opened. It then shows the unlock animation and records the unlock and coin
	/// count. Finally it updates the on-screen coin label and sends analytics events. The unlock is
	/// stored right away, before the animation's callback runs.
	/// </summary>
	private void _buyMap(GameData.MAP_ID mapID, int price) {
		_buyMapID = mapID;
		Singleton<UserData>.Instance.coinCount -= price;

		GameObject unlockAnimationPopup = GameObject.Instantiate(Singleton<GameData>.Instance.spriteMgr.getPrefab("unlockAnimationPopupPrefab"));
        // Assigning transform.parent keeps the world transform, so the local scale and position
        // are reset afterwards to centre the popup at unit size inside this shop.
        unlockAnimationPopup.transform.parent = this.transform;
        unlockAnimationPopup.transform.localScale = new Vector3(1, 1, 1);
        unlockAnimationPopup.transform.localPosition = new Vector3(0, 0, 0);

        unlockAnimationPopup.GetComponent<UnlockAnimationPopupManager>().initUnlockAnimationPopup(UnlockAnimationManager.UNLOCK_ANIMATION_TYPE.COIN, _completeBuyMap);

		Singleton<UserData>.Instance.updateMapUnlock(mapID, true);
		Singleton<UserData>.Instance.updateCoinCount(true);
		
		// The label is located by name at call time and shows the coin count after the deduction.
		GameObject.Find("map_coin").GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
		AnalyticsEventManager.getInstance().sendAnalyticsUseCoin(GameData.ANALYTICS_USE_COIN_TYPE.coin_map, Convert.ToInt32(mapID));
		AnalyticsEventManager.getInstance().sendAnalyticsFirstBuy(GameData.ANALYTICS_FIRST_BUY.map);
		AndroidPluginManager.GetInstance().AndroidIGAWorksFirstTimeEvent("buy_map");
	}

    #region 맵 캐릭터 셋팅 
    /// <summary>
    /// Hides all three slots, then fills the ones a map uses with the "on" or "off" icon depending
    /// on whether each character is unlocked. Jungle, space city, tower, tree and candy use three
    /// slots; cemetery and China use two; winter, desert and beach use one; park and any unlisted
    /// map use none.
    /// </summary>
    void _updateSelectMapCharacter(GameData.MAP_ID mapID) {
        mapCharacterIcon1.SetActive(false);
        mapCharacterIcon2.SetActive(false);
        mapCharacterIcon3.SetActive(false);

        switch (mapID) {
            case GameData.MAP_ID.MAP_JUNGLE:
                mapCharacterIcon1.SetActive(true);
                mapCharacterIcon2.SetActive(true);
                mapCharacterIcon3.SetActive(true);

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_HUNTER)) {
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_hunter";
                }   else { 
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_hunter";
                }

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_WOLFGIRL )) {
                    mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_wolfgirl";
                }   else { 
                    mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_wolfgirl";
                }

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_SORCERER)) {
                    mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_sorcerer";
                }   else { 
                    mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_off_sorcerer";
                }


                break;
            case GameData.MAP_ID.MAP_SPACECITY:
                mapCharacterIcon1.SetActive(true);
                mapCharacterIcon2.SetActive(true);
                mapCharacterIcon3.SetActive(true);

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_CYBORG )) {
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_cyborg";
                }   else { 
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_cyborg";
                }

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_ALIEN )) {
                    mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_alien";
                }   else { 
                    mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_alien";
                }

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_SPACECOP )) {
                    mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_spacecop";
                }   else { 
                    mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_off_spacecop";
                }

                break;
            case GameData.MAP_ID.MAP_TOWER:
                mapCharacterIcon1.SetActive(true);
                mapCharacterIcon2.SetActive(true);
                mapCharacterIcon3.SetActive(true);

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_PRINCESS)) {
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_princess";
                }   else { 
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_princess";
                }

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_KNIGHT)) {
                    mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_knight";
                }   else { 
                    mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_knight";
                }

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_WIZARD )) {
                    mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_wizard";
                }   else { 
                    mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_off_wizard";
                }

                break;
            case GameData.MAP_ID.MAP_TREE:
                mapCharacterIcon1.SetActive(true);
                mapCharacterIcon2.SetActive(true);
                mapCharacterIcon3.SetActive(true);

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_WITCH )) {
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_witch";
                }   else { 
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_witch";
                }

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_TROUBADO)) {
                    mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_troubado";
                }   else { 
                    mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_troubado";
                }

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_SWORDMAN)) {
                    mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_swordman";
                }   else { 
                    mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_off_swordman";
                }

                break;
            case GameData.MAP_ID.MAP_CANDY:
                mapCharacterIcon1.SetActive(true);
                mapCharacterIcon2.SetActive(true);
                mapCharacterIcon3.SetActive(true);

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_TOMBOY)) {
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_tomboy";
                }   else { 
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_tomboy";
                }

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_CUPID )) {
                    mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_cupid";
                }   else { 
                    mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_cupid";
                }

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_SANTA )) {
                    mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_santa";
                }   else { 
                    mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_off_santa";
                }

                break;
            case GameData.MAP_ID.MAP_CEMETERY:
                mapCharacterIcon1.SetActive(true);
                mapCharacterIcon2.SetActive(true);

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_MUMMY)) {
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_mummy";
                }   else { 
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_mummy";
                }

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_ZOMBIE )) {
                    mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_zombie";
                }   else { 
                    mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_zombie";
                }

                break;
            case GameData.MAP_ID.MAP_CHINA:
                mapCharacterIcon1.SetActive(true);
                mapCharacterIcon2.SetActive(true);

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_XIAN)) {
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_xian";
                }   else { 
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_xian";
                }

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_CHINESEFAIRY )) {
                    mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_chinesefairy";
                }   else { 
                    mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_chinesefairy";
                }
                break;
            case GameData.MAP_ID.MAP_WINTER:
                mapCharacterIcon1.SetActive(true);

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_LITTLESNOWMAN)) {
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_littlesnowman";
                }   else { 
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_littlesnowman";
                }
                break;
            case GameData.MAP_ID.MAP_DESERT:
                mapCharacterIcon1.SetActive(true);

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_MERCHANT)) {
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_merchant";
                }   else { 
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_merchant";
                }
                break;
            case GameData.MAP_ID.MAP_PARK:
                // No characters are tied to the park, so all three slots stay hidden.
                break;
            case GameData.MAP_ID.MAP_BEACH:
                mapCharacterIcon1.SetActive(true);

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_LIFEGUARD)) {
                    // Unlike the other maps, beach reads its icon names from CharacterPath instead
                    // of fixed sprite strings.
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_LIFEGUARD].aniName.iconName;
                }   else { 
                    mapCharacterIcon1.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_LIFEGUARD].aniName.iconNameOff;
                }
                break;
            default:
                break;
        }

    }
    #endregion
    #region 메달 판넬 보여주기 관련
    /// <summary>
    /// Used only in normal mode; every other mode hides the panel and returns. When shown, it
    /// displays the character's best score. A score of 0 hides the medal, and any other score gets
    /// the medal that GameLevelData assigns to it.
    /// </summary>
    void _updateShopBestPanel(bool isUnlock, GameData.CHAR_ID charID) {
        if (Singleton<GameData>.Instance.SelectMode != GameData.MODE_ID.NORMAL) {
            shopBestPanel.SetActive(false);
            return;
        }

        if (isUnlock) {
            shopBestPanel.SetActive(true);
            int charScore = Singleton<UserData>.Instance.charBestDictionary[charID];
            shopBestLabel.text = charScore.ToString();
            //medal
            if (charScore == 0) {
                shopBestMedal.enabled = false;
            } else {
                shopBestMedal.enabled = true;
                GameData.MEDAL_TYPE medal = GameLevelData.getInstance().getMedalType(charScore);
                string medalIconName = Singleton<GameData>.Instance.getMedalIconName(medal);
                shopBestMedal.spriteName = medalIconName;
            }
        } else {
            shopBestPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the mode-specific widgets, then picks the header background and fills the labels for
    /// SelectMode. Normal mode is the fallthrough branch and the only one that sets isShowMedal.
    /// Dragon and battle set nothing in the first chain because they replace the labels with their
    /// own panels further down.
    /// </summary>
    void _updateShopScore(GameObject topBg, UILabel bestLabel, UILabel totalLabel) {
        bool isShowMedal = false;
        MapShopThiefStageIcon.enabled = false;
        MapShopRelayLevelIcon.enabled = false;
        ShopMapTopDragon.SetActive(false);
		ShopMapTopStage.SetActive(false);
		ShopMapTopTeam.SetActive(false);

        if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK) {
            topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_timemode";
            _updateTimeModeScore(bestLabel, totalLabel);
        } else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE) {
            topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_wavemode";
            _updateWaveModeScore(bestLabel, totalLabel);
        } else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF) {
            topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_thiefmode";
            MapShopThiefStageIcon.enabled = true;
            _updateThiefModeScore(bestLabel, totalLabel);
        } else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT) {
            topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_megavoltmode";
            _updateMegavoltModeScore(bestLabel, totalLabel);
        } else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD) {
            topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_hardmode";
            _updateHardModeScore(bestLabel, totalLabel);
        } else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.RELAY) {
            MapShopRelayLevelIcon.enabled = true;
            // relayBest is turned into a zero-based index. For example, 5 becomes 4, while 0 stays
            // 0, so a player with no relay progress sees the first entry's icon.
            int relayStage = Singleton<UserData>.Instance.relayBest;
            if (relayStage > 0)
                relayStage--;   //index 참조를 위해 

            GameData.RelayCharacterInfo info = Singleton<GameData>.Instance.getRelayCharacterInfo(relayStage);
            GameData.CHAR_ID charID = info.charID;
            int skinIndex = info.skinIndex;
            string iconName = Singleton<GameData>.Instance.CharacterPath[charID].skinList[skinIndex].aniName.iconName;
            MapShopRelayLevelIcon.spriteName = iconName;
            topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_relay";
            _updateRelayModeScore(bestLabel, totalLabel);
        } else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.STAGE) {

            topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_stage";
            _updateStageModeScore(bestLabel, totalLabel);
        } else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TORCH) {
            topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_night";
            _updateTorchModeScore(bestLabel, totalLabel);
        } else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TEAM) {
            topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_team";
            // Team mode fills only the best label; both labels are disabled again in the second
            // chain, where the team panel is shown.
            _updateTeamModeScore(bestLabel);
        } else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.DRAGON ||
            Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.BATTLE) {

        } else {
            topBg.GetComponent<UISprite>().spriteName = "ui_stop_top_normal";
            _updateNormalModeScore(bestLabel, totalLabel);
            isShowMedal = true;
        }

        // Re-enabled on every call because the dragon, battle and team branches below disable
        // them, and a later call may be for a mode that needs them.
        bestLabel.enabled = true;
        totalLabel.enabled = true;

        // The medal layout sits slightly higher than the plain one: the title is at y 440 instead
        // of 430, and the labels are at 263 and 190 instead of 231 and 159.
        if (isShowMedal) {
            ShopMapTop.SetActive(false);
            ShopMapTopMedal.SetActive(true);
            // initMapShop calls _updateShopBestPanel just before this, so in normal mode both
            // calls leave the panel visible. The plain branch below hides it for the other modes.
            shopBestPanel.SetActive(true);
            shopTitle.transform.localPosition = new Vector3(0, 440, 0);
            bestLabel.transform.localPosition = new Vector3(-18, 263, 0);
            totalLabel.transform.localPosition = new Vector3(-18, 190, 0);
        } else {
            ShopMapTop.SetActive(false);
            ShopMapTopMedal.SetActive(false);
			if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.DRAGON) { 
				ShopMapTopDragon.SetActive(true);
				ShopMapTopDragon.GetComponent<DragonModeUIManager>().updateDragonModeUI(Singleton<UserData>.Instance.dragonCharacterID);
				bestLabel.enabled = false;
				totalLabel.enabled = false;
			} else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.BATTLE) {
				ShopMapTopStage.SetActive(true);
				ShopMapTopStage.GetComponent<BattleModeUIManager>().initStageMode();
				bestLabel.enabled = false;
				totalLabel.enabled = false;
            } else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TEAM) {
                ShopMapTopTeam.SetActive(true);
                ShopMapTopTeam.GetComponent<ShopTeamModeUIManager>().initTeamModeUI(Singleton<UserData>.Instance.TeamScore, true, false);
                bestLabel.enabled = false;
                totalLabel.enabled = false;
            }
			else {
				ShopMapTop.SetActive(true);
				shopBestPanel.SetActive(false);
				shopTitle.transform.localPosition = new Vector3(0, 430, 0);
				bestLabel.transform.localPosition = new Vector3(-18, 231, 0);
				totalLabel.transform.localPosition = new Vector3(-18, 159, 0);
			}
        }
        
    }

    /// <summary>
    /// Each of these helpers writes the mode's own best value into bestLabel and the shared
    /// TotalScore into totalLabel.
    /// </summary>
    void _updateMegavoltModeScore(UILabel bestLabel, UILabel totalLabel) {
        bestLabel.text = Singleton<UserData>.Instance.VoltScore.ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }


    void _updateHardModeScore(UILabel bestLabel, UILabel totalLabel) {
        bestLabel.text = Singleton<UserData>.Instance.HardScore.ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    void _updateRelayModeScore(UILabel bestLabel, UILabel totalLabel) {
        bestLabel.text = Singleton<UserData>.Instance.relayBest.ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    void _updatePlanetModeScore(UILabel bestLabel, UILabel totalLabel) {
        bestLabel.text = Singleton<UserData>.Instance.planetBest.ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    void _updateNormalModeScore(UILabel bestLabel, UILabel totalLabel) {
        bestLabel.text = Singleton<UserData>.Instance.BestScore.ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    void _updateStageModeScore(UILabel bestLabel, UILabel totalLabel) {
        // Stage mode reports its star count from GameData as the best value instead of a stored
        // score.
        bestLabel.text = Singleton<GameData>.Instance.getStageModeStar().ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    void _updateTorchModeScore(UILabel bestLabel, UILabel totalLabel) {
        bestLabel.text = Singleton<UserData>.Instance.TorchScore.ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    /// <summary>
    /// Only one label is passed because team mode hides the total label.
    /// </summary>
    void _updateTeamModeScore(UILabel bestLabel) {
        bestLabel.text = Singleton<UserData>.Instance.TorchScore.ToString();
    }


	
    void _updateZombieModeScore(UILabel bestLabel, UILabel totalLabel) {
        bestLabel.text = Singleton<UserData>.Instance.ZombieScore.ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    void _updateWaveModeScore(UILabel bestLabel, UILabel totalLabel) {
        bestLabel.text = Singleton<UserData>.Instance.WaveScore.ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    void _updateThiefModeScore(UILabel bestLabel, UILabel totalLabel) {
        bestLabel.text = Singleton<UserData>.Instance.ThiefScore.ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    /// <summary>
    /// TimeScore is in hundredths of a second. For example, 12345 gives 45 hundredths, 123 % 60 = 3
    /// seconds and 123 / 60 = 2 minutes, so the label reads "2:03.45". Seconds and hundredths are
    /// zero-padded to two digits but minutes are not. A score of 0 shows the placeholder "-:--.--".
    /// </summary>
    void _updateTimeModeScore(UILabel bestLabel, UILabel totalLabel) {
        int timeScore = Singleton<UserData>.Instance.TimeScore;
        if (timeScore == 0) {
            bestLabel.text = "-:--.--";
        } else {
            int hundredths = timeScore % 100;
            int sec = (timeScore / 100) % 60;
            int minutes = (timeScore / 100) / 60;

            string secStr = sec.ToString();
            if (sec < 10)
                secStr = "0" + sec;

            string hundredthsStr = hundredths.ToString();
            if (hundredths < 10)
                hundredthsStr = "0" + hundredthsStr;
            string timeRecord = minutes.ToString() + ":" + secStr + "." + hundredthsStr;
            bestLabel.text = timeRecord;
        }
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }


    #endregion
    #region 창 닫기 
    /// <summary>
    /// Destroys the whole shop object. onMapSelectButtonTouch calls it after saving, so no handlers
    /// here run afterwards.
    /// </summary>
    public void onSelectClose() {
        Destroy(gameObject);
    }
    #endregion
}
