/*
 * Collects, in one static class, the compile-time values the game shares: build and platform
 * switches, stored-preference keys, server paths, save-file delimiters and status codes,
 * data-section indexes, match-engine odds, transfer thresholds, message, screen and facility ids,
 * and store amounts. Nothing here runs. Every member is a C# const, so its value is copied into
 * each compiled use, and changing one means rebuilding whatever reads it. Most groups are id
 * families where only the number matters. A value has meaning only inside its own family, and
 * several families reuse the same small integers, so one id must never be checked against another
 * family's constants.
 */
using UnityEngine;
using JetBrains.Annotations;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

public static partial class Constants {

	/***************/
	/* ENVIRONMENT */
	/***************/

	public const PlatformType PLATFORM_TYPE = PlatformType.Mobile;
	/// <summary>
	/// Set by hand, apart from PLATFORM_TYPE above, so the two must be kept in agreement: a Mobile
	/// platform type goes with false here.
	/// </summary>
	public const bool IS_DESKTOP = false;
	/// <summary>
	/// These switches are const bools, so an if on one of them is settled at compile time. The
	/// branch not taken becomes dead code and can raise an unreachable-code warning; flipping a
	/// switch means rebuilding, not changing a setting at runtime.
	/// </summary>
	public const bool DEVELOPMENT_MODE = false;
	public const bool LOGGING_ENABLED = false;
	public const bool ZULU_MODE = false;
	public const bool LIVE_SCORES_ENABLED = true;
	public const bool NEW_CUPS_ENABLED = true;
	public const bool STEAM_DEBUG = false;
	public const bool USE_YEN_FOR_CHINA_BUILD = false;

	/// <summary>
	/// A separate string from VERSION_NUMBER further down, which holds "DEV"; the two are not
	/// derived from each other and must be updated one by one.
	/// </summary>
	public const string iOS_BUILD_VERSION = "1.04.03";
	/// <summary>
	/// An absolute address, unlike the bare script names further down (AJAX_REQUEST_URL,
	/// HELP_AJAX_URL and the rest), which only become addresses once joined to a base.
	/// </summary>
	public const string SP_URL = "https://www.game-server.example/sp-ajax.php";


	/***********/
	/* PLATFORM CONSTANTS*/
	/***********/

	public const string CONST_WEST_GAME_NAME_LONG = "AlleVio 2018";
	public const string CONST_CHINA_GAME_NAME_CHINESE = "中超足球经理手游";
	public const string CONST_CHINA_GAME_NAME_ENGLISH = "Top Football Masters";
	/// <summary>
	/// Two distinct application identifiers. GOOGLE_PLAY_LINK_PREFIX near the end of the class ends
	/// in "id=", so appending one of these strings gives a store link for that identifier.
	/// </summary>
	public const string APP_ID_CHINA = "com.jallevik.sm2018";
	public const string APP_ID_DEFAULT = "com.allevioltd.allevio2018";

	/**************/
	/* CONSTANTS */
	/**************/

	public const bool SHOW_OVERALL_RATING = true;

	// iOS
	public const int IOS_AUTHENTICATION_RETRY = 3;
	/// <summary>
	/// These strings act as storage keys, and only the string value counts. Renaming the constant
	/// is harmless, but changing its value means that anything already stored under the old string
	/// is no longer found.
	/// </summary>
	public const string IOS_HAS_DEVICE_ID = "ioshasdeviceid1234";
	public const string IOS_KEYCHAIN_PLATFORM_ID = "ioskeychainplatformid1234";
	public const string IOS_KEYCHAIN_PLATFORM_NAME = "ioskeychainplatformname1234";

	//signin
	public const int MAX_SEED = 32768;
	/// <summary>
	/// Storage keys, like the iOS ones above: changing a value orphans whatever was saved under the
	/// old one.
	/// </summary>
	public const string PLAYER_USERNAME_KEY = "playerusernamekey1234";
	public const string SHOW_TUTORIAL_KEY = "showtutorial";
	public const string HAS_BOUGHT_LIMITED_OFFER = "hasboughtlimitedoffer";

	/// <summary>
	/// START_SEED (20479) lies below MAX_SEED (32768, which is 2 to the 15th), so a range check
	/// against MAX_SEED accepts it.
	/// </summary>
	public const int START_SEED = 20479;

	//VERSION
	public const string VERSION_NUMBER = "DEV";
	public const bool CHINA_ANDROID_RESTRICTED_VERSION = false;

	public const long FACEBOOK_ID = 0L;

	//PLAYER DATA

	public const string GLOBAL_DATA_FILENAME = "unity_assets";
	public const string GLOBAL_DATA_TAG_SMCREDITS = "polygon_count";
	public const double CONST_CHINESE_CONVERSION = 8.55;
	public const bool SHOW_CHINESE_LOADING_SCREEN = false;
	public const int CONST_GAME_START_YEAR = 2017;

	public const long CONST_DEFAULT_START_DATE = 1502460000;
	public const string DEFAULT_MANAGER_NAME = "Mr. Manager";

	/**********/
	/* DEBUG */
	/*********/

	public const bool DEBUG_LOG = true;

	public const int DEBUG_SET_RESULT = 0; // 0 = nothing, 1 = override home score to 3, 2 = override draw, 3 = override away score to 3



	/*********/
	/* MISC */
	/*********/
	public const bool SCROLL_TO_TOP_ENABLED = true;
	public const string ZULU_STRING = "xxxx";
	public const float MUSIC_VOLUME = 0.12f;
	public const float MATCH_SOUNDS_VOLUME = 0.2f;
	/// <summary>
	/// Eight hex digits read as RRGGBBAA, as COLOUR_RED = FF0000FF shows. The last pair, FF, means
	/// fully opaque. BUTTON_OFF_COLOUR holds the same string as COLOUR_RED.
	/// </summary>
	public const string BUTTON_ON_COLOUR = "25B800FF";
	public const string BUTTON_OFF_COLOUR = "FF0000FF";

	public const int PLAYER_BOOST_COST_HEAL = 200; //in sm credits

	public const int PLAYER_BOOST_COST_FITNESS = 100; //in sm credits

	public const int PLAYER_BOOST_COST_MORALE = 100; //in sm credits

	public const int PLAYER_BOOST_COST_SCOUT = 100; //in sm credits
	/// <summary>
	/// Unlike the boost costs above, this cost has no stated unit, so check how callers charge it
	/// before comparing it with them.
	/// </summary>
	public const int RESET_FACILITIES_COST = 500;


	public const int CONST_AUTOMATIC_SAVE_INTERVAL_MILLISECS = 300000; // in milliseconds, so 300000 is five minutes

	//Pitch Sim
	public const int CONST_2DPITCH_SPINNER_DURATION_MILLISECS = 1;

	//Results AJAX request method url
	public const string AJAX_REQUEST_URL = "projectx-ajax.php";

	//Name Packs - default ids
	public const int DEFAULT_NAME_PACK_ID = 16;
	/// <summary>
	/// Kept apart from DEFAULT_NAME_PACK_ID (16), so code can tell the default pack and the empty
	/// pack apart by id alone.
	/// </summary>
	public const int EMPTY_NAME_PACK_ID = 18;
	public const string DEFAULT_NAME_PACK_NAME = "Ultra World Pack";
	/// <summary>
	/// Ends in "packid=", so a pack id is appended as the query value: DEFAULT_NAME_PACK_ID 16
	/// gives the same address ending in "packid=16".
	/// </summary>
	public const string AJAX_NAME_PACK_DOWNLOAD = "http://www.game-server.example/sp-name-pack-download.php?packid=";

	//AJAX URLS

	public const string FACEBOOK_INVITES_URL = "facebook-request-save-ajax.php";
	/// <summary>
	/// Bare script names with no host or scheme; each forms a request address only once it is
	/// joined to a server base.
	/// </summary>
	public const string HELP_AJAX_URL = "help-ajax-mobile.php";
	public const string SHOP_AJAX_URL = "shop-mobile.php";
	public const string PROFILE_AJAX_URL = "profile-ajax.php";

	public const string GOOGLE_CHART_API_URL = "https://chart.googleapis.com/";

	/// <summary>
	/// Begins with "//" and carries no scheme, like the CONST_IMG paths further down; a scheme has
	/// to be supplied before it works as a full URL.
	/// </summary>
	public const string DATA_FILE_DOWNLOAD = "//cdn-data.example/spdata/projxdata-09-2016-03.js";

	/// <summary>
	/// The DATA_FILE_NAME and NAME_PACK_FILE_NAME values share a suffix; each is a plain name, so a
	/// path or extension has to be added by the code that opens it.
	/// </summary>
	public const string DATA_FILE_NAME = "DataFile-2018-02";
	public const string NAME_PACK_FILE_NAME = "NamePack-2018-02";

	//Save Games
	//Location for storing save games
	public const string SAVE_GAME_CONTAINER = "https://storage.googleapis.com/save_games/";

	/// <summary>
	/// 20000 ms is 20 seconds. If each try runs to this limit, the MAX_WEB_REQUEST_ATTEMPTS of 2
	/// declared below add up to 40 seconds before a request is given up.
	/// </summary>
	public const int CONST_AJAX_REQUEST_TIMEOUT_MILLIS = 20000;


	public const int CONST_MAX_NUM_COUNTRIES_SELECTABLE = 4;

	/// <summary>
	/// Stored-preference keys, one per value. Only the string matters: two constants with the same
	/// string would read and overwrite the same slot, and changing a string orphans data saved
	/// under the old one.
	/// </summary>
	public const string PREFS_LOCAL_PLATFORM_CID = "prefscid";
	public const string PREFS_LOCAL_PLATFORM_USERNAME = "prefusername";
	public const string PREFS_SERVER_CID = "prefservercid";
	public const string PREFS_GUEST_KEY = "prefguestkey";
	public const string PREFS_SESSION_ID = "prefssessionid";
	public const string PREFS_SERVER_PLATFORM_CID = "prefserverplatcid";
	public const string PREFS_SERVER_PLATFORM_USERNAME = "prefserverplatusername";
	public const string PREFS_SERVER_LANG = "prefsserverlang";
	public const string PREFS_SERVER_REGISTERED = "prefserverregistered";
	public const string PREFS_SERVER_OFFER_DATE = "prefofferdate";

	//Highlight Mode Preference
	public const string PREFS_HIGHLIGHT_MODE = "HighlightMode";

	//1D MatchPitch - Match Speed Preference
	public const string PREFS_MATCH_SPEED = "MatchSpeed";

	//Language selection pref
	public const string PREF_LANG = "PrefLang";


	public const string PREFS_FACEBOOK_USER_ID = "preffacebookid"; //facebook save file for new users
	public const string PREFS_SERVER_SAVE_SLOTS = "prefserversaveslots";

	/// <summary>
	/// A key for a stored flag, read and written like the other preference keys; its string must
	/// stay unique among them.
	/// </summary>
	public const string PREFS_HAS_DATAPACK_CHANGED = "hasdatapackchanged";

	//Name pack 
	public const string PREFS_SELECTED_NAME_PACK_ID = "selectednamepackid";
	public const string PREFS_NAME_PACK_NAME = "namepackname";


	//Analytics constants

	public const string PREFS_ANALYTICS_TUTORIAL_COMPLETE = "prefanalyticstutorialcomplete";
	/// <summary>
	/// One stored key for each analytics milestone. Each key's string differs from the others, so
	/// each milestone is remembered on its own.
	/// </summary>
	public const string PREFS_ANALYTICS_MATCH_COMPLETE = "prefanalyticsmatchcomplete";
	public const string PREFS_ANALYTICS_FACEBOOK_LOGIN = "prefanalyticsfacebooklogin";
	public const string PREFS_ANALYTICS_VISITED_SHOP = "prefanalyticsvisitedshop";
	public const string PREFS_ANALYTICS_VISITED_SHOP_SPOTLIGHT = "prefanalyticsvisitedshopspotlight";
	public const string PREFS_ANALYTICS_VISITED_FACILITIES = "prefanalyticsvisitedfacilities";
	public const string PREFS_ANALYTICS_RUN_TRAINING = "prefanalyticsruntraining";
	public const string PREFS_ANALYTICS_RUN_SCOUT = "prefanalyticsrunscout";
	public const string PREFS_ANALYTICS_RUN_STADIUM_BUILDING = "prefanalyticsrunstadiumbuilding";
	public const string PREFS_ANALYTICS_SPENT_CLUB_POINTS = "prefanalyticsspentclubpoints";
	public const string PREFS_ANALYTICS_COMPLETED_TRANSFER = "prefanalyticscompletedtransfer";
	public const string PREFS_ANALYTICS_SIGNED_PLAYER = "prefanalyticssignedplayer";

	//Notification preferences
	public const string PREF_HAS_SCHEDULED_NOTIFICATIONS = "HasScheduledNotifications";

	/// <summary>
	/// Control characters 1, 2 and 3 rarely occur in ordinary text, which lets them split
	/// serialized data without escaping. Going by the names, SECTION splits the widest units, ROW
	/// the ones inside a section and FIELD the values inside a row, so a string holding one section
	/// of two rows of three fields has one ROW_DELIMITER and four FIELD_DELIMITERs.
	/// </summary>
	public const char SECTION_DELIMITER = (char) 1;
	public const char ROW_DELIMITER = (char) 2;
	public const char FIELD_DELIMITER = (char) 3;
	/// <summary>
	/// A non-ASCII box-drawing character. It takes more than one byte in UTF-8, so byte counts and
	/// character counts of text that contains it differ.
	/// </summary>
	public const char SAVE_SPACER = '│';

	public const int CONST_SAVE_POINTER_AFTER_CHECKSUM = 66;
	/// <summary>
	/// 102400 is 100 × 1024. A 250,000-byte file would split into three chunks: 102,400, 102,400
	/// and 45,200 bytes.
	/// </summary>
	public const int CONST_SAVE_FILE_CHUNK_SIZE = 102400; // 100KB chunks


	/// <summary>
	/// UNKNOWN is 0, so a save-type field that was never set reads as unknown, not as cloud or
	/// local.
	/// </summary>
	public const int CONST_SAVE_TYPE_UNKNOWN = 0;
	public const int CONST_SAVE_TYPE_CLOUD = 1;
	public const int CONST_SAVE_TYPE_LOCAL = 2;

	/// <summary>
	/// A count of attempts, not of retries: 2 means one first try and one more.
	/// </summary>
	public const int MAX_WEB_REQUEST_ATTEMPTS = 2;

	/// <summary>
	/// Two separate families. The RETURN values (0 to 2) and the CODE values (0 to 8) agree at 0
	/// and 1, but 2 means error in the first and session error in the second, so a value must be
	/// compared only with constants from its own family.
	/// </summary>
	public const int CONST_SAVE_IN_PROGRESS_RETURN = 0;
	public const int CONST_SAVE_SUCCESS_RETURN = 1;
	public const int CONST_SAVE_ERROR_RETURN = 2;

	/// <summary>
	/// Each failure gets its own number from 2 to 8, which lets a caller tell, for example, a
	/// timeout (6) from a cancel (8) without parsing text.
	/// </summary>
	public const int CONST_SAVE_IN_PROGRESS_CODE = 0;
	public const int CONST_SAVE_SUCCESS_CODE = 1;
	public const int CONST_SAVE_SESSION_ERROR_CODE = 2;
	public const int CONST_SAVE_WRITE_ERROR_CODE = 3;
	public const int CONST_SAVE_GENERIC_ERROR_CODE = 4;
	public const int CONST_SAVE_INTERNAL_ERROR_CODE = 5;
	public const int CONST_SAVE_TIMEOUT_ERROR_CODE = 6;
	public const int CONST_SAVE_OVERWRITTEN_ERROR_CODE = 7;
	public const int CONST_SAVE_CANCELLED_ERROR_CODE = 8;

	public const int FACEBOOK_CONNECT_NUM_SLOTS_REWARD = 2;

	//how often is the facebook/ads slot displayed on club overview row
	public const int CONST_CROSS_PROMOTE_POPUP_GAMES_INTERVAL = 20;

	//Cash injection balance cap
	public const int CONST_CASH_INJECTION_BALANCE_CAP = 1500000000;

	/// <summary>
	/// Section indexes run 0 to 13 without a gap, in the order listed; if they index sections of a
	/// delimited data file, that order has to match the order the sections appear in the data.
	/// </summary>
	public const int CONST_COUNTRYDATA_SECTION = 0;
	public const int CONST_LEAGUEDATA_SECTION = 1;
	public const int CONST_CLUBDATA_SECTION = 2;
	public const int CONST_STADIUMDATA_SECTION = 3;
	public const int CONST_PLAYERDATA_SECTION = 4;
	public const int CONST_PLAYERCLUBDATA_SECTION = 5;
	public const int CONST_PLAYERATTRIBUTES_SECTION = 6;
	public const int CONST_CLUBRIVALSDATA_SECTION = 7;
	public const int CONST_MANAGERDATA_SECTION = 8;
	public const int CONST_PLAYERATTRIBUTESRANK_SECTION = 9;
	public const int CONST_CONTINENTALCOMPNAMES_SECTION = 10;
	public const int CONST_CONTINENTALCOMPENTRANTS_SECTION = 11;
	public const int CONST_CONTINENTALCOMPSTADIUM_SECTION = 12;
	public const int CONST_CUPDATA_SECTION = 13;

	//Continental competitions feature enabled or not
	public const bool CONTINENTAL_COMPS_ENABLED = true;

	//various match status systems enabled or disabled
	public const bool SUSPENSIONS_ENABLED = true;
	/// <summary>
	/// Each match feature has its own const switch, so turning one off is a rebuild, and code that
	/// tests it compiles only the branch that applies.
	/// </summary>
	public const bool INJURIES_ENABLED = true;
	public const bool PLAYER_RETIREMENT_ENABLED = true;
	public const bool RESTING_PLAYERS_ENABLED = true;

	public const bool CONST_TRANSFERS_ENABLED = true;

	public const bool CONST_AWARDS_ENABLED = true;

	public const bool CONST_STADIUM_BUILDER_ENABLED = true;

	/// <summary>
	/// A const, like the other switches: whether saving is manual only is fixed when the build is
	/// made.
	/// </summary>
	public const bool MANUAL_SAVE_ONLY = false;

	//manager levels and points




	// Shot Types
	public const int CHANCE_TYPE_MISSED = 2;
	/// <summary>
	/// Declared out of order, but the values are SCORED 0, SAVED 1, MISSED 2, BLOCKED 3. Value 3
	/// means blocked here yet offside in the CHANCE_OFFSIDE family below, so read a value only with
	/// its own family.
	/// </summary>
	public const int CHANCE_TYPE_SAVED = 1;
	public const int CHANCE_TYPE_SCORED = 0;
	public const int CHANCE_TYPE_BLOCKED = 3;

