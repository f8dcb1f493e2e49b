using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

#if UNITY_IOS
using UnityEngine.iOS;
#endif

using LitJson;

using com.ootii.Messages;
using UnityEngine.Advertisements;

public class Setup : MonoBehaviour {
	public GameObject Title;
	public GameObject removeButton;
	public GameObject overRemove;
	public GameObject SeldarioBunner;
	public GameObject Restore;

	private bool _isRegisterVerificationHandler;

	// Use this for initialization
	void Start () {
		GameCenter.Auth();
		
		_isRegisterVerificationHandler = false;
	}

	private void onResetchievements (){
		GameCenter.ResetAllAchievementsTest();
	}

	private void GameCenterLogin(string msg)
	{
	}

	/*
	===========================
	= Message event functions =
	===========================
	*/

	void showExitPopup(string obj){
		Singleton<GameData>.Instance.ChangeUI = true;
		Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_EXIT;
	}

	void SetDifferentTime(string isChanged){
		int nNowDay = Singleton<GameData>.Instance.getNowDay ();
		if (Singleton<UserData>.Instance.dailyMissionDataList.Count == 0) {
			Singleton<GameData>.Instance.initDailyMission (nNowDay);
		} else {
			bool isForceChange = Convert.ToBoolean(isChanged);
			if(isForceChange){
				Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.MISSION_DAILY_COMPLETE_DATE, nNowDay.ToString());
				Singleton<SaveData>.Instance.updateSaveData();
			}else{
				if (Singleton<UserData>.Instance.missionDailyCompleteDate < nNowDay && Singleton<UserData>.Instance.isGetDailyMissionReward) {
					Singleton<GameData>.Instance.initDailyMission (nNowDay);
				}
			}
		}
		Singleton<GameData>.Instance.isActiveMission = true;
		Singleton<UserData>.Instance.checkIsCompleteMission ();
	}
	
	void setIsInstallInfiniteTrain(string isInstall){
		if(!Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.IS_SHOW_EXIT_PROMOTION]){
			return;
		}
		bool isInstall_check = Convert.ToBoolean (isInstall);
		Singleton<GameData>.Instance.isInstallInfiniteTrain = isInstall_check;
		
		if (!isInstall_check) {
			int _nowWeeklyDate = Singleton<GameData>.Instance.getNowWeeklyMissionDay();
			if(Singleton<UserData>.Instance.integerDictionary[GameData.INTEGER_ID.INFINITETRAIN_UPDATE_DATE] != _nowWeeklyDate){
				if(Singleton<UserData>.Instance.integerDictionary[GameData.INTEGER_ID.INFINITETRAIN_PROMOTION] < 3){
					
					Singleton<UserData>.Instance.integerDictionary[GameData.INTEGER_ID.INFINITETRAIN_UPDATE_DATE] = _nowWeeklyDate;
					
					Singleton<UserData>.Instance.integerDictionary[GameData.INTEGER_ID.INFINITETRAIN_PROMOTION]++;
					
					
					Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.INTEGER, Singleton<SaveData>.Instance.getDictionaryToString(Singleton<UserData>.Instance.integerDictionary));
					
					Singleton<SaveData>.Instance.updateSaveData();		
					
					Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().createPromotionPanel();		
					
				}
			}
		}
	}

	void SetDeviceID (string deviceID){
		Singleton<UserData>.Instance.uuid = deviceID;
	}


	void IsLoadAdColony(string isLoad){
		if (Singleton<GameData>.Instance.isShowAdColonyRechallenge) {
			if(System.Convert.ToBoolean(isLoad)){
				Singleton<GameData>.Instance.showContinuePopup();	
			}else{
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().revivePopupUI.GetComponent<RevivePopupManager>().hideReviveVideo();	
			}
			
		} else {
			if(System.Convert.ToBoolean(isLoad)){
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().showBonusVideo();
			}else{
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().hideBonusVideo();
			}
		}
		
	}

	void CompleteAdColony(string isSuccess){
		
		if (Singleton<GameData>.Instance.isShowAdColonyRechallenge) {
			if(System.Convert.ToBoolean(isSuccess)){
				Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().reviveCharacter();
			}else{
				Singleton<GameData>.Instance.showResultPopup ();
				
			}
			
		} else {
			if(System.Convert.ToBoolean(isSuccess)){
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().completeShowBonusVideo(true);
			}else{
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().completeShowBonusVideo(false);
			}
		}
	}

	void SetValuePotion (string pID) {
	}
	
	void UpdateValuePotionGem(string gemCount){
	}
	
	void UpdateTapjoyCoin (string coinCount){
	}

	void SetTapjoy (string pID) {
	}

	void SetUnityAdsID (string pID) {
		if(isNeedCoin()){
			Advertisement.Initialize (pID);
		}else{
			Singleton<GameData>.Instance.unityAdsMax = 999;
		}
	}

	void StopSound (string name) {
		if (Singleton<GameData>.Instance.Music) {
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().stopBGM ();
		}
	}

	void ResumeSound (string name) {
		if (Singleton<GameData>.Instance.Music) {
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().playBGM ();
		}
	}

	void failedPurchaseItem (string pID) {
		AndroidPluginManager.GetInstance().AndroidMessageBoxWithLanguage(Singleton<LanguageMgr>.Instance.LanguageType, GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_FAILED);
		if(Singleton<GameData>.Instance.gemShopUI != null){
			Singleton<GameData>.Instance.gemShopUI.GetComponent<GemShopManager>().hideConnectPanel();
		}
	}
	void completeRestoreItem (string message) {

	}

	void resumePurchaseItem (string pID) {
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().connectPopup.GetComponent<ConnectPopupManager>().showConnectPopup(GameData.CONNECT_TYPE.RESTORE);		
		_checkVerification (pID);
	}

	void completePurchaseItem (string pID) {
		_checkVerification (pID);
	}

	private void _checkVerification(string pidString) {
		if (_isRegisterVerificationHandler == false) {
			Singleton<RequestServer>.Instance.OnHttpRequestVerification += new RequestServer.HttpRequestDelegate(HandleOnHttpRequest);
			_isRegisterVerificationHandler = true;
		}
		
		JsonData v_receiptData = JsonMapper.ToObject (pidString);
		int itemIndex = System.Convert.ToInt32(v_receiptData["itemIndex"].ToString());
		string v_receipt = v_receiptData ["receipt1"].ToString ();
		string v_signature = v_receiptData ["receipt2"].ToString ();

		if(itemIndex == (int)(GameData.INAPP_ID.ARCADE_TOWER)){
			if(Singleton<GameData>.Instance.gemShopUI != null){
				Singleton<GameData>.Instance.gemShopUI.GetComponent<GemShopManager>().hideConnectPanel();
			}
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().connectPopup.GetComponent<ConnectPopupManager>().hideConnectPopup();
			_provideItem(GameData.INAPP_ID.ARCADE_TOWER);
		}else{
			int v_requestId = Singleton<RequestServer> .Instance.requestInappReceipt (itemIndex, v_receipt, v_signature);
			
			StartCoroutine (checkConnectTime (8f, v_requestId));
		}
	}
	
	private void _stopVerification(int requestID) {
		if(Singleton<GameData>.Instance.gemShopUI != null){
			Singleton<GameData>.Instance.gemShopUI.GetComponent<GemShopManager>().hideConnectPanel();
		}
		
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().connectPopup.GetComponent<ConnectPopupManager>().hideConnectPopup();

		if (Singleton<RequestServer>.Instance.isProvideDic.ContainsKey(requestID) && Singleton<RequestServer>.Instance.isProvideDic[requestID]) {
			return;
		}

		AndroidPluginManager.GetInstance().AndroidMessageBoxWithLanguage(Singleton<LanguageMgr>.Instance.LanguageType,GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_FAILED);
	}
	
	private IEnumerator checkConnectTime(float fTime, int requestID) {
		float nowTime = 0;
		while (true) {
			if (nowTime >= fTime) {
				_stopVerification (requestID);
				break;
			}
			nowTime += Time.deltaTime;
			yield return new WaitForFixedUpdate ();
		}
	}

	private void _provideItem(GameData.INAPP_ID itemID) {
		if(itemID == GameData.INAPP_ID.INIT_MISSION){
			Singleton<UserData>.Instance.initMission ();
		}else if (itemID == GameData.INAPP_ID.ARCADE_TOWER) {
			Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().getArcadeMap();
		} else {
			int gemCount = 0;
			int crystalCount = 0;
			GameData.PET_ID? petID = null;
			
			if(itemID == GameData.INAPP_ID.GEM_01){
				gemCount = Singleton<GameData>.Instance.SHOP_GEM_1;
			}else if(itemID == GameData.INAPP_ID.GEM_02){
				gemCount = Singleton<GameData>.Instance.SHOP_GEM_2 ;
			}else if(itemID == GameData.INAPP_ID.GEM_03){
				gemCount = Singleton<GameData>.Instance.SHOP_GEM_3;
			}else if(itemID == GameData.INAPP_ID.GEM_04){
				gemCount = Singleton<GameData>.Instance.SHOP_GEM_4;
				crystalCount = 230;
			}else if(itemID == GameData.INAPP_ID.GEM_05){
				gemCount = Singleton<GameData>.Instance.SHOP_GEM_5;
				crystalCount = 600;
			}else if(itemID == GameData.INAPP_ID.GOLDEN_PIG){
				petID = GameData.PET_ID.PET_GOLDENPIG;
				gemCount = 1500;
				crystalCount = 200;
			}
			
			Singleton<UserData>.Instance.purchaseItemList.Add (System.Convert.ToInt32(itemID));
			Singleton<SaveData>.Instance.setData (SaveData.SAVE_DATA.PURCHASE_ITEM, Singleton<SaveData>.Instance.getDictionaryToString (Singleton<UserData>.Instance.purchaseItemList));
			
			bool isUpdate = false;
			
			if (gemCount > 0) {
				Singleton<UserData>.Instance.gemCount += gemCount;
				Singleton<UserData>.Instance.updateGemCount (false);
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateGem();
				isUpdate = true;
			}

			if (crystalCount > 0) {
				Singleton<UserData>.Instance.crystalCount += crystalCount;
				Singleton<UserData>.Instance.updateCrystalCount (false);
				isUpdate = true;
			}
			
			if(petID != null){
				Singleton<UserData>.Instance.updatePetUnlock(GameData.PET_ID.PET_GOLDENPIG, false);
				if(Singleton<GameData>.Instance.gemShopUI != null){
					Singleton<GameData>.Instance.gemShopUI.GetComponent<GemShopManager>().updateCell();
				}
				isUpdate = true;
			}
			
			if (isUpdate) {	
				Singleton<SaveData>.Instance.updateSaveData();
			}
		
			if(Singleton<GameData>.Instance.gemShopUI != null){				
				Singleton<GameData>.Instance.gemShopUI.GetComponent<GemShopManager>().gemLabel.text = Singleton<UserData>.Instance.gemCount.ToString();
			}
		}
		
		AndroidPluginManager.GetInstance().AndroidMessageBoxWithLanguage(Singleton<LanguageMgr>.Instance.LanguageType,GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_COMPLETE);
	}
	
	private void _provideItem(int requestID, GameData.INAPP_ID itemID) {
		if (Singleton<RequestServer>.Instance.isProvideDic.ContainsKey(requestID)) {
			if (Singleton<RequestServer>.Instance.isProvideDic[requestID]) {
				return;
			} else {
				Singleton<RequestServer>.Instance.isProvideDic[requestID] = true;
			}
		}
		
		_provideItem (itemID);
	}
	
	private void HandleOnHttpRequest(int id, string resData) {
		StopCoroutine ("checkConnectTime");
		
		if(Singleton<GameData>.Instance.gemShopUI != null){				
			Singleton<GameData>.Instance.gemShopUI.GetComponent<GemShopManager>().hideConnectPanel();
		}
		
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().connectPopup.GetComponent<ConnectPopupManager>().hideConnectPopup();
		
		if (resData == string.Empty) {
			Singleton<RequestServer>.Instance.isProvideDic[id] = true;
			
			AndroidPluginManager.GetInstance().AndroidMessageBoxWithLanguage(Singleton<LanguageMgr>.Instance.LanguageType,GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_FAILED);
			return;
		} 

		JsonData v_item = JsonMapper.ToObject(resData);

		int v_error = System.Convert.ToInt32(v_item["error"].ToString());
		
		if (v_error != -1) {
			Singleton<RequestServer>.Instance.isProvideDic[id] = true;
		
			AndroidPluginManager.GetInstance().AndroidMessageBoxWithLanguage(Singleton<LanguageMgr>.Instance.LanguageType,GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_FAILED);
			return;
		}

		int v_itemID = System.Convert.ToInt32(v_item["itemIndex"].ToString());

		GameData.INAPP_ID v_inappItemID = (GameData.INAPP_ID)v_itemID;

		_provideItem (id, v_inappItemID);

	}

	bool isNeedCoin () {
		return true;
	}
	
	void closeInterstitial(string message){
		Singleton<GameData>.Instance.completeCloseInterstitial();
	}

	void reloadInterstitial(string message){
		Singleton<GameData>.Instance.nGameCount = Singleton<GameData>.Instance.adsMaxCount - 1;
		Singleton<GameData>.Instance.startTime += 15;
	}
	
	void UnlockPet(string petID){
		if (!Singleton<GameData>.Instance.getIsUnlockPet (GameData.PET_ID.PET_RAIKY)) {
			Singleton<UserData>.Instance.petDictionary [GameData.PET_ID.PET_RAIKY] = "1/0";
			
			Singleton<SaveData> .Instance.setData (SaveData.SAVE_DATA.USER_PET, Singleton<SaveData>.Instance.getDictionaryToString (Singleton<UserData>.Instance.petDictionary));
			Singleton<SaveData>.Instance.updateSaveData();
			
			if(Singleton<GameData>.Instance.UIScene == GameData.UI_SCENE.UI_PET_SHOP){
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().PetShopUI.GetComponent<PetShopManager>().selectedPet(GameData.PET_ID.PET_RAIKY);
			}
		}
	}
	
	void networkConnect (string isConnect) {
		if (isConnect == "false") {
			Singleton<GameData>.Instance.isConnectedNetwork = false;
			
			if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME){
				GPGSManager.getInstance().DisconnectPlayer();
				GPGSManager.getInstance().isLeftPlayer = true;
			}
		}
	}
	
	void ChangeTime(string time){
	}

	void SetIsLoadedVideo(string isLoaded) {
		switch (Singleton<GameData>.Instance.loadVideoType) {
		case GameData.VIDEO_TYPE.result_popup:
			if (System.Convert.ToBoolean(isLoaded) == true) {
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().showUnityAdsButton ();
			} else {
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().hideUnityAdsButton ();
			}
			break;
		case GameData.VIDEO_TYPE.revive:
		case GameData.VIDEO_TYPE.rechallenge:
			if (System.Convert.ToBoolean(isLoaded) == true) {
				if(Singleton<GameData>.Instance.spriteMgr.revivePopupUI != null){
					Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().revivePopupUI.GetComponent<RevivePopupManager>().showReviveVideo();
				}
			} else {
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().revivePopupUI.GetComponent<RevivePopupManager>().hideReviveVideo ();
			}
			break;
		case GameData.VIDEO_TYPE.bonus:
			if (System.Convert.ToBoolean(isLoaded) == true) {
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().showBonusVideo ();
			} else {
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().hideBonusVideo ();
			}
			break;
		case GameData.VIDEO_TYPE.check_revive_popup:
			if (System.Convert.ToBoolean(isLoaded) == true) {
				Singleton<GameData>.Instance.showContinuePopup();
			} else {
				Singleton<GameData>.Instance.showResultPopup ();
			}
			break;
		case GameData.VIDEO_TYPE.dungeon_charge_life:
			Singleton<GameData>.Instance.completeLoadVideo(System.Convert.ToBoolean(isLoaded));
			break;
		}
	}
	
	void SetIsLoadedReviveVideo(string isLoaded) {
		if (System.Convert.ToBoolean(isLoaded) == true) {
			Singleton<GameData>.Instance.showContinuePopup();
		} else {
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().revivePopupUI.GetComponent<RevivePopupManager>().hideReviveVideo ();
		}
	}

	void CompleteRewardVideo(string isComplete) {
		Singleton<UserData>.Instance.completeVideoAds (System.Convert.ToBoolean(isComplete));
	}

	void pvpReceiveData(string message) {
		GPGSManager.getInstance ().receiveMessage (message);
	}
	
	void pvpReceivePlayerName(string playerName) {
		GPGSManager.getInstance ().receivePlayerName (playerName);
	}
	
	void pvpDisconnectPlayer(string data) {
		GPGSManager.getInstance().isLeftEnemy = true;
		GPGSManager.getInstance().DisconnectEnemy();
	}
	
	void showCompleteSaveData (){
		hideConnectPanel (string.Empty);
	}
	
	void hideConnectPanel(string data) {
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().connectPopup.GetComponent<ConnectPopupManager>().hideConnectPopup();
	}
	
	void loadCompleteData(string data) {
		hideConnectPanel (string.Empty);
		Singleton<SaveData>.Instance.replaceSaveData (data);
		
		Singleton<GameData>.Instance.spriteMgr.showRestorePopup ();
	}
	
	void DeviceLanguages (string language) {
		Singleton<LanguageMgr>.Instance.AppLanguageType (language);
		Singleton<LanguageMgr>.Instance.LanguageText ();
		
		Title.transform.GetComponent<UISprite>().spriteName = Singleton<LanguageMgr>.Instance.LanguageMainTitleString (Singleton<LanguageMgr>.Instance.LanguageType);

		/*
		=================
		= Event Section =
		=================
		*/
		
		if(Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.Korean){
			int _nowWeeklyDate = Singleton<GameData>.Instance.getNowWeeklyMissionDay();
			if(_nowWeeklyDate >= 976 && Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_EVENT_COMPLETE_DATE) == 0){
				Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.MELON_EVENT_WEEK, Singleton<GameData>.Instance.EVENT_SUMMERVACATION_MAX_WEEK);
				Singleton<GameData>.Instance.spriteMgr.eventButton.SetActive(false);
			}else{
				if(!Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.INIT_SUMMERVACATION_EVENT]){
					Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EGG_EVENT_DATE, 0);
					Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EGG_EVENT_UPDATE_DATE, 0);
					Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EGG_EVENT_COMPLETE_DATE, 0);
					Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EGG_BROKEN_COUNT, 0);
					Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.GOLD_HAMMER, 0);
					Singleton<UserData>.Instance.updateIconNew(GameData.ICON_ID.INIT_SUMMERVACATION_EVENT, true);
				}
				int eggEventCount = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_EVENT_DATE);
				
				int eggEventComplete = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_EVENT_COMPLETE_DATE);
				
				int melonEventWeek = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.MELON_EVENT_WEEK);
				
				if(melonEventWeek >= Singleton<GameData>.Instance.EVENT_SUMMERVACATION_MAX_WEEK){
					
					Singleton<GameData>.Instance.isCompleteVacationEvent = true;
					Singleton<GameData>.Instance.spriteMgr.eventButton.SetActive(false);
					Singleton<GameData>.Instance.spriteMgr.eventModeButton.transform.localPosition = new Vector3(290, 25 - 43, 0);
				}else if(eggEventComplete >= 7){
					
					if(melonEventWeek < Singleton<GameData>.Instance.EVENT_SUMMERVACATION_MAX_WEEK){
						
						Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EGG_EVENT_DATE, 1);
						
						Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EGG_EVENT_COMPLETE_DATE, 0);
						
						Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EGG_BROKEN_COUNT, 0);
						Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.GOLD_HAMMER, 0);
						Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.MELON_EVENT_WEEK, melonEventWeek + 1);
						
					}
					
				}else{
					Singleton<GameData>.Instance.spriteMgr.eventButton.SetActive(true);
					if(Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_EVENT_UPDATE_DATE) != _nowWeeklyDate){
						if(eggEventCount == 0){
							Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EGG_EVENT_DATE, 1);						
							Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EGG_EVENT_UPDATE_DATE, _nowWeeklyDate);
						}else{
							if(eggEventCount == eggEventComplete){
								eggEventCount++;
								Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EGG_EVENT_DATE, eggEventCount);
								Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EGG_BROKEN_COUNT, 0);
								Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.GOLD_HAMMER, 0);
							}
							Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EGG_EVENT_UPDATE_DATE, _nowWeeklyDate);
						}
					}
				}
			}
		

			if(_nowWeeklyDate >= 976 && Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EVENT_MODE_COMPLETE_COUNT) <= 10){
				Singleton<GameData>.Instance.spriteMgr.eventModeButton.SetActive(false);
			}else if(Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_VIRGINGHOST)){
				Singleton<GameData>.Instance.spriteMgr.eventModeButton.SetActive(false);
			}else{
				Singleton<GameData>.Instance.spriteMgr.eventModeButton.SetActive(true);
				
				string animationPath = "ui_eventmode_button_";
				int eventModeNextUpdateTime = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EVENT_MODE_UPDATE_DATE);
				if(!Singleton<GameData>.Instance.spriteMgr.eventModeButton.GetComponent<AnimationManager>().existAnimationName(animationPath)){
					Singleton<GameData>.Instance.spriteMgr.eventModeButton.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI,animationPath, 4, 0.15f, false);

				}
				Singleton<GameData>.Instance.spriteMgr.eventModeButton.GetComponent<AnimationManager>().playAnimationLoop(animationPath);
				if(_nowWeeklyDate != eventModeNextUpdateTime){
					Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EVENT_MODE_LEVEL, 0);
					Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EVENT_MODE_UPDATE_DATE, _nowWeeklyDate);
				}
			}
			
		}else{
			
			Singleton<GameData>.Instance.spriteMgr.eventButton.SetActive(false);
			Singleton<GameData>.Instance.spriteMgr.eventModeButton.SetActive(false);
			Singleton<GameData>.Instance.spriteMgr.cafeButton.SetActive(false);
			
		}

		if(Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.Korean){
			Singleton<GameData>.Instance.spriteMgr.cafeButton.SetActive(true);
		}else{
			Singleton<GameData>.Instance.spriteMgr.cafeButton.SetActive(false);
		}
		
		if(Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.Korean && !Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.IS_SHOW_SAVE_NOTICE]){
			GameObject _noticeUI = Singleton<GameData>.Instance.showUI(GameData.UI_TYPE.NOTIFICATION, Singleton<GameData>.Instance.spriteMgr.MainUI.transform);
			_noticeUI.SetActive(true);
			Singleton<UserData>.Instance.updateIconNew(GameData.ICON_ID.IS_SHOW_SAVE_NOTICE, true);
		}else{
			_initWeeklyMission();
		}

		Singleton<SaveData>.Instance.setData (SaveData.SAVE_DATA.LANGUAGE, System.Convert.ToInt32(Singleton<LanguageMgr>.Instance.LanguageType).ToString ());

		if(Singleton<LanguageMgr>.Instance.LanguageType != LanguageMgr.LANGUAGE_TYPE.Korean){
			Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_ALCHEMIST].isActive = false;
			Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_DRAGONHUNTER].isActive = false;
		}
		
		if(Singleton<UserData>.Instance.emoticonSlotDictionary.Count == 0){
			Singleton<UserData>.Instance.updateEmoticonSlot(GameData.EMOTICON_SLOT_ID.slot1, GameData.EMOTICON_ID.basicsmile, false);
			Singleton<UserData>.Instance.updateEmoticonSlot(GameData.EMOTICON_SLOT_ID.slot2, GameData.EMOTICON_ID.basicsad, false);
			Singleton<UserData>.Instance.updateUnlockEmoticon(GameData.EMOTICON_ID.basicangry, false);
			Singleton<UserData>.Instance.updateUnlockEmoticon(GameData.EMOTICON_ID.basictease, false);
		}
		Singleton<SaveData>.Instance.updateSaveData ();
	}
	private void _initWeeklyMission(){
		int nNowDay = Singleton<GameData>.Instance.getNowDay();
		if (nNowDay != Singleton<UserData>.Instance.attendDate) {
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().showAttendPopup();
		} else {
			Singleton<GameData>.Instance.initWeeklyMission ();
		}		
	}

	void SetCountryCode (string countryCode){
		Singleton<UserData>.Instance.countryCode = countryCode;
	}
	
	void isRemoveAdMop (string message) {
	}
	
	void isInAppRemoveAds (string message) {
	}

	void completeBuyCoin (string itemIndex) {
		int coinItemIndex = Convert.ToInt32 (itemIndex);
		int coinCount = 0;

		if(coinItemIndex == 1){
			coinCount = Convert.ToInt32(Singleton<GameData>.Instance.ITEM_COIN_1 + Singleton<GameData>.Instance.ITEM_COIN_1 * (Singleton<GameData>.Instance.ITEM_COIN_BONUS_1 / 100f));
		}else if(coinItemIndex == 2){
			coinCount = Convert.ToInt32(Singleton<GameData>.Instance.ITEM_COIN_2 + Singleton<GameData>.Instance.ITEM_COIN_2 * (Singleton<GameData>.Instance.ITEM_COIN_BONUS_2 / 100f));
		}else if(coinItemIndex == 3){
			coinCount = Convert.ToInt32(Singleton<GameData>.Instance.ITEM_COIN_3 + Singleton<GameData>.Instance.ITEM_COIN_3 * (Singleton<GameData>.Instance.ITEM_COIN_BONUS_3 / 100f));
		}

		if (coinCount > 0) {
			Singleton<UserData>.Instance.coinCount += coinCount;
			Singleton<UserData>.Instance.updateCoinCount (true);
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateCoin();
		}
	}

	void completeBuyGem (string itemIndex) {
		int gemItemIndex = Convert.ToInt32 (itemIndex);
		int gemCount = 0;
		int crystalCount = 0;
		GameData.PET_ID? petID = null;

		if(gemItemIndex == 4){
			gemCount = Singleton<GameData>.Instance.SHOP_GEM_1;
		}else if(gemItemIndex == 5){
			gemCount = Singleton<GameData>.Instance.SHOP_GEM_2;
		}else if(gemItemIndex == 6){
			gemCount = Singleton<GameData>.Instance.SHOP_GEM_3;
		}else if(gemItemIndex == 7){
			gemCount = Singleton<GameData>.Instance.SHOP_GEM_4;
			crystalCount = 230;
		}else if(gemItemIndex == 8){
			gemCount = Singleton<GameData>.Instance.SHOP_GEM_5;
			crystalCount = 600;
		}else if(gemItemIndex == 9){
			gemCount = 1500;
			crystalCount = 200;
			petID = GameData.PET_ID.PET_GOLDENPIG;
		}

		bool isUpdate = false;

		if (gemCount > 0) {
			Singleton<UserData>.Instance.gemCount += gemCount;
			Singleton<UserData>.Instance.updateGemCount (false);
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateGem();
			isUpdate = true;
		}

		if (crystalCount > 0) {
			Singleton<UserData>.Instance.crystalCount += crystalCount;
			Singleton<UserData>.Instance.updateCrystalCount (false);
			isUpdate = true;
		}

		if(petID != null){
			Singleton<UserData>.Instance.updatePetUnlock(GameData.PET_ID.PET_GOLDENPIG, false);
			if(Singleton<GameData>.Instance.gemShopUI != null){
				Singleton<GameData>.Instance.gemShopUI.GetComponent<GemShopManager>().updateCell();
			}
			isUpdate = true;
		}

		if (isUpdate) {
			Singleton<SaveData>.Instance.updateSaveData();
		}

		if(Singleton<GameData>.Instance.gemShopUI != null){
			Singleton<GameData>.Instance.gemShopUI.GetComponent<GemShopManager>().gemLabel.text = Singleton<UserData>.Instance.gemCount.ToString();
		}
	}
}
