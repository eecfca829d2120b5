/*
 * Gives the UI's screen constants alias names, groups some of them into nested classes and enums,
 * maps ids to lower-case names, and builds a list of single-bit position values. The aliases are
 * const, so they resolve at compile time. ScreenNames is built when Constants initializes. Several
 * names share one id, so comparing by value cannot tell those names apart.
 */
using System.Collections.Generic;

public static partial class Constants
{
	public const string DATA_PACK_URL = "https://www.game-server.example/data-packs";
	public const string CLUB_ASSET_FOLDER = "SM2018_club_image_cache";
	public const string PREF_FACEBOOK_ID = PREFS_FACEBOOK_USER_ID;

	// Screen ids used by UI.ScreenSpecifics / OverlaySpecifics
	public const int SCREEN_ID_FINANCE = FINANACE_SCREEN;
	/// <summary>
	/// Each alias is a compile-time copy of the constant it names, so code using either one sees
	/// the same id.
	/// </summary>
	public const int SCREEN_ID_INBOX = CLUB_INBOX_SCREEN;
	public const int SCREEN_ID_OVERVIEW = CLUB_OVERVIEW_SCREEN;
	public const int SCREEN_ID_SEARCH_CLUBS = SEARCH_SCREEN;
	public const int SCREEN_ID_SHOP = SHOP_SCREEN;
	public const int SCREEN_ID_SQUAD = SQUAD_SCREEN;
	public const int SCREEN_ID_SCHEDULE = SCHEDULE_SCREEN;
	public const int SCREEN_ID_LEAGUE = LEAGUE_TABLES_SCREEN;
	public const int SCREEN_ID_TRAINING = TRAINING_SCREEN;
	public const int SCREEN_ID_TACTICS = TACTICS_SCREEN;
	public const int SCREEN_ID_MANAGER = MANAGER_SCREEN;
	public const int SCREEN_ID_PLAYER_COMPARE = PLAYER_COMPARE_SCREEN;
	public const int SCREEN_ID_CONTINENTAL_COMP = CONTINENTAL_COMP_SCREEN;
	public const int SCREEN_ID_MATCHDAY_FIXTURES = MATCHDAY_RESULTS_SCREEN;
	public const int SCREEN_ID_SCOUT = SCOUT_SCREEN;
	public const int SCREEN_ID_MESSAGE = INBOX_CONTENT_SCREEN;
	public const int SCREEN_ID_OPPOSTION_SQUAD = UNMANAGED_SQUAD_SCREEN;
	public const int SCREEN_ID_SEARCH_CLUB_LIST = CLUB_LIST_SCREEEN;
	public const int SCREEN_ID_MATCH_PREVIEW = MATCH_PREVIEW_SCREEEN;
	public const int SCREEN_ID_MATCH_REPORT = MATCH_REPORT_SCREEEN;
	public const int SCREEN_ID_CUP_DRAW = CUP_DRAW_SCREEN;
	public const int SCREEN_ID_OPPOSTION_OVERVIEW = UNMANAGED_OVERVIEW_SCREEN;
	public const int SCREEN_ID_OPP_SCHEDULE = UNMANAGED_SCHEDULE_SCREEN;
	public const int SCREEN_ID_OPP_TRANSFERS = UNMANAGED_TRANSFERS_SCREEN;
	public const int SCREEN_ID_CLUB_TRANSFERS = CLUB_TRANSFERS_SCREEN;
	public const int SCREEN_ID_YOUTH = YOUTH_SCREEN;
	public const int SCREEN_ID_MEDICAL = MEDICAL_SCREEN;
	public const int SCREEN_ID_STADIUM = STADIUM_SCREEN;
	public const int SCREEN_ID_FACILITES = FACILITIES_OVERVIEW_SCREEN;
	public const int SCREEN_ID_TRANSFERS = TRANSFER_SCREEN;
	public const int SCREEN_ID_CUP = CUP_SCREEN;
	public const int SCREEN_ID_OPP_CLUB_STADIUM = UNMANAGED_STADIUM_SCREEN;
	public const int SCREEN_ID_COMMUNITY = COMMUNITY_SCREEN;
	/// <summary>
	/// These are literal ids, not aliases. Each must differ from every other key in ScreenNames, or
	/// that initializer throws when Constants initializes.
	/// </summary>
	public const int SCREEN_ID_SEARCH_LOAN = 52;
	public const int SCREEN_ID_SEARCH_TRANSFER = 53;

	public static class ScreenType
	{
		public const int StartScreen = SPLASH_SCREEN;
		public const int ClubPickerScreen = CLUB_PICKER_SCREEN;
		/// <summary>
		/// LoadingScreen shares ClubPickerScreen's id, and MainScreen shares OverviewScreen's. Each
		/// pair is therefore one value, and the two names cannot be separate case labels in one
		/// switch.
		/// </summary>
		public const int LoadingScreen = CLUB_PICKER_SCREEN;
		public const int InboxScreen = CLUB_INBOX_SCREEN;
		public const int MainScreen = CLUB_OVERVIEW_SCREEN;
		public const int OverviewScreen = CLUB_OVERVIEW_SCREEN;
		public const int TrainingScreen = TRAINING_SCREEN;
		public const int YouthAcademyScreen = YOUTH_SCREEN;
		public const int ScoutScreen = SCOUT_SCREEN;
		public const int MatchSimulationScreen = MATCHDAY_RESULTS_SCREEN;
	}