	// Chance Missed Positions
	public const int CHANCE_MISSED_POS_NONE = 0;
	/// <summary>
	/// NONE is 0, so a missed-position field that was never set reads as no position. The three
	/// WIDE values from 4 to 6 separate a plain wide miss from left and right.
	/// </summary>
	public const int CHANCE_MISSED_POS_OVER = 1;
	public const int CHANCE_MISSED_POS_POST = 2;
	public const int CHANCE_MISSED_POS_BAR = 3;
	public const int CHANCE_MISSED_POS_WIDE = 4;
	public const int CHANCE_MISSED_POS_WIDE_LEFT = 5;
	public const int CHANCE_MISSED_POS_WIDE_RIGHT = 6;
	public const int CHANCE_MISSED_POS_HIGH_WIDE = 7;


	// Chance Scored Positions
	public const int CHANCE_SCORED_POST = 0;
	public const int CHANCE_SCORED_BAR = 1;
	public const int CHANCE_SCORED_POST_BAR = 2;
	public const int CHANCE_SCORED_SIDE = 3;
	public const int CHANCE_SCORED_LOW = 4;
	public const int CHANCE_SCORED_HIGH = 5;
	public const int CHANCE_SCORED_BOTTOM_CORNER = 6;
	public const int CHANCE_SCORED_TOP_CORNER = 7;
	public const int CHANCE_SCORED_DIPPING = 8;
	public const int CHANCE_SCORED_OFF_KEEPER = 9;
	public const int CHANCE_SCORED_NEAR_KEEPER = 10;
	public const int CHANCE_SCORED_MIDDLE = 11;
	public const int CHANCE_SCORED_CORNER = 12;
	/// <summary>
	/// Here "none" is 13, the last value, whereas CHANCE_MISSED_POS_NONE and CHANCE_BALL_POS_NONE
	/// are 0. A C# int field left at its default of 0 therefore reads as CHANCE_SCORED_POST, not as
	/// no scored position.
	/// </summary>
	public const int CHANCE_SCORED_NONE = 13;

	// Chance Ball Positions
	public const int CHANCE_BALL_POS_NONE = 0;

	public const int CHANCE_SHOT_TYPE_SHOT = 0;

	/// <summary>
	/// GOAL and SCORED both equal 0, so either name matches the same value. SCORED to OFFSIDE (0 to
	/// 3) line up one for one with the CHANCE_COMM values below.
	/// </summary>
	public const int CHANCE_GOAL = 0;
	public const int CHANCE_SCORED = 0;
	public const int CHANCE_SAVED = 1;
	public const int CHANCE_MISSED = 2;
	public const int CHANCE_OFFSIDE = 3;

	// Chance Commentary Types
	public const int CHANCE_COMM_SCORED = 0;
	/// <summary>
	/// Same numbers as CHANCE_SCORED to CHANCE_OFFSIDE above (0 to 3), so an outcome value can
	/// stand for its commentary type directly.
	/// </summary>
	public const int CHANCE_COMM_SAVED = 1;
	public const int CHANCE_COMM_MISSED = 2;
	public const int CHANCE_COMM_OFFSIDE = 3;

	// Chance Setup Types
	public const int CHANCE_SETUP_TYPE_NONE = 0;

	/// <summary>
	/// Outcome codes for the two sides: team one win 0, team two win 1, draw 2, big-score win 3.
	/// </summary>
	public const int EQ_MATCH_TM1_WIN = 0;
	public const int EQ_MATCH_TM2_WIN = 1;
	public const int EQ_MATCH_DRAW = 2;
	public const int EQ_BIG_SCORE_WIN = 3;
	/// <summary>
	/// Products the compiler folds to constants: RED is 20×8 = 160, YELLOW is 3×2 = 6, OWNGOAL is
	/// 30×8 = 240. Changing one factor changes the stored value with it.
	/// </summary>
	public const int EQ_CHANCE_RED = 20*8;
	public const int EQ_CHANCE_YELLOW = 3*2;
	public const int EQ_CHANCE_INJURY = 24;
	public const int EQ_CHANCE_OWNGOAL = 30*8;

	public const int EQ_CHANCE_SUB = 6;
	/// <summary>
	/// RED_INCREASE folds to 20×1 = 20 and CORNER_GOAL to 50×80 = 4000. The assist values (10 and
	/// 25) are written out, not derived, so they don't follow a change to the goal values.
	/// </summary>
	public const int EQ_RED_INCREASE = 20*1;
	public const int EQ_YELLOW_INCREASE = 2;
	public const int EQ_CHANCE_PENALTY_GOAL = 25;
	public const int EQ_CHANCE_SETPIECE_GOAL = 10;
	public const int EQ_CHANCE_CORNER_GOAL = 50*80;
	public const int EQ_CHANCE_SETPIECE_ASSIST = 10;
	public const int EQ_CHANCE_CORNER_ASSIST = 25;

	/// <summary>
	/// Each category is a distinct power of two (1, 2, 4, 8, 16, 32), so no two share a bit and a
	/// set of categories fits in one int: RED | GOAL is 1 + 8 = 9, and testing (9 &amp;
	/// EQ_CAT_EVENT_GOAL) != 0 finds the goal.
	/// </summary>
	public const int EQ_CAT_EVENT_RED = 1;
	public const int EQ_CAT_EVENT_YELLOW = 2;
	public const int EQ_CAT_EVENT_INJURY = 4;
	public const int EQ_CAT_EVENT_GOAL = 8;
	public const int EQ_CAT_EVENT_OWNGOAL = 16;
	public const int EQ_CAT_EVENT_SUB = 32;
	/// <summary>
	/// A count limit for events, written as a plain number rather than derived from any other
	/// constant here.
	/// </summary>
	public const int EQ_MAX_EVENTS = 91;

	/// <summary>
	/// A separate constant from the retirement-related year counts in the TRANSFER group, so
	/// changing this age does not change them.
	/// </summary>
	public const int CONST_TRANSFER_RETIRE_AGE = 37;

	/// <summary>
	/// NORMAL is 0, so a status field left at its default reads as an active player. The two
	/// RESPAWNED values separate a respawn in general from a respawn as a youth.
	/// </summary>
	public const int CONST_PLAYER_DATA_STATUS_NORMAL = 0;
	public const int CONST_PLAYER_DATA_STATUS_RETIRED = 1;
	public const int CONST_PLAYER_DATA_STATUS_RESPAWNED = 2;
	public const int CONST_PLAYER_DATA_STATUS_RESPAWNED_AS_YOUTH = 3;

	// Player Search
	public const int CONST_SEARCH_TYPE_ALL = 0;
	/// <summary>
	/// Search scope codes (all 0, club 1), followed by two result limits that are set apart: quick
	/// search shows 5 results and the club picker shows 10.
	/// </summary>
	public const int CONST_SEARCH_TYPE_CLUB = 1;
	public const int CONST_QUICK_SEARCH_MAX_RESULTS = 5;
	public const int CONST_CLUB_PICKER_SEARCH_MAX_RESULTS = 10;

	/// <summary>
	/// These paths begin with "//" and carry no scheme, and the PREFIX ones end with "/", so a file
	/// name is appended to them directly.
	/// </summary>
	public const string CONST_IMG = "//img-host.example/images/";
	public const string CONST_IMG_ASSETS = "//img-host.example/images/assets/";
	public const string CONST_IMG_SAVE_ICON = "//img-host.example/images/bullets/save.png";
	public const string CONST_IMG_SAVE_THROBBER = "//img-host.example/images/assets/spinner3.gif";
	public const string CONST_IMG_SUB_DROP_ARROW = "//img-host.example/images/bullets/tactic-down-arrow2.svg";
	public const string CONST_IMG_PLAYER_PREFIX = "//img-host.example/images/player/";

	public const string CONST_IMG_CUP_PREFIX = "//img-host.example/images/logos/cup/";
	public const string CONST_IMG_LEAGUE_PREFIX = "//img-host.example/images/logos/leagues/";
	public const string CONST_IMG_MISSING_LOGO = "//img-host.example/images/logos/clubs/wiki_missing_logo.jpg";

	// match
	public const int CONST_PROFILE_PICTURE_HEIGHT = 130;
	/// <summary>
	/// Height and width are both 130, so profile pictures are square.
	/// </summary>
	public const int CONST_PROFILE_PICTURE_WIDTH = 130;

	// team pick
	public const int CONST_PACK_TYPE_BASE = 0;
	public const int CONST_PACK_TYPE_SUB = 1;


	//pack url type
	public const int CONST_PACK_URL_TYPE_PLAYER_DATA = 0;
	/// <summary>
	/// Pack URL types 0 to 3 in the order player, club, league, cup; the pack types just above
	/// (BASE 0, SUB 1) are a different family that reuses 0 and 1.
	/// </summary>
	public const int CONST_PACK_URL_TYPE_CLUB_DATA = 1;
	public const int CONST_PACK_URL_TYPE_LEAGUE_DATA = 2;
	public const int CONST_PACK_URL_TYPE_CUP_DATA = 3;

	public const int CONST_MAX_MANAGER_NAME_LENGTH_FOR_DISPLAY = 30;

	/// <summary>
	/// The numbering runs Sunday 0 to Saturday 6, the same as System.DayOfWeek, so a cast between
	/// the two keeps the day.
	/// </summary>
	public const int CONST_UTC_DAY_SUNDAY = 0;
	public const int CONST_UTC_DAY_MONDAY = 1;
	public const int CONST_UTC_DAY_TUESDAY = 2;
	public const int CONST_UTC_DAY_WEDNESDAY = 3;
	public const int CONST_UTC_DAY_THURSDAY = 4;
	public const int CONST_UTC_DAY_FRIDAY = 5;
	public const int CONST_UTC_DAY_SATURDAY = 6;

	/// <summary>
	/// Worked values: a day is 60 × 60 × 24 = 86,400 seconds and a year 86,400 × 365 = 31,536,000.
	/// The average year adds 86,400 / 4 = 21,600 (exact in integer division) for 31,557,600, and a
	/// week is 604,800. All fit easily in an int.
	/// </summary>
	public const int CONST_SECS_IN_DAY = 60*60*24;
	public const int CONST_SECS_IN_YEAR = CONST_SECS_IN_DAY*365;
	public const int CONST_AVG_SECS_IN_YEAR = CONST_SECS_IN_DAY*365+CONST_SECS_IN_DAY/4; // 1 leap year every 4 years
	public const int CONST_SECS_IN_WEEK = CONST_SECS_IN_DAY*7;

	//manager continue button response types
	public const int CONST_CONTINUE_BUTTON_TYPE_CONTINUE = 0;
	/// <summary>
	/// Continue-button response kinds 0 to 5; CONTINUE is 0, so an unset value reads as a plain
	/// continue.
	/// </summary>
	public const int CONST_CONTINUE_BUTTON_TYPE_MESSAGE_RESPONSE_REQUIRED = 1;
	public const int CONST_CONTINUE_BUTTON_TYPE_SET_TACTICS = 2;
	public const int CONST_CONTINUE_BUTTON_TYPE_SUBMIT_TACTICS = 3;
	public const int CONST_CONTINUE_BUTTON_TYPE_PLAY_FIXTURES = 4;
	public const int CONST_CONTINUE_BUTTON_TYPE_PLAY_MATCH = 5;
	
	//manager data
	public const int CONST_MANAGER_APPROVAL_RATING_NUM_FIXTURES = 20;

	//player screen swipe methods
	public const int CONSTANT_PLAYERSCREEN_SWIPE_OVERVIEW = 0;
	/// <summary>
	/// Seven swipe pages, indexed 0 to 6 in display order; a page count derived from these is the
	/// last index plus one.
	/// </summary>
	public const int CONSTANT_PLAYERSCREEN_SWIPE_ATTRIBUTES = 1;
	public const int CONSTANT_PLAYERSCREEN_SWIPE_POSITION = 2;
	public const int CONSTANT_PLAYERSCREEN_SWIPE_STATS = 3;
	public const int CONSTANT_PLAYERSCREEN_SWIPE_RATINGHISTORY = 4;
	public const int CONSTANT_PLAYERSCREEN_SWIPE_TRANSFERHISTORY = 5;
	public const int CONSTANT_PLAYERSCREEN_SWIPE_TRANSFER = 6;

	//player history constraints
	public const int NUM_PLAYER_RATING_CACHE_ELEMENTS = 25;

	//platform context info
	public const int PLATFORM_ANDROID = 1;
	/// <summary>
	/// These platform codes start at 1, so 0 matches none of them. They are ints, separate from the
	/// PlatformType enum used by PLATFORM_TYPE at the top.
	/// </summary>
	public const int PLATFORM_IOS = 2;
	public const int PLATFORM_OTHER = 3;
	public const int PLATFORM_STEAM = 4;
	public const int PLATFORM_FACEBOOK = 5;

	//communications - response ids in general response table
	public const int CONST_COMM_RESP_NONE = 0;
	/// <summary>
	/// Defensive responses take 1 to 9 and midfield responses 20 to 27, so the range alone tells
	/// the two groups apart; NONE is 0.
	/// </summary>
	public const int CONST_COMM_RESP_DEF_HEADAWAY = 1;
	public const int CONST_COMM_RESP_DEF_HEADINTER = 2;
	public const int CONST_COMM_RESP_DEF_BLOCK = 3;
	public const int CONST_COMM_RESP_DEF_TACKLE = 4;
	public const int CONST_COMM_RESP_DEF_INTER = 5;
	public const int CONST_COMM_RESP_DEF_CLEAR = 6;
	public const int CONST_COMM_RESP_DEF_HEADAWAYOT = 7;
	public const int CONST_COMM_RESP_DEF_CLEAROT = 8;
	public const int CONST_COMM_RESP_DEF_BLOCKWALL = 9;

	public const int CONST_COMM_RESP_MID_HEADAWAY = 20;
	public const int CONST_COMM_RESP_MID_HEADINTER = 21;
	public const int CONST_COMM_RESP_MID_INTER = 22;
	public const int CONST_COMM_RESP_MID_CLEAR = 23;
	public const int CONST_COMM_RESP_MID_TACKLE = 24;
	public const int CONST_COMM_RESP_MID_BLOCK = 25;
	public const int CONST_COMM_RESP_MID_HEADAWAYOT = 26;
	public const int CONST_COMM_RESP_MID_CLEAROT = 27;

	//communications - summary ids
	public const int CONST_COMM_SUMMARY_DEF_SOLID = 1;
	/// <summary>
	/// The goal-season ids rise with the goal count (10 → 9, 20 → 10, 30 → 11, 40 → 12, 50 → 13)
	/// even though the 30 and 20 lines are written in the other order.
	/// </summary>
	public const int CONST_COMM_SUMMARY_DEF_BATTLE = 2;
	public const int CONST_COMM_SUMMARY_DEF_AERIAL = 3;
	public const int CONST_COMM_SUMMARY_MID_INTER_ANY_TIME = 4;
	public const int CONST_COMM_SUMMARY_MID_INTER_2ND_HALF = 5;
	public const int CONST_COMM_SUMMARY_HAT_TRICK = 6;
	public const int CONST_COMM_SUMMARY_DOUBLE_HAT_TRICK = 7;
	public const int CONST_COMM_SUMMARY_GOAL = 8;
	public const int CONST_COMM_SUMMARY_10_GOAL_SEASON = 9;
	public const int CONST_COMM_SUMMARY_30_GOAL_SEASON = 11;
	public const int CONST_COMM_SUMMARY_20_GOAL_SEASON = 10;
	public const int CONST_COMM_SUMMARY_40_GOAL_SEASON = 12;
	public const int CONST_COMM_SUMMARY_50_GOAL_SEASON = 13;
	public const int CONST_COMM_SUMMARY_YC_1 = 14;
	public const int CONST_COMM_SUMMARY_YC_2 = 15;
	public const int CONST_COMM_SUMMARY_YC_3 = 16;

	//communications - avail score types
	public const int CONST_COMM_AVAIL_TYPE_ASSIST = 1;
	/// <summary>
	/// Assist 1 and shot 2; nothing here is 0, so an unset field matches neither.
	/// </summary>
	public const int CONST_COMM_AVAIL_TYPE_SHOT = 2;

	// People
	public const int CONST_PERSON_TYPE_PLAYER = 0;
	/// <summary>
	/// Person kinds 0 to 4, with player at 0. The staff-type family further down numbers coach,
	/// scout and physio differently, so the two must not be mixed.
	/// </summary>
	public const int CONST_PERSON_TYPE_MANAGER = 1;
	public const int CONST_PERSON_TYPE_CHAIRMAN = 2;
	public const int CONST_PERSON_TYPE_PHYSIO = 3;
	public const int CONST_PERSON_TYPE_SCOUT = 4;

	/// <summary>
	/// Kick-off hours on a 24-hour clock: 15 on Saturday, 16 on Sunday and 20 on weekdays.
	/// </summary>
	public const int CONST_FIXTURE_HOUR_SATURDAY = 15;
	public const int CONST_FIXTURE_HOUR_SUNDAY = 16;
	public const int CONST_FIXTURE_HOUR_WEEKDAY = 20;

	public const int CONST_FACILITY_UPGRADE_PROMPT_CHANCE = 50;
	public const int CONST_LOW_BALANCE_PROMPT_CHANCE = 50;
	public const int CONST_SCOUTS_IDLE_PROMPT_CHANCE = 50;
	public const int CONST_TRAINING_IDLE_PROMPT_CHANCE = 50;

	public const double CONST_CONTINENTAL_CUP_PRIZE_MONEY_RANDOM_MULTIPLIER = 0.10;

	// PLAYER RATING
	public const short CONST_NUM_RATING_BANDINGS = 6;
	/// <summary>
	/// Six bands, indexed 0 to 5, matching CONST_NUM_RATING_BANDINGS. They cover ratings from
	/// CONST_PLAYER_MIN_RATING 60 to CONST_PLAYER_MAX_RATING 99 without gaps: a rating of 86 falls
	/// in 85_89, index 3. The first two bands span ten points and the rest five.
	/// </summary>
	public const int CONST_RATING_BANDING_60_69 = 0;
	public const int CONST_RATING_BANDING_70_79 = 1;
	public const int CONST_RATING_BANDING_80_84 = 2;
	public const int CONST_RATING_BANDING_85_89 = 3;
	public const int CONST_RATING_BANDING_90_94 = 4;
	public const int CONST_RATING_BANDING_95_99 = 5;


	// TRANSFER
	public const int CONST_TRANSFERS_MAX_DOMESTIC_PER_ASSOC = 10;
	public const int CONST_TRANSFERS_MAX_DOMESTIC_PER_CLUB = 1;
	/// <summary>
	/// 274 days is just over 39 weeks.
	/// </summary>
	public const int CONST_TRANSFERS_PLAYER_TRANSFER_BAN_DAYS = 274;
	/// <summary>
	/// 1,209,600 seconds is 14 × CONST_SECS_IN_DAY (86,400), which is two weeks.
	/// </summary>
	public const int CONST_TRANSFERS_BID_RESPONSE_DEADLINE_SECS = 1209600;
	public const int CONST_TRANSFERS_RELEASE_FREE_MAX_RATING = 80;
	public const int CONST_TRANSFERS_PLAYER_LOAN_CONSIDERATION_AGE = 33;

