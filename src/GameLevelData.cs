using System;

/// <summary>
/// Level tables: the event mode's reward per level and the medal a best score earns.
/// </summary>
public class GameLevelData
{
	private static GameLevelData _instance;

	// The event mode's reward for clearing each level (0-based); levels past the end pay the last.
	private static readonly GameData.RewardInfo[] _eventModeRewards = {
		new GameData.RewardInfo(GameData.MONEY_TYPE.GOLD, 100),
		new GameData.RewardInfo(GameData.MONEY_TYPE.GOLD, 200),
		new GameData.RewardInfo(GameData.MONEY_TYPE.GEM, 5),
		new GameData.RewardInfo(GameData.MONEY_TYPE.GOLD, 300),
		new GameData.RewardInfo(GameData.MONEY_TYPE.CRYSTAL, 5),
		new GameData.RewardInfo(GameData.MONEY_TYPE.GOLD, 500),
		new GameData.RewardInfo(GameData.MONEY_TYPE.GEM, 10),
		new GameData.RewardInfo(GameData.MONEY_TYPE.GOLD, 700),
		new GameData.RewardInfo(GameData.MONEY_TYPE.CRYSTAL, 10),
		new GameData.RewardInfo(GameData.MONEY_TYPE.GEM, 20),
		new GameData.RewardInfo(GameData.MONEY_TYPE.GOLD, 1000),
		new GameData.RewardInfo(GameData.MONEY_TYPE.CRYSTAL, 15),
		new GameData.RewardInfo(GameData.MONEY_TYPE.GEM, 30),
		new GameData.RewardInfo(GameData.MONEY_TYPE.GOLD, 1500),
		new GameData.RewardInfo(GameData.MONEY_TYPE.GEM, 50),
	};

	// The best score a medal needs, lowest first; any score above 0 earns at least BRONZE.
	private const int MEDAL_SILVER_SCORE = 500;
	private const int MEDAL_GOLD_SCORE = 1000;

	public static GameLevelData getInstance() {
		if (_instance == null) {
			_instance = new GameLevelData();
		}
		return _instance;
	}

	public GameData.RewardInfo getEventModeReward(int level) {
		return _eventModeRewards[Math.Min(level, _eventModeRewards.Length - 1)];
	}

	public GameData.MEDAL_TYPE getMedalType(int score) {
		if (score >= MEDAL_GOLD_SCORE) {
			return GameData.MEDAL_TYPE.GOLD;
		}
		if (score >= MEDAL_SILVER_SCORE) {
			return GameData.MEDAL_TYPE.SILVER;
		}
		return GameData.MEDAL_TYPE.BRONZE;
	}
}
