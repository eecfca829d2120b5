using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// A scout of the managed club, kept in Game.instance.g_Scouts by id, which is his staff id
/// (Staff). His reports are the entries of Game.instance.g_ScoutingSearch whose staffid is his id.
/// </summary>
[Serializable]
public class Scout
{
    private const int STARTING_LINEUP_SIZE = 11;

    public int id;

    /// <summary>
    /// A new career's scouting: no scouts, reports or scouted players, then as many scouts as the
    /// club may have.
    /// </summary>
    public static void Init()
    {
        Game game = Game.instance;
        foreach (int scoutId in game.g_Scouts.Keys)
        {
            game.g_staffdata.Remove(scoutId);
            game.g_staffdata_attributes.Remove(scoutId);
        }
        game.g_Scouts.Clear();
        game.g_ScoutingSearch.Clear();
        game.g_PlayersScouted.Clear();

        int numScouts = GetNumberOfScouts();
        for (int i = 0; i < numScouts; i++)
        {
            CreateScout();
        }
    }

    /// <summary>
    /// CONST_STAFF_MIN_SCOUTS plus one for each level of the "number of scouts" facility, at most
    /// CONST_STAFF_MAX_SCOUTS.
    /// </summary>
    public static int GetNumberOfScouts()
    {
        int level;
        Game.instance.FacilityLevels.TryGetValue(Constants.CONST_FACILITY_SCOUTING_NETWORK_NUMBER_SCOUTS, out level);
        return Math.Min(Constants.CONST_STAFF_MAX_SCOUTS, Constants.CONST_STAFF_MIN_SCOUTS + level);
    }

    /// <summary>
    /// Hires a new scout for the managed club (a member of staff of the scout type) and returns his id.
    /// </summary>
    public static int CreateScout()
    {
        int scoutId = Staff.CreateStaff(Constants.CONST_STAFF_TYPE_SCOUT, Staff.GetClubStaffLevel(), true);
        Scout scout = new Scout();
        scout.id = scoutId;
        Game.instance.g_Scouts[scoutId] = scout;
        return scoutId;
    }

    /// <summary>
    /// The index in g_ScoutingSearch of the report with this search id, or -1.
    /// </summary>
    public static int FindScoutReportById(string searchId)
    {
        return Game.instance.g_ScoutingSearch.FindIndex(ss => ss.searchid == searchId);
    }

    /// <summary>
    /// Days a scout needs for an assignment: a quarter of CONST_SCOUT_ASSIGNMENT_DAYS for one player,
    /// the whole of it for one country and a quarter more for each further country. A scout who
    /// judges well is up to a quarter quicker, and each level of the efficient-network facility
    /// takes off a tenth.
    /// </summary>
    public static float GetTotalAssignmentDuration(int staffId, List<int> targets, ScoutAssignmentTypes type)
    {
        float quarter = Constants.CONST_SCOUT_ASSIGNMENT_DAYS / 4f;
        float days = type == ScoutAssignmentTypes.Player ? quarter : Constants.CONST_SCOUT_ASSIGNMENT_DAYS + quarter * Math.Max(0, targets.Count - 1);

        ArrayInt attributes;
        if (Game.instance.g_staffdata_attributes.TryGetValue(staffId, out attributes))
        {
            float judging = (attributes[Constants.CONST_STAFF_ATTRIBUTE_JUDGING_PLAYER_ABILITY] + attributes[Constants.CONST_STAFF_ATTRIBUTE_JUDGING_PLAYER_POTENTIAL]) / 2f;
            days *= 1f - 0.25f * (judging - Staff.MIN_ATTRIBUTE) / (Staff.MAX_ATTRIBUTE - Staff.MIN_ATTRIBUTE);
        }
        days *= 1f - 0.1f * GetFacilityLevel(Constants.CONST_FACILITY_SCOUTING_NETWORK_EFFICIENT);
        return days;
    }

    public string GetName()
    {
        return Staff.GetName(id);
    }