	/// <summary>
	/// Two separate triggers: a current rating of 80 or a potential of 87, each held in its own
	/// constant.
	/// </summary>
	public const int CONST_TRANSFERS_PLAYER_RATING_TRIGGER_COMPETING_BIDS = 80;
	public const int CONST_TRANSFERS_PLAYER_POTENTIAL_TRIGGER_COMPETING_BIDS = 87;
	public const int CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_RECEIEVED = 3;
	public const int CONST_TRANSFERS_MANAGED_CLUB_MAX_LOAN_BIDS_RECEIVED = 3;
	public const int CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_RECEIVED_WEEKS = 1;
	public const int CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_PER_RUN = 1;
	public const int CONST_TRANSFERS_MAX_UNPROCESSED_BIDS_PER_PLAYER = 3;

	/// <summary>
	/// The cap for young players, 81, is six below the general cap of 87. "Young" is decided by
	/// CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_AGE, 23, further down.
	/// </summary>
	public const int CONST_TRANSFERS_TRANSFER_LIST_MAX_RATING = 87;
	public const int CONST_TRANSFERS_TRANSFER_LIST_MAX_RATING_FOR_YOUNG_PLAYERS = 81;
	public const int CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_AGE = 23;
	public const int CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_ADD_YEARS = 2;
	public const int CONST_TRANSFERS_BANDINGS_RETIREMENT_YEARS_CUTOFF = 2;
	public const int CONST_TRANSFERS_BANDINGS_INJURY_DAYS_CUTOFF = 30;
	public const int CONST_TRANSFERS_BANDINGS_NATIONALITY_VARIANCE_PERCENTAGE = 5;
	public const int CONST_TRANSFERS_NUMBER_OF_TOP_PLAYERS = 18;
	public const int CONST_TRANSFERS_TOP_PLAYERS_FOR_TOP_CLUB_LOAN_CANDIDATES = 25;
	public const int CONST_TRANSFERS_SHORT_CONTRACT_YEARS = 1;

	/// <summary>
	/// If these are used as multipliers on a required amount, a 10,000,000 figure becomes 2,500,000
	/// at 0.25 (short contract), 15,000,000 at 1.5 (young), 16,000,000 at 1.6 (great potential) and
	/// 8,000,000 at 0.8 (transfer listed).
	/// </summary>
	public const double CONST_TRANSFERS_SHORT_CONTRACT_MULTIPLIER = 0.25;
	public const int CONST_TRANSFERS_REQUIRED_BID_RIVALS_ADJUSTMENT = 1;
	public const double CONST_TRANSFERS_YOUNG_PLAYER_MULTIPLIER = 1.5;
	public const int CONST_TRANSFERS_GREAT_POTENTIAL_DIFFERENCE = 5;
	public const double CONST_TRANSFERS_GREAT_POTENTIAL_MULTIPLIER = 1.6;
	public const double CONST_TRANSFERS_REQUIRED_BID_TRANSFER_LISTED_ADJUSTMENT = 0.8;
	public const int CONST_TRANSFERS_FREE_AGENT_SIGNING_FEE_PERCENTAGE = 50;
	/// <summary>
	/// The initial score of 50 sits just 5 above the 45 needed to talk to a club, and the loan
	/// threshold is lower still at 40. So any single adjustment below of 6 or more can, if it
	/// lowers the score, take a player from willing to unwilling by itself.
	/// </summary>
	public const int CONST_TRANSFERS_PLAYER_TALK_TO_CLUB_INITIAL_SCORE = 50;
	public const int CONST_TRANSFERS_PLAYER_TALK_TO_CLUB_REQUIRED_SCORE = 45;
	public const int CONST_TRANSFERS_PLAYER_ACCEPT_LOAN_BID_SCORE = 40;
	public const int CONST_TRANSFERS_NEW_CLUB_AVERAGE_LOWER_SCORE_ADJUSTMENT = 5;
	public const int CONST_TRANSFERS_NEW_CLUB_AVERAGE_EQUAL_SCORE_ADJUSTMENT = 6;
	public const int CONST_TRANSFERS_NEW_CLUB_AVERAGE_HIGHER_SCORE_ADJUSTMENT = 10;
	public const int CONST_TRANSFERS_FREE_AGENT_SCORE_ADJUSTMENT = 5;
	public const int CONST_TRANSFERS_PLAYER_JUST_PAST_PEAK_NUM_YEARS = 2;
	public const int CONST_TRANSFERS_PLAYER_JUST_PAST_PEAK_SCORE_ADJUSTMENT = 5;
	public const int CONST_TRANSFERS_PLAYER_WELL_PAST_PEAK_NUM_YEARS = 6;
	public const int CONST_TRANSFERS_PLAYER_WELL_PAST_PEAK_SCORE_ADJUSTMENT = 10;
	public const int CONST_TRANSFERS_PLAYER_CLOSE_TO_RETIREMENT_YEARS = 3;
	public const int CONST_TRANSFERS_PLAYER_CLOSE_TO_RETIREMENT_SCORE_ADJUSTMENT = 10;
	public const int CONST_TRANSFERS_PLAYER_LISTED_SCORE_ADJUSTMENT = 10;
	public const int CONST_TRANSFERS_TOP_DIVISION_TOP_COUNTRY_ADJUSTMENT = 5;
	public const int CONST_TRANSFERS_RATING_DIFFERENCE_FOR_LOANS_KEEPERS = 5;
	public const int CONST_TRANSFERS_RATING_DIFFERENCE_FOR_LOANS_DEFENDERS = 2;
	public const int CONST_TRANSFERS_RATING_DIFFERENCE_FOR_LOANS_MIDFIELDERS = 2;
	public const int CONST_TRANSFERS_RATING_DIFFERENCE_FOR_LOANS_FORWARDS = 2;

	/// <summary>
	/// The position minimums add up to 2 + 5 + 5 + 4 = 16 players. The goalkeeper minimum equals
	/// CONST_MINIMUM_NUMBER_OF_AVAILABLE_GOALKEEPERS_POST_MATCH, but the two are separate literals.
	/// </summary>
	public const int CONST_TRANSFERS_MIN_NUM_GOALKEEPERS = 2;

	public const int CONST_TRANSFERS_MIN_NUM_DEFENDERS = 5;
	public const int CONST_TRANSFERS_MIN_NUM_MIDFIELDERS = 5;
	public const int CONST_TRANSFERS_MIN_NUM_FORWARDS = 4;
	public const int CONST_TRANSFERS_INSTANT_RESPAWN_AGE = 18;

	/// <summary>
	/// An inclusive-looking window of 21 to 35 days, which is three to five weeks.
	/// </summary>
	public const int CONST_TRANSFERS_MANAGED_CLUB_PLAYER_BID_BUFFER_DAYS_MIN = 21;
	public const int CONST_TRANSFERS_MANAGED_CLUB_PLAYER_BID_BUFFER_DAYS_MAX = 35;

	/// <summary>
	/// Negative values that mark a transfer's kind rather than a fee: -1 loan, -2 loan return, -3
	/// respawn, -4 retired. A check such as amount &lt; 0 catches all four, so a real fee must
	/// never be stored as negative.
	/// </summary>
	public const int CONST_TRANSFER_LOAN_AMOUNT = -1;
	public const int CONST_TRANSFER_LOAN_RETURN_AMOUNT = -2;
	public const int CONST_TRANSFER_RESPAWN_AMOUNT = -3;
	public const int CONST_TRANSFER_RETIRED_AMOUNT = -4;

	public const int CONST_TRANSFERS_MAXIMUM_CLUB_TRANSFERS_FROM_MANAGED_CLUB = 2;
	public const int CONST_TRANSFERS_MAXIMUM_CLUB_TRANSFERS_FROM_MANAGED_CLUB_PERIOD_DAYS = 30;

	/// <summary>
	/// Squad statuses 0 to 3 run in the same order, KEY, FIRST_TEAM, SQUAD_ROTATION, SQUAD_BACKUP,
	/// as the expected-games fractions below, so the status value can pick the matching fraction.
	/// </summary>
	public const int CONST_TRANSFER_CONTRACT_SQUAD_STATUS_KEY = 0;
	public const int CONST_TRANSFER_CONTRACT_SQUAD_STATUS_FIRST_TEAM = 1;
	public const int CONST_TRANSFER_CONTRACT_SQUAD_STATUS_SQUAD_ROTATION = 2;
	public const int CONST_TRANSFER_CONTRACT_SQUAD_STATUS_SQUAD_BACKUP = 3;

	/// <summary>
	/// Outfield fractions fall with squad status: 0.7 of 40 matches is 28 for a key player and 0.15
	/// of 40 is 6 for backup. The two MIN values set the floor for seniors (0.1) and graduates
	/// (0.05).
	/// </summary>
	public const float CONST_OUTFIELD_EXPECTED_GAMES_KEY = 0.7f;
	public const float CONST_OUTFIELD_EXPECTED_GAMES_FIRST_TEAM = 0.55f;
	public const float CONST_OUTFIELD_EXPECTED_GAMES_SQUAD_ROTATION = 0.35f;
	public const float CONST_OUTFIELD_EXPECTED_GAMES_SQUAD_BACKUP = 0.15f;
	public const float CONST_OUTFIELD_EXPECTED_GAMES_MIN_SENIOR = 0.1f;
	public const float CONST_OUTFIELD_EXPECTED_GAMES_MIN_GRADUATE = 0.05f;

	/// <summary>
	/// Goalkeeper fractions are steeper than outfield ones. Rotation and backup are both 0.10, so
	/// those two statuses expect the same share, and the graduate minimum is 0.
	/// </summary>
	public const float CONST_GOALKEEPER_EXPECTED_GAMES_KEY = 0.9f;
	public const float CONST_GOALKEEPER_EXPECTED_GAMES_FIRST_TEAM = 0.85f;
	public const float CONST_GOALKEEPER_EXPECTED_GAMES_SQUAD_ROTATION = 0.10f;
	public const float CONST_GOALKEEPER_EXPECTED_GAMES_SQUAD_BACKUP = 0.10f;
	public const float CONST_GOALKEEPER_EXPECTED_GAMES_MIN_SENIOR = 0.05f;
	public const float CONST_GOALKEEPER_EXPECTED_GAMES_MIN_GRADUATE = 0;

	/// <summary>
	/// Happiness values are ordered by number from POOR (-1) to GOOD (2), with UNKNOWN at 0, so an
	/// unset value reads as unknown rather than as any level.
	/// </summary>
	public const int CONST_GAME_INVOLVEMENT_HAPPINESS_POOR = -1;
	public const int CONST_GAME_INVOLVEMENT_HAPPINESS_UNKNOWN = 0;
	public const int CONST_GAME_INVOLVEMENT_HAPPINESS_NORMAL = 1;
	public const int CONST_GAME_INVOLVEMENT_HAPPINESS_GOOD = 2;

	/// <summary>
	/// The sign carries the meaning: below zero is worse than expected, zero is as expected and
	/// above zero is better, so a result can be tested with &lt; 0 and &gt; 0.
	/// </summary>
	public const int CONST_CLUB_LEAGUE_PERFORMANCE_WORSE_THAN_EXPECTED = -1;
	public const int CONST_CLUB_LEAGUE_PERFORMANCE_AS_EXPECTED = 0;
	public const int CONST_CLUB_LEAGUE_PERFORMANCE_BETTER_THAN_EXPECTED = 1;

	// MESSAGING
	public const int CONST_MAX_INBOX_MESSAGE_AGE_DAYS = 14;

	/// <summary>
	/// Uses System.DayOfWeek rather than the CONST_UTC_DAY ints above; the numbers agree (Saturday
	/// is 6 in both).
	/// </summary>
	public const DayOfWeek CONST_FIRST_DAY_OF_SEASON_DAY_OF_WEEK = DayOfWeek.Saturday;
	public const int CONST_FIRST_DAY_OF_SEASON_INDEX = 3;

	/// <summary>
	/// Info-box kinds 1 to 12, a family apart from the message types below, which reuse the same
	/// small numbers for other meanings.
	/// </summary>
	public const int CONST_MESSAGE_INFO_BOX_TYPE_CLUB = 1;
	public const int CONST_MESSAGE_INFO_BOX_TYPE_PLAYER = 2;
	public const int CONST_MESSAGE_INFO_BOX_TYPE_VERSUS = 3;
	public const int CONST_MESSAGE_INFO_BOX_TYPE_TEAM_OF_MONTH = 4;
	public const int CONST_MESSAGE_INFO_BOX_TYPE_CASH_INJECTION = 5;
	public const int CONST_MESSAGE_INFO_BOX_TYPE_TRAINING_REPORT = 6;
	public const int CONST_MESSAGE_INFO_BOX_TYPE_TRANSFER_BID = 7;
	public const int CONST_MESSAGE_INFO_BOX_TYPE_LOAN_BID = 8;
	public const int CONST_MESSAGE_INFO_BOX_TYPE_CONTRACT = 9;
	public const int CONST_MESSAGE_INFO_BOX_TYPE_SCOUT_REPORT = 10;
	public const int CONST_MESSAGE_INFO_BOX_TYPE_SIGNED_PLAYER = 11;
	public const int CONST_MESSAGE_INFO_BOX_TYPE_TEAM_OF_SEASON = 12;

	public const int CONST_MESSAGE_TYPE_NEW_APPOINTMENT = 1; //client_seasonmessage_new_apponitment_message_id
	public const int CONST_MESSAGE_TYPE_BOARD_EXPECTATIONS = 2;
	public const int CONST_MESSAGE_TYPE_MANAGER_RESIGNED = 3;
	/// <summary>
	/// THIS_MANAGER_SACKED (4) and MANAGER_SACKED (5) are separate ids, so code that reacts to both
	/// has to test for each one.
	/// </summary>
	public const int CONST_MESSAGE_TYPE_THIS_MANAGER_SACKED = 4;
	public const int CONST_MESSAGE_TYPE_MANAGER_SACKED = 5;
	public const int CONST_MESSAGE_TYPE_MANAGER_RESIGNED_FAN_REACTION = 6;
	public const int CONST_MESSAGE_TYPE_UNEMPLOYED = 7;

	public const int CONST_MESSAGE_TYPE_JOB_OFFER = 8;
	public const int CONST_MESSAGE_TYPE_JOB_APPLICATION = 9;
	public const int CONST_MESSAGE_TYPE_JOB_APPLICATION_ACCEPTED = 10;
	public const int CONST_MESSAGE_TYPE_JOB_APPLICATION_REJECTED = 11;

	public const int CONST_MESSAGE_TYPE_FIXTURE_LIST_PUBLISHED = 12;
	public const int CONST_MESSAGE_TYPE_TV_MONEY_ANNOUNCED = 13;
	public const int CONST_MESSAGE_TYPE_LOANED_OUT_PLAYERS = 14;
	public const int CONST_MESSAGE_TYPE_FRIENDLIES_ANNOUNCED = 15;
	public const int CONST_MESSAGE_TYPE_SEASON_TICKET_REVENUE = 16;
	public const int CONST_MESSAGE_TYPE_SEASON_STARTING_SOON = 17;
	public const int CONST_MESSAGE_TYPE_SEASON_FINISHED = 18;
	public const int CONST_MESSAGE_TYPE_SEASON_FINISHED_BOARD_HAPPY = 19;
	public const int CONST_MESSAGE_TYPE_SEASON_FINISHED_BOARD_UNHAPPY = 20;
	public const int CONST_MESSAGE_TYPE_BOARD_STATEMENT = 21;

	//instant purchase confirmation
	public const int CONST_MESSAGE_TYPE_INSTANT_PURCHASE_CONFIRMATION = 22;

	/// <summary>
	/// Message types are grouped by hundreds: the 1 to 22 range before this is season and board,
	/// the 100s are match day, and the 200s below are transfers.
	/// </summary>
	public const int CONST_MESSAGE_TYPE_MATCH_TODAY = 100;
	public const int CONST_MESSAGE_TYPE_MATCH_RESULT_IN = 101;
	public const int CONST_MESSAGE_TYPE_FRIENDLY_ARRANGED = 102;
	public const int CONST_MESSAGE_TYPE_BOARD_HAPPY_WITH_RESULT = 103;
	public const int CONST_MESSAGE_TYPE_BOARD_UNHAPPY_WITH_RESULT = 104;
	public const int CONST_MESSAGE_TYPE_PLAYER_INJURED_FROM_LAST_MATCH = 105;
	public const int CONST_MESSAGE_TYPE_PLAYER_BANNED_FROM_LAST_MATCH = 106;
	public const int CONST_MESSAGE_TYPE_PLAYER_INJURED_FROM_TRAINING = 107;

