/*
 * Declares the enums and small info classes that GameData's tables, the save and the screens are
 * keyed by, so member names and their order matter to other code. Several names become strings:
 * CHAR_ID members become costume and icon sprite names, MEDAL_TYPE members become medal icon
 * names, and UI_TYPE members become prefab names. The info classes carry only data. AniNameInfo
 * derives its icon names in its constructor, CharacterAniInfo builds its skin list there, and
 * GameData's init methods build the tables that hold them.
 */
using System.Collections.Generic;

// GameData's enums and info classes.
public partial class GameData : Singleton<GameData>
{
	// The shop arrows clamp at MAP_BEACH (first) and MAP_CITY (last).
	public enum MAP_ID {
		MAP_BEACH = 0, MAP_PARK, MAP_DESERT, MAP_ARCADE, MAP_WINTER, MAP_CHINA, MAP_CEMETERY,
		MAP_CANDY, MAP_TREE, MAP_TOWER, MAP_SPACECITY, MAP_JUNGLE, MAP_CITY,
	}

	// The mode arrows wrap between NORMAL and TEAM; EVENT_MODE and REALTIME are entered otherwise.
	public enum MODE_ID {
		/// <summary>
		/// GameData.showRevivePopup checks SelectMode against EVENT_MODE to send a run to the event
		/// result instead of asking for a revive video; values start at 0, so an unset mode reads
		/// NORMAL.
		/// </summary>
		NORMAL = 0, TIME_ATTACK, WAVE, THIEF, MEGAVOLT, HARD, RELAY, STAGE, TORCH, DRAGON, BATTLE, TEAM,
		EVENT_MODE, REALTIME,
	}

	/// <summary>
	/// _initCharacterAndroid drops the five-character CHAR_ prefix and lowercases the rest to get
	/// each costume name, e.g. CHAR_BOXER gives "boxer" and the icons "ui_icon_boxer" and
	/// "ui_icon_off_boxer", so renaming a member renames its sprites; three members are mapped to
	/// other names instead.
	/// </summary>
	public enum CHAR_ID {
		CHAR_BOXER = 0, CHAR_PIZZA, CHAR_WUSHU, CHAR_SKATING, CHAR_DEVIL, CHAR_VIKING, CHAR_SNOWMAN,
		CHAR_HUNTER, CHAR_WOLFGIRL, CHAR_SORCERER, CHAR_SPACECOP, CHAR_ALIEN, CHAR_CYBORG,
		CHAR_WIZARD, CHAR_KNIGHT, CHAR_PRINCESS, CHAR_SWORDMAN, CHAR_TROUBADO, CHAR_WITCH,
		CHAR_SANTA, CHAR_CUPID, CHAR_TOMBOY, CHAR_ZOMBIE, CHAR_MUMMY, CHAR_CHINESEFAIRY, CHAR_XIAN,
		CHAR_LITTLESNOWMAN, CHAR_MERCHANT, CHAR_LIFEGUARD,
		CHAR_FOOTBALL, CHAR_MUAYTHAI, CHAR_RHYTHMIC, CHAR_SURFER, CHAR_VOLLEYBALL, CHAR_SECRETAGENT,
		CHAR_FRANKENSTEIN, CHAR_OFFICER, CHAR_LITTLEPRINCE, CHAR_GUARD, CHAR_JESTER,
		CHAR_RANDOM, CHAR_WEREWOLF, CHAR_MECHANICAL, CHAR_DRAGONRIDER, CHAR_MAGICALGIRL, CHAR_PROGAMER,
		CHAR_GUANYU, CHAR_ZHANGFEI, CHAR_DIAOCHAN, CHAR_HERMES, CHAR_ATHENA, CHAR_HADES, CHAR_POSEIDON,
		CHAR_GRIMREAPER, CHAR_GHOST, CHAR_PUPPET, CHAR_INVISIBLE, CHAR_WEATHERMASTER, CHAR_PSYCHOKINESIS,
		CHAR_ARCHER, CHAR_GYMNAST, CHAR_SWIMMER, CHAR_MEDUSA, CHAR_CENTAUR, CHAR_ENT, CHAR_MARATHONRUNNER,
		CHAR_ASSASSIN, CHAR_SKATEBOARDER, CHAR_CYCLIST, CHAR_INLINE, CHAR_RANDOMCHARACTER, CHAR_FISHERMAN,
		CHAR_SOCCER, CHAR_ELEMENTALIST, CHAR_ICEQUEEN, CHAR_FIGHTER, CHAR_JUGGLER, CHAR_DOKKAEBI,
		CHAR_FLORIST, CHAR_CATCHER, CHAR_GROOM, CHAR_BRIDE, CHAR_ORC, CHAR_TROLL, CHAR_FAIRY, CHAR_KID,
		CHAR_TINWOODMAN, CHAR_DOROTHY, CHAR_COWARDLYLION, CHAR_HOLMES, CHAR_LESTRADE, CHAR_CLIENT,
		CHAR_REDDRAGON, CHAR_BLUEDRAGON, CHAR_FALLENANGEL, CHAR_MOUNTAINDRAGON, CHAR_SKELETONKING,
		CHAR_FLOWERDRAGON, CHAR_ASTAROTH, CHAR_DEVILKING, CHAR_ABADDON, CHAR_BOYHERO, CHAR_MADWARRIOR,
		CHAR_ZHUGELIANG, CHAR_PANGTONG, CHAR_SIMAYI, CHAR_BLACKDRAGON, CHAR_BATTLESUITGIRL,
		CHAR_INSECTCOLLECTOR, CHAR_ELEVATORGIRL, CHAR_EMPEROR, CHAR_TRIBECHIEF, CHAR_REVIVEALGEL,
		CHAR_HOLYDRAGON, CHAR_ALICE, CHAR_HEARTQUEEN, CHAR_CARDSOLDIER, CHAR_NEWBRIDE, CHAR_SHARKGIRL,
		CHAR_BONEDRAGON, CHAR_SQUIDBOY, CHAR_VIRGINGHOST, CHAR_ALCHEMIST, CHAR_DRAGONHUNTER,
	}