    /// <summary>
    /// The index in g_ScoutingSearch of this scout's running report, or -1 when he is idle.
    /// </summary>
    public int GetCurrentAssignmentIndex()
    {
        return Game.instance.g_ScoutingSearch.FindIndex(ss => ss.staffid == id && ss.dateend == DateTime.MaxValue);
    }

    /// <summary>
    /// Ends his running report unfinished: the report is dropped and, with sendMessage, the inbox
    /// is told. False when he had none.
    /// </summary>
    public bool RecallScout(bool sendMessage)
    {
        int index = GetCurrentAssignmentIndex();
        if (index == -1)
        {
            return false;
        }

        Game.instance.g_ScoutingSearch.RemoveAt(index);
        if (sendMessage)
        {
            Messages.Add(Constants.CONST_MESSAGE_TYPE_SCOUT_SEARCH_CANCELLED, id);
        }
        return true;
    }

    /// <summary>
    /// Sends an idle scout to watch the players of these countries: of the positions given (bits of
    /// the position mask, 0 the goalkeeper), good enough for what scoutFor asks
    /// (CONST_SCOUT_FOR_*) and strong in the attributes given (Player.ATTRIBUTE_NAMES). Returns the
    /// report's index in g_ScoutingSearch, or -1 when he is busy or the choice is not allowed.
    /// </summary>
    public int CreateScoutReport(ScoutAssignmentTypes type, List<int> countries, bool[] scoutFor, List<int> positions, List<int> attributes)
    {
        List<int> availableCountries = GetAvailableSearchCountries();
        if (GetCurrentAssignmentIndex() > -1 || countries.Count == 0 || !countries.TrueForAll(availableCountries.Contains) ||
            positions.Count > GetMaxPositions() || attributes.Count > GetMaxAttributes())
        {
            return -1;
        }

        ScoutSearch ss = NewReport(type, countries);
        ss.scoutfor = scoutFor != null ? new List<bool>(scoutFor) : new List<bool>();
        ss.positions = new List<int>(positions);
        ss.attributes = new List<int>(attributes);
        Game.instance.g_ScoutingSearch.Add(ss);

        Messages.Add(Constants.CONST_MESSAGE_TYPE_SCOUT_SEARCH_BEGUN, ToListInt(countries), ToListInt(positions), id);
        return Game.instance.g_ScoutingSearch.Count - 1;
    }

    /// <summary>
    /// Sends an idle scout to watch one player; returns the report's index in g_ScoutingSearch, or
    /// -1 when he is busy or there is no such player.
    /// </summary>
    public int CreatePlayerScoutReport(int playerId)
    {
        if (GetCurrentAssignmentIndex() > -1 || !PlayerData.PlayerExists(playerId))
        {
            return -1;
        }

        List<int> target = new List<int> { playerId };
        Game.instance.g_ScoutingSearch.Add(NewReport(ScoutAssignmentTypes.Player, target));

        Messages.Add(Constants.CONST_MESSAGE_TYPE_PLAYER_SCOUT_SEARCH_BEGUN, ToListInt(target), id);
        return Game.instance.g_ScoutingSearch.Count - 1;
    }

    /// <summary>
    /// The continent of the club's country, or every continent once the world network is built.
    /// </summary>
    public int[] GetAvailableSearchContinents()
    {
        if (GetFacilityLevel(Constants.CONST_FACILITY_SCOUTING_NETWORK_WORLD_NETWORK) > 0)
        {
            return Game.instance.g_CountryData.Values.Select(c => c.Continent).Distinct().ToArray();
        }
        return new int[] { CountryData.GetContinent(GetClubCountry()) };
    }

    /// <summary>
    /// The countries a country report may cover: the club's own, those of its continent with the
    /// continental network, all with the world network.
    /// </summary>
    public static List<int> GetAvailableSearchCountries()
    {
        int clubCountry = GetClubCountry();
        if (GetFacilityLevel(Constants.CONST_FACILITY_SCOUTING_NETWORK_WORLD_NETWORK) > 0)
        {
            return Game.instance.g_CountryData.Keys.ToList();
        }
        if (GetFacilityLevel(Constants.CONST_FACILITY_SCOUTING_NETWORK_CONTINENTAL_NETWORK) > 0)
        {
            int continent = CountryData.GetContinent(clubCountry);
            return Game.instance.g_CountryData.Keys.Where(c => CountryData.GetContinent(c) == continent).ToList();
        }
        return new List<int> { clubCountry };
    }