	/// <summary>
	/// Transfer messages run 201 to 245. The numbers follow declaration order, apart from the
	/// contract-rejected entry, which jumps from 209 to 211.
	/// </summary>
	public const int CONST_MESSAGE_TYPE_TRANSFER_BID_ACCEPTED = 201;
	public const int CONST_MESSAGE_TYPE_TRANSFER_BID_REJECTED = 202;
	public const int CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED = 203;
	public const int CONST_MESSAGE_TYPE_TRANSFER_BID_SENT = 204;
	public const int CONST_MESSAGE_TYPE_TRANSFER_SHORTLIST_BID_RECEIVED = 205;
	public const int CONST_MESSAGE_TYPE_TRANSFER_SHORTLIST_BID_ACCEPTED = 206;
	public const int CONST_MESSAGE_TYPE_TRANSFER_SHORTLIST_TRANSFER_LISTED = 207;
	public const int CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_NEGOTIATIONS = 208;
	public const int CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_ACCEPTED = 209;
	public const int CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_REJECTED = 211;
	public const int CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_RECEIVED = 212;
	public const int CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_WITHDRAWN = 213;
	public const int CONST_MESSAGE_TYPE_TRANSFER_BID_ACCEPTED_PLAYER_REJECT = 214;
	public const int CONST_MESSAGE_TYPE_PLAYER_RETIRED = 215;
	public const int CONST_MESSAGE_TYPE_PLAYER_RATING_INCREASE = 216;
	public const int CONST_MESSAGE_TYPE_PLAYER_RATING_DECREASE = 217;
	public const int CONST_MESSAGE_TYPE_PLAYER_YOUTH_PROMOTION = 218;
	public const int CONST_MESSAGE_TYPE_TRANSFERS_PLAYER_RETIRING_SOON = 219;
	public const int CONST_MESSAGE_TYPE_TRANSFERS_PLAYER_LONG_TERM_INJURED = 220;
	public const int CONST_MESSAGE_TYPE_TRANSFERS_PLAYER_SHORTAGE = 221;
	public const int CONST_MESSAGE_TYPE_TRANSFERS_CHAIRMAN_ACCEPTS_BID = 222;
	public const int CONST_MESSAGE_TYPE_TRANSFER_BID_WITHDRAWN = 223;
	public const int CONST_MESSAGE_TYPE_PLAYER_RECALLED_FROM_LOAN = 224;
	public const int CONST_MESSAGE_TYPE_TRANSFER_WINDOW_INFO = 225;
	public const int CONST_MESSAGE_TYPE_INCOMING_PENDING_TRANSFER_CREATED = 226;
	public const int CONST_MESSAGE_TYPE_OUTGOING_PENDING_TRANSFER_CREATED = 227;
	public const int CONST_MESSAGE_TYPE_PENDING_TRANSFER_COMPLETED = 228;
	public const int CONST_MESSAGE_TYPE_PENDING_TRANSFER_FALLEN_THROUGH = 229;
	public const int CONST_MESSAGE_TYPE_TRANSFER_FAILED_LACK_OF_FUNDS = 230;
	public const int CONST_MESSAGE_TYPE_TRANSFERS_LOAN_BID_ACCEPTED = 231;
	public const int CONST_MESSAGE_TYPE_TRANSFERS_LOAN_BID_REJECTED = 232;
	public const int CONST_MESSAGE_TYPE_LOAN_BID_RECEIVED = 233;
	public const int CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_CANCELLED = 234;
	public const int CONST_MESSAGE_TYPE_UNMANAGED_TRANSFER_BID_PLACED = 235;
	public const int CONST_MESSAGE_TYPE_TRANSFER_CAUSED_LINEUP_CHANGE = 236;
	public const int CONST_MESSAGE_TYPE_TRANSFER_WINDOW_OPEN_SOON = 237; 
	public const int CONST_MESSAGE_TYPE_TRANSFER_WINDOW_CLOSED_SOON = 238; 
	public const int CONST_MESSAGE_TYPE_TRANSFERS_PLAYER_RELEASED = 239; 
	public const int CONST_MESSAGE_TYPE_LOAN_BID_SENT = 240;
	public const int CONST_MESSAGE_TYPE_INCOMING_PENDING_TRANSFER_REMINDER = 241;
	public const int CONST_MESSAGE_TYPE_UNMANAGED_TRANSFER_COMPLETED = 242;
	public const int CONST_MESSAGE_TYPE_UNMANAGED_TRANSFER_BID_REJECTED = 243;
	public const int CONST_MESSAGE_TYPE_CHAIRMAN_SIGNS_PLAYER = 244;
	public const int CONST_MESSAGE_TYPE_NO_YOUTH_PLAYERS_SQUAD_FULL = 245;

	/// <summary>
	/// Staff-transfer messages take 293 to 299, just below the scout messages that start at 300.
	/// </summary>
	public const int CONST_MESSAGE_TYPE_STAFFTRANSFER_RELEASED = 293;
	public const int CONST_MESSAGE_TYPE_STAFFTRANSFER_COMPLETED = 294;
	public const int CONST_MESSAGE_TYPE_STAFFTRANSFER_CONFIRMED = 295;
	public const int CONST_MESSAGE_TYPE_STAFFTRANSFER_BROKE_DOWN = 296;
	public const int CONST_MESSAGE_TYPE_STAFFTRANSFER_CONTRACT_NEGOTIATIONS = 297;
	public const int CONST_MESSAGE_TYPE_STAFFTRANSFER_BID_REJECTED = 298;
	public const int CONST_MESSAGE_TYPE_STAFFTRANSFER_BID_SENT = 299;

	/// <summary>
	/// Scout messages take 300 to 307.
	/// </summary>
	public const int CONST_MESSAGE_TYPE_SCOUT_IDLE = 300;
	public const int CONST_MESSAGE_TYPE_SCOUT_REPORT_REQUESTED = 301;
	public const int CONST_MESSAGE_TYPE_SCOUT_REPORT_RECEIVED = 302;
	public const int CONST_MESSAGE_TYPE_SCOUT_SEARCH_BEGUN = 303;
	public const int CONST_MESSAGE_TYPE_SCOUT_SEARCH_COMPLETED = 304;
	public const int CONST_MESSAGE_TYPE_SCOUT_SEARCH_CANCELLED = 305;
	public const int CONST_MESSAGE_TYPE_SCOUT_VIP_RESPAWN = 306;

	public const int CONST_MESSAGE_TYPE_PLAYER_SCOUT_SEARCH_BEGUN = 307;

	/// <summary>
	/// Training messages take the 400s.
	/// </summary>
	public const int CONST_MESSAGE_TYPE_TRAINING_IDLE = 400;
	public const int CONST_MESSAGE_TYPE_TRAINING_LAST_CHANCE_1 = 401;
	public const int CONST_MESSAGE_TYPE_TRAINING_PLAYER_INJURED = 405;

	/// <summary>
	/// Cup messages take 500 to 511, domestic cups first and then the continental ones from 508.
	/// </summary>
	public const int CONST_MESSAGE_TYPE_CUP_BYE_RECEIVED = 500;
	public const int CONST_MESSAGE_TYPE_CUP_PROGRESS = 501;
	public const int CONST_MESSAGE_TYPE_CUP_KNOCKED_OUT = 502;
	public const int CONST_MESSAGE_TYPE_CUP_FINAL_WON = 503;
	public const int CONST_MESSAGE_TYPE_CUP_FINAL_LOST = 504;
	public const int CONST_MESSAGE_TYPE_CUP_DRAWN = 505;
	public const int CONST_MESSAGE_TYPE_CUP_FINAL_RESULT = 506;
	public const int CONST_MESSAGE_TYPE_CUP_DRAW_DUE = 507;
	public const int CONST_MESSAGE_TYPE_CONTINENTAL_CUP_GROUPS_DRAWN = 508;
	public const int CONST_MESSAGE_TYPE_CONTINENTAL_CUP_ROUND_DRAWN = 509;
	public const int CONST_MESSAGE_TYPE_CONTINENTAL_CUP_FINAL_RESULT = 510;
	public const int CONST_MESSAGE_TYPE_CONTINENTAL_CUP_FINAL_WON = 511;
	public const int CONST_MESSAGE_TYPE_TRAINING_ATTRIBUTES_CHANGE = 512;

	/// <summary>
	/// A single comma joins several answer ids into one string. For example, 601 and 602 become
	/// "601,602", and splitting on this separator returns them.
	/// </summary>
	public const string CONST_RANDEV_ANSWER_ID_SEPARATOR = ",";

	/// <summary>
	/// Random-event ids run from 600 to 683. A base event name with _RESP_n appended names the id
	/// for response n, and _Fk names a follow-up to that response, as the DISCIPLINE notes below
	/// spell out.
	/// </summary>
	public const int CONST_MESSAGE_RANDEV_SIGNING_EXPENSIVE = 600;
	public const int CONST_MESSAGE_RANDEV_SIGNING_EXPENSIVE_RESP_0 = 601;
	public const int CONST_MESSAGE_RANDEV_SIGNING_EXPENSIVE_RESP_3 = 602;
	public const int CONST_MESSAGE_RANDEV_SIGNING_PLEASED = 603;

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_GENERAL = 604;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_CHALLENGE = 605;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_FAVOURITES = 606;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_PLAYER = 607;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER = 608;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER = 609;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_PERFORMANCE = 610;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS = 611;

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_GENERAL_RESP_4 = 612;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_GENERAL_RESP_4_F1 = 613;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_GENERAL_RESP_4_F2 = 614;

	public const int CONST_MESSAGE_TRAINING_IMPROVED = 615; //they got better
	public const int CONST_MESSAGE_TRAINING_WORSE = 616; // they got worse

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_CHALLENGE_RESP_3 = 617;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_CHALLENGE_RESP_3_F1 = 618;

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_FAVOURITES_RESP_0 = 619;

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_RESP_0 = 620;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_RESP_0_F1 = 621;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_RESP_2 = 622;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_RESP_2_F1 = 623;

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_0 = 624;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_1 = 625;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_3 = 626;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_4 = 627;

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_0_F1 = 628;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_1_F1 = 629;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_3_F1 = 630;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_4_F1 = 631;

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_1_F2 = 632;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_3_F2 = 633;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_4_F2 = 634;

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_3_F3 = 635;

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_0 = 636;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_3 = 637;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_4 = 638;

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_0_F1 = 639;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_3_F1 = 640;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_4_F1 = 641;

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_0_F2 = 642;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_3_F2 = 643;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_4_F2 = 644;

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_PERFORMANCE_RESP_3 = 645;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_PERFORMANCE_RESP_3_F1 = 646;

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS_RESP_0 = 647;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS_RESP_2 = 648;

	public const int CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS_RESP_0_F1 = 649;
	public const int CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS_RESP_2_F1 = 650;

	public const int CONST_MESSAGE_RANDEV_CUP_DRAW = 651;
	public const int CONST_MESSAGE_RANDEV_CUP_DRAW_0_4 = 652; // resp 0
	public const int CONST_MESSAGE_RANDEV_CUP_DRAW_1_4 = 654; // resp 0
	public const int CONST_MESSAGE_RANDEV_CUP_DRAW_7_0 = 655; // resp 0
	public const int CONST_MESSAGE_RANDEV_CUP_DRAW_8_0 = 657; // resp 0

	public const int CONST_MESSAGE_RANDEV_GOALS = 658;
	public const int CONST_MESSAGE_RANDEV_GOALS_2_4 = 659;

	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_0 = 660;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_3 = 661;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_4 = 662;

	//F1 when 3 or 4 shown so 5 matches or greater
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_0_F1 = 663;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_3_F1 = 664;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_4_F1 = 665;

	// or F2 when 0 show match missed or less
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_0_F2 = 666;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_3_F2 = 667;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_4_F2 = 668;

	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING = 669;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB = 670;

	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_0 = 671;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_1 = 672;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_2 = 673;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_3 = 674;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_4 = 675;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_5 = 676;

	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_0 = 677;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_1 = 678;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_2 = 679;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_3 = 680;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_4 = 681;
	public const int CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_5 = 682;

	public const int CONST_MESSAGE_RANDEV_LOW_BALANCE = 683;

	//FACILITIES - EVENTS ETC
	public const int CONST_MESSAGE_TYPE_MEDICAL_CENTRE_AGREEMENT = 700;
	/// <summary>
	/// Facility events come in pairs, agreement then completion, for medical centre, youth academy,
	/// training complex, stadium expansion and scouting network. The agreement ids run even from
	/// 700 to 708 and the completion ids odd from 701 to 709.
	/// </summary>
	public const int CONST_MESSAGE_TYPE_MEDICAL_CENTRE_COMPLETION = 701;
	public const int CONST_MESSAGE_TYPE_YOUTH_ACADEMY_AGREEMENT = 702;
	public const int CONST_MESSAGE_TYPE_YOUTH_ACADEMY_COMPLETION = 703;
	public const int CONST_MESSAGE_TYPE_TRAINING_COMPLEX_AGREEMENT = 704;
	public const int CONST_MESSAGE_TYPE_TRAINING_COMPLEX_COMPLETION = 705;
	public const int CONST_MESSAGE_TYPE_STADIUM_EXPANSION_AGREEMENT = 706;
	public const int CONST_MESSAGE_TYPE_STADIUM_EXPANSION_COMPLETION = 707;
	public const int CONST_MESSAGE_TYPE_SCOUTING_NETWORK_AGREEMENT = 708;
	public const int CONST_MESSAGE_TYPE_SCOUTING_NETWORK_COMPLETION = 709;
	public const int CONST_MESSAGE_TYPE_FACILITY_UPGRADE_PROMPT = 710;
	public const int CONST_MESSAGE_TYPE_CHECK_APPROVAL_RATING_PROMPT = 711;

	/// <summary>
	/// Competition outcomes take the 800s; the ids are not consecutive (803 jumps to 806, then
	/// 810).
	/// </summary>
	public const int CONST_MESSAGE_TYPE_COMPS_PROMOTED = 800;
	public const int CONST_MESSAGE_TYPE_COMPS_RELEGATED = 801;
	public const int CONST_MESSAGE_TYPE_COMPS_WON_LEAGUE = 802;
	public const int CONST_MESSAGE_TYPE_COMPS_WON_CUP = 803;
	public const int CONST_MESSAGE_TYPE_CHAIRMAN_INVESTS_1 = 806;
	public const int CONST_MESSAGE_TYPE_LAST_SEASON_WARNING = 810;

	/// <summary>
	/// Award messages take 900 to 906.
	/// </summary>
	public const int CONST_MESSAGE_TYPE_GOLDEN_BOOT = 900;
	public const int CONST_MESSAGE_TYPE_GOLDEN_GLOVE = 901;
	public const int CONST_MESSAGE_TYPE_MANAGER_MONTH = 902;
	public const int CONST_MESSAGE_TYPE_MANAGER_YEAR = 903;
	public const int CONST_MESSAGE_TYPE_TEAM_MONTH = 904;
	public const int CONST_MESSAGE_TYPE_PLAYER_MONTH = 905;
	public const int CONST_MESSAGE_TYPE_YOUNG_PLAYER_MONTH = 906;

	/// <summary>
	/// Player-happiness messages take 1000 to 1003 and grow more severe as the number rises; 1004
	/// below, a season-end reward, shares the 1000s range.
	/// </summary>
	public const int CONST_MESSAGE_TYPE_PLAYERS_WANT_MORE_GAMES = 1000;
	public const int CONST_MESSAGE_TYPE_PLAYERS_UPSET_WITH_NUM_GAMES = 1001;
	public const int CONST_MESSAGE_TYPE_PLAYERS_NOT_HAPPY_WITH_NUM_GAMES = 1002;
	public const int CONST_MESSAGE_TYPE_PLAYERS_ANGRY_WITH_NUM_GAMES = 1003;

	//reward for finishing comp
	public const int CONST_MESSAGE_TYPE_TEAM_SEASON = 1004;

	//RanEv Reactions
	public const int CONST_RANDEV_REACTION_IMPROVED_TRAINING = 1;
	/// <summary>
	/// Reactions start at 1, so 0 matches neither improved nor worse.
	/// </summary>
	public const int CONST_RANDEV_REACTION_WORSE_TRAINING = 2;

	// New Season
	public const int CONST_BOARD_EXPECTATION_WIN_LEAGUE = 1;
	/// <summary>
	/// Board expectations run 1 to 5, so a field left at 0 matches no expectation.
	/// </summary>
	public const int CONST_BOARD_EXPECTATION_TOP_FEW = 2;
	public const int CONST_BOARD_EXPECTATION_MID_TABLE = 3;
	public const int CONST_BOARD_EXPECTATION_SURVIVE = 4;
	public const int CONST_BOARD_EXPECTATION_PROMOTION = 5;

// Manager resigned
	public const int CONST_MANAGER_RESIGNED_FAN_REACTION_SHOCKED = 0;
	/// <summary>
	/// Fan reactions run 0 to 2 with SHOCKED at 0, so an unset field reads as shocked.
	/// </summary>
	public const int CONST_MANAGER_RESIGNED_FAN_REACTION_DISAPPOINTED = 1;
	public const int CONST_MANAGER_RESIGNED_FAN_REACTION_HAPPY = 2;

// Job offer

	public const int CONST_JOB_OFFER_REJECTED_MANAGED_BEFORE = 0;
	/// <summary>
	/// Reasons for a rejected job offer, numbered 0 to 2.
	/// </summary>
	public const int CONST_JOB_OFFER_REJECTED_CLUB_IS_ALREADY_MANAGED = 1;
	public const int CONST_JOB_OFFER_REJECTED_EXPERIENCE = 2;

// Competition types
	public const int CONST_COMPETITION_TYPE_INTERNATIONAL = 1;
	/// <summary>
	/// Competition kinds run 1 to 5; 0 matches none.
	/// </summary>
	public const int CONST_COMPETITION_TYPE_LEAGUE = 2;
	public const int CONST_COMPETITION_TYPE_CUP = 3;
	public const int CONST_COMPETITION_TYPE_CONTINENTAL = 4;
	public const int CONST_COMPETITION_TYPE_FRIENDLY = 5;

	/// <summary>
	/// An alias with the same value (4) as CONTINENTAL, so a test against WORLD_CUP also matches
	/// every continental competition, and the two cannot be told apart by this number.
	/// </summary>
	public const int CONST_COMPETITION_TYPE_WORLD_CUP = CONST_COMPETITION_TYPE_CONTINENTAL;

// Cup
	public const int CONST_CUP_TYPE_KNOCKOUT_CUP = 0;
	/// <summary>
	/// Knockout is 0, so an unset cup type reads as knockout.
	/// </summary>
	public const int CONST_CUP_TYPE_WINNERS_CUP = 1;

// Game & Season
	public const int CONST_TRANSFERS_PROCESSED_HOUR_OF_DAY = 9;
	/// <summary>
	/// Hours on a 24-hour clock: transfers are processed at 9, the cup draw is at 12 and the
	/// continental draw at 20.
	/// </summary>
	public const int CONST_CUP_DRAW_HOUR_OF_DAY = 12;
	public const int CONST_CONTINENTAL_CUP_DRAW_HOUR_OF_DAY = 20;
	/// <summary>
	/// A second yellow card bans for 1 match and a straight red for 3.
	/// </summary>
	public const int CONST_SUSPENSION_MATCHES_TWO_YELLOWS = 1;
	public const int CONST_SUSPENSION_MATCHES_RED_CARD = 3;

// Player Form
	public const int CONST_OFF_FORM_PLAYER_INDEX = 0;
	/// <summary>
	/// Two slots of one pair: index 0 holds the player and index 1 the amount.
	/// </summary>
	public const int CONST_OFF_FORM_AMOUNT_INDEX = 1;

// Calendar
	public const int CONST_CALENDAR_EVENT_TYPE_NONE = 0;
	/// <summary>
	/// NONE is 0, so a calendar day with no event needs no special value.
	/// </summary>
	public const int CONST_CALENDAR_EVENT_TYPE_LEAGUE_GAME = 1;
	public const int CONST_CALENDAR_EVENT_TYPE_CUP_GAME = 2;
	public const int CONST_CALENDAR_EVENT_TYPE_FRIENDLY_GAME = 3;

	// Newspaper quotes
	public const int CONST_FINANCES_VERY_RICH_AMOUNT = 100000000;
	/// <summary>
	/// Thresholds fall from very rich (100,000,000) through rich (50,000,000) and ok (5,000,000) to
	/// poor (1,000,000); comparing from the top down gives the first band a balance reaches.
	/// </summary>
	public const int CONST_FINANCES_RICH_AMOUNT = 50000000;
	public const int CONST_FINANCES_OK_AMOUNT = 5000000;
	public const int CONST_FINANCES_POOR_AMOUNT = 1000000;

	/// <summary>
	/// Grade cutoffs fall from A (91) to D (75). A rating of 88 clears B (87) but not A, so
	/// checking A first and then B grades it B.
	/// </summary>
	public const int CONST_RATING_A = 91;
	public const int CONST_RATING_B = 87;
	public const int CONST_RATING_C = 82;
	public const int CONST_RATING_D = 75;