	/// <summary>
	/// Members take the int screen ids as their values, so (int)Screens.ManagerScreen gives the
	/// overview id.
	/// </summary>
	public enum Screens
	{
		// the manager's main page, where a Continue with nothing queued lands: the overview
		ManagerScreen = CLUB_OVERVIEW_SCREEN,
		NewsScreen = CUP_DRAW_SCREEN
	}

	public static class UserInterface
	{
		/// <summary>
		/// This is a second enum named Screens. Outside UserInterface the plain name Screens means
		/// Constants.Screens, so this one must be written as UserInterface.Screens.
		/// </summary>
		public enum Screens
		{
			Finance = FINANACE_SCREEN,
			Overview = CLUB_OVERVIEW_SCREEN,
			Shop = SHOP_SCREEN,
			Schedule = SCHEDULE_SCREEN,
			Manager = MANAGER_SCREEN,
			PlayerProgression = MANAGER_TRAITS_SCREEN
		}
	}

	public enum Games
	{
		MATCH_REPORT = MATCH_REPORT_SCREEEN
	}

	public enum ScreenBottomBars
	{
		/// <summary>
		/// With no explicit value, this member is 0.
		/// </summary>
		UNMANAGED_CLUB_BOTTOM_BAR
	}

	public enum OverlayElement
	{
		/// <summary>
		/// Members without initializers number from 0 in declaration order: TOP_BAR is 0, SIDE_BAR
		/// 1 and MODAL_CONTROLLER 2. Inserting a member shifts the values of those after it.
		/// </summary>
		TOP_BAR,
		SIDE_BAR,
		MODAL_CONTROLLER
	}

	public enum MatchOutcome
	{
		Won,
		Drawn,
		Lost
	}

	/// <summary>
	/// The map is built with Add, so two keys of equal value throw during initialization. Names
	/// repeat across ids, for example "transfers" for three ids, so the map cannot be turned into a
	/// name-to-id dictionary without losing entries.
	/// </summary>
	public static Dictionary<int, string> ScreenNames = new Dictionary<int, string>
	{
		{ SCREEN_ID_FINANCE, "finance" },
		{ SCREEN_ID_INBOX, "inbox" },
		{ SCREEN_ID_OVERVIEW, "overview" },
		{ SCREEN_ID_SEARCH_CLUBS, "search" },
		{ SCREEN_ID_SHOP, "shop" },
		{ SCREEN_ID_SQUAD, "squad" },
		{ SCREEN_ID_SCHEDULE, "schedule" },
		{ SCREEN_ID_LEAGUE, "league" },
		{ SCREEN_ID_TRAINING, "training" },
		{ SCREEN_ID_TACTICS, "tactics" },
		{ SCREEN_ID_MANAGER, "manager" },
		{ SCREEN_ID_PLAYER_COMPARE, "player-compare" },
		{ SCREEN_ID_CONTINENTAL_COMP, "continental-competition" },
		{ SCREEN_ID_MATCHDAY_FIXTURES, "fixtures" },
		{ SCREEN_ID_SCOUT, "scouting" },
		{ SCREEN_ID_MESSAGE, "inbox" },
		{ SCREEN_ID_OPPOSTION_SQUAD, "squad" },
		{ UNMANAGED_PLAYER_PROFILE_SCREEN, "player" },
		{ SCREEN_ID_SEARCH_CLUB_LIST, "clubs" },
		{ SCREEN_ID_MATCH_PREVIEW, "match-preview" },
		{ SCREEN_ID_MATCH_REPORT, "match-report" },
		{ SCREEN_ID_CUP_DRAW, "cup-draw" },
		{ SCREEN_ID_OPPOSTION_OVERVIEW, "overview" },
		{ SCREEN_ID_OPP_SCHEDULE, "schedule" },
		{ SCREEN_ID_OPP_TRANSFERS, "transfers" },
		{ SCREEN_ID_CLUB_TRANSFERS, "transfers" },
		{ SCREEN_ID_YOUTH, "youth-academy" },
		{ SCREEN_ID_MEDICAL, "medical" },
		{ SCREEN_ID_STADIUM, "stadium" },
		{ ASSISTANT_SCREEN, "assistant" },
		{ SCREEN_ID_FACILITES, "facilities" },
		{ SCREEN_ID_TRANSFERS, "transfers" },
		{ SCREEN_ID_CUP, "cup" },
		{ SCREEN_ID_OPP_CLUB_STADIUM, "stadium" },
		{ SCREEN_ID_COMMUNITY, "community" },
		{ SCREEN_ID_SEARCH_LOAN, "loan-list" },
		{ SCREEN_ID_SEARCH_TRANSFER, "transfer-list" },
		{ MANAGER_TRAITS_SCREEN, "manager-traits" },
		{ CLUB_SEARCH_SCREEN, "search" },
		{ WORLD_SCREEN, "world" }
	};

	/// <summary>
	/// Returns a new array on every call, so callers may change it freely. Entry i is 1 &lt;&lt; i:
	/// i = 3 gives 8, and i = 15 gives 32768.
	/// </summary>
	public static int[] GetAllPlayerPositions()
	{
		// Sixteen bits fit in an int. Past 31 the shift would wrap, because C# uses only the low
		// five bits of an int shift count.
		int[] positions = new int[16];
		for (int i = 0; i < positions.Length; i++)
		{
			positions[i] = 1 << i;
		}
		return positions;
	}
}
