/*
 * Drives the purchase, coin, gem and video-ad callbacks by sending messages to the Setup object,
 * with a JSON receipt that names the item index, and checks currencies, saved values, popups and
 * the printed log. Receipt checks go to RequestServer: left as it is, it refuses; with
 * approveReceiptsForTest it approves; and with its object inactive it never answers, so the
 * timeout fails the purchase. Output is drained before a step so that counts and absence checks
 * see only what that step printed.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PurchaseTests : GameTest
{
	/// <summary>
	/// The log lines of the two message boxes; Count lets a test require the failure to show
	/// exactly once.
	/// </summary>
	const string Failed = "message box PURCHASE_FAILED", Complete = "message box PURCHASE_COMPLETE";

	/// <summary>
	/// Every message goes to Setup; the default argument is used where the message needs none here.
	/// </summary>
	static void Send(string method, string arg = "x") { Scene.Send("Setup", method, arg); }
	/// <summary>
	/// Only the item index varies; the two receipt strings are fixed.
	/// </summary>
	static string Receipt(int item) { return "{\"itemIndex\":" + item + ",\"receipt1\":\"r\",\"receipt2\":\"s\"}"; }
	/// <summary>
	/// Escaped, so the text is counted literally and not as a pattern.
	/// </summary>
	static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	static GemShopManager OpenGemShop()
	{
		// The gem background button on GameMgr opens the shop, and the shop itself comes from
		// Data.gemShopUI.
		Scene.Send("GameMgr", "onGemBgButtonTouch", null);
		return Data.gemShopUI.GetComponent<GemShopManager>();
	}

	[Fact]
	public void RefusedReceiptHidesThePopupsAndFailsOnceAlsoAfterTheTimeOut()
	{
		GemShopManager shop = OpenGemShop();
		Output();
		Send("completePurchaseItem", Receipt(4));
		string output = Output();
		Assert.Contains("Server: receipt check 1 for item 4", output);
		Assert.Equal(1, Count(output, Failed));
		Assert.False(shop.connectPanel.activeSelf);
		// Nine seconds is past the timeout, which fires between 7.5 and 9 s, so a refused receipt
		// must not fail a second time.
		Engine.Run(9);
		output = Output();
		Assert.DoesNotContain(Failed, output);
		Assert.DoesNotContain("Exception", output);
		Assert.Equal(0, User.gemCount);
		Assert.Null(Save.getData(SaveData.SAVE_DATA.PURCHASE_ITEM));
	}

	[Fact]
	public void UnansweredReceiptFailsAtTheTimeOut()
	{
		// With the server object inactive no answer ever comes.
		Singleton<RequestServer>.Instance.gameObject.SetActive(false); // the server never answers
		Send("completePurchaseItem", Receipt(5));
		// No failure at 7.5 s and exactly one by 9 s pins the timeout between the two.
		Engine.Run(7.5f);
		Assert.DoesNotContain(Failed, Output());
		Engine.Run(1.5f);
		string output = Output();
		Assert.Equal(1, Count(output, Failed));
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void ResumePurchaseShowsTheRestorePopupFirst()
	{
		Output();
		Send("resumePurchaseItem", Receipt(5));
		string output = Output();
		int shown = output.IndexOf("Connecting popup RESTORE"), asked = output.IndexOf("Server: receipt check");
		// Requiring shown to be at least 0 also fails the check when the restore popup is missing.
		Assert.InRange(shown, 0, asked);
		Assert.True(output.IndexOf("Connecting popup hidden") > asked);
		Assert.False(UI.connectPopup.activeSelf);
		Assert.Equal(1, Count(output, Failed));
	}

	[Fact]
	public void ArcadeReceiptIsProvidedAtOnceWithoutTheServer()
	{
		GemShopManager shop = OpenGemShop();
		Output();
		// Item 10 unlocks the arcade map at once, with no server check.
		Send("completePurchaseItem", Receipt(10));
		string output = Output();
		Assert.DoesNotContain("Server:", output);
		Assert.Contains(Complete, output);
		Assert.True(Data.getIsUnlockMap(GameData.MAP_ID.MAP_ARCADE));
		Assert.Contains("\"MAP_ARCADE\":true", Save.getData(SaveData.SAVE_DATA.USER_MAP));
		Assert.False(shop.connectPanel.activeSelf);
	}

	[Fact]
	public void ApprovedReceiptsPayEachItemAndSaveThePurchaseList()
	{
		Singleton<RequestServer>.Instance.approveReceiptsForTest = true;
		GemShopManager shop = OpenGemShop();
		// item index -> gems, crystals after it (cumulative)
		int[,] expected = { { 4, 100, 0 }, { 5, 360, 0 }, { 6, 910, 0 }, { 7, 2060, 230 }, { 8, 5060, 830 }, { 9, 6560, 1030 } };
		// Each step adds to the last; item 5 adds 260 gems, and item 7 adds 1150 gems and 230
		// crystals.
		for (int i = 0; i < 6; i++)
		{
			Output();
			Send("completePurchaseItem", Receipt(expected[i, 0]));
			Assert.Contains(Complete, Output());
			Assert.Equal(expected[i, 1], User.gemCount);
			Assert.Equal(expected[i, 2], User.crystalCount);
		}
		Assert.True(Data.getIsUnlockPet(GameData.PET_ID.PET_GOLDENPIG));
		Assert.True(shop.goldenPigSoldOut.activeSelf);
		Assert.Equal("6560", shop.gemLabel.text);
		Assert.Equal("6560", UI.gemLabel.text);
		Assert.Equal("6560", Save.getData(SaveData.SAVE_DATA.GEM));
		Assert.Equal("1030", Save.getData(SaveData.SAVE_DATA.CRYSTAL));
		// The purchase list is saved in the order the items were bought.
		Assert.Equal("[4,5,6,7,8,9]", Save.getData(SaveData.SAVE_DATA.PURCHASE_ITEM));
		// Approved purchases leave no late failure once the timeout has passed.
		Engine.Run(9);
		Assert.DoesNotContain(Failed, Output());
	}

	[Fact]
	public void SecondAnswerForTheSameRequestDoesNotPayTwice()
	{
		RequestServer server = Singleton<RequestServer>.Instance;
		server.approveReceiptsForTest = true;
		Send("completePurchaseItem", Receipt(4));
		Assert.Equal(100, User.gemCount);
		// The private verification callback is read through reflection so the same answer can be
		// delivered a second time.
		var answer = (RequestServer.HttpRequestDelegate)typeof(RequestServer)
			.GetField("OnHttpRequestVerification", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(server);
		Output();
		answer(1, "{\"error\":-1,\"itemIndex\":4}");
		Assert.Equal(100, User.gemCount);
		Assert.DoesNotContain(Complete, Output());
	}

	[Fact]
	public void FailedPurchaseShowsTheFailureAndHidesTheGemShopPanel()
	{
		// A failure shows once even with no shop open; with the shop open it also hides the
		// connecting panel.
		Send("failedPurchaseItem");
		Assert.Equal(1, Count(Output(), Failed));
		GemShopManager shop = OpenGemShop();
		Send("failedPurchaseItem");
		Assert.False(shop.connectPanel.activeSelf);
		Assert.DoesNotContain("Exception", Output());
	}

	[Fact]
	public void CompleteBuyCoinAddsCoinsWithTheirBonus()
	{
		// Coin pack 1 gives 5500, pack 2 adds 18000 and pack 3 adds 52000; pack 4 adds nothing.
		int[] expected = { 5500, 23500, 75500 };
		for (int i = 1; i <= 3; i++)
		{
			Send("completeBuyCoin", i.ToString());
			Assert.Equal(expected[i - 1], User.coinCount);
		}
		Send("completeBuyCoin", "4");
		Assert.Equal(75500, User.coinCount);
		Assert.Equal("75500", UI.coinLabel.text);
		Assert.Equal("75500", Save.getData(SaveData.SAVE_DATA.COIN));
	}

	[Fact]
	public void CompleteBuyGemAddsGemsCrystalsAndTheGoldenPigAndRefreshesTheShop()
	{
		GemShopManager shop = OpenGemShop();
		// The same totals as approved receipts; index 3 adds nothing and leaves the labels as they
		// were.
		int[,] expected = { { 4, 100, 0 }, { 5, 360, 0 }, { 6, 910, 0 }, { 7, 2060, 230 }, { 8, 5060, 830 }, { 3, 5060, 830 } };
		for (int i = 0; i < 6; i++)
		{
			Send("completeBuyGem", expected[i, 0].ToString());
			Assert.Equal(expected[i, 1], User.gemCount);
			Assert.Equal(expected[i, 2], User.crystalCount);
			Assert.Equal(expected[i, 1].ToString(), shop.gemLabel.text);
		}
		Assert.False(Data.getIsUnlockPet(GameData.PET_ID.PET_GOLDENPIG));
		// Only item 9 gives the golden pig, along with 1500 gems and 200 crystals.
		Send("completeBuyGem", "9");
		Assert.Equal(6560, User.gemCount);
		Assert.Equal(1030, User.crystalCount);
		Assert.True(shop.goldenPigSoldOut.activeSelf);
		Assert.Equal("6560", UI.gemLabel.text);
		Assert.Equal("6560", Save.getData(SaveData.SAVE_DATA.GEM));
		Assert.Equal("1030", Save.getData(SaveData.SAVE_DATA.CRYSTAL));
		Assert.Contains("\"PET_GOLDENPIG\":\"1/0\"", Save.getData(SaveData.SAVE_DATA.USER_PET));
	}

	[Fact]
	public void AdColonyOnTheRechallengeBranchRevivesOrShowsTheResult()
	{
		// This flag routes the ad callbacks to the rechallenge branch.
		Data.isShowAdColonyRechallenge = true;
		GameObject video = UI.revivePopupUI.GetComponent<RevivePopupManager>().videoButton;
		Send("IsLoadAdColony", "false");
		Assert.False(video.activeSelf);
		Send("IsLoadAdColony", "true");
		Assert.True(UI.revivePopupUI.activeSelf && video.activeSelf);
		Data.Failed = true;
		// A watched ad revives: the failure is cleared and the popup closes. An unwatched one
		// shows the result and sets the video type to result_popup.
		Send("CompleteAdColony", "true");
		Assert.False(Data.Failed || UI.revivePopupUI.activeSelf);
		Send("CompleteAdColony", "false");
		Assert.True(UI.OverUI.activeSelf);
		Assert.Equal(GameData.VIDEO_TYPE.result_popup, Data.loadVideoType);
	}

	[Fact]
	public void AdColonyOnTheResultBranchShowsAndUsesTheBonusVideo()
	{
		// Without the rechallenge flag the same callbacks drive the result screen's bonus video.
		GameObject bonus = UI.OverUI.GetComponent<ResultPopupManager>().bonusVideoButton;
		Send("IsLoadAdColony", "false");
		Assert.False(bonus.activeSelf);
		Send("IsLoadAdColony", "true");
		Assert.True(bonus.activeSelf);
		Output();
		Send("CompleteAdColony", "true");
		Assert.False(bonus.activeSelf);
		Send("CompleteAdColony", "false");
		string output = Output();
		Assert.Contains("Bonus video watched", output);
		Assert.Contains("Bonus video not watched", output);
		Assert.False(UI.revivePopupUI.activeSelf);
	}

	[Fact]
	public void SetUnityAdsIDInitialisesTheAds()
	{
		Output();
		Send("SetUnityAdsID", "ads-1");
		Assert.Contains("Ads: initialize ads-1", Output());
		Assert.NotEqual(999, Data.unityAdsMax);
	}

	[Fact]
	public void SetIsLoadedVideoFollowsEachVideoType()
	{
		var result = UI.OverUI.GetComponent<ResultPopupManager>();
		GameObject revive = UI.revivePopupUI.GetComponent<RevivePopupManager>().videoButton;
		// Revive and rechallenge share the revive popup's video button.
		var buttons = new[] {
			(GameData.VIDEO_TYPE.result_popup, result.unityAdsButton), (GameData.VIDEO_TYPE.revive, revive),
			(GameData.VIDEO_TYPE.rechallenge, revive), (GameData.VIDEO_TYPE.bonus, result.bonusVideoButton) };
		foreach (var (type, button) in buttons)
		{
			Data.loadVideoType = type;
			Send("SetIsLoadedVideo", "false");
			Assert.False(button.activeSelf, type + " false");
			Send("SetIsLoadedVideo", "true");
			Assert.True(button.activeSelf, type + " true");
		}
		Data.loadVideoType = GameData.VIDEO_TYPE.check_revive_popup;
		Send("SetIsLoadedVideo", "true");
		Assert.True(UI.revivePopupUI.activeSelf);
		// Set again, so the false case starts from the same video type whatever the true case
		// left.
		Data.loadVideoType = GameData.VIDEO_TYPE.check_revive_popup;
		Send("SetIsLoadedVideo", "false");
		Assert.True(UI.OverUI.activeSelf && !UI.revivePopupUI.activeSelf);
		// For a dungeon life video the load state is only printed.
		Data.loadVideoType = GameData.VIDEO_TYPE.dungeon_charge_life;
		Output();
		Send("SetIsLoadedVideo", "true");
		Send("SetIsLoadedVideo", "false");
		string output = Output();
		Assert.Contains("Dungeon life video ready", output);
		Assert.Contains("Dungeon life video not ready", output);
	}

	[Fact]
	public void SetIsLoadedReviveVideoShowsTheContinuePopupOrHidesTheVideo()
	{
		GameObject video = UI.revivePopupUI.GetComponent<RevivePopupManager>().videoButton;
		Send("SetIsLoadedReviveVideo", "false");
		Assert.False(video.activeSelf);
		Send("SetIsLoadedReviveVideo", "true");
		Assert.True(UI.revivePopupUI.activeSelf && video.activeSelf);
		// The revive-video message also sets the video type to revive.
		Assert.Equal(GameData.VIDEO_TYPE.revive, Data.loadVideoType);
	}

	[Fact]
	public void CompleteRewardVideoPaysOnlyAWatchedVideo()
	{
		// An unwatched video pays nothing; a watched one pays 5 gems, shown and saved.
		Send("CompleteRewardVideo", "false");
		Assert.Equal(0, User.gemCount);
		Send("CompleteRewardVideo", "true");
		Assert.Equal(5, User.gemCount);
		Assert.Equal("5", UI.gemLabel.text);
		Assert.Equal("5", Save.getData(SaveData.SAVE_DATA.GEM));
	}

	[Fact]
	public void InterstitialClosedRestartsTheCountAndReloadedComesSooner()
	{
		Data.nGameCount = 5;
		// One second of running makes Time.time nonzero, so the startTime checks mean something.
		Engine.Run(1);
		float now = Time.time;
		Send("closeInterstitial");
		Assert.Equal(0, Data.nGameCount);
		Assert.Equal(now, Data.startTime);
		float closed = Data.startTime;
		Send("reloadInterstitial");
		// Reloading sets the count to one below adsMaxCount and startTime 15 s past the close
		// time, so the next interstitial comes sooner.
		Assert.Equal(Data.adsMaxCount - 1, Data.nGameCount);
		Assert.Equal(closed + 15, Data.startTime);
	}
}