	// Match day
	public const int CONST_MATCHDAY_FLOW_POS_OFF = 0;
	/// <summary>
	/// Flow positions 0 to 6 cover the normal match-day steps. The later ones jump to 11 to 13, so
	/// a loop over 0 to 6 never reaches BRINGUPTODATE, FINISH or BREAKOUT.
	/// </summary>
	public const int CONST_MATCHDAY_FLOW_POS_FIXTURES = 1;
	public const int CONST_MATCHDAY_FLOW_POS_PREVIEW = 2;
	public const int CONST_MATCHDAY_FLOW_POS_TACTICS = 3;
	public const int CONST_MATCHDAY_FLOW_POS_MATCHDAY = 4;
	public const int CONST_MATCHDAY_FLOW_POS_PLAY = 5;
	public const int CONST_MATCHDAY_FLOW_POS_MATCHDAY_TYPE_SELECTA = 6;

	public const int CONST_MATCHDAY_FLOW_POS_BRINGUPTODATE = 11;
	public const int CONST_MATCHDAY_FLOW_POS_FINISH = 12;
	public const int CONST_MATCHDAY_FLOW_POS_BREAKOUT = 13;

	// Manager sacked reasons
	public const int CONST_MANAGER_SACKED_REASON_POOR_FORM = 0;
	/// <summary>
	/// Poor form is 0 and a failed objective is 1.
	/// </summary>
	public const int CONST_MANAGER_SACKED_REASON_OBJECTIVE_FAILED = 1;

	// Player ratings
	public const int CONST_PLAYER_MIN_RATING = 60;
	/// <summary>
	/// The bounds give 40 possible ratings, 60 to 99 inclusive, the same span the six rating
	/// bandings above cover.
	/// </summary>
	public const int CONST_PLAYER_MAX_RATING = 99;

	/// <summary>
	/// Three age categories, indexed 0 to 2. NUMAGE_CATEGORIES (3) is their count and fits as an
	/// array length.
	/// </summary>
	public const int CONST_RESPAWNPROFILE_AGECAT_U18 = 0;
	public const int CONST_RESPAWNPROFILE_AGECAT_U21 = 1;
	public const int CONST_RESPAWNPROFILE_AGECAT_ALL = 2;
	public const int CONST_RESPAWNPROFILE_NUMAGE_CATEGORIES = 3;

	/// <summary>
	/// Respawn ages run 14 to 21, and potential allocation ages 14 to 27. The respawn maximum
	/// equals CONST_SCOUT_YOUTH_TEAM_MAX_AGE (21), though the two are separate literals.
	/// </summary>
	public const int CONST_PLAYER_RESPAWN_MINAGE = 14;
	public const int CONST_PLAYER_RESPAWN_MAXAGE = 21;

	public const int CONST_POTENTIAL_RATING_ALLOCATION_MIN_AGE = 14;
	public const int CONST_POTENTIAL_RATING_ALLOCATION_MAX_AGE = 27;

	/// <summary>
	/// Rating-change outcomes for managed players, numbered 0 to 4, with as-expected at 0.
	/// </summary>
	public const int CONST_PLAYER_MANAGED_RATINGCHANGE_AS_EXPECTED = 0;
	public const int CONST_PLAYER_MANAGED_RATINGCHANGE_EXCEED_EXPECTED = 1;
	public const int CONST_PLAYER_MANAGED_RATINGCHANGE_DECEED_EXPECTED = 2;
	public const int CONST_PLAYER_MANAGED_RATINGCHANGE_REVERSION = 3;
	public const int CONST_PLAYER_MANAGED_RATINGCHANGE_PERSIST = 4;

	/// <summary>
	/// A string key, so the same rule as the preference keys applies: stored tactics are found only
	/// under this exact value.
	/// </summary>
	public const string CONST_TACTICS_STORED_MATCHDAY = "storedTactics-MatchDay";

	// Training
	public const int CONST_TRAINING_RECENT_HISTORY_DAYS = 30;

	/// <summary>
	/// Two sessions a day. NO_ATTRIBUTE_CHANGE is -1, below every attribute id (0 to 28), so it can
	/// never be mistaken for a real attribute.
	/// </summary>
	public const int CONST_TRAINING_NUMBER_OF_DAILY_SESSIONS = 2;
	public const float CONST_TRAINING_MAX_ATTRIBUTE_CHANGE_CHANCE = 0.75f;
	public const int CONST_TRAINING_NO_ATTRIBUTE_CHANGE = -1;

	// Training types
	public const int CONST_TRAINING_TYPE_GK_GOALKEEPING = 0;
	/// <summary>
	/// Training types 0 to 7, with the two goalkeeper types at 0 and 1 ahead of the six outfield
	/// types.
	/// </summary>
	public const int CONST_TRAINING_TYPE_GK_PHYSICAL = 1;
	public const int CONST_TRAINING_TYPE_OUTFIELD_DEFENSIVE = 2;
	public const int CONST_TRAINING_TYPE_OUTFIELD_TECHNICAL = 3;
	public const int CONST_TRAINING_TYPE_OUTFIELD_ATTACKING = 4;

	public const int CONST_TRAINING_TYPE_OUTFIELD_PHYSICAL = 5;

	public const int CONST_TRAINING_TYPE_OUTFIELD_FITNESS = 6;
	public const int CONST_TRAINING_TYPE_OUTFIELD_SETPIECES = 7;

	// Transfer request reasons, always positive for competing bids
	public const int CONST_TRANSFER_REASON_PLAYER_REQUEST = 1;
	/// <summary>
	/// Club request is 2, one above player request at 1.
	/// </summary>
	public const int CONST_TRANSFER_REASON_CLUB_REQUEST = 2;

// Transfer processed states

	public const int CONST_TRANSFER_UNPROCESSED = 0;
	/// <summary>
	/// 0 is unprocessed. 1 to 4 are acceptance stages, 15 means still considering and the rest are
	/// rejection or failure reasons, so "accepted" means a value from 1 to 4 rather than any
	/// non-zero value.
	/// </summary>
	public const int CONST_TRANSFER_PROCESSED_ACCEPTED = 1;
	public const int CONST_TRANSFER_PROCESSED_ACCEPTED_FINALISED = 2;
	public const int CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON = 3;
	public const int CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_NOW = 4;
	public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_IMPORTANT_PLAYER = 5;
	public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_BID_TOO_LOW = 6;
	public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_HAPPY_AT_CLUB = 7;
	public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_CLUB_RATING = 8;
	public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_MOVE_COUNTRY = 9;
	public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_COUNTRY_RATING = 10;
	public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_NO_REPLACEMENT = 11;
	public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_CLUB_RECENT_RESULTS = 12;
	public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_CONTRACT = 13;
	public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_DEADLINE_PASSED = 14;
	public const int CONST_TRANSFER_PROCESSED_UNMANAGED_CONSIDERING = 15;
	public const int CONST_TRANSFER_PROCESSED_INSUFFICIENT_FUNDS = 16;
	public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_HAD_BETTER_OFFER = 17;
	public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_SELL_TO_RIVALS = 18;
	public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_REASON_GIVEN = 19;
	public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_MORE_NEGOTIATIONS = 20;
	public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NEGOTIATION_UNACCEPTABLE = 21;
	public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_CLUB_RATING_TOO_HIGH = 22;
	public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_UPSET = 23;
	public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_RETIRING_SOON = 24;
	public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_SEEING_OUT_CAREER = 25;

	public const int CONST_LAST_DAY_PHASE_NONE = 0;
	/// <summary>
	/// Phases of the last day run from NONE 0 through morning, afternoon and late, in time order.
	/// </summary>
	public const int CONST_LAST_DAY_PHASE_MORNING = 1;
	public const int CONST_LAST_DAY_PHASE_AFTERNOON = 2;
	public const int CONST_LAST_DAY_PHASE_LATE = 3;

	// Staff transfer statuses
	public const int CONST_STAFFTRANSFER_UNPROCESSED = 0;
	/// <summary>
	/// Staff-transfer states run 0 to 13. The two negotiation states, 5 and 6, sit between the
	/// rejections (2 to 4) and the later outcomes (7 to 12).
	/// </summary>
	public const int CONST_STAFFTRANSFER_CONSIDERING_TRANSFER = 1;
	public const int CONST_STAFFTRANSFER_PROCESSED_REJECTED_HAPPY_AT_CLUB = 2;
	public const int CONST_STAFFTRANSFER_PROCESSED_REJECTED_MOVE_COUNTRY = 3;
	public const int CONST_STAFFTRANSFER_PROCESSED_REJECTED_CLUB_RATING = 4;

	public const int CONST_STAFFTRANSFER_NEGOTIATIONS_OPEN_TO_MOVE = 5;
	public const int CONST_STAFFTRANSFER_NEGOTIATIONS_KEEN_TO_MOVE = 6;

	public const int CONST_STAFFTRANSFER_PROCESSED_NEGOTIATIONS_BROKE_DOWN = 7;
	public const int CONST_STAFFTRANSFER_PROCESSED_BID_CANCELLED = 8;
	public const int CONST_STAFFTRANSFER_AGREEMENT_REACHED = 9;
	public const int CONST_STAFFTRANSFER_PROCESSED_INSUFFICIENT_FUNDS = 10;
	public const int CONST_STAFFTRANSFER_PROCESSED_TOO_MANY_STAFF_TYPE = 11;
	public const int CONST_STAFFTRANSFER_PROCESSED_FINALISED = 12;

	public const int CONST_STAFFTRANSFER_RELEASED = 13;

	//player transfer constants
	public const int CONST_MINIMUM_NUMBER_OF_AVAILABLE_PLAYERS_POST_MATCH = 18;
	/// <summary>
	/// After a match, at least 18 players must be available, the same number as
	/// CONST_NUM_TEAM_PLYS, and 2 of them goalkeepers; each is written as its own literal.
	/// </summary>
	public const int CONST_MINIMUM_NUMBER_OF_AVAILABLE_GOALKEEPERS_POST_MATCH = 2;

	public const int CONST_TRANSFER_BID_NEGOTIATE_PERCENTAGE = 30;
	public const int CONST_TRANSFER_CONTRACT_WAGES_NEGOTIATE_PERCENTAGE = 30;

	/// <summary>
	/// 94,608,000 seconds is 3 × 31,536,000 (CONST_SECS_IN_YEAR), so it counts three 365-day years
	/// and ignores leap days, unlike CONST_AVG_SECS_IN_YEAR.
	/// </summary>
	public const int CONST_TRANSFER_RESPAWNED_PLAYER_INVISIBLE_SECS = 94608000; // 3 years

	//randev constraints
	public const int CONST_TRANSFER_UNMANAGED_BID_RATING_THRESHOLD = 92;
	/// <summary>
	/// At most 4 big transfers a year with at least 10 days between them, so 4 fit inside 40 days.
	/// </summary>
	public const int CONST_TRANSFER_BIG_TRANSFERS_PER_YEAR_MAX = 4;
	public const int CONST_TRANSFER_BIG_TRANSFER_MINIMUM_GAP_DAYS = 10;
	public const int CONST_TRANSFER_BIG_TRANSFER_MIN_PLAYER_SCORE_FOR_CLUB = 45;

	//managed player - contract reasons for not being accepted
	public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_TOO_LONG = 0;
	/// <summary>
	/// Contract rejection reasons run 0 to 7, so TOO_LONG at 0 is what an unset field reads as.
	/// </summary>
	public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_TOO_SHORT = 1;
	public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_WAGES = 2;
	public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_BONUSES = 3;
	public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_SQUAD_STATUS = 4; //1st team, key, etc
	public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_SIGNING_FEE = 5;
	public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_NEGOTIATIONS = 6;
	public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_INSULTED = 7;

	/// <summary>
	/// Equal to CONST_TRANSFERS_PLAYER_CLOSE_TO_RETIREMENT_YEARS (3) but written separately, so
	/// changing one leaves the other at 3.
	/// </summary>
	public const int CONST_TRANSFER_BID_BLOCKED_RETIRING_SOON_YEARS = 3;

	public const int CONST_FRIENDLY_ASSOCIATION_CODE = 1;
	/// <summary>
	/// Association codes 1 to 3 name special cases (friendly, none, respawned).
	/// </summary>
	public const int CONST_NO_ASSOCIATION_CODE = 2;
	public const int CONST_RESPAWNED_ASSOCIATION_CODE = 3;

	public const int CONST_CONTINENT_WORLD = 0;
	/// <summary>
	/// WORLD is 0 and the six continents take 1 to 6.
	/// </summary>
	public const int CONST_CONTINENT_EUROPE = 1;
	public const int CONST_CONTINENT_SOUTH_AMERICA = 2;
	public const int CONST_CONTINENT_NORTH_AMERICA = 3;
	public const int CONST_CONTINENT_ASIA = 4;
	public const int CONST_CONTINENT_AFRICA = 5;
	public const int CONST_CONTINENT_AUSTRALIA = 6;

	/*********************/
	/* USER INTERFACE*/
	/********************/

	// Strings
	public const string CONST_STRING_TOOLTIP_PREFIX = "string-DidYouKnow";

	/// <summary>
	/// These strings are lookup keys in the style "group-Name", not display text; the shown words
	/// come from wherever the key is looked up.
	/// </summary>
	public const string CONST_STRING_CLUB_INJURED_TRAINING = "clubMessage-InjuredInTraining";
	public const string CONST_STRING_CLUBMESSAGE_SCOUT_FOUND_PLAYER = "clubMessage-ScoutFoundPlayer";
	public const string CONST_STRING_CLUBMESSAGE_GAME_TODAY_SET_TACTICS = "clubMessage-GameTodaySetTactics";
	public const string CONST_STRING_CLUBMESSAGE_RESULT_NOW_IN = "clubMessage-ResultNowIn";
	public const string CONST_STRING_CLUBMESSAGE_SHORTLISTED_PLAYER_TRANSFER_LISTED = "clubMessage-ShortlistedPlayerListed";
	public const string CONST_STRING_CLUBMESSAGE_SHORTLISTED_PLAYER_BID = "clubMessage-ShortlistedPlayerBid";
	public const string CONST_STRING_CLUBMESSAGE_SHORTLISTED_PLAYER_TRANSFERRED = "clubMessage-ShortlistedPlayerTransferred";
	public const string CONST_STRING_CLUBMESSAGE_TRANSFER_BID_REJECTED = "clubMessage-TransferBidRejected";
	public const string CONST_STRING_CLUBMESSAGE_TRANSFER_BID_ACCEPTED = "clubMessage-TransferBidAccepted";
	public const string CONST_STRING_CLUBMESSAGE_TRANSFER_BID_RECEIVED = "clubMessage-TransferBidReceived";
	public const string CONST_STRING_CLUBMESSAGE_TRANSFER_BID_NEEDS_RESPONSE = "clubMessage-TransferBidNeedsResponse";
	public const string CONST_STRING_ACCEPT_OFFER = "string-accept-offer";
	public const string CONST_STRING_TAKE_OVER = "string-take-over";
	public const string CONST_STRING_NEGOTIATE_CONTRACT = "string-negotiate-contract";
	public const string CONST_STRING_MENTAL = "string-mental";
	public const string CONST_STRING_AERIAL_ABILITY = "string-aerial-ability";
	public const string CONST_STRING_STRENGTH = "string-strength";
	public const string CONST_STRING_PACE = "string-pace";
	public const string CONST_STRING_TECHNICAL = "string-technical";
	public const string CONST_STRING_SEARCH_RESULTS_CLOSE = "string-search-results-close";
	public const string CONST_STRING_SEARCH_RESULTS_VIEW_MORE = "string-search-results-view-more";
	public const string CONST_STRING_SEARCH_PREVIOUS_SEARCHES = "string-search-previous-searches";
	public const string CONST_STRING_ALREADY_SUBMITTED_TEAMSHEET = "string-already-submitted-teamsheet";



	/// <summary>
	/// Two families share small numbers. Indexes 0 to 2 pick a field of a purchase event, and 0 to
	/// 14 name what was bought, so 0 means the type field in one family and convince-player in the
	/// other.
	/// </summary>
	public const int CONST_PURCHASE_EVENT_TYPE = 0;
	public const int CONST_PURCHASE_EVENT_GAMETIME = 1;
	public const int CONST_PURCHASE_EVENT_PLAYERID = 2;
	public const int CONST_PURCHASE_CONVINCE_PLAYER = 0;
	public const int CONST_PURCHASE_OUTSIDE_TRANSFER_WINDOW = 1;
	public const int CONST_PURCHASE_HEAL_INJURY = 2;
	public const int CONST_PURCHASE_APPEAL_SUSPENSION = 3;
	public const int CONST_PURCHASE_BOOST_MORALE = 4;
	public const int CONST_PURCHASE_BOOST_FITNESS = 5;
	public const int CONST_PURCHASE_APPEAL_SUSPENSION_FREE_LEAGUE = 6;
	public const int CONST_PURCHASE_APPEAL_SUSPENSION_PAID_LEAGUE = 7;
	public const int CONST_PURCHASE_APPEAL_SUSPENSION_FREE_CONTINENTAL = 8;
	public const int CONST_PURCHASE_APPEAL_SUSPENSION_PAID_CONTINENTAL = 9;
	public const int CONST_PURCHASE_PLAYER = 10;
	public const int CONST_PURCHASE_SCOUT_REPORT = 11;
	public const int CONST_PURCHASE_INSTANT_SCOUT = 12;
	public const int CONST_PURCHASE_FACILITY = 13;
	public const int CONST_PURCHASE_LIFE_CONTRACT = 14;

	// Dialogs
	public const int CONST_DIALOG_TYPE_OK = 1;

	/// <summary>
	/// Icon kinds: confirm is 0 and error is 1.
	/// </summary>
	public const int CONST_DIALOG_ICON_TYPE_CONFIRM = 0;
	public const int CONST_DIALOG_ICON_TYPE_ERROR = 1;

	/// <summary>
	/// Dialog text keys, in the same "string-..." style as the other lookup keys.
	/// </summary>
	public const string CONST_STRING_DIALOG_ALREADY_APPLIED_FOR_JOB = "string-dialog-already-applied-for-job";
	public const string CONST_STRING_DIALOG_JOB_APPLICATION_SUBMITTED = "string-dialog-job-application-submitted";
	public const string CONST_STRING_DIALOG_ADDED_TO_SHORTLIST = "string-dialog-added-to-shortlist";
	public const string CONST_STRING_DIALOG_REMOVED_FROM_SHORTLIST = "string-dialog-removed-from-shortlist";
	public const string CONST_STRING_DIALOG_PLAYER_RELEASED = "string-dialog-player-released";
	public const string CONST_STRING_DIALOG_TOO_FEW_PLAYERS_TO_RELEASE = "string-dialog-too-few-players-to-release";
	public const string CONST_STRING_DIALOG_RESIGN_DONE = "string-dialog-resign-done";
	public const string CONST_STRING_DIALOG_NOT_IMPLEMENTED = "string-dialog-not-implemented";
	public const string CONST_STRING_DIALOG_ERROR = "string-dialog-error";
	public const string CONST_STRING_ADD_TO_SHORTLIST = "string-add-to-shortlist";
	public const string CONST_STRING_REMOVE_FROM_SHORTLIST = "string-remove-from-shortlist";