	/// <summary>
	/// PET_NON is 0 and so the default of any PET_ID field; getIsUnlockPet answers false for any id
	/// missing from the player's petDictionary.
	/// </summary>
	public enum PET_ID {
		PET_NON = 0, PET_DOG, PET_CAT, PET_PIG, PET_PENGUIN, PET_FLOWER, PET_GORILLA, PET_SNAIL, PET_PARROT,
		PET_TUNA, PET_RABBIT, PET_DINOSAUR, PET_ROBOT, PET_CHAMELEON, PET_TREE, PET_KANGAROO, PET_SCARECROW,
		PET_FROG, PET_MOLE, PET_SEAL, PET_CROCODILE, PET_FLYINGSQUIRREL, PET_BLOWFISH, PET_GENIE, PET_RAIKY,
		PET_FOX, PET_SKUNK, PET_MEERKAT, PET_GARGOYLE, PET_WINDUPTOY, PET_ENTEROCTOPUS, PET_HAMBURGER,
		PET_SNAKE, PET_CHICKEN, PET_CATERPILLAR, PET_EAGLE, PET_CACTUS, PET_ALPACA, PET_BULL, PET_RICECAKE,
		PET_PELICAN, PET_RACCOON, PET_TURTLE, PET_GRIFFIN, PET_CHRISTMASTREE, PET_WHITETIGER, PET_DWARFS,
		PET_OWL, PET_CORAL, PET_MUSHROOM, PET_BAT, PET_LITTLEGHOST, PET_SAUSAGE, PET_COOKIE, PET_SCALLOP,
		PET_DIONAEA, PET_BULLDOG, PET_SLOTH, PET_ICECREAM, PET_AXOLOTL, PET_GIRAFFE, PET_SEAPINEAPPLE,
		PET_DOBERMAN, PET_PEACOCK, PET_MIMIC, PET_RUDOLPH, PET_WOLF, PET_DONKEY, PET_POLARBEAR, PET_UNICORN,
		PET_DEER, PET_GOLDENPIG,
	}

