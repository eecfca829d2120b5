/*
 * Holds static game data for the partial Constants class: language and playable-country lists,
 * staff ids, manager level tables, fixture hours, prize money, rating bands and allocation,
 * facility upgrade trees, player ageing and retirement tables, team-aim adjustments, UI colours,
 * two flags and the cup id map. Every field is public, static and not readonly, so any caller can
 * replace or edit an entry at runtime. Within this file the fields initialize top to bottom.
 * Initializers in different partial files have no defined order relative to each other, so a field
 * here that read a non-const static from the other file could see it unset.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Constants
{
    /// <summary>
    /// Locale code mapped to the language's own name for display. Dictionary enumeration order is
    /// not guaranteed, so menus that need a fixed order should sort the entries.
    /// </summary>
    public static Dictionary<string, string> AVAILABLE_LANGUAGES = new Dictionary<string, string>
    {
        { "en_EN", "English" },
        { "es_ES", "Español" },
        { "fr_FR", "Français" },
        { "de_DE", "Deutsch" },
        { "it_IT", "Italiano" },
        { "nl_NL", "Nederlands" },
        { "pt_PT", "Português" },
        { "tr_TR", "Türkçe" }
    };

    /// <summary>
    /// Staff account ids, checked by value. Array membership checks such as Contains or IndexOf
    /// scan the whole array.
    /// </summary>
    public static int[] STAFF_IDS = new int[]
    {
        2,
        3,
        4,
        8,
        9,
        16,
        41,
        67,
        43808,
        49051,
        50659,
        8071005,
        430237,
        520502,
        654661,
        1444089,
        2150248,
        2596984,
        2933715,
        3034117,
        3370947,
        3373068,
        4618999,
        4759491,
        4884559,
        1393808,
        7355409,
        8730415,
        8071005,
        8169915,
        3062483,
        9308449,
        9343493,
        9343429,
        9333467,
        9343352,
        864894,
        7487147,
        10576938,
        11669059,
        14156855,
        10546407
    };

    /// <summary>
    /// Manager point thresholds, one per level, 10 entries to match the 10 levels in
    /// CONST_MANAGER_LEVEL_REWARDS, in ascending order.
    /// </summary>
    public static int[] CONST_MANAGER_LEVEL_POINTS = new int[]
    {
        0,
        100,
        200,
        400,
        600,
        1000,
        2000,
        4000,
        6000,
        10000
    };

    /// <summary>
    /// Reward granted for each manager level, keyed 1 to 10. Cash is 0 at every level, so only
    /// ClubPoints change. Adding a level here without a matching threshold in
    /// CONST_MANAGER_LEVEL_POINTS leaves the two tables out of step.
    /// </summary>
    public static Dictionary<int, ManagerLevelReward> CONST_MANAGER_LEVEL_REWARDS = new Dictionary<int, ManagerLevelReward>
    {
        { 1, new ManagerLevelReward { ClubPoints = 10, Cash = 0 } },
        { 2, new ManagerLevelReward { ClubPoints = 4, Cash = 0 } },
        { 3, new ManagerLevelReward { ClubPoints = 6, Cash = 0 } },
        { 4, new ManagerLevelReward { ClubPoints = 8, Cash = 0 } },
        { 5, new ManagerLevelReward { ClubPoints = 10, Cash = 0 } },
        { 6, new ManagerLevelReward { ClubPoints = 12, Cash = 0 } },
        { 7, new ManagerLevelReward { ClubPoints = 14, Cash = 0 } },
        { 8, new ManagerLevelReward { ClubPoints = 16, Cash = 0 } },
        { 9, new ManagerLevelReward { ClubPoints = 18, Cash = 0 } },
        { 10, new ManagerLevelReward { ClubPoints = 20, Cash = 0 } }
    };

    /// <summary>
    /// ReasonTextKey is a string lookup key. Renaming it means updating whatever text table holds
    /// "won-game".
    /// </summary>
    public static ManagerPointAward CONST_MANAGER_REWARD_WIN_MATCH = new ManagerPointAward
    {
        ReasonTextKey = "won-game",
        ManagerPoints = 50
    };

    /// <summary>
    /// Worth twice the points of a match win (100 against 50).
    /// </summary>
    public static ManagerPointAward CONST_MANAGER_REWARD_WON_TROPHY = new ManagerPointAward
    {
        ReasonTextKey = "CompetitionWinners",
        ManagerPoints = 100
    };

    /// <summary>
    /// Kick-off hours in ascending order. Hour 13 is not in the list.
    /// </summary>
    public static int[] CONST_FIXTURE_HOURS = new int[]
    {
        12,
        14,
        15,
        16,
        17,
        18,
        19,
        20,
        21,
        22,
        23,
        24
    };

    /// <summary>
    /// One amount per continental slot. There are four entries, matching the four ContinentalCup
    /// rows with ids "0" to "3" in CUP_DATA_ID_MAP. Each is 10,000,000, so summing more than 214 of
    /// them in an int overflows, since 215 × 10,000,000 exceeds int.MaxValue (2,147,483,647).
    /// </summary>
    public static int[] CONST_CONTINENTAL_CUP_PRIZE_MONEY = new int[]
    {
        10000000,
        10000000,
        10000000,
        10000000
    };

    /// <summary>
    /// Six rating bands. The first two are ten points wide and the rest five. The count matches the
    /// six inner groups used per key in the peak and decline age tables.
    /// </summary>
    public static string[] CONST_RATING_BANDING_NAMES = new string[]
    {
        "60-69",
        "70-79",
        "80-84",
        "85-89",
        "90-94",
        "95-99"
    };

    /// <summary>
    /// Potential rating mapped to an allocation count, keys descending from the top rating. Keys
    /// must stay distinct: a clash throws while Constants initializes and makes the whole class
    /// unusable.
    /// </summary>
    public static Dictionary<int, int> CONST_POTENTIAL_RATING_ALLOCATION_GUIDE = new Dictionary<int, int>
    {
        { CONST_PLAYER_MAX_RATING, 0 },
        { 98, 0 },
        { 97, 1 },
        { 96, 1 },
        { 95, 2 },
        { 94, 3 },
        { 93, 3 },
        { 92, 7 },
        { 91, 14 },
        { 90, 21 },
        { 89, 38 },
        { 88, 59 },
        { 87, 87 },
        { 86, 102 },
        { 85, 142 }
    };

    /// <summary>
    /// Country codes that get an extra cup. Every code here also appears in
    /// g_countrydata_playable_list.
    /// </summary>
    public static List<string> CONST_EXTRA_CUP_COUNTRY_CODES = new List<string>
    {
        "ENG",
        "FRA",
        "SCO",
        "POR"
    };

    /// <summary>
    /// Facility upgrade trees, keyed by facility type: 1 is the youth academy, 2 the training
    /// ground, 0 the stadium and 4 the scouting network, as the sprite folders and text keys show.
    /// Key order in the initializer does not matter for lookups. Each tree holds branches, and each
    /// branch holds a list of unlockables. In every FacilityUnlockable the second argument runs
    /// from 1 to 4 down a branch, so new entries should keep that ordering. Every Resources.Load
    /// here runs once, the first time anything in Constants is touched. That first touch must
    /// therefore happen on Unity's main thread, after the engine has started. Resources.Load
    /// returns null when a path does not exist, so a renamed sprite file leaves a null sprite here
    /// instead of raising an error.
    /// </summary>
    public static Dictionary<int, FacilityTree> CONST_FACILITY_TECH_TREES = new Dictionary<int, FacilityTree>
    {
        {
            1,
            new FacilityTree(new List<FacilityBranch>
            {
                new FacilityBranch("potential-rating", new List<FacilityUnlockable>
                {
                    new FacilityUnlockable(38, 1, "academy-network", "academy-network-desc", 1, 2, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("academy-network-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/youth/academynetwork")),
                    new FacilityUnlockable(39, 2, "academy-position-gk", "academy-position-gk-desc", 1, 5, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("academy-position-gk-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/youth/gkcoach")),
                    new FacilityUnlockable(40, 2, "academy-position-d", "academy-position-d-desc", 1, 5, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("academy-position-d-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/youth/defendspecial")),
                    new FacilityUnlockable(41, 2, "academy-position-m", "academy-position-m-desc", 1, 5, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("academy-position-m-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/youth/midcoach")),
                    new FacilityUnlockable(42, 2, "academy-position-a", "academy-position-a-desc", 1, 5, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("academy-position-a-benefit-1")
                    }, Resources.Load<Sprite>("TechTrees/youth/strikerspecial")),
                    new FacilityUnlockable(43, 3, "academy-potential-player", "academy-potential-player-desc", 10, 1, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("academy-potential-player-benefit-1a", 1)
                    }, Resources.Load<Sprite>("TechTrees/youth/starplayer"))
                }),
                new FacilityBranch("starting-attributes", new List<FacilityUnlockable>
                {
                    new FacilityUnlockable(44, 1, "academy-size", "academy-size-desc", 1, 2, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("academy-size-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/youth/academysize")),
                    new FacilityUnlockable(45, 2, "academy-technical-specialist", "academy-technical-specialist-desc", 1, 5, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("academy-technical-specialist-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/youth/technicalspecialist")),
                    new FacilityUnlockable(46, 2, "academy-physical-specialist", "academy-physical-specialist-desc", 1, 5, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("academy-physical-specialist-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/youth/physicalspecialist")),
                    new FacilityUnlockable(47, 2, "academy-mentality-specialist", "academy-mentality-specialist-desc", 1, 5, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("academy-mentality-specialist-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/youth/mentalspecial")),
                    new FacilityUnlockable(48, 3, "academy-youth-boost", "academy-youth-boost-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("academy-youth-boost-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/youth/contractnegotiate"))
                })
            })
        },
        {
            2,
            new FacilityTree(new List<FacilityBranch>
            {
                new FacilityBranch("attacking", new List<FacilityUnlockable>
                {
                    new FacilityUnlockable(2, 1, "set-pieces", "set-pieces-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "set-pieces"),
                        new FacilityBenefit("training-benefit", "attr-penalties"),
                        new FacilityBenefit("training-benefit", "attr-freekicks"),
                        new FacilityBenefit("training-benefit", "attr-corners")
                    }, Resources.Load<Sprite>("TechTrees/Training/setpiece")),
                    new FacilityUnlockable(3, 2, "technical-training", "technical-training-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "technical-training"),
                        new FacilityBenefit("training-benefit", "attr-control"),
                        new FacilityBenefit("training-benefit", "attr-creativity")
                    }, Resources.Load<Sprite>("TechTrees/Training/technical")),
                    new FacilityUnlockable(4, 3, "shooting", "shooting-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "shooting"),
                        new FacilityBenefit("training-benefit", "attr-finishing"),
                        new FacilityBenefit("training-benefit", "attr-longshots"),
                        new FacilityBenefit("training-benefit", "attr-composure")
                    }, Resources.Load<Sprite>("TechTrees/Training/shooting")),
                    new FacilityUnlockable(5, 3, "passing", "passing-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "passing"),
                        new FacilityBenefit("training-benefit", "attr-crossing"),
                        new FacilityBenefit("training-benefit", "attr-passing"),
                        new FacilityBenefit("training-benefit", "attr-longPassing")
                    }, Resources.Load<Sprite>("TechTrees/Training/passing")),
                    new FacilityUnlockable(6, 3, "dribbling", "dribbling-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "dribbling"),
                        new FacilityBenefit("training-benefit", "attr-movement"),
                        new FacilityBenefit("training-benefit", "attr-dribbling"),
                        new FacilityBenefit("training-benefit", "attr-flair"),
                        new FacilityBenefit("training-benefit", "attr-pace")
                    }, Resources.Load<Sprite>("TechTrees/Training/dribbling")),
                    new FacilityUnlockable(7, 4, "attacking-boost", "attacking-boost-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-boost-benefit-desc", "attacking")
                    }, Resources.Load<Sprite>("TechTrees/Training/bestattack"))
                }),
                new FacilityBranch("defending", new List<FacilityUnlockable>
                {
                    new FacilityUnlockable(8, 1, "positioning", "positioning-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "positioning"),
                        new FacilityBenefit("training-benefit", "attr-positioning")
                    }, Resources.Load<Sprite>("TechTrees/Training/positioning")),
                    new FacilityUnlockable(9, 2, "tackling", "tackling-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "tackling"),
                        new FacilityBenefit("training-benefit", "attr-tackling"),
                        new FacilityBenefit("training-benefit", "attr-aggression")
                    }, Resources.Load<Sprite>("TechTrees/Training/tackling")),
                    new FacilityUnlockable(10, 3, "art-of-defending", "art-of-defending-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "art-of-defending"),
                        new FacilityBenefit("training-benefit", "attr-marking"),
                        new FacilityBenefit("training-benefit", "attr-composure"),
                        new FacilityBenefit("training-benefit", "attr-concentration")
                    }, Resources.Load<Sprite>("TechTrees/Training/artofdefending")),
                    new FacilityUnlockable(11, 3, "defending-characteristics", "defending-characteristics-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "defending-characteristics"),
                        new FacilityBenefit("training-benefit", "attr-positioning"),
                        new FacilityBenefit("training-benefit", "attr-aerialAbility"),
                        new FacilityBenefit("training-benefit", "attr-strength")
                    }, Resources.Load<Sprite>("TechTrees/Training/defendingcharacteristics")),
                    new FacilityUnlockable(12, 3, "advanced-goalkeeping", "advanced-goalkeeping-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "advanced-goalkeeping"),
                        new FacilityBenefit("training-benefit", "attr-commandOfArea"),
                        new FacilityBenefit("training-benefit", "attr-oneOnOnes"),
                        new FacilityBenefit("training-benefit", "attr-distribution"),
                        new FacilityBenefit("training-benefit", "attr-shotStopping")
                    }, Resources.Load<Sprite>("TechTrees/Training/goalkeeping")),
                    new FacilityUnlockable(13, 4, "defending-boost", "defending-boost-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-boost-benefit-desc", "defending")
                    }, Resources.Load<Sprite>("TechTrees/Training/bestdefending"))
                }),
                new FacilityBranch("physical", new List<FacilityUnlockable>
                {
                    new FacilityUnlockable(14, 1, "laps-of-the-pitch", "laps-of-the-pitch-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "laps-of-the-pitch"),
                        new FacilityBenefit("training-benefit", "attr-stamina")
                    }, Resources.Load<Sprite>("TechTrees/Training/lapsofthepitch")),
                    new FacilityUnlockable(15, 2, "bleep-test", "bleep-test-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "bleep-test"),
                        new FacilityBenefit("training-benefit", "attr-workrate")
                    }, Resources.Load<Sprite>("TechTrees/Training/bleeptest")),
                    new FacilityUnlockable(16, 3, "weights", "weights-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "weights"),
                        new FacilityBenefit("training-benefit", "attr-strength")
                    }, Resources.Load<Sprite>("TechTrees/Training/weights")),
                    new FacilityUnlockable(17, 3, "jumping", "jumping-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "jumping"),
                        new FacilityBenefit("training-benefit", "attr-aerialAbility")
                    }, Resources.Load<Sprite>("TechTrees/Training/jumping")),
                    new FacilityUnlockable(18, 3, "shuttle-runs", "shuttle-runs-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-drill-benefit-desc", "shuttle-runs"),
                        new FacilityBenefit("training-benefit", "attr-pace")
                    }, Resources.Load<Sprite>("TechTrees/Training/shuttleruns")),
                    new FacilityUnlockable(CONST_FACILITY_TRAINING_GROUND_PHYSICAL_BOOST, 4, "physical-boost", "physical-boost-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("training-boost-benefit-desc", "physical-boost")
                    }, Resources.Load<Sprite>("TechTrees/Training/bestfitness"))
                })
            })
        },
        {
            0,
            new FacilityTree(new List<FacilityBranch>
            {
                new FacilityBranch("revenue", new List<FacilityUnlockable>
                {
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_CLUB_SHOP, 1, "stadium-club-shop", "stadium-club-shop-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-club-shop-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/clubshop")),
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_FRANCHISING, 2, "stadium-franchising", "stadium-franchising-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-franchising-benefit-1", 1),
                        new FacilityBenefit("stadium-franchising-benefit-2", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/franchising")),
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_HOSPITALITY, 2, "stadium-hospitality", "stadium-hospitality-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-hospitality-benefit-1", 1),
                        new FacilityBenefit("stadium-hospitality-benefit-2", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/hospitality")),
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_CLUB_CHANNEL, 3, "stadium-club-channel", "stadium-club-channel-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-club-channel-benefit-1", 1),
                        new FacilityBenefit("stadium-club-channel-benefit-2", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/clubchannel")),
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_CORPORATE_HOSPITALITY, 3, "stadium-corporate-hospitality", "stadium-corporate-hospitality-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-corporate-hospitality-benefit-1", 1),
                        new FacilityBenefit("stadium-corporate-hospitality-benefit-2", 1),
                        new FacilityBenefit("stadium-corporate-hospitality-benefit-3", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/corporatehosp")),
                    new FacilityUnlockable(60, 4, "stadium-global-branding", "stadium-global-branding-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-global-branding-benefit-1", 1),
                        new FacilityBenefit("stadium-global-branding-benefit-2", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/global"))
                }),
                new FacilityBranch("maintenance", new List<FacilityUnlockable>
                {
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_REDEVELOPMENT, 1, "stadium-redevelopment", "stadium-redevelopment-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("build-time", 10)
                    }, Resources.Load<Sprite>("TechTrees/stadium/redevelopment")),
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_MEDICAL_CENTRE, 2, "stadium-medical-centre", "stadium-medical-centre-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-medical-centre-benefit-1", 1),
                        new FacilityBenefit("stadium-medical-centre-benefit-2", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/med")),
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_ACCESSIBILITY, 2, "stadium-accessibility", "stadium-accessibility-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-accessibility-benefit-1", 1),
                        new FacilityBenefit("stadium-accessibility-benefit-2", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/access")),
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_ADVANCED_MEDICAL_CENTRE, 3, "stadium-advanced-medical-centre", "stadium-advanced-medical-centre-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-advanced-medical-centre-benefit-1", 1),
                        new FacilityBenefit("stadium-advanced-medical-centre-benefit-2", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/advancedmed")),
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_GROUNDSMAN, 3, "stadium-groundsman", "stadium-groundsman-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-groundsman-benefit-1", 1),
                        new FacilityBenefit("stadium-groundsman-benefit-2", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/groundskeeper")),
                    new FacilityUnlockable(66, 4, "stadium-modernisation", "stadium-modernisation-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-modernisation-benefit-1", 1),
                        new FacilityBenefit("stadium-modernisation-benefit-2", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/modernisation"))
                }),
                new FacilityBranch("home-advantage", new List<FacilityUnlockable>
                {
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_HOME_TURF, 1, "stadium-home-turf", "stadium-home-turf-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-home-turf-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/hometurf")),
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_SUPERIOR_CHANGING_ROOM, 2, "stadium-superior-changing-room", "stadium-superior-changing-room-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-superior-changing-room-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/changingroom")),
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_12TH_MAN, 2, "stadium-12th-man", "stadium-12th-man-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-12th-man-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/12thman")),
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_FORTRESS, 3, "stadium-fortress", "stadium-fortress-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-fortress-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/fortress")),
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_WALL_OF_SOUND, 3, "stadium-wall-of-sound", "stadium-wall-of-sound-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("stadium-wall-of-sound-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/wallofsound")),
                    new FacilityUnlockable(CONST_FACILITY_STADIUM_AWAY_DAYS, 4, "stadium-away-days", "stadium-away-days-desc", 1, 3, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("away-game", 1),
                        new FacilityBenefit("stadium-superior-changing-room-benefit-1", 1),
                        new FacilityBenefit("stadium-12th-man-benefit-1", 1),
                        new FacilityBenefit("stadium-away-days-benefit-2", 1)
                    }, Resources.Load<Sprite>("TechTrees/stadium/awaydays"))
                })
            })
        },
        {
            4,
            new FacilityTree(new List<FacilityBranch>
            {
                new FacilityBranch("networking", new List<FacilityUnlockable>
                {
                    new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_CONTINENTAL_NETWORK, 1, "scouting-continental-network", "scouting-continental-network-desc", 1, 2, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("scouting-continental-network-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/Scout/continentalnetwork")),
                    new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_SQUAD_SELECTIONS, 2, "scouting-squad-selections", "scouting-squad-selections-desc", 1, 1, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("scouting-squad-selections-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/Scout/squadselection")),
                    new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_EFFICIENT, 3, "scouting-efficient", "scouting-efficient-desc", 1, 4, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("scouting-efficient-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/Scout/efficient")),
                    new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_POSITION_SELECTIONS, 3, "scouting-position-selections", "scouting-position-selections-desc", 1, 2, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("scouting-position-selections-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/Scout/positions")),
                    new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_ATTRIBUTES_SELECTIONS, 3, "scouting-attributes-selections", "scouting-attributes-selections-desc", 1, 2, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("scouting-attributes-selections-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/Scout/attributes")),
                    new FacilityUnlockable(80, 4, "scouting-world-network", "scouting-world-network-desc", 10, 1, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("scouting-world-network-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/Scout/worldnetwork"))
                }),
                new FacilityBranch("staff", new List<FacilityUnlockable>
                {
                    new FacilityUnlockable(81, 1, "scouting-report-size", "scouting-report-size-desc", 1, 2, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("scouting-report-size-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/Scout/reportsize")),
                    new FacilityUnlockable(82, 2, "scouting-number-scouts", "scouting-number-scouts-desc", 1, 2, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("scouting-number-scouts-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/Scout/numberscouts")),
                    new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_YOUTH_SPECIALIST, 3, "scouting-youth-specialist", "scouting-youth-specialist-desc", 1, 5, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("scouting-youth-specialist-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/Scout/youth")),
                    new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_SENIOR_SPECIALIST, 3, "scouting-senior-specialist", "scouting-senior-specialist-desc", 1, 5, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("scouting-senior-specialist-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/Scout/senior")),
                    new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_ABILITY_JUDGER, 3, "scouting-ability-judger", "scouting-ability-judger-desc", 1, 5, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("scouting-ability-judger-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/Scout/abilityjudge")),
                    new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_EXTRA_RESULTS, 4, "scouting-extra-results", "scouting-extra-results-desc", 1, 2, new List<FacilityBenefit>
                    {
                        new FacilityBenefit("scouting-extra-results-benefit-1", 1)
                    }, Resources.Load<Sprite>("TechTrees/Scout/extraresults"))
                })
            })
        }
    };

    /// <summary>
    /// Two tables keyed by age as a string, from "20" to "40", plus "40+". There is no key below
    /// "20", so the indexer throws KeyNotFoundException for younger ages. Ages over 40 must be
    /// mapped to "40+" by the caller, because "41" and above are absent. Each age holds four
    /// values.
    /// </summary>
    public static List<Dictionary<string, int[]>> CONST_RATING_DECREASE_CHANCE = new List<Dictionary<string, int[]>>
    {
        new Dictionary<string, int[]>
        {
            { "20", new int[] { 0, 0, 0, 1 } },
            { "21", new int[] { 0, 0, 0, 1 } },
            { "22", new int[] { 0, 0, 0, 1 } },
            { "23", new int[] { 0, 0, 1, 1 } },
            { "24", new int[] { 0, 0, 1, 1 } },
            { "25", new int[] { 0, 0, 1, 1 } },
            { "26", new int[] { 0, 0, 1, 1 } },
            { "27", new int[] { 0, 0, 1, 1 } },
            { "28", new int[] { 0, 0, 1, 1 } },
            { "29", new int[] { 0, 1, 1, 1 } },
            { "30", new int[] { 0, 1, 1, 1 } },
            { "31", new int[] { 0, 1, 1, 1 } },
            { "32", new int[] { 0, 1, 1, 1 } },
            { "33", new int[] { 0, 1, 1, 2 } },
            { "34", new int[] { 0, 1, 1, 2 } },
            { "35", new int[] { 0, 1, 1, 2 } },
            { "36", new int[] { 0, 1, 1, 2 } },
            { "37", new int[] { 0, 1, 1, 2 } },
            { "38", new int[] { 0, 1, 1, 2 } },
            { "39", new int[] { 0, 1, 1, 2 } },
            { "40", new int[] { 0, 1, 1, 2 } },
            { "40+", new int[] { 0, 1, 1, 2 } }
        },
        new Dictionary<string, int[]>
        {
            { "20", new int[] { 0, 0, 0, 1 } },
            { "21", new int[] { 0, 1, 1, 1 } },
            { "22", new int[] { 0, 0, 0, 1 } },
            { "23", new int[] { 0, 1, 1, 1 } },
            { "24", new int[] { 0, 1, 1, 1 } },
            { "25", new int[] { 0, 1, 1, 1 } },
            { "26", new int[] { 0, 0, 1, 2 } },
            { "27", new int[] { 0, 0, 1, 2 } },
            { "28", new int[] { 0, 0, 1, 2 } },
            { "29", new int[] { 0, 1, 1, 2 } },
            { "30", new int[] { 0, 1, 1, 2 } },
            { "31", new int[] { 0, 1, 1, 2 } },
            { "32", new int[] { 0, 1, 1, 2 } },
            { "33", new int[] { 1, 1, 1, 2 } },
            { "34", new int[] { 1, 1, 1, 2 } },
            { "35", new int[] { 1, 1, 1, 2 } },
            { "36", new int[] { 1, 1, 1, 2 } },
            { "37", new int[] { 1, 1, 1, 2 } },
            { "38", new int[] { 1, 1, 1, 2 } },
            { "39", new int[] { 1, 1, 1, 2 } },
            { "40", new int[] { 1, 1, 1, 2 } },
            { "40+", new int[] { 1, 1, 1, 2 } }
        }
    };

    /// <summary>
    /// Per key: one leading value, then a pair of numbers for each rating range. The range keys are
    /// the exact strings "[60-89]" and "[90-99]", so a lookup must build exactly those strings,
    /// brackets included. In every pair the first number is no larger than the second.
    /// </summary>
    public static Dictionary<int, PlayerRetirementData> CONST_PLAYER_RETIREMENT_DATA = new Dictionary<int, PlayerRetirementData>
    {
        { 1, new PlayerRetirementData(36, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 42 } },
            { "[90-99]", new int[] { 33, 42 } }
        }) },
        { 10, new PlayerRetirementData(36, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 40 } },
            { "[90-99]", new int[] { 34, 40 } }
        }) },
        { 11, new PlayerRetirementData(36, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 38 } },
            { "[90-99]", new int[] { 33, 38 } }
        }) },
        { 12, new PlayerRetirementData(36, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 40 } },
            { "[90-99]", new int[] { 33, 40 } }
        }) },
        { 13, new PlayerRetirementData(36, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 40 } },
            { "[90-99]", new int[] { 35, 40 } }
        }) },
        { 14, new PlayerRetirementData(36, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 40 } },
            { "[90-99]", new int[] { 35, 40 } }
        }) },
        { 20, new PlayerRetirementData(36, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 40 } },
            { "[90-99]", new int[] { 34, 38 } }
        }) },
        { 21, new PlayerRetirementData(36, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 40 } },
            { "[90-99]", new int[] { 34, 38 } }
        }) },
        { 22, new PlayerRetirementData(35, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 38 } },
            { "[90-99]", new int[] { 33, 38 } }
        }) },
        { 23, new PlayerRetirementData(35, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 38 } },
            { "[90-99]", new int[] { 33, 38 } }
        }) },
        { 24, new PlayerRetirementData(36, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 40 } },
            { "[90-99]", new int[] { 33, 40 } }
        }) },
        { 25, new PlayerRetirementData(35, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 34, 39 } },
            { "[90-99]", new int[] { 35, 37 } }
        }) },
        { 27, new PlayerRetirementData(35, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 38 } },
            { "[90-99]", new int[] { 34, 37 } }
        }) },
        { 28, new PlayerRetirementData(36, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 41 } },
            { "[90-99]", new int[] { 35, 39 } }
        }) },
        { 40, new PlayerRetirementData(36, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 41 } },
            { "[90-99]", new int[] { 33, 39 } }
        }) },
        { 41, new PlayerRetirementData(36, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 41 } },
            { "[90-99]", new int[] { 33, 39 } }
        }) },
        { 42, new PlayerRetirementData(35, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 38 } },
            { "[90-99]", new int[] { 34, 37 } }
        }) },
        { 43, new PlayerRetirementData(36, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 41 } },
            { "[90-99]", new int[] { 35, 39 } }
        }) },
        { 44, new PlayerRetirementData(36, new Dictionary<string, int[]>
        {
            { "[60-89]", new int[] { 33, 40 } },
            { "[90-99]", new int[] { 35, 38 } }
        }) }
    };

    /// <summary>
    /// Per key, six groups of [age, value] pairs. The key set matches CONST_PLAYER_RETIREMENT_DATA
    /// and CONST_PLAYER_DECLINE_AGE_DATA, so a key added to one table needs the others too. Groups
    /// differ in length and need not cover consecutive ages; key 20's fifth group, for example,
    /// skips age 27. Callers must use each group's actual length rather than assume a fixed span.
    /// In key 1's first group the second values add up to 11+11+21+33+43+41+26+13 = 199.
    /// </summary>
    public static Dictionary<int, int[][][]> CONST_PLAYER_PEAK_AGE_DATA = new Dictionary<int, int[][][]>
    {
        { 1, new int[][][] {
            new int[][] { new int[] { 25, 11 }, new int[] { 26, 11 }, new int[] { 27, 21 }, new int[] { 28, 33 }, new int[] { 29, 43 }, new int[] { 30, 41 }, new int[] { 31, 26 }, new int[] { 32, 13 } },
            new int[][] { new int[] { 25, 11 }, new int[] { 26, 11 }, new int[] { 27, 21 }, new int[] { 28, 33 }, new int[] { 29, 43 }, new int[] { 30, 41 }, new int[] { 31, 26 }, new int[] { 32, 13 } },
            new int[][] { new int[] { 25, 5 }, new int[] { 26, 17 }, new int[] { 27, 27 }, new int[] { 28, 31 }, new int[] { 29, 17 }, new int[] { 30, 19 }, new int[] { 31, 7 }, new int[] { 32, 3 } },
            new int[][] { new int[] { 25, 9 }, new int[] { 26, 17 }, new int[] { 27, 18 }, new int[] { 28, 22 }, new int[] { 29, 32 }, new int[] { 30, 18 }, new int[] { 31, 9 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 26, 1 }, new int[] { 27, 1 }, new int[] { 28, 3 }, new int[] { 29, 4 }, new int[] { 30, 3 }, new int[] { 31, 3 }, new int[] { 32, 1 } },
            new int[][] { new int[] { 26, 1 }, new int[] { 27, 1 }, new int[] { 28, 3 }, new int[] { 29, 4 }, new int[] { 30, 3 }, new int[] { 31, 3 }, new int[] { 32, 1 } }
        }},
        { 10, new int[][][] {
            new int[][] { new int[] { 25, 9 }, new int[] { 26, 16 }, new int[] { 27, 26 }, new int[] { 28, 27 }, new int[] { 29, 44 }, new int[] { 30, 39 }, new int[] { 31, 8 } },
            new int[][] { new int[] { 25, 9 }, new int[] { 26, 16 }, new int[] { 27, 26 }, new int[] { 28, 27 }, new int[] { 29, 44 }, new int[] { 30, 39 }, new int[] { 31, 8 } },
            new int[][] { new int[] { 25, 16 }, new int[] { 26, 40 }, new int[] { 27, 48 }, new int[] { 28, 57 }, new int[] { 29, 34 }, new int[] { 30, 27 }, new int[] { 31, 5 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 24, 1 }, new int[] { 25, 12 }, new int[] { 26, 23 }, new int[] { 27, 27 }, new int[] { 28, 30 }, new int[] { 29, 18 }, new int[] { 30, 14 }, new int[] { 31, 2 } },
            new int[][] { new int[] { 26, 1 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 4 }, new int[] { 30, 5 }, new int[] { 31, 1 } },
            new int[][] { new int[] { 26, 1 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 4 }, new int[] { 30, 5 }, new int[] { 31, 1 } }
        }},
        { 11, new int[][][] {
            new int[][] { new int[] { 25, 4 }, new int[] { 26, 11 }, new int[] { 27, 13 }, new int[] { 28, 19 }, new int[] { 29, 20 }, new int[] { 30, 16 }, new int[] { 31, 2 } },
            new int[][] { new int[] { 25, 4 }, new int[] { 26, 11 }, new int[] { 27, 13 }, new int[] { 28, 19 }, new int[] { 29, 20 }, new int[] { 30, 16 }, new int[] { 31, 2 } },
            new int[][] { new int[] { 24, 1 }, new int[] { 25, 13 }, new int[] { 26, 18 }, new int[] { 27, 24 }, new int[] { 28, 17 }, new int[] { 29, 17 }, new int[] { 30, 5 }, new int[] { 31, 5 } },
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 7 }, new int[] { 27, 12 }, new int[] { 28, 9 }, new int[] { 29, 3 }, new int[] { 30, 3 }, new int[] { 31, 1 } },
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 10 }, new int[] { 27, 25 }, new int[] { 28, 100 }, new int[] { 29, 25 }, new int[] { 30, 10 }, new int[] { 31, 3 } },
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 10 }, new int[] { 27, 25 }, new int[] { 28, 100 }, new int[] { 29, 25 }, new int[] { 30, 10 }, new int[] { 31, 3 } }
        }},
        { 12, new int[][][] {
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 10 }, new int[] { 27, 25 }, new int[] { 28, 100 }, new int[] { 29, 25 }, new int[] { 30, 10 }, new int[] { 31, 3 } },
            new int[][] { new int[] { 26, 3 }, new int[] { 27, 10 }, new int[] { 28, 25 }, new int[] { 29, 100 }, new int[] { 30, 25 }, new int[] { 31, 10 }, new int[] { 32, 3 } },
            new int[][] { new int[] { 27, 3 }, new int[] { 28, 10 }, new int[] { 29, 25 }, new int[] { 30, 100 }, new int[] { 31, 25 }, new int[] { 32, 10 } },
            new int[][] { new int[] { 27, 3 }, new int[] { 28, 10 }, new int[] { 29, 25 }, new int[] { 30, 100 }, new int[] { 31, 25 }, new int[] { 32, 10 } },
            new int[][] { new int[] { 27, 3 }, new int[] { 28, 10 }, new int[] { 29, 25 }, new int[] { 30, 100 }, new int[] { 31, 25 }, new int[] { 32, 10 } },
            new int[][] { new int[] { 27, 3 }, new int[] { 28, 10 }, new int[] { 29, 25 }, new int[] { 30, 100 }, new int[] { 31, 25 }, new int[] { 32, 10 } }
        }},
        { 13, new int[][][] {
            new int[][] { new int[] { 24, 1 }, new int[] { 25, 5 }, new int[] { 26, 8 }, new int[] { 27, 8 }, new int[] { 28, 12 }, new int[] { 29, 19 }, new int[] { 30, 18 }, new int[] { 31, 2 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 24, 1 }, new int[] { 25, 5 }, new int[] { 26, 8 }, new int[] { 27, 8 }, new int[] { 28, 12 }, new int[] { 29, 19 }, new int[] { 30, 18 }, new int[] { 31, 2 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 25, 16 }, new int[] { 26, 20 }, new int[] { 27, 40 }, new int[] { 28, 35 }, new int[] { 29, 20 }, new int[] { 30, 8 }, new int[] { 31, 3 }, new int[] { 32, 1 } },
            new int[][] { new int[] { 24, 1 }, new int[] { 25, 6 }, new int[] { 26, 9 }, new int[] { 27, 5 }, new int[] { 28, 20 }, new int[] { 29, 14 }, new int[] { 30, 11 }, new int[] { 31, 2 } },
            new int[][] { new int[] { 26, 6 }, new int[] { 27, 9 }, new int[] { 28, 5 }, new int[] { 29, 20 }, new int[] { 30, 14 }, new int[] { 31, 11 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 26, 6 }, new int[] { 27, 9 }, new int[] { 28, 5 }, new int[] { 29, 20 }, new int[] { 30, 14 }, new int[] { 31, 11 }, new int[] { 32, 2 } }
        }},
        { 14, new int[][][] {
            new int[][] { new int[] { 25, 4 }, new int[] { 26, 10 }, new int[] { 27, 6 }, new int[] { 28, 10 }, new int[] { 29, 7 }, new int[] { 30, 13 }, new int[] { 31, 2 } },
            new int[][] { new int[] { 25, 4 }, new int[] { 26, 10 }, new int[] { 27, 6 }, new int[] { 28, 10 }, new int[] { 29, 7 }, new int[] { 30, 13 }, new int[] { 31, 2 } },
            new int[][] { new int[] { 25, 7 }, new int[] { 26, 22 }, new int[] { 27, 23 }, new int[] { 28, 19 }, new int[] { 29, 17 }, new int[] { 30, 4 }, new int[] { 31, 4 } },
            new int[][] { new int[] { 25, 8 }, new int[] { 26, 6 }, new int[] { 27, 17 }, new int[] { 28, 11 }, new int[] { 29, 12 }, new int[] { 30, 7 }, new int[] { 31, 3 } },
            new int[][] { new int[] { 25, 8 }, new int[] { 26, 6 }, new int[] { 27, 17 }, new int[] { 28, 11 }, new int[] { 29, 12 }, new int[] { 30, 7 }, new int[] { 31, 3 } },
            new int[][] { new int[] { 25, 8 }, new int[] { 26, 6 }, new int[] { 27, 17 }, new int[] { 28, 11 }, new int[] { 29, 12 }, new int[] { 30, 7 }, new int[] { 31, 3 } }
        }},
        { 20, new int[][][] {
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 8 }, new int[] { 27, 15 }, new int[] { 28, 17 }, new int[] { 29, 16 }, new int[] { 30, 23 }, new int[] { 31, 4 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 8 }, new int[] { 27, 15 }, new int[] { 28, 17 }, new int[] { 29, 16 }, new int[] { 30, 23 }, new int[] { 31, 4 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 25, 21 }, new int[] { 26, 17 }, new int[] { 27, 31 }, new int[] { 28, 25 }, new int[] { 29, 26 }, new int[] { 30, 11 }, new int[] { 31, 2 }, new int[] { 32, 1 } },
            new int[][] { new int[] { 25, 13 }, new int[] { 26, 12 }, new int[] { 27, 25 }, new int[] { 28, 14 }, new int[] { 29, 16 }, new int[] { 30, 9 }, new int[] { 31, 4 }, new int[] { 32, 1 } },
            new int[][] { new int[] { 26, 1 }, new int[] { 28, 1 }, new int[] { 29, 3 }, new int[] { 30, 1 }, new int[] { 31, 1 } },
            new int[][] { new int[] { 28, 1 }, new int[] { 29, 3 }, new int[] { 30, 1 }, new int[] { 31, 1 } }
        }},
        { 21, new int[][][] {
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 10 }, new int[] { 27, 25 }, new int[] { 28, 100 }, new int[] { 29, 25 }, new int[] { 30, 10 }, new int[] { 31, 3 } },
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 10 }, new int[] { 27, 25 }, new int[] { 28, 100 }, new int[] { 29, 25 }, new int[] { 30, 10 }, new int[] { 31, 3 } },
            new int[][] { new int[] { 26, 3 }, new int[] { 27, 10 }, new int[] { 28, 25 }, new int[] { 29, 100 }, new int[] { 30, 25 }, new int[] { 31, 10 }, new int[] { 32, 3 } },
            new int[][] { new int[] { 27, 3 }, new int[] { 28, 10 }, new int[] { 29, 25 }, new int[] { 30, 100 }, new int[] { 31, 25 }, new int[] { 32, 10 }, new int[] { 33, 3 } },
            new int[][] { new int[] { 28, 3 }, new int[] { 29, 10 }, new int[] { 30, 25 }, new int[] { 31, 100 }, new int[] { 32, 25 }, new int[] { 33, 10 } },
            new int[][] { new int[] { 28, 3 }, new int[] { 29, 10 }, new int[] { 30, 25 }, new int[] { 31, 100 }, new int[] { 32, 25 }, new int[] { 33, 10 } }
        }},
        { 22, new int[][][] {
            new int[][] { new int[] { 25, 1 }, new int[] { 26, 3 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 1 }, new int[] { 30, 1 }, new int[] { 31, 1 } },
            new int[][] { new int[] { 25, 1 }, new int[] { 26, 3 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 1 }, new int[] { 30, 1 }, new int[] { 31, 1 } },
            new int[][] { new int[] { 25, 1 }, new int[] { 26, 3 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 1 }, new int[] { 30, 1 }, new int[] { 31, 1 } },
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 10 }, new int[] { 27, 25 }, new int[] { 28, 100 }, new int[] { 29, 25 }, new int[] { 30, 10 }, new int[] { 31, 3 } },
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 10 }, new int[] { 27, 25 }, new int[] { 28, 100 }, new int[] { 29, 25 }, new int[] { 30, 10 }, new int[] { 31, 3 } },
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 10 }, new int[] { 27, 25 }, new int[] { 28, 100 }, new int[] { 29, 25 }, new int[] { 30, 10 }, new int[] { 31, 3 } }
        }},
        { 23, new int[][][] {
            new int[][] { new int[] { 25, 6 }, new int[] { 26, 7 }, new int[] { 27, 9 }, new int[] { 28, 14 }, new int[] { 29, 21 }, new int[] { 30, 22 }, new int[] { 31, 3 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 25, 6 }, new int[] { 26, 7 }, new int[] { 27, 9 }, new int[] { 28, 14 }, new int[] { 29, 21 }, new int[] { 30, 22 }, new int[] { 31, 3 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 24, 1 }, new int[] { 25, 7 }, new int[] { 26, 8 }, new int[] { 27, 18 }, new int[] { 28, 12 }, new int[] { 29, 15 }, new int[] { 30, 6 }, new int[] { 31, 3 }, new int[] { 32, 1 } },
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 5 }, new int[] { 27, 10 }, new int[] { 28, 13 }, new int[] { 29, 8 }, new int[] { 30, 5 }, new int[] { 31, 2 } },
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 5 }, new int[] { 27, 10 }, new int[] { 28, 13 }, new int[] { 29, 8 }, new int[] { 30, 5 }, new int[] { 31, 2 } },
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 5 }, new int[] { 27, 10 }, new int[] { 28, 13 }, new int[] { 29, 8 }, new int[] { 30, 5 }, new int[] { 31, 2 } }
        }},
        { 24, new int[][][] {
            new int[][] { new int[] { 27, 10 }, new int[] { 28, 25 }, new int[] { 29, 100 }, new int[] { 30, 100 }, new int[] { 31, 100 }, new int[] { 32, 25 } },
            new int[][] { new int[] { 27, 10 }, new int[] { 28, 25 }, new int[] { 29, 100 }, new int[] { 30, 100 }, new int[] { 31, 100 }, new int[] { 32, 25 } },
            new int[][] { new int[] { 27, 10 }, new int[] { 28, 25 }, new int[] { 29, 100 }, new int[] { 30, 100 }, new int[] { 31, 100 }, new int[] { 32, 25 } },
            new int[][] { new int[] { 27, 3 }, new int[] { 28, 100 }, new int[] { 29, 100 }, new int[] { 30, 100 }, new int[] { 31, 50 }, new int[] { 32, 25 } },
            new int[][] { new int[] { 27, 3 }, new int[] { 28, 100 }, new int[] { 29, 100 }, new int[] { 30, 100 }, new int[] { 31, 50 }, new int[] { 32, 25 } },
            new int[][] { new int[] { 27, 3 }, new int[] { 28, 100 }, new int[] { 29, 100 }, new int[] { 30, 100 }, new int[] { 31, 50 }, new int[] { 32, 25 } }
        }},
        { 25, new int[][][] {
            new int[][] { new int[] { 25, 1 }, new int[] { 26, 1 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 2 }, new int[] { 30, 2 } },
            new int[][] { new int[] { 25, 1 }, new int[] { 26, 1 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 2 }, new int[] { 30, 2 } },
            new int[][] { new int[] { 25, 2 }, new int[] { 26, 3 }, new int[] { 27, 3 }, new int[] { 28, 4 }, new int[] { 29, 2 }, new int[] { 30, 3 }, new int[] { 31, 1 } },
            new int[][] { new int[] { 26, 2 }, new int[] { 27, 2 }, new int[] { 28, 6 }, new int[] { 29, 3 }, new int[] { 30, 1 }, new int[] { 31, 1 }, new int[] { 32, 1 } },
            new int[][] { new int[] { 26, 2 }, new int[] { 27, 2 }, new int[] { 28, 6 }, new int[] { 29, 3 }, new int[] { 30, 1 }, new int[] { 31, 1 }, new int[] { 32, 1 } },
            new int[][] { new int[] { 26, 2 }, new int[] { 27, 2 }, new int[] { 28, 6 }, new int[] { 29, 3 }, new int[] { 30, 1 }, new int[] { 31, 1 }, new int[] { 32, 1 } }
        }},
        { 27, new int[][][] {
            new int[][] { new int[] { 24, 2 }, new int[] { 25, 4 }, new int[] { 26, 12 }, new int[] { 27, 21 }, new int[] { 28, 11 }, new int[] { 29, 18 }, new int[] { 30, 16 }, new int[] { 31, 8 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 24, 2 }, new int[] { 25, 4 }, new int[] { 26, 12 }, new int[] { 27, 21 }, new int[] { 28, 11 }, new int[] { 29, 18 }, new int[] { 30, 16 }, new int[] { 31, 8 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 25, 7 }, new int[] { 26, 22 }, new int[] { 27, 21 }, new int[] { 28, 26 }, new int[] { 29, 15 }, new int[] { 30, 11 }, new int[] { 31, 4 } },
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 10 }, new int[] { 27, 15 }, new int[] { 28, 9 }, new int[] { 29, 11 }, new int[] { 30, 5 }, new int[] { 31, 2 } },
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 10 }, new int[] { 27, 15 }, new int[] { 28, 9 }, new int[] { 29, 11 }, new int[] { 30, 5 }, new int[] { 31, 2 } },
            new int[][] { new int[] { 27, 3 }, new int[] { 28, 10 }, new int[] { 29, 25 }, new int[] { 30, 100 }, new int[] { 31, 25 } }
        }},
        { 28, new int[][][] {
            new int[][] { new int[] { 24, 2 }, new int[] { 25, 2 }, new int[] { 26, 8 }, new int[] { 27, 12 }, new int[] { 28, 11 }, new int[] { 29, 17 }, new int[] { 30, 21 }, new int[] { 31, 8 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 24, 2 }, new int[] { 25, 2 }, new int[] { 26, 8 }, new int[] { 27, 12 }, new int[] { 28, 11 }, new int[] { 29, 17 }, new int[] { 30, 21 }, new int[] { 31, 8 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 25, 9 }, new int[] { 26, 20 }, new int[] { 27, 35 }, new int[] { 28, 25 }, new int[] { 29, 14 }, new int[] { 30, 11 }, new int[] { 31, 7 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 24, 1 }, new int[] { 25, 7 }, new int[] { 26, 13 }, new int[] { 27, 11 }, new int[] { 28, 25 }, new int[] { 29, 18 }, new int[] { 30, 10 }, new int[] { 31, 2 } },
            new int[][] { new int[] { 26, 1 }, new int[] { 27, 2 }, new int[] { 28, 1 }, new int[] { 29, 2 }, new int[] { 30, 1 }, new int[] { 31, 1 } },
            new int[][] { new int[] { 26, 2 }, new int[] { 27, 2 }, new int[] { 28, 1 }, new int[] { 29, 2 }, new int[] { 30, 1 }, new int[] { 31, 1 } }
        }},
        { 40, new int[][][] {
            new int[][] { new int[] { 25, 11 }, new int[] { 26, 8 }, new int[] { 27, 13 }, new int[] { 28, 19 }, new int[] { 29, 28 }, new int[] { 30, 37 }, new int[] { 31, 8 }, new int[] { 32, 3 } },
            new int[][] { new int[] { 25, 11 }, new int[] { 26, 8 }, new int[] { 27, 13 }, new int[] { 28, 19 }, new int[] { 29, 28 }, new int[] { 30, 37 }, new int[] { 31, 8 }, new int[] { 32, 3 } },
            new int[][] { new int[] { 25, 11 }, new int[] { 26, 30 }, new int[] { 27, 46 }, new int[] { 28, 35 }, new int[] { 29, 30 }, new int[] { 30, 23 }, new int[] { 31, 11 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 24, 1 }, new int[] { 25, 5 }, new int[] { 26, 24 }, new int[] { 27, 23 }, new int[] { 28, 27 }, new int[] { 29, 25 }, new int[] { 30, 16 }, new int[] { 31, 7 }, new int[] { 32, 3 } },
            new int[][] { new int[] { 26, 1 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 2 }, new int[] { 30, 1 } },
            new int[][] { new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 5 }, new int[] { 30, 1 } }
        }},
        { 41, new int[][][] {
            new int[][] { new int[] { 25, 1 }, new int[] { 26, 1 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 1 } },
            new int[][] { new int[] { 25, 1 }, new int[] { 26, 1 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 1 } },
            new int[][] { new int[] { 25, 1 }, new int[] { 26, 1 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 1 } },
            new int[][] { new int[] { 25, 1 }, new int[] { 26, 2 }, new int[] { 27, 4 }, new int[] { 28, 1 }, new int[] { 29, 2 } },
            new int[][] { new int[] { 26, 2 }, new int[] { 27, 4 }, new int[] { 28, 1 }, new int[] { 29, 1 }, new int[] { 30, 1 } },
            new int[][] { new int[] { 26, 2 }, new int[] { 27, 4 }, new int[] { 28, 1 }, new int[] { 29, 1 }, new int[] { 30, 1 } }
        }},
        { 42, new int[][][] {
            new int[][] { new int[] { 25, 1 }, new int[] { 28, 2 }, new int[] { 29, 1 }, new int[] { 30, 1 } },
            new int[][] { new int[] { 25, 1 }, new int[] { 28, 2 }, new int[] { 29, 1 }, new int[] { 30, 1 } },
            new int[][] { new int[] { 25, 2 }, new int[] { 26, 1 }, new int[] { 27, 2 }, new int[] { 28, 2 }, new int[] { 29, 3 }, new int[] { 30, 2 }, new int[] { 31, 1 } },
            new int[][] { new int[] { 25, 1 }, new int[] { 26, 1 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 2 }, new int[] { 30, 1 }, new int[] { 31, 1 } },
            new int[][] { new int[] { 26, 1 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 1 }, new int[] { 30, 2 }, new int[] { 31, 1 } },
            new int[][] { new int[] { 26, 1 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 1 }, new int[] { 30, 2 }, new int[] { 31, 1 } }
        }},
        { 43, new int[][][] {
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 3 }, new int[] { 27, 5 }, new int[] { 28, 4 }, new int[] { 29, 7 }, new int[] { 30, 5 }, new int[] { 31, 2 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 25, 3 }, new int[] { 26, 3 }, new int[] { 27, 5 }, new int[] { 28, 4 }, new int[] { 29, 7 }, new int[] { 30, 5 }, new int[] { 31, 2 }, new int[] { 32, 2 } },
            new int[][] { new int[] { 25, 1 }, new int[] { 26, 2 }, new int[] { 27, 11 }, new int[] { 28, 10 }, new int[] { 29, 4 }, new int[] { 30, 4 }, new int[] { 31, 4 } },
            new int[][] { new int[] { 25, 6 }, new int[] { 26, 1 }, new int[] { 27, 3 }, new int[] { 28, 2 }, new int[] { 29, 3 }, new int[] { 30, 2 }, new int[] { 31, 1 } },
            new int[][] { new int[] { 26, 3 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 1 }, new int[] { 30, 1 }, new int[] { 31, 1 } },
            new int[][] { new int[] { 26, 3 }, new int[] { 27, 1 }, new int[] { 28, 1 }, new int[] { 29, 1 }, new int[] { 30, 1 }, new int[] { 31, 1 } }
        }},
        { 44, new int[][][] {
            new int[][] { new int[] { 25, 2 }, new int[] { 26, 5 }, new int[] { 27, 12 }, new int[] { 28, 10 }, new int[] { 29, 15 }, new int[] { 30, 7 } },
            new int[][] { new int[] { 25, 2 }, new int[] { 26, 5 }, new int[] { 27, 12 }, new int[] { 28, 10 }, new int[] { 29, 15 }, new int[] { 30, 7 } },
            new int[][] { new int[] { 25, 12 }, new int[] { 26, 9 }, new int[] { 27, 9 }, new int[] { 28, 10 }, new int[] { 29, 8 }, new int[] { 30, 2 }, new int[] { 31, 4 }, new int[] { 32, 1 } },
            new int[][] { new int[] { 26, 10 }, new int[] { 27, 2 }, new int[] { 28, 10 }, new int[] { 29, 6 }, new int[] { 30, 6 } },
            new int[][] { new int[] { 26, 3 }, new int[] { 27, 10 }, new int[] { 28, 25 }, new int[] { 29, 100 }, new int[] { 30, 25 } },
            new int[][] { new int[] { 26, 3 }, new int[] { 27, 10 }, new int[] { 28, 25 }, new int[] { 29, 100 }, new int[] { 30, 25 } }
        }}
    };

    /// <summary>
    /// Same layout as CONST_PLAYER_PEAK_AGE_DATA, but keys and entries are short. An int variable
    /// does not convert implicitly to short, so a lookup with an int key needs an explicit (short)
    /// cast before indexing.
    /// </summary>
    public static Dictionary<short, short[][][]> CONST_PLAYER_DECLINE_AGE_DATA = new Dictionary<short, short[][][]>
    {
        { 1, new short[][][] {
            new short[][] { new short[] { 27, 2 }, new short[] { 28, 3 }, new short[] { 29, 5 }, new short[] { 30, 7 }, new short[] { 31, 4 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 27, 2 }, new short[] { 28, 3 }, new short[] { 29, 5 }, new short[] { 30, 7 }, new short[] { 31, 4 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 26, 5 }, new short[] { 27, 7 }, new short[] { 28, 10 }, new short[] { 29, 11 }, new short[] { 30, 12 }, new short[] { 31, 11 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 26, 2 }, new short[] { 27, 7 }, new short[] { 28, 10 }, new short[] { 29, 8 }, new short[] { 30, 7 }, new short[] { 31, 3 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 27, 7 }, new short[] { 28, 10 }, new short[] { 29, 8 }, new short[] { 30, 100 }, new short[] { 31, 100 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 27, 7 }, new short[] { 28, 10 }, new short[] { 29, 8 }, new short[] { 30, 100 }, new short[] { 31, 100 }, new short[] { 32, 3 } }
        }},
        { 10, new short[][][] {
            new short[][] { new short[] { 28, 3 }, new short[] { 29, 9 }, new short[] { 30, 5 }, new short[] { 31, 5 }, new short[] { 32, 4 } },
            new short[][] { new short[] { 28, 3 }, new short[] { 29, 9 }, new short[] { 30, 5 }, new short[] { 31, 5 }, new short[] { 32, 4 } },
            new short[][] { new short[] { 25, 3 }, new short[] { 26, 1 }, new short[] { 27, 7 }, new short[] { 28, 16 }, new short[] { 29, 22 }, new short[] { 30, 22 }, new short[] { 31, 17 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 26, 2 }, new short[] { 27, 8 }, new short[] { 28, 12 }, new short[] { 29, 9 }, new short[] { 30, 9 }, new short[] { 31, 7 } },
            new short[][] { new short[] { 27, 8 }, new short[] { 28, 12 }, new short[] { 29, 9 }, new short[] { 30, 9 }, new short[] { 31, 100 }, new short[] { 32, 100 } },
            new short[][] { new short[] { 27, 8 }, new short[] { 28, 12 }, new short[] { 29, 9 }, new short[] { 30, 9 }, new short[] { 31, 100 }, new short[] { 32, 100 } }
        }},
        { 11, new short[][][] {
            new short[][] { new short[] { 28, 3 }, new short[] { 29, 4 }, new short[] { 30, 3 }, new short[] { 31, 2 } },
            new short[][] { new short[] { 28, 3 }, new short[] { 29, 4 }, new short[] { 30, 3 }, new short[] { 31, 2 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 5 }, new short[] { 28, 9 }, new short[] { 29, 11 }, new short[] { 30, 13 }, new short[] { 31, 4 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 2 }, new short[] { 28, 2 }, new short[] { 29, 8 }, new short[] { 30, 4 }, new short[] { 31, 4 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 28, 2 }, new short[] { 29, 8 }, new short[] { 30, 4 }, new short[] { 31, 4 }, new short[] { 32, 2 }, new short[] { 33, 2 } },
            new short[][] { new short[] { 28, 2 }, new short[] { 29, 8 }, new short[] { 30, 4 }, new short[] { 31, 4 }, new short[] { 32, 2 }, new short[] { 33, 2 } }
        }},
        { 12, new short[][][] {
            new short[][] { new short[] { 29, 4 }, new short[] { 30, 3 }, new short[] { 31, 2 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 29, 4 }, new short[] { 30, 3 }, new short[] { 31, 2 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 28, 9 }, new short[] { 29, 11 }, new short[] { 30, 13 }, new short[] { 31, 4 }, new short[] { 32, 2 }, new short[] { 33, 5 } },
            new short[][] { new short[] { 28, 2 }, new short[] { 29, 8 }, new short[] { 30, 4 }, new short[] { 31, 4 }, new short[] { 32, 2 }, new short[] { 33, 2 } },
            new short[][] { new short[] { 29, 8 }, new short[] { 30, 4 }, new short[] { 31, 4 }, new short[] { 32, 2 }, new short[] { 33, 2 }, new short[] { 34, 2 } },
            new short[][] { new short[] { 29, 8 }, new short[] { 30, 4 }, new short[] { 31, 4 }, new short[] { 32, 2 }, new short[] { 33, 2 }, new short[] { 34, 2 } }
        }},
        { 13, new short[][][] {
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 5 }, new short[] { 28, 17 }, new short[] { 29, 24 }, new short[] { 30, 16 }, new short[] { 31, 9 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 5 }, new short[] { 28, 17 }, new short[] { 29, 24 }, new short[] { 30, 16 }, new short[] { 31, 9 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 5 }, new short[] { 28, 17 }, new short[] { 29, 24 }, new short[] { 30, 16 }, new short[] { 31, 9 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 27, 4 }, new short[] { 28, 4 }, new short[] { 29, 13 }, new short[] { 30, 3 }, new short[] { 31, 3 } },
            new short[][] { new short[] { 27, 4 }, new short[] { 28, 4 }, new short[] { 29, 13 }, new short[] { 30, 3 }, new short[] { 31, 3 } },
            new short[][] { new short[] { 27, 4 }, new short[] { 28, 4 }, new short[] { 29, 13 }, new short[] { 30, 3 }, new short[] { 31, 3 } }
        }},
        { 14, new short[][][] {
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 1 }, new short[] { 28, 2 }, new short[] { 29, 2 }, new short[] { 30, 2 }, new short[] { 31, 2 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 1 }, new short[] { 28, 2 }, new short[] { 29, 2 }, new short[] { 30, 2 }, new short[] { 31, 2 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 7 }, new short[] { 28, 11 }, new short[] { 29, 13 }, new short[] { 30, 7 }, new short[] { 31, 4 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 26, 2 }, new short[] { 27, 4 }, new short[] { 28, 5 }, new short[] { 29, 11 }, new short[] { 30, 8 }, new short[] { 31, 3 } },
            new short[][] { new short[] { 27, 4 }, new short[] { 28, 5 }, new short[] { 29, 11 }, new short[] { 30, 8 }, new short[] { 31, 3 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 27, 4 }, new short[] { 28, 5 }, new short[] { 29, 11 }, new short[] { 30, 8 }, new short[] { 31, 3 }, new short[] { 32, 2 } }
        }},
        { 20, new short[][][] {
            new short[][] { new short[] { 25, 1 }, new short[] { 26, 1 }, new short[] { 27, 2 }, new short[] { 28, 13 }, new short[] { 29, 13 }, new short[] { 30, 14 }, new short[] { 31, 4 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 25, 1 }, new short[] { 26, 1 }, new short[] { 27, 2 }, new short[] { 28, 13 }, new short[] { 29, 13 }, new short[] { 30, 14 }, new short[] { 31, 4 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 25, 1 }, new short[] { 26, 1 }, new short[] { 27, 2 }, new short[] { 28, 13 }, new short[] { 29, 13 }, new short[] { 30, 14 }, new short[] { 31, 4 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 5 }, new short[] { 28, 6 }, new short[] { 29, 13 }, new short[] { 30, 11 }, new short[] { 31, 5 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 28, 5 }, new short[] { 29, 6 }, new short[] { 30, 13 }, new short[] { 31, 11 }, new short[] { 32, 5 }, new short[] { 33, 1 } },
            new short[][] { new short[] { 28, 5 }, new short[] { 29, 6 }, new short[] { 30, 13 }, new short[] { 31, 11 }, new short[] { 32, 5 }, new short[] { 33, 1 } }
        }},
        { 21, new short[][][] {
            new short[][] { new short[] { 29, 10 }, new short[] { 30, 25 }, new short[] { 31, 100 }, new short[] { 32, 25 }, new short[] { 33, 10 }, new short[] { 34, 3 } },
            new short[][] { new short[] { 29, 10 }, new short[] { 30, 25 }, new short[] { 31, 100 }, new short[] { 32, 25 }, new short[] { 33, 10 }, new short[] { 34, 3 } },
            new short[][] { new short[] { 29, 10 }, new short[] { 30, 25 }, new short[] { 31, 100 }, new short[] { 32, 25 }, new short[] { 33, 10 }, new short[] { 34, 3 } },
            new short[][] { new short[] { 29, 10 }, new short[] { 30, 25 }, new short[] { 31, 100 }, new short[] { 32, 25 }, new short[] { 33, 10 }, new short[] { 34, 3 } },
            new short[][] { new short[] { 29, 10 }, new short[] { 30, 25 }, new short[] { 31, 100 }, new short[] { 32, 25 }, new short[] { 33, 10 }, new short[] { 34, 3 } },
            new short[][] { new short[] { 29, 10 }, new short[] { 30, 25 }, new short[] { 31, 100 }, new short[] { 32, 25 }, new short[] { 33, 10 }, new short[] { 34, 3 } }
        }},
        { 22, new short[][][] {
            new short[][] { new short[] { 28, 25 }, new short[] { 29, 100 }, new short[] { 30, 100 }, new short[] { 31, 100 }, new short[] { 32, 25 } },
            new short[][] { new short[] { 28, 25 }, new short[] { 29, 100 }, new short[] { 30, 100 }, new short[] { 31, 100 }, new short[] { 32, 25 } },
            new short[][] { new short[] { 28, 25 }, new short[] { 29, 100 }, new short[] { 30, 100 }, new short[] { 31, 100 }, new short[] { 32, 25 } },
            new short[][] { new short[] { 28, 25 }, new short[] { 29, 100 }, new short[] { 30, 100 }, new short[] { 31, 100 }, new short[] { 32, 25 } },
            new short[][] { new short[] { 28, 25 }, new short[] { 29, 100 }, new short[] { 30, 100 }, new short[] { 31, 100 }, new short[] { 32, 25 } },
            new short[][] { new short[] { 28, 25 }, new short[] { 29, 100 }, new short[] { 30, 100 }, new short[] { 31, 100 }, new short[] { 32, 25 } }
        }},
        { 23, new short[][][] {
            new short[][] { new short[] { 25, 2 }, new short[] { 26, 3 }, new short[] { 27, 1 }, new short[] { 28, 10 }, new short[] { 29, 7 }, new short[] { 30, 9 }, new short[] { 31, 6 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 25, 2 }, new short[] { 26, 3 }, new short[] { 27, 1 }, new short[] { 28, 10 }, new short[] { 29, 7 }, new short[] { 30, 9 }, new short[] { 31, 6 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 25, 2 }, new short[] { 26, 3 }, new short[] { 27, 1 }, new short[] { 28, 10 }, new short[] { 29, 7 }, new short[] { 30, 9 }, new short[] { 31, 6 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 27, 2 }, new short[] { 28, 1 }, new short[] { 29, 4 }, new short[] { 30, 3 }, new short[] { 31, 4 } },
            new short[][] { new short[] { 28, 2 }, new short[] { 29, 1 }, new short[] { 30, 4 }, new short[] { 31, 3 }, new short[] { 32, 4 } },
            new short[][] { new short[] { 28, 2 }, new short[] { 29, 1 }, new short[] { 30, 4 }, new short[] { 31, 3 }, new short[] { 32, 4 } }
        }},
        { 24, new short[][][] {
            new short[][] { new short[] { 29, 10 }, new short[] { 30, 25 }, new short[] { 31, 100 }, new short[] { 32, 25 }, new short[] { 33, 10 }, new short[] { 34, 3 } },
            new short[][] { new short[] { 29, 10 }, new short[] { 30, 25 }, new short[] { 31, 100 }, new short[] { 32, 25 }, new short[] { 33, 10 }, new short[] { 34, 3 } },
            new short[][] { new short[] { 29, 10 }, new short[] { 30, 25 }, new short[] { 31, 100 }, new short[] { 32, 25 }, new short[] { 33, 10 }, new short[] { 34, 3 } },
            new short[][] { new short[] { 29, 10 }, new short[] { 30, 25 }, new short[] { 31, 100 }, new short[] { 32, 25 }, new short[] { 33, 10 }, new short[] { 34, 3 } },
            new short[][] { new short[] { 29, 10 }, new short[] { 30, 25 }, new short[] { 31, 100 }, new short[] { 32, 25 }, new short[] { 33, 10 }, new short[] { 34, 3 } },
            new short[][] { new short[] { 29, 10 }, new short[] { 30, 25 }, new short[] { 31, 100 }, new short[] { 32, 25 }, new short[] { 33, 10 }, new short[] { 34, 3 } }
        }},
        { 25, new short[][][] {
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 1 }, new short[] { 28, 2 }, new short[] { 29, 2 }, new short[] { 30, 2 }, new short[] { 31, 2 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 1 }, new short[] { 28, 2 }, new short[] { 29, 2 }, new short[] { 30, 2 }, new short[] { 31, 2 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 1 }, new short[] { 28, 2 }, new short[] { 29, 2 }, new short[] { 30, 2 }, new short[] { 31, 2 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 28, 2 }, new short[] { 29, 1 }, new short[] { 30, 1 }, new short[] { 31, 1 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 29, 2 }, new short[] { 30, 1 }, new short[] { 31, 1 }, new short[] { 32, 1 }, new short[] { 33, 1 } },
            new short[][] { new short[] { 29, 2 }, new short[] { 30, 1 }, new short[] { 31, 1 }, new short[] { 32, 1 }, new short[] { 33, 1 } }
        }},
        { 27, new short[][][] {
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 5 }, new short[] { 28, 9 }, new short[] { 29, 9 }, new short[] { 30, 11 }, new short[] { 31, 11 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 5 }, new short[] { 28, 9 }, new short[] { 29, 9 }, new short[] { 30, 11 }, new short[] { 31, 11 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 5 }, new short[] { 28, 9 }, new short[] { 29, 9 }, new short[] { 30, 11 }, new short[] { 31, 11 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 27, 2 }, new short[] { 28, 7 }, new short[] { 29, 3 }, new short[] { 30, 5 }, new short[] { 31, 2 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 27, 2 }, new short[] { 28, 7 }, new short[] { 29, 3 }, new short[] { 30, 5 }, new short[] { 31, 2 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 27, 2 }, new short[] { 28, 7 }, new short[] { 29, 3 }, new short[] { 30, 5 }, new short[] { 31, 2 }, new short[] { 32, 3 } }
        }},
        { 28, new short[][][] {
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 6 }, new short[] { 28, 15 }, new short[] { 29, 17 }, new short[] { 30, 12 }, new short[] { 31, 5 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 6 }, new short[] { 28, 15 }, new short[] { 29, 17 }, new short[] { 30, 12 }, new short[] { 31, 5 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 6 }, new short[] { 28, 15 }, new short[] { 29, 17 }, new short[] { 30, 12 }, new short[] { 31, 5 } },
            new short[][] { new short[] { 26, 3 }, new short[] { 27, 6 }, new short[] { 28, 5 }, new short[] { 29, 12 }, new short[] { 30, 5 }, new short[] { 31, 8 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 26, 3 }, new short[] { 27, 6 }, new short[] { 28, 5 }, new short[] { 29, 12 }, new short[] { 30, 5 }, new short[] { 31, 8 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 26, 3 }, new short[] { 27, 6 }, new short[] { 28, 5 }, new short[] { 29, 12 }, new short[] { 30, 5 }, new short[] { 31, 8 }, new short[] { 32, 3 } }
        }},
        { 40, new short[][][] {
            new short[][] { new short[] { 27, 4 }, new short[] { 28, 3 }, new short[] { 29, 8 }, new short[] { 30, 6 }, new short[] { 31, 4 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 27, 4 }, new short[] { 28, 3 }, new short[] { 29, 8 }, new short[] { 30, 6 }, new short[] { 31, 4 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 25, 1 }, new short[] { 27, 12 }, new short[] { 28, 17 }, new short[] { 29, 29 }, new short[] { 30, 24 }, new short[] { 31, 8 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 25, 1 }, new short[] { 27, 8 }, new short[] { 28, 16 }, new short[] { 29, 9 }, new short[] { 30, 12 }, new short[] { 31, 7 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 27, 8 }, new short[] { 28, 16 }, new short[] { 29, 9 }, new short[] { 30, 12 }, new short[] { 31, 7 }, new short[] { 32, 3 } },
            new short[][] { new short[] { 27, 8 }, new short[] { 28, 16 }, new short[] { 29, 9 }, new short[] { 30, 12 }, new short[] { 31, 7 }, new short[] { 32, 3 } }
        }},
        { 41, new short[][][] {
            new short[][] { new short[] { 27, 25 }, new short[] { 28, 100 }, new short[] { 29, 25 }, new short[] { 30, 10 }, new short[] { 31, 3 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 27, 25 }, new short[] { 28, 100 }, new short[] { 29, 25 }, new short[] { 30, 10 }, new short[] { 31, 3 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 27, 25 }, new short[] { 28, 100 }, new short[] { 29, 25 }, new short[] { 30, 10 }, new short[] { 31, 3 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 27, 25 }, new short[] { 28, 100 }, new short[] { 29, 25 }, new short[] { 30, 10 }, new short[] { 31, 3 } },
            new short[][] { new short[] { 28, 100 }, new short[] { 29, 25 }, new short[] { 30, 10 }, new short[] { 31, 3 } },
            new short[][] { new short[] { 28, 100 }, new short[] { 29, 25 }, new short[] { 30, 10 }, new short[] { 31, 3 } }
        }},
        { 42, new short[][][] {
            new short[][] { new short[] { 28, 1 }, new short[] { 29, 2 }, new short[] { 30, 1 }, new short[] { 31, 2 } },
            new short[][] { new short[] { 28, 1 }, new short[] { 29, 2 }, new short[] { 30, 1 }, new short[] { 31, 2 } },
            new short[][] { new short[] { 25, 1 }, new short[] { 28, 1 }, new short[] { 29, 2 }, new short[] { 30, 1 }, new short[] { 31, 2 } },
            new short[][] { new short[] { 28, 1 }, new short[] { 29, 2 }, new short[] { 30, 1 }, new short[] { 31, 2 } },
            new short[][] { new short[] { 29, 1 }, new short[] { 30, 2 }, new short[] { 31, 1 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 29, 1 }, new short[] { 30, 2 }, new short[] { 31, 1 }, new short[] { 32, 2 } }
        }},
        { 43, new short[][][] {
            new short[][] { new short[] { 26, 1 }, new short[] { 28, 4 }, new short[] { 29, 6 }, new short[] { 30, 4 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 28, 4 }, new short[] { 29, 6 }, new short[] { 30, 4 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 28, 4 }, new short[] { 29, 6 }, new short[] { 30, 4 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 26, 1 }, new short[] { 27, 3 }, new short[] { 28, 4 }, new short[] { 29, 6 }, new short[] { 30, 4 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 27, 2 }, new short[] { 28, 4 }, new short[] { 29, 6 }, new short[] { 30, 4 }, new short[] { 32, 2 } },
            new short[][] { new short[] { 27, 2 }, new short[] { 28, 4 }, new short[] { 29, 6 }, new short[] { 30, 4 }, new short[] { 32, 2 } }
        }},
        { 44, new short[][][] {
            new short[][] { new short[] { 26, 3 }, new short[] { 27, 5 }, new short[] { 28, 6 }, new short[] { 29, 5 }, new short[] { 30, 9 }, new short[] { 31, 3 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 26, 3 }, new short[] { 27, 5 }, new short[] { 28, 6 }, new short[] { 29, 5 }, new short[] { 30, 9 }, new short[] { 31, 3 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 26, 3 }, new short[] { 27, 5 }, new short[] { 28, 6 }, new short[] { 29, 5 }, new short[] { 30, 9 }, new short[] { 31, 3 }, new short[] { 32, 1 } },
            new short[][] { new short[] { 27, 2 }, new short[] { 28, 2 }, new short[] { 29, 4 }, new short[] { 30, 7 } },
            new short[][] { new short[] { 28, 2 }, new short[] { 29, 2 }, new short[] { 30, 4 }, new short[] { 31, 7 } },
            new short[][] { new short[] { 28, 2 }, new short[] { 29, 2 }, new short[] { 30, 4 }, new short[] { 31, 7 } }
        }}
    };
    /// <summary>
    /// Four rows of three adjustments each. The three g_team_aims tables share this 4 × 3 shape, so
    /// an index valid for one is valid for all.
    /// </summary>
    public static int[][] g_team_aims_drawok = new int[][] { new int[] { -1, 0, 0 }, new int[] { -1, 0, 0 }, new int[] { -2, -1, 1 }, new int[] { -2, -1, 1 } };
    /// <summary>
    /// new int[3] is filled with zeros, so the first two rows here are { 0, 0, 0 }.
    /// </summary>
    public static int[][] g_team_aims_win = new int[][] { new int[3], new int[3], new int[] { 0, 0, 1 }, new int[] { -1, 1, 1 } };
    /// <summary>
    /// The first column is 0 in every row, unlike the other two aims tables, which have negative
    /// values there.
    /// </summary>
    public static int[][] g_team_aims_mustwin = new int[][] { new int[] { 0, 1, 1 }, new int[] { 0, 1, 2 }, new int[] { 0, 2, 2 }, new int[] { 0, 2, 2 } };
    /// <summary>
    /// All colours here have alpha 0xFF, so they are fully opaque.
    /// </summary>
    public static Color32 selectedBackgroundColour = new Color32(0x08, 0x42, 0x78, 0xFF);
    /// <summary>
    /// Plain white, with every channel at 0xFF. Unity converts a Color32 to a float Color by
    /// dividing each byte by 255, so 0xFF becomes 1.0.
    /// </summary>
    public static Color32 unselectedBackgroundColour = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
    /// <summary>
    /// The attribute colours run from red through orange, yellow and two greens, with grey last.
    /// Color32 takes its bytes in red, green, blue, alpha order.
    /// </summary>
    public static Color32 attributeRedColour = new Color32(0xFF, 0x00, 0x00, 0xFF);
    /// <summary>
    /// Orange keeps full red and adds 0x84 green, which is 132, or about 0.52 as a float Color (132
    /// / 255).
    /// </summary>
    public static Color32 attributeOrangeColour = new Color32(0xFF, 0x84, 0x00, 0xFF);
    /// <summary>
    /// Yellow sits a little below full on red and green: 0xF1 is 241 and 0xE1 is 225, with no blue.
    /// </summary>
    public static Color32 attributeYellowColour = new Color32(0xF1, 0xE1, 0x00, 0xFF);
    /// <summary>
    /// This green has a full green channel plus a little blue, 0x2C or 44, and no red.
    /// </summary>
    public static Color32 attributeGreenColour = new Color32(0x00, 0xFF, 0x2C, 0xFF);
    /// <summary>
    /// Its red of 0x5D is 93, about 0.36 as a float Color. The green channel is full and there is
    /// no blue.
    /// </summary>
    public static Color32 attributeDarkGreenColour = new Color32(0x5D, 0xFF, 0x00, 0xFF);
    /// <summary>
    /// The one neutral colour: all three channels are 0x42, which is 66 or about 0.26 as a float,
    /// giving a dark grey.
    /// </summary>
    public static Color32 attributeGreyColour = new Color32(0x42, 0x42, 0x42, 0xFF);
    /// <summary>
    /// Playable countries as three-letter codes. The same codes are used as the domestic ids in
    /// CUP_DATA_ID_MAP and in CONST_EXTRA_CUP_COUNTRY_CODES.
    /// </summary>
    public static List<string> g_countrydata_playable_list = new List<string>
    {
        "ENG",
        "ESP",
        "ITA",
        "GER",
        "FRA",
        "NED",
        "POR",
        "RUS",
        "SCO",
        "TUR",
        "GRE",
        "BEL",
        "SUI",
        "AUT",
        "UKR",
        "ROM",
        "CRO",
        "POL",
        "CZE",
        "SCG",
        "DEN",
        "SWE",
        "NOR",
        "USA",
        "MEX",
        "BRA",
        "ARG",
        "COL",
        "CHI",
        "URU",
        "CHN",
        "JPN",
        "KOR",
        "AUS",
        "EGY"
    };

    /// <summary>
    /// Mutable static flags. Static fields keep their values across Unity scene loads, so they stay
    /// set until code resets them.
    /// </summary>
    public static bool runOnce = true;
    /// <summary>
    /// Starts false and is shared by every reader of Constants.
    /// </summary>
    public static bool isGameLoading = false;

    /// <summary>
    /// Maps a cup id to its kind, a country code or continental slot, and a rating. Domestic rows
    /// use the same three-letter codes as g_countrydata_playable_list. ENG has ratings 0, 1 and 2,
    /// some countries have 0 and 1, and some have only 0. A collection initializer calls Add for
    /// each row, so two rows with the same key throw ArgumentException during type initialization.
    /// That surfaces as TypeInitializationException on every later access to Constants. The four
    /// continental rows use the string ids "0" to "3", not country codes.
    /// </summary>
    public static Dictionary<int, CupTypeData> CUP_DATA_ID_MAP = new Dictionary<int, CupTypeData>
    {
        { 2, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "ENG", rating = 0 } },
        { 3, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "ENG", rating = 1 } },
        { 4, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "ENG", rating = 2 } },
        { 23, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "ESP", rating = 0 } },
        { 66, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "ESP", rating = 1 } },
        { 5, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "ITA", rating = 0 } },
        { 80, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "ITA", rating = 1 } },
        { 42, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "GER", rating = 0 } },
        { 92, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "GER", rating = 1 } },
        { 20, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "FRA", rating = 0 } },
        { 24, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "FRA", rating = 1 } },
        { 38, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "NED", rating = 0 } },
        { 46, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "NED", rating = 1 } },
        { 7, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "POR", rating = 0 } },
        { 12, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "POR", rating = 1 } },
        { 59, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "RUS", rating = 0 } },
        { 161, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "RUS", rating = 1 } },
        { 36, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "SCO", rating = 0 } },
        { 100, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "SCO", rating = 1 } },
        { 11, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "TUR", rating = 0 } },
        { 138, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "TUR", rating = 1 } },
        { 17, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "GRE", rating = 0 } },
        { 140, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "GRE", rating = 1 } },
        { 58, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "BEL", rating = 0 } },
        { 155, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "BEL", rating = 1 } },
        { 74, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "SUI", rating = 0 } },
        { 61, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "AUT", rating = 0 } },
        { 190, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "UKR", rating = 0 } },
        { 206, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "UKR", rating = 1 } },
        { 18, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "ROM", rating = 0 } },
        { 40, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "ROM", rating = 1 } },
        { 27, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "CRO", rating = 0 } },
        { 156, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "CRO", rating = 1 } },
        { 45, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "POL", rating = 0 } },
        { 77, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "POL", rating = 1 } },
        { 153, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "CZE", rating = 0 } },
        { 29, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "SCG", rating = 0 } },
        { 44, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "SCG", rating = 1 } },
        { 65, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "DEN", rating = 0 } },
        { 70, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "SWE", rating = 0 } },
        { 83, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "NOR", rating = 0 } },
        { 135, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "NOR", rating = 1 } },
        { 128, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "USA", rating = 0 } },
        { 137, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "USA", rating = 1 } },
        { 87, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "MEX", rating = 0 } },
        { 9, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "BRA", rating = 0 } },
        { 203, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "BRA", rating = 1 } },
        { 32, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "ARG", rating = 0 } },
        { 131, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "ARG", rating = 1 } },
        { 43, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "COL", rating = 0 } },
        { 56, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "COL", rating = 1 } },
        { 53, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "CHI", rating = 0 } },
        { 169, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "CHI", rating = 1 } },
        { 14, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "JPN", rating = 0 } },
        { 71, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "JPN", rating = 1 } },
        { 126, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "KOR", rating = 0 } },
        { 82, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "CHN", rating = 0 } },
        { 99, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "CHN", rating = 1 } },
        { 110, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "AUS", rating = 0 } },
        { 204, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "AUS", rating = 1 } },
        { 76, new CupTypeData { typeId = CupTypeID.DomesticCup, id = "EGY", rating = 0 } },
        { 30, new CupTypeData { typeId = CupTypeID.ContinentalCup, id = "0", rating = 0 } },
        { 94, new CupTypeData { typeId = CupTypeID.ContinentalCup, id = "1", rating = 1 } },
        { 28, new CupTypeData { typeId = CupTypeID.ContinentalCup, id = "2", rating = 0 } },
        { 34, new CupTypeData { typeId = CupTypeID.ContinentalCup, id = "3", rating = 0 } }
    };
}