	public const string CONST_STRING_NO_COMPETITION_WINNERS = "string-NoCompetitionWinners";
	public const string CONST_STRING_NO_LEAGUES = "string-NoLeagues";
	public const string CONST_STRING_NO_CUPS = "string-NoCups";
	public const string CONST_STRING_NO_INBOX_MESSAGES = "string-NoInboxMessages";
	public const string CONST_STRING_UNKNOWN = "string-Unknown";
	public const string CONST_STRING_NONE = "string-None";
	public const string CONST_STRING_UNDISCLOSED = "string-Undisclosed";
	public const string CONST_STRING_ALL_LEAGUES = "string-AllLeagues";
	public const string CONST_STRING_CUP_COMPETITIONS = "string-CupCompetitions";
	public const string CONST_STRING_UNEMPLOYED = "string-unemployed";
	public const string CONST_STRING_SQUAD_NUMBER = "string-Squad-Number";
	public const string CONST_STRING_SQUAD_SELECT = "string-Squad-Select";
	public const string CONST_STRING_SQUAD_INFO = "string-Squad-Info";
	public const string CONST_STRING_SQUAD_NAME = "string-Squad-Name";
	public const string CONST_STRING_SQUAD_POSITION = "string-Squad-Position";
	public const string CONST_STRING_SQUAD_RAT = "string-Squad-Rat";
	public const string CONST_STRING_SQUAD_FORM = "string-Squad-Form";
	public const string CONST_STRING_SQUAD_APPS = "string-Squad-Apps";
	public const string CONST_STRING_SQUAD_GOALSSCORED = "string-Squad-GoalsScored";
	public const string CONST_STRING_SQUAD_ASSISTS = "string-Squad-Assists";
	public const string CONST_STRING_SQUAD_AVGPERFORMANCE = "string-Squad-AvgPerformance";
	public const string CONST_STRING_SQUAD_FOOT = "string-Squad-Foot";
	public const string CONST_STRING_SQUAD_AGE = "string-Squad-Age";
	public const string CONST_STRING_SQUAD_VALUE = "string-Squad-Value";
	public const string CONST_STRING_MATCH_PREVIEW = "string-MatchPreview";

	//Attributes and Positions
	public const int CONST_NUM_ATTRIBUTES = 29;
	public const int CONST_MAX_ATTRIBUTE_SCORE = 20;

	// Attribute IDs
	public const int CONST_ATTRIBUTE_AGGRESSION = 0;
	/// <summary>
	/// Shared ids 0 to 9 apply to both outfield players and keepers. HIDDEN_FITNESS is 28, the last
	/// slot, past the outfield range that follows.
	/// </summary>
	public const int CONST_ATTRIBUTE_COMPOSURE = 1;
	public const int CONST_ATTRIBUTE_CONCENTRATION = 2;
	public const int CONST_ATTRIBUTE_DETERMINATION = 3;
	public const int CONST_ATTRIBUTE_PACE = 4;
	public const int CONST_ATTRIBUTE_STRENGTH = 5;
	public const int CONST_ATTRIBUTE_AERIALABILITY = 6;
	public const int CONST_ATTRIBUTE_FLAIR = 7;
	public const int CONST_ATTRIBUTE_LEADERSHIP = 8;
	public const int CONST_ATTRIBUTE_LONGTHROWS = 9;
	public const int CONST_ATTRIBUTE_HIDDEN_FITNESS = 28;

	// OUTFIELD IDS start at 10
	public const int CONST_ATTRIBUTE_MARKING = 10;
	/// <summary>
	/// Outfield ids take 10 to 27. Keeper ids below also start at 10, so id 12 is POSITIONING for
	/// an outfielder and KEEPER_HANDLING for a keeper; which meaning applies depends on the player
	/// kind (CONST_PLAYER_OUTFIELD_ATTRIBUTE or CONST_PLAYER_KEEPER_ATTRIBUTE).
	/// </summary>
	public const int CONST_ATTRIBUTE_TACKLING = 11;
	public const int CONST_ATTRIBUTE_POSITIONING = 12;
	public const int CONST_ATTRIBUTE_CREATIVITY = 13;
	public const int CONST_ATTRIBUTE_MOVEMENT = 14;
	public const int CONST_ATTRIBUTE_FINISHING = 15;
	public const int CONST_ATTRIBUTE_DRIBBLING = 16;
	public const int CONST_ATTRIBUTE_LONGSHOTS = 17;
	public const int CONST_ATTRIBUTE_CROSSING = 18;
	public const int CONST_ATTRIBUTE_CONTROL = 19;
	public const int CONST_ATTRIBUTE_LONGPASSING = 20;
	public const int CONST_ATTRIBUTE_PASSING = 21;
	public const int CONST_ATTRIBUTE_CORNERS = 22;
	public const int CONST_ATTRIBUTE_FREEKICKS = 23;
	public const int CONST_ATTRIBUTE_PENALTIES = 24;
	public const int CONST_ATTRIBUTE_STAMINA = 25;
	public const int CONST_ATTRIBUTE_VOLLEYING = 26;
	public const int CONST_ATTRIBUTE_WORKRATE = 27;

	// KEEPER STATS start at 10
	public const int CONST_ATTRIBUTE_KEEPER_COMMANDOFAREA = 10;
	/// <summary>
	/// Keeper ids 10 to 16 overlap the outfield ids 10 to 16, so they are only read for keepers.
	/// </summary>
	public const int CONST_ATTRIBUTE_KEEPER_DISTRIBUTION = 11;
	public const int CONST_ATTRIBUTE_KEEPER_HANDLING = 12;
	public const int CONST_ATTRIBUTE_KEEPER_ONEONONES = 13;
	public const int CONST_ATTRIBUTE_KEEPER_SHOTSTOPPING = 14;
	public const int CONST_ATTRIBUTE_KEEPER_POSITIONING = 15;
	public const int CONST_ATTRIBUTE_KEEPER_SAVINGPENALTIES = 16;

	//Positions Groups
	public const int CONST_ATTRIBUTE_POS_GROUP_GK = 1;
	/// <summary>
	/// Position groups run 1 to 11 from goalkeeper to forwards, so 0 matches no group.
	/// </summary>
	public const int CONST_ATTRIBUTE_POS_GROUP_DLR = 2;
	public const int CONST_ATTRIBUTE_POS_GROUP_DC = 3;
	public const int CONST_ATTRIBUTE_POS_GROUP_DMLR = 4;
	public const int CONST_ATTRIBUTE_POS_GROUP_DMC = 5;
	public const int CONST_ATTRIBUTE_POS_GROUP_MC = 6;
	public const int CONST_ATTRIBUTE_POS_GROUP_MLR = 7;
	public const int CONST_ATTRIBUTE_POS_GROUP_AMC = 8;
	public const int CONST_ATTRIBUTE_POS_GROUP_AMLR = 9;
	public const int CONST_ATTRIBUTE_POS_GROUP_FLR = 10;
	public const int CONST_ATTRIBUTE_POS_GROUP_FC = 11;

	// Attribute Types
	public const int CONST_ATTRIBUTE_TYPE_TECHNICAL = 0;
	/// <summary>
	/// Technical 0, mental 1, physical 2, hidden 3.
	/// </summary>
	public const int CONST_ATTRIBUTE_TYPE_MENTAL = 1;
	public const int CONST_ATTRIBUTE_TYPE_PHYSICAL = 2;
	public const int CONST_ATTRIBUTE_TYPE_HIDDEN = 3;


	// Both Keepers and Outfield attributes : PHYSICAL, MENTAL
	public const int CONST_PLAYER_OUTFIELD_ATTRIBUTE = 0;
	public const int CONST_PLAYER_KEEPER_ATTRIBUTE = 1;

	// Basic Positions
	public const int CONST_BASIC_POSITION_KEEPER = 0;
	/// <summary>
	/// Basic positions 0 to 3 in pitch order, and CONST_NUM_BASIC_POSITIONS is their count, 4.
	/// </summary>
	public const int CONST_BASIC_POSITION_DEFENDER = 1;
	public const int CONST_BASIC_POSITION_MIDFIELDER = 2;
	public const int CONST_BASIC_POSITION_FORWARD = 3;

	public const int CONST_NUM_BASIC_POSITIONS = 4;

	// Position Descriptions NB sorted as they appear in match day select a sub
	public const int CONST_POSITION_DESC_KEEPER = 1;
	/// <summary>
	/// Ranges group the descriptions: 1 is the keeper, the 10s are defenders, the 20s midfielders
	/// and the 40s forwards.
	/// </summary>
	public const int CONST_POSITION_DESC_STOPPER = 10;
	public const int CONST_POSITION_DESC_GENERAL_DEF = 11;
	public const int CONST_POSITION_DESC_BALL_PLAYING_DEF = 12;
	public const int CONST_POSITION_DESC_FULLBACK = 13;
	public const int CONST_POSITION_DESC_WINGBACK = 14;
	public const int CONST_POSITION_DESC_BALL_WINNING_MID = 20;
	public const int CONST_POSITION_DESC_DEEP_PLAYMAKER = 21;
	public const int CONST_POSITION_DESC_BOX_TO_BOX_MID = 22;
	public const int CONST_POSITION_DESC_GENERAL_MID = 23;
	public const int CONST_POSITION_DESC_PLAY_MAKER = 24;
	public const int CONST_POSITION_DESC_WIDE_MID = 25;
	public const int CONST_POSITION_DESC_WINGER = 27;
	public const int CONST_POSITION_DESC_ADV_PLAYMAKER = 28;
	public const int CONST_POSITION_DESC_TARGET_MAN = 40;
	public const int CONST_POSITION_DESC_FINISHER = 41;
	public const int CONST_POSITION_DESC_WIDE_FWD = 42;
	public const int CONST_POSITION_DESC_DEEP_FWD = 43;
	public const int CONST_POSITION_DESC_GENERAL_FWD = 44;

	// Match Day Plys
	public const int CONST_NUM_OUTFIELD_PLYS = 11;
	/// <summary>
	/// 11 starters plus 7 substitutes gives the team total of 18, but CONST_NUM_TEAM_PLYS is a
	/// literal, so it does not follow a change to either part.
	/// </summary>
	public const int CONST_NUM_SUB_PLYS = 7;
	public const int CONST_NUM_TEAM_PLYS = 18;

	//num players in the squad
	public const int NUM_SQUAD_PLYS = CONST_NUM_TEAM_PLYS;
	/// <summary>
	/// NUM_SQUAD_PLYS copies CONST_NUM_TEAM_PLYS, while CONST_NUMBER_OF_SQUAD_PLAYERS below is a
	/// separate literal 18, so changing the team size updates one and not the other.
	/// </summary>
	public const int CONST_MAX_NUM_SUBS = 3;

	// Team Pick
	public const int CONST_NUMBER_OF_SQUAD_PLAYERS = 18; // 0-17

	// Goal types
	public const int CONST_GOALTYPE_OPENPLAY = 0;
	/// <summary>
	/// Goal types 0 to 4. Corner is 3 here but 2 in the assist types below, so a goal type cannot
	/// be used directly as an assist type.
	/// </summary>
	public const int CONST_GOALTYPE_PENALTY = 1;
	public const int CONST_GOALTYPE_SETPIECE = 2;
	public const int CONST_GOALTYPE_CORNER = 3;
	public const int CONST_GOALTYPE_OWNGOAL = 4;

	// Assist Types
	public const int CONST_ASSISTTYPE_OPENPLAY = 0;
	public const int CONST_ASSISTTYPE_SETPIECE = 1;
	public const int CONST_ASSISTTYPE_CORNER = 2;

	/// <summary>
	/// The formation string's numbers add up to 4 + 2 + 3 + 1 = 10 outfield players, plus a keeper
	/// to make the 11 of CONST_NUM_OUTFIELD_PLYS.
	/// </summary>
	public const string CONST_DEFAULT_FORMATION = "4-2-3-1";

	/// <summary>
	/// Selection modes 0 to 3, from strongest to resting all. The team aims and match-state codes
	/// below each run from 0 as well, as separate families.
	/// </summary>
	public const int CONST_TEAM_PICK_STRONGEST = 0;
	public const int CONST_TEAM_PICK_NORMAL = 1;
	public const int CONST_TEAM_PICK_REST = 2;
	public const int CONST_TEAM_PICK_RESTALL = 3;

	public const int CONST_TEAM_AIM_DRAW = 0;
	public const int CONST_TEAM_AIM_WIN = 1;
	public const int CONST_TEAM_AIM_MUSTWIN = 2;
	public const int CONST_TEAM_AIM_GIVENUP = 3;

	public const int CONST_TEAM_WINNING = 0;
	public const int CONST_TEAM_DRAWING = 1;
	public const int CONST_TEAM_LOSING = 2;





	// Tactics
	public const int CONST_TACTICS_TACKLINGSTYLE_TIMID = 1;
	/// <summary>
	/// Tactic scales are 1-based, so 0 is no valid setting in any of them. Each scale orders its
	/// values, as tackling does from TIMID 1 to AGGRESSIVE 5.
	/// </summary>
	public const int CONST_TACTICS_TACKLINGSTYLE_SOFT = 2;
	public const int CONST_TACTICS_TACKLINGSTYLE_NORMAL = 3;
	public const int CONST_TACTICS_TACKLINGSTYLE_HARD = 4;
	public const int CONST_TACTICS_TACKLINGSTYLE_AGGRESSIVE = 5;
	public const int CONST_TACTICS_MENTALITY_VDEF = 1;
	public const int CONST_TACTICS_MENTALITY_DEF = 2;
	public const int CONST_TACTICS_MENTALITY_NORMAL = 3;
	public const int CONST_TACTICS_MENTALITY_ATT = 4;
	public const int CONST_TACTICS_MENTALITY_VATT = 5;
	public const int CONST_TACTICS_PASSINGSTYLE_SHORT = 1;
	public const int CONST_TACTICS_PASSINGSTYLE_MIXED = 2;
	public const int CONST_TACTICS_PASSINGSTYLE_DIRECT = 3;
	public const int CONST_TACTICS_PASSINGSTYLE_LONGBALL = 4;
	public const int CONST_TACTICS_ATTACKINGSTYLE_MIXED = 1;
	public const int CONST_TACTICS_ATTACKINGSTYLE_BOTHFLANKS = 2;
	public const int CONST_TACTICS_ATTACKINGSTYLE_LEFTFLANK = 3;
	public const int CONST_TACTICS_ATTACKINGSTYLE_RIGHTFLANK = 4;
	public const int CONST_TACTICS_ATTACKINGSTYLE_MIDDLE = 5;
	public const int CONST_TACTICS_TEMPO_SLOW = 1;
	public const int CONST_TACTICS_TEMPO_NORMAL = 2;
	public const int CONST_TACTICS_TEMPO_FAST = 3;
	public const int CONST_TACTICS_PRESSING_OWNAREA = 1;
	public const int CONST_TACTICS_PRESSING_OWNHALF = 2;
	public const int CONST_TACTICS_PRESSING_ALLOVER = 3;

	/// <summary>
	/// Instruction slots run 0 to 17 with FORMATION at 20, so an array covering every slot needs 21
	/// entries, with 18 and 19 unused.
	/// </summary>
	public const int CONST_TACTICS_INST_AGGRESSION = 0;
	public const int CONST_TACTICS_INST_ATTACKINGSTYLE = 1;
	public const int CONST_TACTICS_INST_PASSINGSTYLE = 2;
	public const int CONST_TACTICS_INST_FOCUSPASSING = 3;
	public const int CONST_TACTICS_INST_TEMPO = 4;
	public const int CONST_TACTICS_INST_PRESSING = 5;
	public const int CONST_TACTICS_INST_COUNTERATTACK = 6;
	public const int CONST_TACTICS_INST_MENBEHINDBALL = 7;
	public const int CONST_TACTICS_INST_TIGHTMARKING = 8;
	public const int CONST_TACTICS_INST_PLAYOFFSIDE = 9;
	public const int CONST_TACTICS_INST_USEPLAYMAKER = 10;
	public const int CONST_TACTICS_INST_USETARGETMAN = 11;
	public const int CONST_TACTICS_INST_CAPTAIN = 12;
	public const int CONST_TACTICS_INST_PENALTYTAKER = 13;
	public const int CONST_TACTICS_INST_DEADBALLTAKER = 14;
	public const int CONST_TACTICS_INST_CORNERTAKER = 15;
	public const int CONST_TACTICS_INST_PLAYMAKER = 16;
	public const int CONST_TACTICS_INST_TARGETMAN = 17;
	public const int CONST_TACTICS_INST_FORMATION = 20;

	/// <summary>
	/// Unconfirmed 1 and confirmed 2; 0 means no substitution state.
	/// </summary>
	public const int CONST_TACTICS_UNCONFIRMED_SUB = 1;
	public const int CONST_TACTICS_CONFIRMED_SUB = 2;

	// League Form
	public const int CONST_LEAGUE_FORM_GAMES_NUM = 6;

	// Season
	public const int CONST_SEASON_HAPPEN_NUM_GOALS_10 = 1;
	/// <summary>
	/// Season-happening codes start at 1. CONST_NUM_PRE_SEASON_FRIENDLIES (3) is a count, not one
	/// of those codes.
	/// </summary>
	public const int CONST_SEASON_HAPPEN_NUM_GOALS_20 = 2;
	public const int CONST_SEASON_HAPPEN_GPG = 3;
	public const int CONST_NUM_PRE_SEASON_FRIENDLIES = 3;

	// Fixtures
	public const int CONST_SCHEDULE_MIN_DAYS_BETWEEN_FIXTURES = 2;

	// Also use for number overall on team sheet
	public const int CONST_MIN_SQUADSIZE = 22;
	/// <summary>
	/// The squad sizes follow from one another: at least 20 first-team players out of a standard
	/// 25, a minimum squad of 22 and at most 5 loaned in.
	/// </summary>
	public const int CONST_NUM_FIRST_TEAM_PLAYERS = 25;
	public const int CONST_MIN_NUM_FIRST_TEAM_PLAYERS = 20;
	public const int CONST_MAX_NUM_LOANED_IN_PLAYERS = 5;

	/// <summary>
	/// CONST_SQUAD_CAP (100) is below CONST_MAX_SQUADSIZE (150); the two are separate limits.
	/// </summary>
	public const int CONST_MAX_SQUADSIZE = 150;
	public const int CONST_SQUAD_CAP = 100;
	public const int CONST_MAX_PLAYERS = 50000;
	public const int CONST_MAX_STAFF = 10000;

	public const int CONST_MAX_CLUBS = 1050;
	public const int CONST_MAX_STADIA = 2000;
	public const int CONST_MAX_MANAGERS = 6500;


