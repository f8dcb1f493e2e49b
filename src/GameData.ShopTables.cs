/*
 * Builds three lookup tables on the GameData singleton: stair skins keyed by STAIRS_ID, pets keyed
 * by PET_ID and maps keyed by MAP_ID, each filled from literal constructor arguments. Each init
 * method replaces its field with a fresh Dictionary and then fills it by indexer assignment. A
 * repeated call therefore drops whatever the previous table held, and a repeated key overwrites
 * the earlier entry instead of throwing. The pet table gets a second pass that stamps a running
 * sequence number onto every entry, so that pass depends on running after the last pet is added.
 * The three methods touch separate fields and share no state with one another.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GameData : Singleton<GameData>
{
    /// <summary>
    /// Blank lines group the entries visually, but the groups mean nothing to the code, since every
    /// line is an independent keyed assignment into g_mapStairsInfo.
    /// </summary>
    void _initStairs()
    {
        // A new instance each call means any reference held to an older table keeps the old
        // contents rather than seeing these entries.
        g_mapStairsInfo = new Dictionary<STAIRS_ID, StairsInfo>();
        // Each StairsInfo takes the enum key again, a lowercase string and an integer; DEFAULT is
        // the only entry whose integer is 0, every other one is at least 100.
        g_mapStairsInfo[STAIRS_ID.DEFAULT] = new StairsInfo(STAIRS_ID.DEFAULT, "default", 0);

        // Keys are written with the indexer rather than Add, so a key listed twice keeps only its
        // last value and raises no error.
        g_mapStairsInfo[STAIRS_ID.CHRISTMAS]    = new StairsInfo(STAIRS_ID.CHRISTMAS, "christmas", 100);
        g_mapStairsInfo[STAIRS_ID.HELL]        = new StairsInfo(STAIRS_ID.HELL, "hell", 100);
        g_mapStairsInfo[STAIRS_ID.TOY]        = new StairsInfo(STAIRS_ID.TOY, "toy", 100);

        g_mapStairsInfo[STAIRS_ID.DONUT]    = new StairsInfo(STAIRS_ID.DONUT, "donut", 160);
        g_mapStairsInfo[STAIRS_ID.PIG]        = new StairsInfo(STAIRS_ID.PIG, "pig", 160);

        g_mapStairsInfo[STAIRS_ID.BEAR]        = new StairsInfo(STAIRS_ID.BEAR, "bear", 200);

        g_mapStairsInfo[STAIRS_ID.RAINBOW]    = new StairsInfo(STAIRS_ID.RAINBOW, "rainbow", 240);

        g_mapStairsInfo[STAIRS_ID.DIAMOND]    = new StairsInfo(STAIRS_ID.DIAMOND, "diamond", 300);

        // The integers do not rise down the list: RIBBON at 200 follows DIAMOND at 300, and SUSHI,
        // TOOTHPASTE, PILL and BREAD at 200 come after the 350 entries, so listing order is not
        // value order and any sorted view has to sort explicitly.
        g_mapStairsInfo[STAIRS_ID.RIBBON] = new StairsInfo(STAIRS_ID.RIBBON, "ribbon", 200);
        g_mapStairsInfo[STAIRS_ID.CLOUD]        = new StairsInfo(STAIRS_ID.CLOUD, "cloud", 300);
        g_mapStairsInfo[STAIRS_ID.MEAT]        = new StairsInfo(STAIRS_ID.MEAT, "meat", 300);
        // The string need not match the enum spelling: key MACAROON is paired with "macaron", so
        // anything matching on the string must use the value stored here, not a name derived from
        // the enum.
        g_mapStairsInfo[STAIRS_ID.MACAROON] = new StairsInfo(STAIRS_ID.MACAROON, "macaron", 300);
        g_mapStairsInfo[STAIRS_ID.WOOD]    = new StairsInfo(STAIRS_ID.WOOD, "wood", 300);
        g_mapStairsInfo[STAIRS_ID.COFFEE]    = new StairsInfo(STAIRS_ID.COFFEE, "coffee", 300);
        g_mapStairsInfo[STAIRS_ID.SIREN]    = new StairsInfo(STAIRS_ID.SIREN, "siren", 300);

        g_mapStairsInfo[STAIRS_ID.HAMBURGER] = new StairsInfo(STAIRS_ID.HAMBURGER, "hamburger", 350);
        g_mapStairsInfo[STAIRS_ID.TOILETPAPER] = new StairsInfo(STAIRS_ID.TOILETPAPER, "toiletpaper", 350);


        g_mapStairsInfo[STAIRS_ID.SUSHI]    = new StairsInfo(STAIRS_ID.SUSHI, "sushi", 200);
        g_mapStairsInfo[STAIRS_ID.TOOTHPASTE]= new StairsInfo(STAIRS_ID.TOOTHPASTE, "toothpaste", 200);
        g_mapStairsInfo[STAIRS_ID.ICECREAM]    = new StairsInfo(STAIRS_ID.ICECREAM, "icecream", 300);

        g_mapStairsInfo[STAIRS_ID.PILL]    = new StairsInfo(STAIRS_ID.PILL, "pill", 200);
        g_mapStairsInfo[STAIRS_ID.BREAD]    = new StairsInfo(STAIRS_ID.BREAD, "bread", 200);
        // WATERMELON closes the stairs table; unlike the pet table, no post-pass runs over these
        // entries.
        g_mapStairsInfo[STAIRS_ID.WATERMELON]    = new StairsInfo(STAIRS_ID.WATERMELON, "watermelon", 350);
    }

    /// <summary>
    /// Fills g_mapPetInfo in two steps: one constructor call per pet, then a loop that assigns
    /// sequence numbers in enumeration order.
    /// </summary>
    void _initPet()
    {
        // A fresh dictionary means the sequence numbers below are recomputed from scratch on every
        // call.
        g_mapPetInfo = new Dictionary<PET_ID, PetAniInfo>();
        // PetAniInfo arguments are the key, a lowercase string, an integer, a list of integers, a
        // PET_UNLOCK_TYPE and a trailing integer; DOG is the only entry with 0 as its third
        // argument, all others start at 1000.
        g_mapPetInfo[PET_ID.PET_DOG]            = new PetAniInfo(PET_ID.PET_DOG              ,   "dog"              ,   0   ,  new List<int> { 2000,3000 }                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_CAT]            = new PetAniInfo(PET_ID.PET_CAT              ,   "cat"              ,1000   ,  new List<int> { 3000,4000 }                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_PIG]            = new PetAniInfo(PET_ID.PET_PIG              ,   "pig"              ,1000   ,  new List<int> { 4500,6000 }                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_PENGUIN]        = new PetAniInfo(PET_ID.PET_PENGUIN          ,   "penguin"          ,1000   ,  new List<int> { 4500,6000 }                          , PET_UNLOCK_TYPE.COIN,               0);
        
        g_mapPetInfo[PET_ID.PET_FLOWER]         = new PetAniInfo(PET_ID.PET_FLOWER           ,   "flower"           ,1500   ,  new List<int> { 6500,8500 }                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_GORILLA]        = new PetAniInfo(PET_ID.PET_GORILLA          ,   "gorilla"          ,1500   ,  new List<int> { 6500,8500 }                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_SNAIL]          = new PetAniInfo(PET_ID.PET_SNAIL            ,   "snail"            ,1500   ,  new List<int> { 6500,8500 }                          , PET_UNLOCK_TYPE.COIN,               0);

        g_mapPetInfo[PET_ID.PET_PARROT]         = new PetAniInfo(PET_ID.PET_PARROT           ,   "parrot"           ,2000   ,  new List<int> { 9000,12000 }                         , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_TUNA]           = new PetAniInfo(PET_ID.PET_TUNA             ,   "tuna"             ,2000   ,  new List<int> { 9000,12000 }                         , PET_UNLOCK_TYPE.COIN,               0);

        g_mapPetInfo[PET_ID.PET_RABBIT]         = new PetAniInfo(PET_ID.PET_RABBIT           ,   "rabbit"           ,2000   ,  new List<int> { 9000,12000 }                         , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_DINOSAUR]       = new PetAniInfo(PET_ID.PET_DINOSAUR         ,   "dinosaur"         ,2500   ,  new List<int> { 12000,15000 }                        , PET_UNLOCK_TYPE.COIN,               0);

        g_mapPetInfo[PET_ID.PET_ROBOT]          = new PetAniInfo(PET_ID.PET_ROBOT            ,   "robot"            ,2500   ,  new List<int> { 12000,15000 }                        , PET_UNLOCK_TYPE.COIN,               0);

        // The integer lists differ in length: most COIN pets carry two values, CHAMELEON and TREE
        // carry three, DWARFS carries six, and every non-COIN pet gets an empty list, so code
        // reading them cannot assume a fixed count or a non-empty list.
        g_mapPetInfo[PET_ID.PET_CHAMELEON]      = new PetAniInfo(PET_ID.PET_CHAMELEON        ,   "chameleon"        ,2500   ,  new List<int> { 8000,9000,10000}                        , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_TREE]      = new PetAniInfo(PET_ID.PET_TREE        ,   "tree"        ,2500   ,  new List<int> { 8000,9000,10000}                        , PET_UNLOCK_TYPE.COIN,               0);

        // Within a block of equal third arguments the lists are usually identical, as with 16000
        // and 20000 for KANGAROO, SCARECROW and FROG here.
        g_mapPetInfo[PET_ID.PET_KANGAROO]       = new PetAniInfo(PET_ID.PET_KANGAROO         ,   "kangaroo"         ,2500   , new List<int> { 16000,20000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_SCARECROW]      = new PetAniInfo(PET_ID.PET_SCARECROW        ,   "scarecrow"        ,2500   , new List<int> { 16000,20000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_FROG]           = new PetAniInfo(PET_ID.PET_FROG        ,   "frog"        ,2500   , new List<int> { 16000,20000}                          , PET_UNLOCK_TYPE.COIN,               0);

        g_mapPetInfo[PET_ID.PET_MOLE]           = new PetAniInfo(PET_ID.PET_MOLE             ,   "mole"             ,3000   , new List<int> { 20000,24000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_SEAL]           = new PetAniInfo(PET_ID.PET_SEAL             ,   "seal"             ,3000   , new List<int> { 20000,24000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_CROCODILE]      = new PetAniInfo(PET_ID.PET_CROCODILE        ,   "crocodile"        ,3000   , new List<int> { 20000,24000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_FLYINGSQUIRREL] = new PetAniInfo(PET_ID.PET_FLYINGSQUIRREL   ,   "flyingsquirrel"   ,3000   , new List<int> { 20000,24000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_BLOWFISH]       = new PetAniInfo(PET_ID.PET_BLOWFISH         ,   "blowfish"         ,3000   , new List<int> { 20000,24000}                          , PET_UNLOCK_TYPE.COIN,               0);

        g_mapPetInfo[PET_ID.PET_GENIE]          = new PetAniInfo(PET_ID.PET_GENIE            ,   "genie"            ,3000   , new List<int> { 20000,24000}                          , PET_UNLOCK_TYPE.COIN,               0);

        g_mapPetInfo[PET_ID.PET_RAIKY]          = new PetAniInfo(PET_ID.PET_RAIKY            ,   "raiky"            ,3500   , new List<int> { 24000,29000}                          , PET_UNLOCK_TYPE.COIN,               0);

        g_mapPetInfo[PET_ID.PET_FOX]            = new PetAniInfo(PET_ID.PET_FOX              ,   "fox"              ,3500   , new List<int> { 24000,29000}                          , PET_UNLOCK_TYPE.COIN,               0);

        g_mapPetInfo[PET_ID.PET_SKUNK]          = new PetAniInfo(PET_ID.PET_SKUNK            ,   "skunk"            ,3500   , new List<int> { 24000,29000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_MEERKAT]        = new PetAniInfo(PET_ID.PET_MEERKAT          ,   "meerkat"          ,3500   , new List<int> { 24000,29000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_GARGOYLE]        = new PetAniInfo(PET_ID.PET_GARGOYLE          ,   "gargoyle"          ,3500   , new List<int> { 24000,29000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_WINDUPTOY]        = new PetAniInfo(PET_ID.PET_WINDUPTOY          ,   "winduptoy"          ,3500   , new List<int> { 24000,29000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_ENTEROCTOPUS]        = new PetAniInfo(PET_ID.PET_ENTEROCTOPUS          ,   "enteroctopus"          ,3500   , new List<int> { 24000,29000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_HAMBURGER]        = new PetAniInfo(PET_ID.PET_HAMBURGER          ,   "hamburger"          ,3500   , new List<int> { 24000,29000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_SNAKE]            = new PetAniInfo(PET_ID.PET_SNAKE              ,   "snake"            ,3500   , new List<int> { 24000,29000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_CHICKEN]        = new PetAniInfo(PET_ID.PET_CHICKEN          ,   "chicken"          ,3500   , new List<int> { 24000,29000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_CATERPILLAR]    = new PetAniInfo(PET_ID.PET_CATERPILLAR      ,   "caterpillar"      ,3500   , new List<int> { 24000,29000}                          , PET_UNLOCK_TYPE.COIN,               0);

        g_mapPetInfo[PET_ID.PET_EAGLE]          = new PetAniInfo(PET_ID.PET_EAGLE            ,   "eagle"            ,4000   , new List<int> { 29000,35000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_CACTUS]         = new PetAniInfo(PET_ID.PET_CACTUS           ,   "cactus"           ,4000   , new List<int> { 29000,35000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_ALPACA]         = new PetAniInfo(PET_ID.PET_ALPACA           ,   "alpaca"           ,4000   , new List<int> { 29000,35000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_BULL]           = new PetAniInfo(PET_ID.PET_BULL             ,   "bull"             ,4000   , new List<int> { 29000,35000}                          , PET_UNLOCK_TYPE.COIN,               0);

        // ricecake (Chuseok Event)
        g_mapPetInfo[PET_ID.PET_RICECAKE]       = new PetAniInfo(PET_ID.PET_RICECAKE         ,   "ricecake"         ,4000   , new List<int> { }                                     , PET_UNLOCK_TYPE.EVENT_CHUSEOK,      0);
        g_mapPetInfo[PET_ID.PET_PELICAN]        = new PetAniInfo(PET_ID.PET_PELICAN          ,   "pelican"          ,4000   , new List<int> { 29000,35000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_RACCOON]        = new PetAniInfo(PET_ID.PET_RACCOON          ,   "raccoon"          ,4000   , new List<int> { 29000,35000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_TURTLE]         = new PetAniInfo(PET_ID.PET_TURTLE           ,   "turtle"           ,4000   , new List<int> { 29000,35000}                          , PET_UNLOCK_TYPE.COIN,               0);

        // Griffin via Transform
        g_mapPetInfo[PET_ID.PET_GRIFFIN]        = new PetAniInfo(PET_ID.PET_GRIFFIN          ,   "griffin"          ,4000   , new List<int> { }                                     , PET_UNLOCK_TYPE.TRANSFORM,           0);

        // CHRISTMASTREE's list of 5000 and 9000 is lower than the 29000 to 35000 of the entries
        // around it, so the lists do not rise with position in the table.
        g_mapPetInfo[PET_ID.PET_CHRISTMASTREE]  = new PetAniInfo(PET_ID.PET_CHRISTMASTREE    ,   "christmastree"    ,4000   , new List<int> { 5000,9000}                            , PET_UNLOCK_TYPE.COIN,               0);
        // The key WHITETIGER is stored with the string "tiger", another case where the string is
        // not simply the enum name lowercased.
        g_mapPetInfo[PET_ID.PET_WHITETIGER]     = new PetAniInfo(PET_ID.PET_WHITETIGER       ,   "tiger"            ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);

        g_mapPetInfo[PET_ID.PET_DWARFS]         = new PetAniInfo(PET_ID.PET_DWARFS           ,   "dwarfs"           ,5000   , new List<int> { 15000,15000,15000,15000,15000,15000}  , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_OWL]            = new PetAniInfo(PET_ID.PET_OWL              ,   "owl"              ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_CORAL]            = new PetAniInfo(PET_ID.PET_CORAL              ,   "coral"              ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_MUSHROOM]            = new PetAniInfo(PET_ID.PET_MUSHROOM              ,   "mushroom"              ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);

        g_mapPetInfo[PET_ID.PET_BAT]            = new PetAniInfo(PET_ID.PET_BAT              ,   "bat"              ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);
        
        g_mapPetInfo[PET_ID.PET_LITTLEGHOST]    = new PetAniInfo(PET_ID.PET_LITTLEGHOST      ,   "littleghost"      ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);

        g_mapPetInfo[PET_ID.PET_SAUSAGE]        = new PetAniInfo(PET_ID.PET_SAUSAGE          ,   "sausage"          ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_COOKIE]            = new PetAniInfo(PET_ID.PET_COOKIE              ,   "cookie"              ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_SCALLOP]        = new PetAniInfo(PET_ID.PET_SCALLOP          ,   "scallop"          ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_DIONAEA]        = new PetAniInfo(PET_ID.PET_DIONAEA           ,   "dionaea"          ,5000   , new List<int> { 35000,50000}                         , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_BULLDOG]        = new PetAniInfo(PET_ID.PET_BULLDOG          ,   "bulldog"          ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_SLOTH]        = new PetAniInfo(PET_ID.PET_SLOTH          ,   "sloth"          ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_ICECREAM]        = new PetAniInfo(PET_ID.PET_ICECREAM          ,   "icecream"          ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_AXOLOTL]        = new PetAniInfo(PET_ID.PET_AXOLOTL          ,   "axolotl"          ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_GIRAFFE]        = new PetAniInfo(PET_ID.PET_GIRAFFE          ,   "giraffe"          ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_SEAPINEAPPLE]        = new PetAniInfo(PET_ID.PET_SEAPINEAPPLE          ,   "seapineapple"          ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_DOBERMAN]        = new PetAniInfo(PET_ID.PET_DOBERMAN          ,   "doberman"          ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_PEACOCK]        = new PetAniInfo(PET_ID.PET_PEACOCK          ,   "peacock"          ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);
        g_mapPetInfo[PET_ID.PET_MIMIC]        = new PetAniInfo(PET_ID.PET_MIMIC          ,   "mimic"          ,5000   , new List<int> { 35000,50000}                          , PET_UNLOCK_TYPE.COIN,               0);

        // Rudolph: Combined with Santa
        g_mapPetInfo[PET_ID.PET_RUDOLPH]    = new PetAniInfo(PET_ID.PET_RUDOLPH         ,   "rudolph"     ,3500   , new List<int> { }                                     , PET_UNLOCK_TYPE.COMBINE , 0);
        // The indexer read returns the object just stored; PetAniInfo must be a class for a member
        // assignment on an indexer result to compile, so the change lands in the table entry
        // itself. This line must follow the insertion above, or the lookup throws
        // KeyNotFoundException.
        g_mapPetInfo[PET_ID.PET_RUDOLPH].combineCharID = CHAR_ID.CHAR_SANTA;

        // The constructor takes no character, so each COMBINE pet gets its combineCharID in a
        // follow-up statement; a COMBINE pet added without that line keeps whatever default
        // PetAniInfo gives the field.
        g_mapPetInfo[PET_ID.PET_WOLF]    = new PetAniInfo(PET_ID.PET_WOLF         ,   "wolf"     ,3500   , new List<int> { }                                     , PET_UNLOCK_TYPE.COMBINE , 0);
        g_mapPetInfo[PET_ID.PET_WOLF].combineCharID = CHAR_ID.CHAR_WOLFGIRL;

        g_mapPetInfo[PET_ID.PET_DONKEY]    = new PetAniInfo(PET_ID.PET_DONKEY         ,   "donkey"     ,3500   , new List<int> { }                                     , PET_UNLOCK_TYPE.COMBINE , 0);
        g_mapPetInfo[PET_ID.PET_DONKEY].combineCharID = CHAR_ID.CHAR_SWORDMAN;

        g_mapPetInfo[PET_ID.PET_POLARBEAR]    = new PetAniInfo(PET_ID.PET_POLARBEAR     ,   "polarbear" ,3500   , new List<int> { }                                     , PET_UNLOCK_TYPE.COMBINE , 0);
        g_mapPetInfo[PET_ID.PET_POLARBEAR].combineCharID = CHAR_ID.CHAR_SNOWMAN;

        // UNICORN and DEER are the only entries with a non-zero trailing argument, 20 and 40;
        // GRIFFIN, also TRANSFORM, passes 0.
        g_mapPetInfo[PET_ID.PET_UNICORN]    = new PetAniInfo(PET_ID.PET_UNICORN         ,   "unicorn"     ,4000   , new List<int> { }                                     , PET_UNLOCK_TYPE.TRANSFORM , 20);
        g_mapPetInfo[PET_ID.PET_DEER]    = new PetAniInfo(PET_ID.PET_DEER         ,   "deer"     ,5000   , new List<int> { }                                     , PET_UNLOCK_TYPE.TRANSFORM , 40);

        // GOLDENPIG is the sole GEM entry and is inserted last, so under insertion-order
        // enumeration it receives the highest sequence number.
        g_mapPetInfo[PET_ID.PET_GOLDENPIG]    = new PetAniInfo(PET_ID.PET_GOLDENPIG         ,   "goldenpig"     ,1000   , new List<int> { }                              , PET_UNLOCK_TYPE.GEM , 0);

        // Numbering begins at 2, so the first pet enumerated gets 2 and the next 3; with the 71
        // distinct keys above, the last one gets 72.
        int i = 2;
        // Dictionary does not promise an enumeration order. On a table built only by additions, as
        // here, the standard .NET implementation returns insertion order, giving DOG 2, CAT 3, PIG
        // 4; removing an entry before this loop could change that order.
        foreach( var Pet in g_mapPetInfo)
        {
            // Writing a field of the value through the indexer getter does not add, remove or
            // replace a key, so the dictionary stays unchanged and the foreach continues without
            // an InvalidOperationException; Pet.Value.sequence would reach the same object.
            g_mapPetInfo[Pet.Key].sequence = i;
            i++;
        }

    }
    /// <summary>
    /// Rebuilds g_mapMapInfo; every map uses UNLOCK_TYPE.TOTAL, and the entries differ only in the
    /// three integers and the string.
    /// </summary>
    void _initMap()
    {
        g_mapMapInfo = new Dictionary<MAP_ID,   MapAniInfo>();

        // MapAniInfo arguments are the key, an UNLOCK_TYPE, two integers, a string and a final
        // integer; CITY is the only entry with both middle integers at 0.
        g_mapMapInfo[MAP_ID.MAP_CITY]        = new MapAniInfo(MAP_ID.MAP_CITY,        UNLOCK_TYPE.TOTAL,         0,        0,            "city", 0);

        // JUNGLE is the only map whose final argument is non-zero (60) and the only one with
        // 100000 as its first integer; every later map uses 200000.
        g_mapMapInfo[MAP_ID.MAP_JUNGLE]        = new MapAniInfo(MAP_ID.MAP_JUNGLE,        UNLOCK_TYPE.TOTAL,        100000,    5000,        "jungle", 60);

        g_mapMapInfo[MAP_ID.MAP_SPACECITY] = new MapAniInfo(MAP_ID.MAP_SPACECITY,    UNLOCK_TYPE.TOTAL,         200000,    5000,        "spacecity", 0);


        // Strings here are not always the lowercased enum name: TOWER maps to "infinitetower",
        // TREE to "infinitetree", CANDY to "candycountry" and ARCADE to "arcadetower", so anything
        // matching on the string must use these exact values.
        g_mapMapInfo[MAP_ID.MAP_TOWER]        = new MapAniInfo(MAP_ID.MAP_TOWER,        UNLOCK_TYPE.TOTAL,        200000,    5000,        "infinitetower", 0);

        g_mapMapInfo[MAP_ID.MAP_TREE]        = new MapAniInfo(MAP_ID.MAP_TREE,        UNLOCK_TYPE.TOTAL,         200000,        5000,            "infinitetree", 0);

        g_mapMapInfo[MAP_ID.MAP_CANDY]        = new MapAniInfo(MAP_ID.MAP_CANDY,        UNLOCK_TYPE.TOTAL,        200000,    5000,        "candycountry", 0);

        g_mapMapInfo[MAP_ID.MAP_CEMETERY]    = new MapAniInfo(MAP_ID.MAP_CEMETERY,    UNLOCK_TYPE.TOTAL,        200000,    5000,        "cemetery", 0);
        // The second integer is 5000 for most maps, 15000 for CHINA and WINTER, and 10000 for
        // DESERT, PARK and BEACH.
        g_mapMapInfo[MAP_ID.MAP_CHINA]        = new MapAniInfo(MAP_ID.MAP_CHINA,        UNLOCK_TYPE.TOTAL,        200000,    15000,    "china", 0);
        g_mapMapInfo[MAP_ID.MAP_WINTER]        = new MapAniInfo(MAP_ID.MAP_WINTER,        UNLOCK_TYPE.TOTAL,        200000,    15000,    "winter", 0);
        g_mapMapInfo[MAP_ID.MAP_ARCADE]        = new MapAniInfo(MAP_ID.MAP_ARCADE,        UNLOCK_TYPE.TOTAL,        200000,     5000,        "arcadetower", 0);
        g_mapMapInfo[MAP_ID.MAP_DESERT]        = new MapAniInfo(MAP_ID.MAP_DESERT,        UNLOCK_TYPE.TOTAL,        200000,     10000,    "desert", 0);
        g_mapMapInfo[MAP_ID.MAP_PARK]        = new MapAniInfo(MAP_ID.MAP_PARK,        UNLOCK_TYPE.TOTAL,        200000,     10000,        "park", 0);
        // BEACH is the last map added; no post-pass runs over the map table as it does for pets,
        // so no sequence number is assigned to any map here.
        g_mapMapInfo[MAP_ID.MAP_BEACH]        = new MapAniInfo(MAP_ID.MAP_BEACH,        UNLOCK_TYPE.TOTAL,        200000,     10000,        "beach", 0);
    }
}