	// Item indexes as the device reports them (Setup.completeBuyGem: 4..9).
	public enum INAPP_ID { GEM_01 = 4, GEM_02, GEM_03, GEM_04, GEM_05, GOLDEN_PIG, ARCADE_TOWER, INIT_MISSION }

	public enum ICON_ID {
		UNLOCK_MODE = 0, UNLOCK_MODE_HARD, UNLOCK_MODE_WAVE, UNLOCK_MODE_THIEF, UNLOCK_MODE_VOLT,
		UNLOCK_MAP_CHARACTER, IS_SHOW_EXIT_PROMOTION, IS_UPDATE_DAILY_MISSION, PVP_NEW,
		INIT_SUMMERVACATION_EVENT, IS_SHOW_SAVE_NOTICE,
	}
	public enum ICON_NEW { }
	public enum INTEGER_ID { SLOT_REWARD_COUNT = 0, DUNGEON_LIFE, DUNGEON_UPDATE_DATE, INFINITETRAIN_PROMOTION, INFINITETRAIN_UPDATE_DATE }
	/// <summary>
	/// Keys into UserData's event counters: a hit in the egg popup takes one from GOLD_HAMMER and
	/// adds one to EGG_BROKEN_COUNT, and the egg opens once the broken count reaches the HP for
	/// EGG_EVENT_DATE.
	/// </summary>
	public enum EVENT_ID {
		EGG_EVENT_DATE = 0, EGG_EVENT_UPDATE_DATE, EGG_EVENT_COMPLETE_DATE, EGG_BROKEN_COUNT, GOLD_HAMMER,
		MELON_EVENT_WEEK, EVENT_MODE_LEVEL, EVENT_MODE_UPDATE_DATE, EVENT_MODE_COMPLETE_COUNT,
	}
	public enum ONOFF_ID { NEXT_ELEVATOR = 0 }
	public enum BONUS_TYPE { B = 0, O, N, U, S }
	public enum DUNGEON_ID { SOILEDCITY = 0, SPACECITY, HELLCITY }
	public enum STAGE_MODE_ID { }
	public enum STAIRS_ID {
		DEFAULT = 0, CHRISTMAS, HELL, TOY, DONUT, PIG, BEAR, RAINBOW, DIAMOND, RIBBON, CLOUD, MEAT, MACAROON,
		WOOD, COFFEE, SIREN, HAMBURGER, TOILETPAPER, SUSHI, TOOTHPASTE, ICECREAM, PILL, BREAD, WATERMELON,
	}
	/// <summary>
	/// Scene.Change sets UIScene together with ChangeUI and runs frames for the switch; UI_START is
	/// 0, the value g_UIScene holds before anything sets it.
	/// </summary>
	public enum UI_SCENE { UI_START = 0, UI_EXIT, UI_MAP_SHOP, UI_SELECT_MODE, UI_PET_SHOP }
	// showUI loads the prefab named after the value.
	public enum UI_TYPE { NOTIFICATION = 0, STAIRS }
	/// <summary>
	/// loadVideoType records why a video is wanted: showRevivePopup sets check_revive_popup before
	/// asking the device, showContinuePopup sets revive, and showResultPopup sets result_popup.
	/// </summary>
	public enum VIDEO_TYPE { result_popup = 0, revive, rechallenge, bonus, check_revive_popup, dungeon_charge_life }
	public enum BGM_TYPE { MAIN = 0, HARD, CHINA, WINTER }
	/// <summary>
	/// getMedalIconName lowercases the member, so GOLD gives "ui_icon_medal_gold".
	/// </summary>
	public enum MEDAL_TYPE { BRONZE = 0, SILVER, GOLD }
	public enum MONEY_TYPE { GOLD = 0, GEM, CRYSTAL }
	public enum GAME_ITEM { ADD_GAUGE = 0, PET_EXP, ELEVATOR, ELEVATOR_HIGH }
	/// <summary>
	/// initDailyMission makes one mission per key present in the mission table, using a
	/// System.Random seeded by the day, so the same day and table draw the same missions.
	/// </summary>
	public enum MISSION_TYPE { CHAR_TOTAL = 0 }
	public enum EVENT_MISSION_TYPE { TOTAL = 0, GOLDPIG, BONUS, PET, GEMDUCK }
	/// <summary>
	/// updateHiddenItem ties a locked COMBINE pet's isActive to the isActive of its combineCharID
	/// character; other unlock types are left as they are.
	/// </summary>
	public enum PET_UNLOCK_TYPE { COIN = 0, GEM, COMBINE, TRANSFORM, EVENT_CHUSEOK }
	public enum UNLOCK_TYPE { TOTAL = 0 }
	public enum ANIMATION_ID {
		CharacterAnimation = 0, CharacterAnimation2, CharacterAnimation3, CharacterAnimation4,
		CharacterAnimation5, CharacterAnimation6, CharacterAnimation7, CharacterAnimation8,
		CharacterAnimation9, CharacterAnimation10, CharacterAnimation11, CharacterAnimation12,
		CharacterAnimation13, CharacterAnimation14, CharacterAnimation15, CharacterAnimation16,
		CharacterAnimation17, CharacterAnimation18, CharacterAnimation19, CharacterAnimation20,
		CharacterAnimation21, CharacterAnimation22, CharacterAnimation23, CharacterAnimation24,
		CharacterAnimation25, CharacterAnimation26,
		PetAnimation1, PetAnimation2, PetAnimation3, PetAnimation4,
	}
	public enum MYSTERY_ITEM_TYPE { GOLD = 0, GEM, CRYSTAL, PET, CHARACTER }
	public enum EMOTICON_ID { basicsmile = 0, basicsad, basicangry, basictease }
	public enum EMOTICON_SLOT_ID { slot1 = 0, slot2 }
	public enum CONNECT_TYPE { RESTORE = 0 }
	public enum TRANSLATE_MESSAGE_TYPE { PURCHASE_COMPLETE = 0, PURCHASE_FAILED }
	public enum ANALYTICS_PROMOTION { exit_download = 0 }
	public enum ANALYTICS_FIRST_BUY { map = 0 }
	public enum ANALYTICS_USE_COIN_TYPE { coin_map = 0 }
	public enum PROMOTION_PROJECT { TRAIN = 0, TEMPLE }
	public enum CHARACTER_TITLE_TYPE { SPECIAL = 0, HIDDEN }