	public const int CONST_NUM_CUPS_PER_ASSOC = 2;
	public const int CONST_MAX_CLUBS_PER_LEAGUE = 24;
	public const int CONST_MAX_CLUBS_PER_CUPGROUP = 4;
	public const int CONST_MAX_TURNS_PER_LEAGUE = 50;
	public const int CONST_MAX_TURNS_PER_CUPGROUP = 6;
	/// <summary>
	/// Derived: each fixture uses two clubs, so 24 clubs give 24 / 2 = 12 fixtures per turn.
	/// Integer division rounds down, so an odd size such as 23 would give 11.
	/// </summary>
	public const int CONST_MAX_FIXTURES_PER_TURN = CONST_MAX_CLUBS_PER_LEAGUE/2;
	public const int CONST_MAX_CONTINENTAL_GROUP_FIXTURES_PER_TURN = 2;
	public const int CONST_NUM_SEASON_LOGS = 20; // highest divisions in 20 leagues
	public const int CONST_MAX_TEAMS_RELEGATED_PER_LEAGUE = 4;
	public const string CONST_UNDERSCORE_ONE = "_1";

	/// <summary>
	/// CONST_MAX_SEASONS (15) and the career-over season (20) are separate numbers.
	/// </summary>
	public const int CONST_MAX_SEASONS = 15;
	public const int CONST_CAREER_OVER_SEASON_NUMBER = 20;
	public const int CONST_CLUB_PLAYER_ASSOC_SIZE = 1000;
	public const int CONST_NUM_TEAMS_TO_STORE_IN_TOP_DIV_PROMOTION_LOG = 7;
	public const int CONST_MAX_CLUBS_INTERESTED_IN_PLAYER = 5;
	// Max size of search results (to prevent memory exceptions)
	public const int CONST_MAX_SEARCH_RESULTS = 1000;


	// Player match status
	public const int CONST_PLAYER_MATCH_STATUS_AVAILABLE = 0;
	/// <summary>
	/// AVAILABLE is 0, so a player with no recorded status counts as available.
	/// </summary>
	public const int CONST_PLAYER_MATCH_STATUS_INJURED = 1;
	public const int CONST_PLAYER_MATCH_STATUS_SENT_OFF = 2;

	// Staff types
	public const int CONST_STAFF_TYPE_ALL = -1;
	/// <summary>
	/// ALL is -1, outside the real staff types 0 to 3, so it can serve as a filter that matches
	/// every type.
	/// </summary>
	public const int CONST_STAFF_TYPE_ASSISTANT_MANAGER = 0; 
	public const int CONST_STAFF_TYPE_COACH = 1;
	public const int CONST_STAFF_TYPE_SCOUT = 2;
	public const int CONST_STAFF_TYPE_PHYSIO = 3;

	// Staff limits
	public const int CONST_STAFF_MAX_COACHES = 7;
	/// <summary>
	/// For physios the minimum and maximum are both 1, so a club has exactly one.
	/// </summary>
	public const int CONST_STAFF_MIN_COACHES = 1;
	public const int CONST_STAFF_MAX_SCOUTS = 10; 
	public const int CONST_STAFF_MIN_SCOUTS = 1;
	public const int CONST_STAFF_MAX_PHYSIOS = 1; 
	public const int CONST_STAFF_MIN_PHYSIOS = 1;

	// Country (Players Transferred In & Out Chart)
	public const int CONST_NUM_COUNTRIES = 246;

	// Staff attributes
	public const int CONST_STAFF_ATTRIBUTE_DEFENSIVE_COACHING = 0;
	/// <summary>
	/// Staff attributes fill slots 0 to 9. The coaching block is offset 0 with 7 entries (0 to 6),
	/// scouting offset 7 with 2 (7 and 8) and physio offset 9 with 1, so 7 + 2 + 1 gives
	/// CONST_STAFF_NUM_ATTRIBUTES of 10.
	/// </summary>
	public const int CONST_STAFF_ATTRIBUTE_ATTACKING_COACHING = 1;
	public const int CONST_STAFF_ATTRIBUTE_TECHNICAL_COACHING = 2;
	public const int CONST_STAFF_ATTRIBUTE_PHYSICAL_COACHING = 3;
	public const int CONST_STAFF_ATTRIBUTE_FITNESS_COACHING = 4;
	public const int CONST_STAFF_ATTRIBUTE_SETPIECE_COACHING = 5;
	public const int CONST_STAFF_ATTRIBUTE_GOALKEEPER_COACHING = 6;
	public const int CONST_STAFF_ATTRIBUTE_JUDGING_PLAYER_ABILITY = 7;
	public const int CONST_STAFF_ATTRIBUTE_JUDGING_PLAYER_POTENTIAL = 8;
	public const int CONST_STAFF_ATTRIBUTE_PHYSIOTHERAPHY = 9;
	public const int CONST_STAFF_NUM_ATTRIBUTES = 10;

	// Staff Coaching
	public const int CONST_STAFF_COACHING_ATTRIBUTE_OFFSET = 0;
	public const int CONST_STAFF_NUM_COACHING_ATTRIBUTES = 7;

	// Staff Scouting
	public const int CONST_STAFF_SCOUTING_ATTRIBUTE_OFFSET = 7;
	public const int CONST_STAFF_NUM_SCOUTING_ATTRIBUTES = 2;

	// Staff Physiotherapists
	public const int CONST_STAFF_PHYSIO_ATTRIBUTE_OFFSET = 9;
	public const int CONST_STAFF_NUM_PHYSIO_ATTRIBUTES = 1;

	// Scouts
	public const int CONST_SCOUT_ALL_COUNTRIES = 9999;

	/// <summary>
	/// National 0, continental 1, worldwide 2, from narrowest to widest.
	/// </summary>
	public const int CONST_SCOUT_SEARCH_RANGE_NATIONAL = 0;
	public const int CONST_SCOUT_SEARCH_RANGE_CONTINENTAL = 1;
	public const int CONST_SCOUT_SEARCH_RANGE_WORLDWIDE = 2;

	/// <summary>
	/// Report grades run 1 (world class) to 5 (decent), so a lower number is a better grade.
	/// </summary>
	public const int CONST_SCOUT_REPORT_WORLD_CLASS = 1;
	public const int CONST_SCOUT_REPORT_EXCELLENT = 2;
	public const int CONST_SCOUT_REPORT_VERY_GOOD = 3;
	public const int CONST_SCOUT_REPORT_GOOD = 4;
	public const int CONST_SCOUT_REPORT_DECENT = 5;

	/// <summary>
	/// Negative results sit below every grade (1 to 5), so a value below zero is a verdict rather
	/// than a grade.
	/// </summary>
	public const int CONST_SCOUT_TOO_GOOD_FOR_CLUB = -2;
	public const int CONST_SCOUT_NOT_GOOD_ENOUGH = -1;

	public const int CONST_SCOUT_FOR_STARTING_LINEUP = 0;
	public const int CONST_SCOUT_FOR_SQUAD = 1;
	public const int CONST_SCOUT_FOR_YOUTH_TEAM = 2;
	/// <summary>
	/// The youth-team age limit, 21, equals CONST_PLAYER_RESPAWN_MAXAGE but is its own literal.
	/// </summary>
	public const int CONST_SCOUT_YOUTH_TEAM_MAX_AGE = 21;

	/// <summary>
	/// 28 days is four weeks.
	/// </summary>
	public const int CONST_SCOUT_ASSIGNMENT_DAYS = 28;

	// Facilities - Training Ground
	public const int CONST_FACILITY_TRAINING_GROUND_UNVEIL = 1;
	/// <summary>
	/// Training-ground ids take 1 to 18 plus 90 for the physical boost. The other facility groups
	/// use 37 to 48, 55 to 72 and 76 to 88, so no id is shared between groups.
	/// </summary>
	public const int CONST_FACILITY_TRAINING_GROUND_SET_PIECES = 2;
	public const int CONST_FACILITY_TRAINING_GROUND_TECHNICAL_TRAINING = 3;
	public const int CONST_FACILITY_TRAINING_GROUND_SHOOTING = 4;
	public const int CONST_FACILITY_TRAINING_GROUND_PASSING = 5;
	public const int CONST_FACILITY_TRAINING_GROUND_DRIBBLING = 6;
	public const int CONST_FACILITY_TRAINING_GROUND_ATTACKING_BOOST = 7; //multiple at once
	public const int CONST_FACILITY_TRAINING_GROUND_POSITIONING = 8;
	public const int CONST_FACILITY_TRAINING_GROUND_TACKLING = 9;
	public const int CONST_FACILITY_TRAINING_GROUND_ART_OF_DEFENDING = 10;
	public const int CONST_FACILITY_TRAINING_GROUND_DEFENDING_CHARACTERISTICS = 11;
	public const int CONST_FACILITY_TRAINING_GROUND_GOALKEEPING = 12;
	public const int CONST_FACILITY_TRAINING_GROUND_DEFENDING_BOOST = 13;
	public const int CONST_FACILITY_TRAINING_GROUND_LAPS_OF_THE_PITCH = 14;
	public const int CONST_FACILITY_TRAINING_GROUND_BLEEP_TEST = 15;
	public const int CONST_FACILITY_TRAINING_GROUND_WEIGHTS = 16;
	public const int CONST_FACILITY_TRAINING_GROUND_JUMPING = 17;
	public const int CONST_FACILITY_TRAINING_GROUND_SHUTTLE_RUNS = 18;
	public const int CONST_FACILITY_TRAINING_GROUND_PHYSICAL_BOOST = 90;

	// Fac Youth Academy	
	public const int CONST_FACILITY_YOUTH_ACADEMY_UNVEIL = 37;
	/// <summary>
	/// Youth academy ids take 37 to 48.
	/// </summary>
	public const int CONST_FACILITY_YOUTH_ACADEMY_ACADEMY_NETWORK = 38;
	public const int CONST_FACILITY_YOUTH_ACADEMY_POSITION_SPECIALIST_GK = 39;
	public const int CONST_FACILITY_YOUTH_ACADEMY_POSITION_SPECIALIST_D = 40;
	public const int CONST_FACILITY_YOUTH_ACADEMY_POSITION_SPECIALIST_M = 41;
	public const int CONST_FACILITY_YOUTH_ACADEMY_POSITION_SPECIALIST_A = 42;
	public const int CONST_FACILITY_YOUTH_ACADEMY_POTENTIAL_PLAYER = 43;
	public const int CONST_FACILITY_YOUTH_ACADEMY_ACADEMY_SIZE = 44;
	public const int CONST_FACILITY_YOUTH_ACADEMY_TECHNICAL_SPECIALIST = 45;
	public const int CONST_FACILITY_YOUTH_ACADEMY_PHYSICAL_SPECIALIST = 46;
	public const int CONST_FACILITY_YOUTH_ACADEMY_MENTALITY_SPECIALIST = 47;
	public const int CONST_FACILITY_YOUTH_ACADEMY_YOUTH_BOOST = 48;

	// Fac Stadium
	public const int CONST_FACILITY_STADIUM_CLUB_SHOP = 55;
	/// <summary>
	/// Stadium-related ids take 55 to 72, including the medical-centre (62 to 64) and
	/// ticket-pricing (65 to 72) entries, which also carry the STADIUM prefix.
	/// </summary>
	public const int CONST_FACILITY_STADIUM_FRANCHISING = 56;
	public const int CONST_FACILITY_STADIUM_HOSPITALITY = 57;
	public const int CONST_FACILITY_STADIUM_CLUB_CHANNEL = 58;
	public const int CONST_FACILITY_STADIUM_CORPORATE_HOSPITALITY = 59;
	public const int CONST_FACILITY_STADIUM_GLOBAL_BRANDING = 60;
	public const int CONST_FACILITY_STADIUM_REDEVELOPMENT = 61;

	// Fac Medical Centre
	public const int CONST_FACILITY_STADIUM_MEDICAL_CENTRE = 62;
	public const int CONST_FACILITY_STADIUM_ACCESSIBILITY = 63;
	public const int CONST_FACILITY_STADIUM_ADVANCED_MEDICAL_CENTRE = 64;

	// Fac Ticket Pricing
	public const int CONST_FACILITY_STADIUM_GROUNDSMAN = 65;
	public const int CONST_FACILITY_STADIUM_MODERNISATION = 66;
	public const int CONST_FACILITY_STADIUM_HOME_TURF = 67;
	public const int CONST_FACILITY_STADIUM_SUPERIOR_CHANGING_ROOM = 68;
	public const int CONST_FACILITY_STADIUM_12TH_MAN = 69;
	public const int CONST_FACILITY_STADIUM_FORTRESS = 70;
	public const int CONST_FACILITY_STADIUM_WALL_OF_SOUND = 71;

	public const int CONST_FACILITY_STADIUM_AWAY_DAYS = 72;

	public const int CONST_TRAINING_INJURY_CHANCE = 600;
	public const int CONST_TRAINING_MAX_INJURIES_PER_CLUB = 5;
	public const int CONST_TRAINING_INJURY_SERIOUS_PROPORTION = 20;

	// Facilities - Scouting Network
	public const int CONST_FACILITY_SCOUTING_NETWORK_CONTINENTAL_NETWORK = 76;
	/// <summary>
	/// Scouting network ids take 76 to 88.
	/// </summary>
	public const int CONST_FACILITY_SCOUTING_NETWORK_SQUAD_SELECTIONS = 77;
	public const int CONST_FACILITY_SCOUTING_NETWORK_EFFICIENT = 78;
	public const int CONST_FACILITY_SCOUTING_NETWORK_POSITION_SELECTIONS = 79;
	public const int CONST_FACILITY_SCOUTING_NETWORK_WORLD_NETWORK = 80;
	public const int CONST_FACILITY_SCOUTING_NETWORK_REPORT_SIZE = 81;
	public const int CONST_FACILITY_SCOUTING_NETWORK_NUMBER_SCOUTS = 82;
	public const int CONST_FACILITY_SCOUTING_NETWORK_YOUTH_SPECIALIST = 83;
	public const int CONST_FACILITY_SCOUTING_NETWORK_SENIOR_SPECIALIST = 84;
	public const int CONST_FACILITY_SCOUTING_NETWORK_ABILITY_JUDGER = 85;
	public const int CONST_FACILITY_SCOUTING_NETWORK_EXTRA_RESULTS = 86;
	public const int CONST_FACILITY_SCOUTING_NETWORK_EXTRA_SCOUTS = 87;
	public const int CONST_FACILITY_SCOUTING_NETWORK_ATTRIBUTES_SELECTIONS = 88;

	// Facilities Screen
	public const int CONST_FACILITY_TECH_TREE_SCREEN = 1;

	/// <summary>
	/// The JetBrains UsedImplicitly attribute tells code analysis to treat this member as used, so
	/// it is not reported as unused.
	/// </summary>
	[UsedImplicitly]
	public const int CONST_FACILITY_ACTIVITY_SCREEN = 2;

	// Squad Screen Toggle
	public const int CONST_SQUAD_GENERAL_VIEW = 0;
	/// <summary>
	/// Three squad views, 0 to 2.
	/// </summary>
	public const int CONST_SQUAD_STATS_VIEW = 1;
	public const int CONST_SQUAD_ATTR_VIEW = 2;

	// START TECH TREES

	// END TECH TREES

	// Scout Assignment Type
	public const int CONST_SCOUT_ASSIGNMENT_TYPE_PLAYER = 0;
	/// <summary>
	/// Scout assignments target a player (0), a club (1) or a country (2).
	/// </summary>
	public const int CONST_SCOUT_ASSIGNMENT_TYPE_CLUB = 1;
	public const int CONST_SCOUT_ASSIGNMENT_TYPE_COUNTRY = 2;

	public const int CONST_FACILITIES_NUMBER_OF_FACILITIES = 5; // Required here by UI
	public const int CONST_FACILITIES_STADIUM_CAPACITY = 0; // Let's keep Stadium Capacity as the first Index
	public const int CONST_FACILITIES_YOUTH_ACADEMY = 1;
	public const int CONST_FACILITIES_TRAINING_GROUND = 2;
	public const int CONST_FACILITIES_MEDICAL_CENTRE = 3;
	public const int CONST_FACILITIES_SCOUTING_NETWORK = 4;
	/// <summary>
	/// An array sized by CONST_FACILITIES_NUMBER_OF_FACILITIES has indexes 0 to 4, so this value,
	/// 5, lies outside that array's range.
	/// </summary>
	public const int CONST_FACILITIES_ASSISTANT_MANAGER = 5;
	/// <summary>
	/// Upgrade results: 0 for success, 1 for failure and 2 for failure on cost, so any non-zero
	/// value is a failure.
	/// </summary>
	public const int CONST_FACILITIES_UPGRADE_SUCCESS = 0;
	public const int CONST_FACILITIES_UPGRADE_FAIL = 1;
	public const int CONST_FACILITIES_UPGRADE_FAIL_COST = 2;

	/// <summary>
	/// DEFAULT is -1, below every share reason (0 to 17), so it stands for no particular reason.
	/// </summary>
	public const int CONST_SHARE_DEFAULT = -1;
	public const int CONST_SHARE_TAKE_CONTROL_CLUB = 0;
	public const int CONST_SHARE_WON_CUP = 1;
	public const int CONST_SHARE_WON_EUROPEAN_CUP = 2;
	public const int CONST_SHARE_WON_LEAGUE = 3;
	public const int CONST_SHARE_LEAGUE_POSITION = 4;
	public const int CONST_SHARE_LOAN_SIGNING = 5;
	public const int CONST_SHARE_TRANSFER_SIGNING = 6;
	public const int CONST_SHARE_PENDING_TRANSFER_SIGNING = 7;
	public const int CONST_SHARE_WON_MATCH = 8;
	public const int CONST_SHARE_DRAW_MATCH = 9;
	public const int CONST_SHARE_LOSE_MATCH = 10;
	public const int CONST_SHARE_WON_PENALTIES_MATCH = 11;
	public const int CONST_SHARE_LOSE_PENALTIES_MATCH = 12;
	public const int CONST_SHARE_REWARD = 13;
	public const int CONST_SHARE_WIN_HEADTOHEAD = 14;
	public const int CONST_SHARE_INVALID_MATCH_RESULT = 15;
	public const int CONST_SHARE_SEASON_END = 16;
	public const int CONST_SHARE_GAME_END = 17;

	// Player Rating
	public const int CONST_PLAYER_RATING_INCREASING = 1;
	/// <summary>
	/// Rating trends run 1 to 3, rising through at-potential to decline; 0 matches none of them.
	/// </summary>
	public const int CONST_PLAYER_RATING_AT_POTENTIAL = 2;
	public const int CONST_PLAYER_RATING_IN_DECLINE = 3;

	public const int OG_PLAYER_INDEX_MODIFIER = 100;

	// Match Incidents
	public const int CONST_INCIDENT_TYPE_G = 0; // goal
	public const int CONST_INCIDENT_TYPE_ASST = 1; // assist
	public const int CONST_INCIDENT_TYPE_RC = 2; // red card
	public const int CONST_INCIDENT_TYPE_YC = 3; // yellow card
	public const int CONST_INCIDENT_TYPE_SUB = 4; // substitute
	public const int CONST_INCIDENT_TYPE_INJ = 5; // injury
	public const int CONST_INCIDENT_TYPE_SUB_ON = 6; // substitute on
	public const int CONST_INCIDENT_TYPE_SUB_OFF = 7; // substitute off
	public const int CONST_INCIDENT_TYPE_YC2 = 8; // 2nd yellow

