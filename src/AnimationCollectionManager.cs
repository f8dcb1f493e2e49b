/*
 * Maps a character name or a pet ID to the animation group that holds it, and hands out one lazily
 * created shared instance. Each lookup method builds fixed member tables on every call and keys
 * them by group ID in a Dictionary. It then scans the groups and their members in turn until it
 * finds an exact match. No state is kept between calls, so the result depends only on the argument
 * and the tables. A name or pet found in no table falls back to the first group of its kind.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 캐릭터, 펫 애니메이션에 대한 데이터를 갖고있는 클래스.
/// </summary>
public class AnimationCollectionManager {
	/// <summary>
	/// The constructor is public and sets nothing, so instances can also be made directly. The
	/// class has no instance fields, so any instance gives the same answers as the shared one.
	/// </summary>
	public AnimationCollectionManager() {
	}


	/// <summary>
	/// Shared instance, created by the first getInstance call and reused after that.
	/// </summary>
	static AnimationCollectionManager _collectionManager = null;

	/// <summary>
	/// The first call creates the instance, and every later call returns that same object.
	/// </summary>
	public static AnimationCollectionManager getInstance() {
		if (_collectionManager == null) {
			_collectionManager = new AnimationCollectionManager ();
		}
		return _collectionManager;
	}

	/// <summary>
	/// Finds the character animation group by linear search over the 26 name arrays below, which
	/// map to CharacterAnimation through CharacterAnimation26. String.Equals compares ordinally and
	/// case-sensitively, so "Boxer" does not match "boxer". A null or unknown name matches nothing
	/// and returns CharacterAnimation, the same group as the data0 entries.
	/// </summary>
	public GameData.ANIMATION_ID getCharacterAnimation(string characterName) {

		// Names in data0 resolve to CharacterAnimation, which is also the fallback, so a name left
		// out of every array gets the same result as one listed here.
		string[] data0 = { "ballerina", "bear", "beatenboxer", "boxer", "bunny", "candymischievousboy", "catboxer", "cheerleader", "christmaself", "coldrapper", "delivery", "duckballerina", "earlywolfgirl", "elf", "explorer", "goldaxlumberjack", "kungfu", "non", "nutcracker", "plumber", "rapper", "runner", "salesman", "saleswoman", "sheriff", "skeleton", "space", "taekwondo", "tennis", "vampire", "zeus", "comingsoon_non" };
		string[] data1 = { "alien", "americanfootball", "cupid", "cyborg", "eatingbunny", "giftnutcracker", "goldsheriff", "hairsaleswoman", "healthjuicevampire", "hunter", "jackpotbunny", "knight", "magician", "muaythai", "princess", "rhythmicgymnast", "special", "tomboy", "troubado", "witch", "wolfgirl" };
		// gladiator also appears in data3, so it resolves to whichever of the two groups the
		// dictionary enumeration reaches first. Entries here are only added, so in practice that
		// is CharacterAnimation3, but the Dictionary contract promises no order.
		string[] data2 = { "frankenstein", "gladiator", "junglesalesman", "mummy", "permsalesman", "santa2", "santa", "saunabear", "secretagent", "shavedplumber", "sorcerer", "spacecop", "studycheerleader", "sunspecial", "sunvampire", "surfer", "swordman", "thief", "toiletpharaoh", "volleyball", "wizard", "zombie" };
		string[] data3 = { "bgirl", "billionaire", "bodybuilder", "capoeira", "chef", "firefighter", "gladiator", "hula", "madscientist", "masterswordsmen", "nurse", "painter", "pizza", "rocker", "welshkendo", "whitenurse", "whitetaekwondo", "wontonkungfu" };
		string[] data4 = { "battle", "championboxer", "legend", "littleswordsman", "littlewarrior", "littlewhite", "lumberjack", "macho", "mountaineer", "racingdriver", "shadow", "skating", "stewardess", "swordman2", "vacationbusinessman", "viking", "wolfgirl2", "wrestlers", "yoga" };
		// Suffixed names such as animal2 and conducting2 are separate entries. Matching compares
		// whole strings, so animal2 never matches animal.
		string[] data5 = { "animal2", "animal", "conducting2", "conducting", "female", "foxgirl", "gentleman", "hero", "luxury", "makeup", "piratemermaidprince", "shark", "shepherd", "sniper", "stakeout", "success", "tiger", "trainee", "ufo" };
		string[] data6 = { "beggarbillionaire", "devil", "eskimo", "kendo", "maturetomboy", "miner", "mischievousboy", "pharaoh", "primitiveman", "sailor", "sheriffgirl", "snowman2", "snowman", "swordknight", "teenidol", "weightliftingplayer" };
		string[] data7 = { "athena", "chinesefairy", "diaochan", "guanyu", "hermes", "icehockeyplayer", "karate", "phantom", "rich", "windelf", "xian", "zhangfei" };
		string[] data8 = { "armydrummer", "ghost", "grimreaper", "hades", "invisible", "poseidon", "progamer", "psychokinesis", "puppet", "solardeity", "weathermaster", "welder", "werewolf" };
		string[] data9 = { "archer", "bartender", "busker", "centaur", "chinesedress", "curling", "ent", "gymnast", "medusa", "moonlightwolfgirl2", "moonlightwolfgirl", "officer", "swimmer", "swordsmen", "wanderersheriff", "winemaker" };
		string[] data10 = { "assassin", "darkelf", "exorcist", "figure", "goblin", "hermitswordsmen", "marathonrunner", "mermaidprince", "monk", "skateboarder", "sunwukong" };
		string[] data11 = { "basketball", "blacksmith", "cyclist", "fortuneteller", "hacker", "inline", "jouster", "littlebusinessman", "maid", "mechanical", "pilot", "sculptor" };
		// random, random1 to random4 and randomcharacter are each distinct entries that resolve to
		// CharacterAnimation13. Only an exact string picks them.
		string[] data12 = { "butler", "dragonrider", "fencer", "fisherman", "hairdresser", "magicalgirl", "maleidol", "newbride", "random", "random1", "random2", "random3", "random4", "randomcharacter", "seabedexplorer", "soccer" };
		string[] data13 = { "admiral", "dj", "elementalist", "goldenboxer", "icequeen", "mechanic", "model", "prince", "skier", "stuntman" };
		string[] data14 = { "bobsleigh", "catcher", "catgirl", "darknurse", "dokkaebi", "fighter", "florist", "gardner", "girlpizza", "juggler", "sumo", "winterbunny" };
		string[] data15 = { "bride", "cardsoldier", "client", "cowardlylion", "dorothy", "fairy", "groom", "holmes", "kid", "orc", "tinwoodman", "troll", "umeflower" };
		string[] data16 = { "bluedragon", "caddy", "director", "fallenangel", "golfer", "heartqueen", "lestrade", "mountaindragon", "reddragon" };
		string[] data17 = { "astaroth", "flowerdragon", "jester", "mechanicbodybuilder", "moai", "paladin", "skeletonking", "spacenurse", "sphinx" };
		string[] data18 = { "abaddon", "balloon", "boyhero", "devilking", "littleprince", "matryoshka", "priest", "rolypolytoy", "samulnori", "snowboard", "snowwhite", "survivor", "warlock" };
		string[] data19 = { "alchemist", "alice", "kungfuteacher", "madwarrior", "necromancer", "pangtong", "persiaprince", "persiaprincess", "simayi", "yukionna", "zhugeliang" };
		string[] data20 = { "babysitter", "battlesuitgirl", "bikinicheerleader", "bikinisecretary", "blackdragon", "counselor", "fireelf", "hitter", "littlesnowman", "motorcycleracer", "paparazzi", "referee", "waterelf" };
		string[] data21 = { "announcer", "apprentice", "baby", "deathknight", "draculawife", "elevatorgirl", "farmer", "guard", "holydragon", "insectcollector", "king", "pitcher", "revivalangel", "victorioustennis" };
		string[] data22 = { "druid", "emperor", "fastfood", "hanbokcheerleader", "merchant", "newspaper", "postman", "tabletennis", "taekwonboy", "tribechief", "trumpeter", "violinist", "weathercaster" };
		string[] data23 = { "streamer", "lovespacecop", "sleepsalesman", "fluffycheerleader", "fourstarofficer", "candygirl", "wushu", "wushuspear", "wushusword", "mancyborg", "lifeguard", "sharkgirl", "crabman", "bonedragon", "vacationboxer", "recoveryzombie" };
		string[] data24 = { "bucketlittlesnowman", "squidboy", "painterman", "bikinibunny", "dinotomboy", "dragonhunter", "engineer", "virginghost", "littlewitch", "dinomischievousboy", "icedelivery", "watersheriff", "anubis", "dinocupid" };
		string[] data25 = { "animalweightliftingplayer", "bosslittlewarrior", "futurebodybuilder", "infectionsurvivor", "eastkungfu" };

		// Each group ID is assigned once through the indexer, and a repeated key would silently
		// replace the earlier array. Adding a group therefore takes a new array, a new enum member
		// and a new assignment line.
		Dictionary<GameData.ANIMATION_ID, string[]> aniMap = new Dictionary<GameData.ANIMATION_ID, string[]> ();
		aniMap[GameData.ANIMATION_ID.CharacterAnimation] = data0;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation2] = data1;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation3] = data2;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation4] = data3;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation5] = data4;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation6] = data5;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation7] = data6;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation8] = data7;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation9] = data8;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation10] = data9;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation11] = data10;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation12] = data11;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation13] = data12;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation14] = data13;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation15] = data14;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation16] = data15;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation17] = data16;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation18] = data17;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation19] = data18;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation20] = data19;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation21] = data20;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation22] = data21;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation23] = data22;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation24] = data23;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation25] = data24;
		aniMap[GameData.ANIMATION_ID.CharacterAnimation26] = data25;

		// The outer loop walks the groups and the inner loop walks each group's names. The first
		// equal entry returns its key at once. An unknown name is compared with every entry of
		// every array before the fallback.
		foreach (KeyValuePair<GameData.ANIMATION_ID, string[]> kvp in aniMap) {
			for (int i=0; i < kvp.Value.Length; ++i) {
				if (kvp.Value[i].Equals(characterName)) {
					return kvp.Key;
				}
			}
		}

		// Reached only when no array contains the name, including when characterName is null.
		return GameData.ANIMATION_ID.CharacterAnimation;
	}

	/// <summary>
	/// Runs the same search as getCharacterAnimation over four arrays of PET_ID values, mapped to
	/// PetAnimation1 through PetAnimation4. Enum values are compared with ==, so only the exact ID
	/// matches.
	/// </summary>
	public GameData.ANIMATION_ID getPetAnimation(GameData.PET_ID petID) {

		// data0 includes PET_NON and maps to PetAnimation1, the same group returned when petID
		// appears in no array. PET_NON and any unlisted ID therefore get the same result.
		GameData.PET_ID[] data0 = { GameData.PET_ID.PET_DOG, GameData.PET_ID.PET_BLOWFISH, GameData.PET_ID.PET_CAT, GameData.PET_ID.PET_CHAMELEON, GameData.PET_ID.PET_COOKIE, GameData.PET_ID.PET_CROCODILE, GameData.PET_ID.PET_DINOSAUR, GameData.PET_ID.PET_FLOWER, GameData.PET_ID.PET_FLYINGSQUIRREL, GameData.PET_ID.PET_FROG, GameData.PET_ID.PET_GOLDENPIG, GameData.PET_ID.PET_GORILLA, GameData.PET_ID.PET_KANGAROO, GameData.PET_ID.PET_MOLE, GameData.PET_ID.PET_PARROT, GameData.PET_ID.PET_PENGUIN, GameData.PET_ID.PET_PIG, GameData.PET_ID.PET_RABBIT, GameData.PET_ID.PET_ROBOT, GameData.PET_ID.PET_SCARECROW, GameData.PET_ID.PET_SEAL, GameData.PET_ID.PET_SNAIL, GameData.PET_ID.PET_TREE, GameData.PET_ID.PET_TUNA, GameData.PET_ID.PET_NON };
		GameData.PET_ID[] data1 = { GameData.PET_ID.PET_CATERPILLAR, GameData.PET_ID.PET_CHICKEN, GameData.PET_ID.PET_DONKEY, GameData.PET_ID.PET_EAGLE, GameData.PET_ID.PET_ENTEROCTOPUS, GameData.PET_ID.PET_FOX, GameData.PET_ID.PET_GARGOYLE, GameData.PET_ID.PET_GENIE, GameData.PET_ID.PET_HAMBURGER, GameData.PET_ID.PET_MEERKAT, GameData.PET_ID.PET_POLARBEAR, GameData.PET_ID.PET_RAIKY, GameData.PET_ID.PET_RUDOLPH, GameData.PET_ID.PET_SAUSAGE, GameData.PET_ID.PET_SCALLOP, GameData.PET_ID.PET_SKUNK, GameData.PET_ID.PET_SNAKE, GameData.PET_ID.PET_WINDUPTOY, GameData.PET_ID.PET_WOLF };
		GameData.PET_ID[] data2 = { GameData.PET_ID.PET_ALPACA, GameData.PET_ID.PET_BAT, GameData.PET_ID.PET_BULL, GameData.PET_ID.PET_CACTUS, GameData.PET_ID.PET_CHRISTMASTREE, GameData.PET_ID.PET_CORAL, GameData.PET_ID.PET_DEER, GameData.PET_ID.PET_DWARFS, GameData.PET_ID.PET_GRIFFIN, GameData.PET_ID.PET_LITTLEGHOST, GameData.PET_ID.PET_MUSHROOM, GameData.PET_ID.PET_OWL, GameData.PET_ID.PET_PELICAN, GameData.PET_ID.PET_RACCOON, GameData.PET_ID.PET_WHITETIGER, GameData.PET_ID.PET_TURTLE, GameData.PET_ID.PET_UNICORN };
		GameData.PET_ID[] data3 = { GameData.PET_ID.PET_BULLDOG, GameData.PET_ID.PET_DIONAEA, GameData.PET_ID.PET_SLOTH, GameData.PET_ID.PET_ICECREAM, GameData.PET_ID.PET_AXOLOTL, GameData.PET_ID.PET_GIRAFFE, GameData.PET_ID.PET_SEAPINEAPPLE, GameData.PET_ID.PET_DOBERMAN, GameData.PET_ID.PET_PEACOCK, GameData.PET_ID.PET_MIMIC };

		// Each pet group key is assigned once, and repeating a key would replace the earlier
		// array.
		Dictionary<GameData.ANIMATION_ID, GameData.PET_ID[]> aniMap = new Dictionary<GameData.ANIMATION_ID, GameData.PET_ID[]> ();
		aniMap[GameData.ANIMATION_ID.PetAnimation1] = data0;
		aniMap[GameData.ANIMATION_ID.PetAnimation2] = data1;
		aniMap[GameData.ANIMATION_ID.PetAnimation3] = data2;
		aniMap[GameData.ANIMATION_ID.PetAnimation4] = data3;

		foreach (KeyValuePair<GameData.ANIMATION_ID, GameData.PET_ID[]> kvp in aniMap) {
			for (int i=0; i < kvp.Value.Length; ++i) {
				if (kvp.Value[i] == petID) {
					return kvp.Key;
				}
			}
		}

		// Fallback for an ID found in none of the four arrays.
		return GameData.ANIMATION_ID.PetAnimation1;
	}
}