	public class StairsInfo {
		public STAIRS_ID stairsID;
		public string name;
		public int price;
		public StairsInfo(STAIRS_ID stairsID, string name, int price) {
			this.stairsID = stairsID; this.name = name; this.price = price;
		}
	}

	/// <summary>
	/// The constructor does not set combineCharID or isActive: combineCharID stays CHAR_BOXER
	/// (value 0) unless assigned, and isActive starts true.
	/// </summary>
	public class PetAniInfo {
		public PET_ID petID;
		public string name;
		public int price;
		// The exp each further level needs, added on top of the levels before it.
		public List<int> levelExpList;
		public PET_UNLOCK_TYPE unlockType;
		public int transformCount;
		public CHAR_ID combineCharID;
		public int sequence;
		public bool isActive = true;
		public PetAniInfo(PET_ID petID, string name, int price, List<int> levelExpList, PET_UNLOCK_TYPE unlockType, int transformCount) {
			this.petID = petID; this.name = name; this.price = price; this.levelExpList = levelExpList;
			this.unlockType = unlockType; this.transformCount = transformCount;
		}
	}

	public class MapAniInfo {
		public MAP_ID mapID;
		public UNLOCK_TYPE unlockType;
		public int unlockValue;
		// Coin price in the map shop; sale is the percent badge (60, 40) or 0.
		public int price;
		public string name;
		public int sale;
		public MapAniInfo(MAP_ID mapID, UNLOCK_TYPE unlockType, int unlockValue, int price, string name, int sale) {
			this.mapID = mapID; this.unlockType = unlockType; this.unlockValue = unlockValue;
			this.price = price; this.name = name; this.sale = sale;
		}
		/// <summary>
		/// Upper-cases only the first character, so "beach" gives "Beach"; an empty name throws at
		/// name[0].
		/// </summary>
		public string getNameText() {
			return char.ToUpper(name[0]) + name.Substring(1);
		}
	}