    /// <summary>
    /// One position a report, one more for each level of the position-selections facility.
    /// </summary>
    public static int GetMaxPositions()
    {
        return 1 + GetFacilityLevel(Constants.CONST_FACILITY_SCOUTING_NETWORK_POSITION_SELECTIONS);
    }

    /// <summary>
    /// One attribute a report for each level of the attributes-selections facility.
    /// </summary>
    public static int GetMaxAttributes()
    {
        return GetFacilityLevel(Constants.CONST_FACILITY_SCOUTING_NETWORK_ATTRIBUTES_SELECTIONS);
    }

    /// <summary>
    /// Finishes his running report today: the players it finds (best scouted rating first, as many
    /// as the report size allows) are its results, they count as scouted from today, and the inbox
    /// is told.
    /// </summary>
    public void ProcessAssignment()
    {
        int index = GetCurrentAssignmentIndex();
        if (index == -1)
        {
            return;
        }

        ScoutSearch ss = Game.instance.g_ScoutingSearch[index];
        ss.dateend = Game.instance.CurrentDate;

        List<int> found = ss.type == (int)ScoutAssignmentTypes.Player ? ss.id.Where(PlayerData.PlayerExists).ToList() : FindPlayers(ss);
        ss.results = found.Select(ScoutPlayer).OrderByDescending(ssp => ssp.rating).Take(GetMaxResults()).ToList();

        foreach (ScoutSearchPlayer ssp in ss.results)
        {
            ScoutedAttributesPlayer scouted = new ScoutedAttributesPlayer();
            scouted.date = ss.dateend;
            Game.instance.g_PlayersScouted[ssp.playerid] = scouted;
        }

        Messages.Add(Constants.CONST_MESSAGE_TYPE_SCOUT_SEARCH_COMPLETED, id, ss.searchid);
    }

    /// <summary>
    /// Players of other clubs in the report's countries that match its positions, its scoutFor (a
    /// starting-line-up player is at least as good as the club's eleventh best, a squad player as
    /// its weakest, a youth at most CONST_SCOUT_YOUTH_TEAM_MAX_AGE; none chosen is anyone) and its
    /// attributes (the player's grouped attribute at least his overall).
    /// </summary>
    private static List<int> FindPlayers(ScoutSearch ss)
    {
        int userClub = Game.GetCurrentUserClubID();
        List<int> squadRatings = Club.GetPlayers(userClub).Select(p => Player.GetRatingQuick(p, Game.instance.CurrentDate)).OrderByDescending(r => r).ToList();
        int lineupRating = squadRatings.Count == 0 ? 0 : squadRatings[Math.Min(squadRatings.Count, STARTING_LINEUP_SIZE) - 1];
        int squadRating = squadRatings.Count == 0 ? 0 : squadRatings[squadRatings.Count - 1];
        bool anyFor = ss.scoutfor.Contains(true);

        List<int> found = new List<int>();
        foreach (int playerId in Game.instance.g_PlayerData.Keys)
        {
            int clubId = Player.GetClubID(playerId);
            if (clubId <= 0 || clubId == userClub || !ss.id.Contains(Club.GetCountryDataID(clubId)))
            {
                continue;
            }

            int mask = Player.GetPosition(playerId);
            if (ss.positions.Count > 0 && !ss.positions.Exists(pos => (mask & (1 << pos)) != 0))
            {
                continue;
            }

            int rating = Player.GetRatingQuick(playerId, Game.instance.CurrentDate);
            if (anyFor && !(IsScoutFor(ss, Constants.CONST_SCOUT_FOR_STARTING_LINEUP) && rating >= lineupRating ||
                            IsScoutFor(ss, Constants.CONST_SCOUT_FOR_SQUAD) && rating >= squadRating ||
                            IsScoutFor(ss, Constants.CONST_SCOUT_FOR_YOUTH_TEAM) && Player.GetAge(playerId) <= Constants.CONST_SCOUT_YOUTH_TEAM_MAX_AGE))
            {
                continue;
            }

            if (ss.attributes.Count > 0)
            {
                int[] grouped = Attributes.GetAttributesForDisplay(playerId).groupedAttrs;
                if (!ss.attributes.TrueForAll(a => grouped[a] >= grouped[(int)Player.ATTRIBUTE_NAMES.OVERALL]))
                {
                    continue;
                }
            }

            found.Add(playerId);
        }
        return found;
    }

