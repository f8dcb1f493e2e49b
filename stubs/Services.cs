// Stand-ins for the outside services: the platform sign-in (GameCenter), the device plugin
// (AndroidPluginManager), analytics (AnalyticsEventManager), the realtime match service
// (GPGSManager) and the game server's connection (RequestServer). Each prints what would be
// shown or sent. Sign-in never succeeds; the server refuses every receipt unless a test sets
// approveReceiptsForTest.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GameCenter
{
	public static void Auth()
	{
		Console.WriteLine("GameCenter: sign-in failed");
	}

	public static void ResetAllAchievementsTest()
	{
		Console.WriteLine("GameCenter: not signed in, achievements not reset");
	}
}

public class AndroidPluginManager
{
	private static AndroidPluginManager _instance;

	public static AndroidPluginManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new AndroidPluginManager();
		}
		return _instance;
	}

	public void AndroidMessageBoxWithLanguage(LanguageMgr.LANGUAGE_TYPE language, GameData.TRANSLATE_MESSAGE_TYPE message)
	{
		Console.WriteLine("Device: message box " + message + " (" + language + ")");
	}

	public void AndroidPluginMoveReviewPage(string package)
	{
		Console.WriteLine("Device: store page " + package);
	}

	public void AndroidIGAWorksFirstTimeEvent(string name)
	{
		Console.WriteLine("Device: first-time event " + name);
	}
}

public class AnalyticsEventManager
{
	private static AnalyticsEventManager _instance;

	public static AnalyticsEventManager getInstance()
	{
		if (_instance == null)
		{
			_instance = new AnalyticsEventManager();
		}
		return _instance;
	}

	public void sendEventEgg(int eggDate)
	{
		Console.WriteLine("Analytics: event egg day " + eggDate);
	}

	public void sendPromotion(GameData.ANALYTICS_PROMOTION promotion)
	{
		Console.WriteLine("Analytics: promotion " + promotion);
	}

	public void sendAnalyticsUseCoin(GameData.ANALYTICS_USE_COIN_TYPE type, int id)
	{
		Console.WriteLine("Analytics: use coin " + type + " " + id);
	}

	public void sendAnalyticsFirstBuy(GameData.ANALYTICS_FIRST_BUY type)
	{
		Console.WriteLine("Analytics: first buy " + type);
	}
}

public class GPGSManager
{
	private static GPGSManager _instance;

	public bool isLeftPlayer;
	public bool isLeftEnemy;
	// What arrived from the match: data messages and the opponent's name.
	public List<string> receivedMessages = new List<string>();
	public string playerName;

	public static GPGSManager getInstance()
	{
		if (_instance == null)
		{
			_instance = new GPGSManager();
		}
		return _instance;
	}

	public void receiveMessage(string message)
	{
		receivedMessages.Add(message);
		Console.WriteLine("Match: received " + message);
	}

	public void receivePlayerName(string name)
	{
		playerName = name;
		Console.WriteLine("Match: opponent " + name);
	}

	public void DisconnectPlayer()
	{
		Console.WriteLine("Match: player disconnected");
	}

	public void DisconnectEnemy()
	{
		Console.WriteLine("Match: opponent disconnected");
	}
}

public class RequestServer : Singleton<RequestServer>
{
	public delegate void HttpRequestDelegate(int id, string resData);

#pragma warning disable CS0067 // the game makes no other requests of this stand-in
	public event HttpRequestDelegate OnHttpRequest;
#pragma warning restore CS0067
	public event HttpRequestDelegate OnHttpRequestVerification;

	// Request id -> whether its item was already handed out (or refused).
	public Dictionary<int, bool> isProvideDic = new Dictionary<int, bool>();

	// Only a test's own call sets this; then receipts are approved.
	public bool approveReceiptsForTest;

	private int _lastRequestId;

	// Sends the receipt for checking; the answer comes on the next frame through
	// OnHttpRequestVerification: {"error":-1,...} approves, any other error refuses.
	public int requestInappReceipt(int itemIndex, string receipt, string signature)
	{
		int id = ++_lastRequestId;
		isProvideDic[id] = false;
		Console.WriteLine("Server: receipt check " + id + " for item " + itemIndex);
		StartCoroutine(_answerReceipt(id, itemIndex));
		return id;
	}

	IEnumerator _answerReceipt(int id, int itemIndex)
	{
		yield return null;
		int error = approveReceiptsForTest ? -1 : 1;
		Console.WriteLine("Server: receipt " + id + (error == -1 ? " approved" : " refused"));
		if (OnHttpRequestVerification != null)
		{
			OnHttpRequestVerification(id, "{\"error\":" + error + ",\"itemIndex\":" + itemIndex + "}");
		}
	}
}