	public const int CONST_INCIDENT_TYPE_TIME = 9; // time

	// Timings 1 for KO, 2 for half time, 3 for full time, 4 for extra time kick off, 5 extra time half time, 6 extra time full time
	public const int CONST_TIMING_KO = 1;
	public const int CONST_TIMING_HT = 2;
	public const int CONST_TIMING_FT = 3;
	public const int CONST_TIMING_ETKO = 4;
	public const int CONST_TIMING_ETHT = 5;
	public const int CONST_TIMING_ETFT = 6;

	/// <summary>
	/// Notification kinds run 1 to 7, so 0 matches none.
	/// </summary>
	public const int CONST_PUSH_NOTIF_NEXT_MATCH_REMINDER = 1;
	public const int CONST_PUSH_NOTIF_OUTGOING_TRANSFER_BID = 2;
	public const int CONST_PUSH_NOTIF_INCOMING_TRANSFER_BID = 3;
	public const int CONST_PUSH_NOTIF_FACILITY_UNDER_CONSTRUCTION = 4;
	public const int CONST_PUSH_NOTIF_PLAYER_REPORT = 5;
	public const int CONST_PUSH_NOTIF_MEDIA_QUESTION = 6;
	public const int CONST_PUSH_NOTIF_INCIDENT = 7;

	//fc_SquadScreen FORM
	public const string CONST_ADVERT_LEFT_COL_DIV_ID = "div-gpt-ad-1450266213391-0";
	public const string CONST_ADVERT_RIGHT_RECTANGLE_DIV_ID = "div-gpt-ad-1450266442870-0";
	public const string CONST_ADVERT_FOOTER_DIV_ID = "div-gpt-ad-1450266492240-0";

	//fc_TacticsScreen
	public const string CONST_ADVERT_TACTICS_728X90_DIV_ID = "div-gpt-ad-1459950447492-0";
	public const string CONST_ADVERT_TACTICS_468X60_DIV_ID = "div-gpt-ad-1459950286545-0";
	//fc_PlayerScreen FORM
	public const string CONST_ADVERT_PLAYER_728X90_DIV_ID = "div-gpt-ad-1459959382919-1";
	public const string CONST_ADVERT_PLAYER_468X60_DIV_ID = "div-gpt-ad-1459959382919-0";

	/*****************/
	/* 1D PITCH */
	/******************/
	public const int MATCHDAY_ENGINE_QUICK = 0;
	/// <summary>
	/// Engine choices 0 to 2; QUICK is 0, so an unset choice reads as the quick engine.
	/// </summary>
	public const int MATCHDAY_ENGINE_2DPITCH = 1;
	public const int MATCHDAY_ENGINE_V4 = 2;
	/**
* Data
*/
	public const int CONST_MAX_COUNTRIES = 300;

	/* Match */
	public const float TV_PREC = 0.5f;
	/// <summary>
	/// These three differ in type: TV_PREC and GATE_PERC are floats (0.5), while PRIZEMONEY_PERC is
	/// an int (14). Integer arithmetic with 14 truncates, so 14 × 1,005 / 100 gives 140, not 140.7.
	/// </summary>
	public const float GATE_PERC = 0.5f;
	public const int PRIZEMONEY_PERC = 14;
	public const float CONST_MIN_TRANSFER_BID_MODIFIER = 0.6f;

	// Achievements
	public const int CONST_ACHIEVEMENT_TOTAL_SHOTS_1 = 25;
	/// <summary>
	/// The shots threshold (25) is higher than the shots-on-target threshold (15).
	/// </summary>
	public const int CONST_ACHIEVEMENT_TOTAL_SHOTS_ON_TARGET_1 = 15;

	// Player Retirement Data











	#region GAME MODES

	public const int NUM_OF_SCREENS = 27;

	// Screen Indentifiers
	public const int SPLASH_SCREEN = 0;
	/// <summary>
	/// Screen ids are integers with gaps, and 27 is both UNMANAGED_SQUAD_SCREEN and the value of
	/// NUM_OF_SCREENS. MATCHDAY_PREVIEW_SCREEN (28) and MATCH_PREVIEW_SCREEEN (34) are different
	/// ids, and names must be matched exactly as spelled here.
	/// </summary>
	public const int FINANACE_SCREEN = 1;
	public const int CLUB_PICKER_SCREEN = 2;
	public const int CLUB_INBOX_SCREEN = 3;
	public const int CLUB_OVERVIEW_SCREEN = 4;
	public const int WORLD_SCREEN = 5;
	public const int SEARCH_SCREEN = 6;
	public const int CLUB_SCREEN = 7;
	public const int SHOP_SCREEN = 8;
	public const int SQUAD_SCREEN = 9;
	public const int PLAYER_SCREEN = 10;
	public const int SCHEDULE_SCREEN = 11;
	public const int LEAGUE_TABLES_SCREEN = 12;
	public const int TRAINING_SCREEN = 13;
	public const int TACTICS_SCREEN = 14;
	public const int MANAGER_SCREEN = 15;
	public const int PLAYER_COMPARE_SCREEN = 16;
	public const int CONTINENTAL_COMP_SCREEN = 17;
	public const int SAVE_LOAD_SCREEN = 18;
	public const int MATCHDAY_RESULTS_SCREEN = 19;
	public const int SCOUT_SCREEN = 20;
	public const int PLAYER_PROFILE_SCREEN = 21;
	public const int COUNTRY_PICKER_SCREEN = 22;
	public const int MANAGER_TRAITS_SCREEN = 23;
	public const int UNMANAGEABLE_CLUB_OVERVIEW_SCREEN = 24;
	public const int PLAYER_TRAITS_SCREEN = 25;
	public const int INBOX_CONTENT_SCREEN = 26;
	public const int UNMANAGED_SQUAD_SCREEN = 27;
	public const int MATCHDAY_PREVIEW_SCREEN = 28;
	public const int MATCHDAY_LINEUPS_SCREEN = 29;
	public const int UNMANAGED_PLAYER_PROFILE_SCREEN = 30;
	public const int TROPHY_SCREEN = 32;
	public const int CLUB_LIST_SCREEEN = 33;
	public const int MATCH_PREVIEW_SCREEEN = 34;
	public const int MATCH_REPORT_SCREEEN = 35;
	public const int CUP_DRAW_SCREEN = 36;
	public const int UNMANAGED_OVERVIEW_SCREEN = 37;
	public const int UNMANAGED_SCHEDULE_SCREEN = 38;
	public const int UNMANAGED_TRANSFERS_SCREEN = 39;
	public const int CLUB_TRANSFERS_SCREEN = 40;
	public const int YOUTH_SCREEN = 41;
	public const int MEDICAL_SCREEN = 42;
	public const int STADIUM_SCREEN = 43;
	public const int ASSISTANT_SCREEN = 44;
	public const int FACILITIES_OVERVIEW_SCREEN = 45;
	public const int SHORT_LIST_SCREEN = 46;
	public const int TRANSFER_SCREEN = 47;
	public const int CUP_SCREEN = 48;
	public const int UNMANAGED_STADIUM_SCREEN = 49;
	public const int CLUB_SEARCH_SCREEN = 50;
	public const int COMMUNITY_SCREEN = 51;

	//DEBUGGING Screen Idenitifiers
	public const int SCHEDULE_DEBUG_SCREEN = 100;
	/// <summary>
	/// Debug screens start at 100, well clear of the normal screen ids.
	/// </summary>
	public const int DEBUG_TOOLS_PANEL = 101;

	#endregion

	#region SAVE GAME

	// New save file format constants
	public const string SAVE_GAME_TEMP_FILENAME = "SM2018_save_TEMP";
	/// <summary>
	/// The save prefix ends in an underscore, so appending a slot gives the prefix followed by,
	/// say, 3; the temp name shares the same start.
	/// </summary>
	public const string SAVE_GAME_FILENAME_PREFIX = "SM2018_save_";
	public const string SAVE_PLAYER_IMAGE_CACHE_FILENAME = "SM2018_player_image_cache";
	public const string SAVE_CLUB_IMAGE_CACHE_FILENAME = "SM2018_club_image_cache";
	public const string SAVE_CUP_IMAGE_CACHE_FILENAME = "SM2018_cup_image_cache";
	public const string SAVE_LEAGUE_IMAGE_CACHE_FILENAME = "SM2018_league_image_cache";

	public const string SAVE_GAME_INFO_FILENAME = "SM2018_save_info";
	/// <summary>
	/// Tags are written as a query string: prefix plus tag gives "?tag=season" or "?tag=metadata".
	/// </summary>
	public const string SAVE_GAME_TAG_PREFIX = "?tag=";
	public const string SAVE_GAME_TAG_METADATA = "metadata";
	public const string SAVE_GAME_TAG_TRANSFER_HISTORY = "transferhistory";
	public const string SAVE_GAME_TAG_SEASON = "season";
	public const string SAVE_GAME_TAG_GAME = "game";
	public const string SAVE_GAME_TAG_MANAGED_CLUB = "managedclub";
	public const string SAVE_GAME_TAG_CONTINENTAL_COMPS = "continentalcomps";
	public const string SAVE_GAME_TAG_PLAYER_DATA = "playerdata";
	/// <summary>
	/// Eight save slots.
	/// </summary>
	public const int SAVE_GAME_NUM_SLOTS = 8;

	// Save Game Version Numbers
	// Only change when adding data to save files so load routine can check.
	public const int LATEST_SAVE_FILE_VERSION = 7;
	/// <summary>
	/// The four image base URLs each end in "/", so a file name appends directly. IMAGE_TYPE 1 to 4
	/// below follow the same order: player, club, league, cup.
	/// </summary>
	public const string PLAYER_IMAGE_URL = "https://cdn.player-img.example/images/player/";
	public const string CLUB_IMAGE_URL = "https://img-host.example/images/logos/clubs/";
	public const string LEAGUE_IMAGE_URL = "https://img-host.example/images/logos/leagues/";
	public const string CUP_IMAGE_URL = "https://img-host.example/images/logos/cups/";

	public const int IMAGE_TYPE_PLAYER = 1;
	public const int IMAGE_TYPE_CLUB = 2;
	public const int IMAGE_TYPE_LEAGUE = 3;
	public const int IMAGE_TYPE_CUP = 4;
	/// <summary>
	/// A refresh period of one day.
	/// </summary>
	public const int REFRESH_CACHE_DAYS = 1;



	#endregion

	#region GAME UI COLOURS

	/// <summary>
	/// Colours in RRGGBBAA form. All end in FF (opaque) except COLOUR_GREEN, whose 88 is 136 of
	/// 255, about 53 percent opacity.
	/// </summary>
	public const string COLOUR_BLACK = "5E4F4FFF";
	public const string COLOUR_GREY = "898989FF";
	public const string COLOUR_WHITE = "FFFFFFFF";
	public const string COLOUR_RED = "FF0000FF";
	public const string COLOUR_GREEN = "00FF2188";

	#endregion

	public const int MESSAGE_LENGTH = 40;

	#region STORE

	/// <summary>
	/// Free-pack kinds 1 to 6, so 0 matches none.
	/// </summary>
	public const int FREE_PACK_CREDITS = 1;
	public const int FREE_PACK_CLUBPOINTS = 2;
	public const int FREE_PACK_CASH = 3;
	public const int FREE_PACK_MANAGERXP = 4;
	public const int FREE_PACK_FTINESS = 5;
	public const int FREE_PACK_MORALE = 6;

	/// <summary>
	/// Credit amounts for the six cash bundles rise from 500 to 10,000.
	/// </summary>
	public const int CREDIT_AMOUNT_CASH_BUNDLE_1 = 500;
	public const int CREDIT_AMOUNT_CASH_BUNDLE_2 = 1200;
	public const int CREDIT_AMOUNT_CASH_BUNDLE_3 = 1800;
	public const int CREDIT_AMOUNT_CASH_BUNDLE_4 = 3500;
	public const int CREDIT_AMOUNT_CASH_BUNDLE_5 = 6500;
	public const int CREDIT_AMOUNT_CASH_BUNDLE_6 = 10000;
	/// <summary>
	/// The PURCHASE amounts equal AMOUNT_CREDIT_1 to 6 further down (1,000 to 35,000) but are
	/// separate literals, so changing one family leaves the other unchanged.
	/// </summary>
	public const int CREDIT_AMOUNT_PURCHASE_1 = 1000;
	public const int CREDIT_AMOUNT_PURCHASE_2 = 3000;
	public const int CREDIT_AMOUNT_PURCHASE_3 = 5000;
	public const int CREDIT_AMOUNT_PURCHASE_4 = 11500;
	public const int CREDIT_AMOUNT_PURCHASE_5 = 17500;
	public const int CREDIT_AMOUNT_PURCHASE_6 = 35000;

	/// <summary>
	/// Bundles 1 and 2 match AMOUNT_BUNDLE_CREDIT_1 and 2 (1,000 and 3,000), but bundle 3 is 5,000
	/// here against 10,000 there, so the two families are not interchangeable.
	/// </summary>
	public const int CREDIT_AMOUNT_BUNDLE_1 = 1000;
	public const int CREDIT_AMOUNT_BUNDLE_2 = 3000;
	public const int CREDIT_AMOUNT_BUNDLE_3 = 5000;

	/// <summary>
	/// Equal to AMOUNT_BUNDLE_CP_1 to 3 (10, 20, 50), which are written separately.
	/// </summary>
	public const int CLUB_POINTS_AMOUNT_BUNDLE_1 = 10;
	public const int CLUB_POINTS_AMOUNT_BUNDLE_2 = 20;
	public const int CLUB_POINTS_AMOUNT_BUNDLE_3 = 50;

	/// <summary>
	/// Paired by suffix with AMOUNT_CP_BUNDLE below, the price per point falls as bundles grow:
	/// bundle 1 is 100 for 1 point, while bundle 6 is 3,500 for 100, or 35 per point.
	/// </summary>
	public const int CREDIT_AMOUNT_CP_BUNDLE_1 = 100;
	public const int CREDIT_AMOUNT_CP_BUNDLE_2 = 400;
	public const int CREDIT_AMOUNT_CP_BUNDLE_3 = 600;
	public const int CREDIT_AMOUNT_CP_BUNDLE_4 = 1000;
	public const int CREDIT_AMOUNT_CP_BUNDLE_5 = 2000;
	public const int CREDIT_AMOUNT_CP_BUNDLE_6 = 3500;

	public const int AMOUNT_CP_BUNDLE_1 = 1;
	public const int AMOUNT_CP_BUNDLE_2 = 5;
	public const int AMOUNT_CP_BUNDLE_3 = 10;
	public const int AMOUNT_CP_BUNDLE_4 = 20;
	public const int AMOUNT_CP_BUNDLE_5 = 50;
	public const int AMOUNT_CP_BUNDLE_6 = 100;

	//CASH BUNDLES
	public const int DEFAULT_CASH_BUNDLE1_AMOUNT = 25000000;
	public const int DEFAULT_CASH_BUNDLE2_AMOUNT = 75000000;
	public const int DEFAULT_CASH_BUNDLE3_AMOUNT = 125000000;
	public const int DEFAULT_CASH_BUNDLE4_AMOUNT = 255000000;
	public const int DEFAULT_CASH_BUNDLE5_AMOUNT = 500000000;
	/// <summary>
	/// Every amount fits in an int, whose maximum is 2,147,483,647, but sums can exceed it. Bundle
	/// 6 (1,000,000,000) added to the cash-injection cap of 1,500,000,000 gives 2,500,000,000, so
	/// an int balance near the cap has no room for this bundle.
	/// </summary>
	public const int DEFAULT_CASH_BUNDLE6_AMOUNT = 1000000000;

	public const int AMOUNT_CREDIT_1 = 1000;
	public const int AMOUNT_CREDIT_2 = 3000;
	public const int AMOUNT_CREDIT_3 = 5000;
	public const int AMOUNT_CREDIT_4 = 11500;
	public const int AMOUNT_CREDIT_5 = 17500;
	public const int AMOUNT_CREDIT_6 = 35000;

	public const int AMOUNT_BUNDLE_CREDIT_1 = 1000;
	public const int AMOUNT_BUNDLE_CREDIT_2 = 3000;
	public const int AMOUNT_BUNDLE_CREDIT_3 = 10000;
	public const int AMOUNT_BUNDLE_CP_1 = 10;
	public const int AMOUNT_BUNDLE_CP_2 = 20;
	public const int AMOUNT_BUNDLE_CP_3 = 50;

	#endregion

	

	#region FEEDBACK

	/// <summary>
	/// A bug report needs at least 50 characters.
	/// </summary>
	public const int MIN_BUG_REPORT_LENGTH = 50;

	#endregion

	#region RATE US REDIRECT

	public const string RATE_DONT_SHOW_STATUS_KEY = "RATE_DONT_SHOW_STATUS";
	/// <summary>
	/// A limit of 4 redirects.
	/// </summary>
	public const int RATE_REDIRECT_LIMIT = 4;
	public const string GOOGLE_PLAY_LINK_PREFIX = "market://details?id=";
	public const string APPLE_STORE_LINK = "https://itunes.apple.com/app/your-app/idYOUR_APP_ID";

	#endregion

	// Contintental Comps
	public const int CONTICOMP_UEFA_CHAMPIONS_LEAGUE = 0;
	/// <summary>
	/// Continental competitions 0 to 3; the names give the competition each index refers to.
	/// </summary>
	public const int CONTICOMP_UEFA_EUROPA_LEAGUE = 1;
	public const int CONTICOMP_COPA_LIBERTADORES = 2;
	public const int CONTICOMP_AFC_CHAMPIONS_LEAGUE = 3;


	/// <summary>
	/// Product ids are matched as exact strings. The numeric suffix of the credits ids lines up
	/// with AMOUNT_CREDIT_1 to 6, and the bundle ids with the bundle amounts.
	/// </summary>
	public const string PRODUCT_ID_BUNDLE_1_0 = "smc_credits_1_0";

	public const string PRODUCT_ID_BUNDLE_1 = "smc_bundle_1";
	public const string PRODUCT_ID_BUNDLE_2 = "smc_bundle_2";
	public const string PRODUCT_ID_BUNDLE_3 = "smc_bundle_3";
	public const string PRODUCT_ID_CREDITS_1 = "smc_credits_1";
	public const string PRODUCT_ID_CREDITS_2 = "smc_credits_2";
	public const string PRODUCT_ID_CREDITS_3 = "smc_credits_3";
	public const string PRODUCT_ID_CREDITS_4 = "smc_credits_4";
	public const string PRODUCT_ID_CREDITS_5 = "smc_credits_5";
	public const string PRODUCT_ID_CREDITS_6 = "smc_credits_6";
}