    private static bool IsScoutFor(ScoutSearch ss, int what)
    {
        return what < ss.scoutfor.Count && ss.scoutfor[what];
    }

    /// <summary>
    /// The rating and potential as this scout sees them: off by up to a quarter of what his judging
    /// lacks of the best (less with the ability-judger and the youth or senior specialist).
    /// </summary>
    private ScoutSearchPlayer ScoutPlayer(int playerId)
    {
        ArrayInt attributes = Game.instance.g_staffdata_attributes[id];
        int specialist = Player.GetAge(playerId) <= Constants.CONST_SCOUT_YOUTH_TEAM_MAX_AGE
            ? Constants.CONST_FACILITY_SCOUTING_NETWORK_YOUTH_SPECIALIST
            : Constants.CONST_FACILITY_SCOUTING_NETWORK_SENIOR_SPECIALIST;
        int bonus = 2 * (GetFacilityLevel(Constants.CONST_FACILITY_SCOUTING_NETWORK_ABILITY_JUDGER) + GetFacilityLevel(specialist));

        ScoutSearchPlayer ssp = new ScoutSearchPlayer();
        ssp.playerid = playerId;
        ssp.rating = Judge(Player.GetRatingQuick(playerId, Game.instance.CurrentDate), attributes[Constants.CONST_STAFF_ATTRIBUTE_JUDGING_PLAYER_ABILITY] + bonus);
        ssp.potential = Math.Max(ssp.rating, Judge(Player.GetPotential(playerId), attributes[Constants.CONST_STAFF_ATTRIBUTE_JUDGING_PLAYER_POTENTIAL] + bonus));
        return ssp;
    }

    private static int Judge(int value, int judging)
    {
        int error = Math.Max(0, Staff.MAX_ATTRIBUTE - judging) / 4;
        value += Game.instance.Random.GetRand(-error, error);
        return Math.Max(Constants.CONST_PLAYER_MIN_RATING, Math.Min(Constants.CONST_PLAYER_MAX_RATING, value));
    }

    /// <summary>
    /// Five players a report, five more for each level of the report-size and extra-results facilities.
    /// </summary>
    private static int GetMaxResults()
    {
        return 5 * (1 + GetFacilityLevel(Constants.CONST_FACILITY_SCOUTING_NETWORK_REPORT_SIZE) + GetFacilityLevel(Constants.CONST_FACILITY_SCOUTING_NETWORK_EXTRA_RESULTS));
    }

    /// <summary>
    /// A running report of this scout from now on; its search id is unique among the reports.
    /// </summary>
    private ScoutSearch NewReport(ScoutAssignmentTypes type, List<int> targets)
    {
        ScoutSearch ss = new ScoutSearch();
        ss.type = (int)type;
        ss.staffid = id;
        ss.id = new List<int>(targets);
        ss.datestart = Game.instance.CurrentDate;
        ss.searchid = id + "-" + ss.datestart.ToString("yyyyMMddHH", CultureInfo.InvariantCulture) + "-" + Game.instance.g_ScoutingSearch.Count;
        return ss;
    }

    private static ListInt ToListInt(List<int> values)
    {
        ListInt list = new ListInt();
        list.List.AddRange(values);
        return list;
    }

    private static int GetClubCountry()
    {
        return Club.GetCountryDataID(Game.GetCurrentUserClubID());
    }

    private static int GetFacilityLevel(int facilityId)
    {
        int level;
        Game.instance.FacilityLevels.TryGetValue(facilityId, out level);
        return level;
    }
}