	/// <summary>
	/// price is counted in the currency that moneyType names.
	/// </summary>
	public class GameItemInfo {
		public MONEY_TYPE moneyType;
		public int price;
		public GameItemInfo(MONEY_TYPE moneyType, int price) { this.moneyType = moneyType; this.price = price; }
	}

	// A mission's goal is drawn between minCount and maxCount; reward is in gems.
	public class MissionInfo {
		public int level;
		public int minCount;
		/// <summary>
		/// initDailyMission draws the goal with Next(minCount, maxCount + 1), so maxCount is
		/// included: 5 and 10 give a goal from 5 to 10.
		/// </summary>
		public int maxCount;
		public int reward;
		public MODE_ID modeID;
		public MissionInfo(int level, int minCount, int maxCount, int reward, MODE_ID modeID) {
			this.level = level; this.minCount = minCount; this.maxCount = maxCount; this.reward = reward; this.modeID = modeID;
		}
	}

	/// <summary>
	/// initWeeklyMission logs each entry as its type and count, e.g. "GOLDPIG 3".
	/// </summary>
	public class EventMissionInfo {
		public EVENT_MISSION_TYPE type;
		public int count;
		public EventMissionInfo(EVENT_MISSION_TYPE type, int count) { this.type = type; this.count = count; }
	}

	public class RewardInfo {
		public MONEY_TYPE type;
		public int count;
		public RewardInfo(MONEY_TYPE type, int count) { this.type = type; this.count = count; }
	}

	/// <summary>
	/// _initRelayMode lists boxer, pizza and wushu for skin 0, then skin 1, then skin 2, nine
	/// entries in all; getRelayCharacterInfo clamps the index, so 4 gives pizza with skin 1 and 20
	/// gives wushu with skin 2.
	/// </summary>
	public class RelayCharacterInfo {
		public CHAR_ID charID;
		public int skinIndex;
		public RelayCharacterInfo(CHAR_ID charID, int skinIndex) { this.charID = charID; this.skinIndex = skinIndex; }
	}

	// A costume name with its shop icons.
	public class AniNameInfo {
		public string name;
		public string iconName;
		public string iconNameOff;
		/// <summary>
		/// DragonModeUIManager shows iconName for an unlocked character and iconNameOff otherwise;
		/// both derive from the costume name.
		/// </summary>
		public AniNameInfo(string name) {
			this.name = name; iconName = "ui_icon_" + name; iconNameOff = "ui_icon_off_" + name;
		}
	}

	public class CharacterSkinInfo {
		public AniNameInfo aniName;
		public bool isActive = true;
		public CharacterSkinInfo(string name) { aniName = new AniNameInfo(name); }
	}

	// skinList[0] is the base costume.
	public class CharacterAniInfo {
		public AniNameInfo aniName;
		public List<CharacterSkinInfo> skinList = new List<CharacterSkinInfo>();
		public int selectedSkinIndex;
		public bool isActive = true;
		/// <summary>
		/// The first name is both aniName and skinList[0], so "boxer" with three more names gives
		/// four skins; calling with no names throws at skinNames[0]. getIsUnlockSkin treats skin 0
		/// as owned with the character.
		/// </summary>
		public CharacterAniInfo(params string[] skinNames) {
			aniName = new AniNameInfo(skinNames[0]);
			foreach (string skin in skinNames) {
				skinList.Add(new CharacterSkinInfo(skin));
			}
		}
	}

	public class CharacterTitleConditionInfo {
		public CHARACTER_TITLE_TYPE type;
	}

	/// <summary>
	/// GameData creates one instance when it is constructed; isCatch starts false.
	/// </summary>
	public class VirginghostInfo {
		public bool isCatch;
	}
}
