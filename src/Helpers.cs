/*
 * Shared static helpers for the game: warnings that name their calling member, toasts, money and
 * ordinal text, colour parsing, date helpers, position names from a bitmask, link markup and image
 * URLs drawn from the game's settings. The league code rebuilds tables from played fixtures and
 * orders them through one comparison, RanksAbove, which every table sort shares. ObjectStringify
 * and DeepCopy walk any object graph by reflection. The copy keeps a reference-keyed map, so
 * shared and cyclic references stay shared and cyclic in the copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

public static class Helpers
{
    public enum eMonths
    {
        January = 1,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December
    }

    public enum LinkTextType
    {
        Web,
        Club,
        Player,
        ContinentalComp,
        ScoutReport
    }

    private static readonly string[] positionNames =
    {
        "GK", "DL", "DC", "DR", "DML", "DMC", "DMR", "ML", "MC", "MR", "AML", "AMC", "AMR", "FL", "FC", "FR"
    };

    /// <summary>
    /// CallerMemberName fills caller with the calling method's or property's name when the argument
    /// is left out, so the warning names where it came from.
    /// </summary>
    public static void NotImplemented([CallerMemberName] string caller = "")
    {
        Debug.LogWarning("Not implemented: " + caller);
    }

    public static void NotFullyPorted(string note = null, [CallerMemberName] string caller = "")
    {
        Debug.LogWarning("Not fully ported: " + caller + (note != null ? " (" + note + ")" : string.Empty));
    }

    public static void Deprecated([CallerMemberName] string caller = "")
    {
        Debug.LogWarning("Deprecated: " + caller);
    }

    public static void ShowToast(string text)
    {
        UI.GetInstance().getToast().ShowToast(text);
    }

    public static void ShowSaveToast()
    {
        UI.GetInstance().getSaveToast().ShowToast(Translation.GetText("saving-game"));
    }

    public static void ShowSaveToastDone()
    {
        UI.GetInstance().getSaveToast().ShowToast(Translation.GetText("game-saved"));
    }

    public static void ShowSaveToastFailed()
    {
        UI.GetInstance().getSaveToast().ShowToast(Translation.GetText("save-failed"));
    }

    public static void ShowSaveOutOfMemory()
    {
        UI.GetInstance().getSaveToast().ShowToast(Translation.GetText("save-out-of-memory"));
    }

    /// <summary>
    /// Scales the magnitude by the largest of B, M or K that it reaches and keeps at most one
    /// decimal, with invariant formatting. The sign goes before the currency symbol, so -1,240,000
    /// with currency gives the minus sign, the symbol, then 1.2M, while 999 gives 999 with no
    /// suffix.
    /// </summary>
    public static string GetValueText(double value, bool showCurrency)
    {
        string sign = value < 0 ? "-" : string.Empty;
        string symbol = showCurrency ? Game.CurrencySymbol : string.Empty;
        double amount = Math.Abs(value);

        if (amount >= 1000000000)
        {
            return sign + symbol + (amount / 1000000000).ToString("0.#", CultureInfo.InvariantCulture) + "B";
        }
        if (amount >= 1000000)
        {
            return sign + symbol + (amount / 1000000).ToString("0.#", CultureInfo.InvariantCulture) + "M";
        }
        if (amount >= 1000)
        {
            return sign + symbol + (amount / 1000).ToString("0.#", CultureInfo.InvariantCulture) + "K";
        }
        return sign + symbol + amount.ToString("0", CultureInfo.InvariantCulture);
    }

    public static string getCompetitionName(int competitionType, int competitionId, int assocId = -1)
    {
        switch (competitionType)
        {
            case Constants.CONST_COMPETITION_TYPE_LEAGUE:
                return LeagueData.GetName(competitionId);
            case Constants.CONST_COMPETITION_TYPE_CUP:
                // -1 means no association was passed, so the cup name uses the association of the
                // current user's managed club.
                if (assocId == -1)
                {
                    assocId = Game.instance.ManagedClub[Game.instance.g_currUser].AssociationID;
                }
                return CountryData.GetCupName(competitionId, CountryData.GetNationality(assocId));
            case Constants.CONST_COMPETITION_TYPE_CONTINENTAL:
                return ContinentalComp.GetName(competitionId);
            case Constants.CONST_COMPETITION_TYPE_FRIENDLY:
                return Translation.GetText("friendly");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Reads two hex digits each for red, green and blue, and reads alpha only when eight or more
    /// digits remain after the leading # signs; otherwise the colour is fully opaque. #FF8000 gives
    /// 1, 128/255 (about 0.502), 0 and 1. Fewer than six digits make Substring throw, and non-hex
    /// digits make byte.Parse throw.
    /// </summary>
    public static Color HexToColour(string hex)
    {
        string digits = hex.TrimStart('#');
        byte r = byte.Parse(digits.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(digits.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(digits.Substring(4, 2), NumberStyles.HexNumber);
        byte a = digits.Length >= 8 ? byte.Parse(digits.Substring(6, 2), NumberStyles.HexNumber) : (byte)255;
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    /// <summary>
    /// Steps from the 1st to the first wanted weekday, then adds n-1 weeks. If the 1st is a
    /// Wednesday and Mondays are wanted, the first is the 6th and n = 3 gives the 20th. Nothing
    /// keeps a large n inside the month.
    /// </summary>
    public static DateTime GetNthDayOfMonth(int n, DayOfWeek dayOfWeek, int month, int year)
    {
        DateTime date = new DateTime(year, month, 1);
        while (date.DayOfWeek != dayOfWeek)
        {
            date = date.AddDays(1);
        }
        return date.AddDays(7 * (n - 1));
    }

    public static DateTime TruncateDate(DateTime date)
    {
        return date.Date;
    }

    public static string GetFullMonthName(DateTime date)
    {
        return CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(date.Month);
    }

    /// <summary>
    /// Last two digits of 11 to 13 are tested first, so 12 and 113 get th. Otherwise the last digit
    /// picks st, nd or rd, so 21 gives 21st and 102 gives 102nd. The tests use the absolute value,
    /// so -1 gives -1st.
    /// </summary>
    public static string GetOrdinalString(int number)
    {
        int lastTwo = Math.Abs(number) % 100;
        if (lastTwo >= 11 && lastTwo <= 13)
        {
            return number + "th";
        }
        switch (Math.Abs(number) % 10)
        {
            case 1:
                return number + "st";
            case 2:
                return number + "nd";
            case 3:
                return number + "rd";
            default:
                return number + "th";
        }
    }

    /// <summary>
    /// Bit i selects positionNames[i], and names stay in array order. 9 (bits 0 and 3) gives GK,DR,
    /// 0 gives an empty string, and bits from 16 up are ignored.
    /// </summary>
    public static string GetPlayerPositionString(int positions)
    {
        List<string> names = new List<string>();
        for (int i = 0; i < positionNames.Length; i++)
        {
            if ((positions & (1 << i)) != 0)
            {
                names.Add(positionNames[i]);
            }
        }
        return string.Join(",", names.ToArray());
    }

    public static string RemoveDiacritics(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        // Form D splits an accented letter into its base letter plus combining marks. Dropping the
        // non-spacing marks and recomposing to Form C turns é into e; other characters pass
        // through unchanged.
        string decomposed = text.Normalize(NormalizationForm.FormD);
        StringBuilder builder = new StringBuilder(decomposed.Length);
        foreach (char c in decomposed)
        {
            if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
            {
                builder.Append(c);
            }
        }
        return builder.ToString().Normalize(NormalizationForm.FormC);
    }

    public static string GetLinkText(string text, LinkTextType type, int id)
    {
        return GetLinkText(text, type, id.ToString());
    }

    public static string GetLinkText(string text, LinkTextType type, string target)
    {
        // The link value is the lower-cased type name, a colon and the target, so type Club with
        // id 12 gives club:12.
        return "<link=\"" + type.ToString().ToLower() + ":" + target + "\">" + text + "</link>";
    }

    /// <summary>
    /// The text with each GetLinkText link written as its plain text, for a UI Text (which draws
    /// no link markup).
    /// </summary>
    public static string RemoveLinkText(string text)
    {
        // The lazy match stops at the first closing tag, so each of several links is replaced by
        // its own text. A link value that contains a quote is not matched.
        return text == null ? null : System.Text.RegularExpressions.Regex.Replace(text, "<link=\"[^\"]*\">(.*?)</link>", "$1");
    }

    public static string GetClubImageUrl(string filename)
    {
        // The name pack's URL is used when a game exists and has one set. The filename is appended
        // with no separator added. The league and cup versions below follow the same rule.
        string baseUrl = Game.instance != null && !string.IsNullOrEmpty(Game.instance.NamePackClubImageURL) ? Game.instance.NamePackClubImageURL : Constants.CLUB_IMAGE_URL;
        return baseUrl + filename;
    }

    public static string GetLeagueImageUrl(string filename)
    {
        string baseUrl = Game.instance != null && !string.IsNullOrEmpty(Game.instance.NamePackLeagueImageURL) ? Game.instance.NamePackLeagueImageURL : Constants.LEAGUE_IMAGE_URL;
        return baseUrl + filename;
    }

    public static string GetCupImageUrl(string filename)
    {
        string baseUrl = Game.instance != null && !string.IsNullOrEmpty(Game.instance.NamePackCupImageURL) ? Game.instance.NamePackCupImageURL : Constants.CUP_IMAGE_URL;
        return baseUrl + filename;
    }

    public static bool WebRequestSuccessful(WWW www)
    {
        return www != null && www.isDone && string.IsNullOrEmpty(www.error);
    }

    public static string GetManagerLevelProgressText(int managerPoints, int managerLevel)
    {
        // The level is used as an index, so it must lie within CONST_MANAGER_LEVEL_POINTS.
        return managerPoints + " / " + Constants.CONST_MANAGER_LEVEL_POINTS[managerLevel];
    }

    public static int GetManagerLevelCashReward(int managerLevel, int leagueReputation)
    {
        ManagerLevelReward reward;
        // A level with no reward entry pays 0.
        if (!Constants.CONST_MANAGER_LEVEL_REWARDS.TryGetValue(managerLevel, out reward))
        {
            return 0;
        }
        return reward.Cash;
    }

    public static int getClubPlayersRating(int clubId)
    {
        return Club.GetAverageRating(clubId);
    }

    public static League GetLeagueFromSeason(int leagueDataId)
    {
        return Game.instance.g_season.Leagues.Find(l => l.LeagueDataID == leagueDataId);
    }

    public static void ClearPlayerRatingCache()
    {
        Game.instance.PopulatePlayerRatingCache();
    }

    /// <summary>
    /// Gives the values 0 to count-1 in order; 0 gives an empty list, and a negative count makes
    /// the List constructor throw. A short argument selects the short overload below.
    /// </summary>
    public static List<int> CreateRangedList(int count)
    {
        List<int> list = new List<int>(count);
        for (int i = 0; i < count; i++)
        {
            list.Add(i);
        }
        return list;
    }

    public static List<short> CreateRangedList(short count)
    {
        List<short> list = new List<short>(count);
        for (short i = 0; i < count; i++)
        {
            list.Add(i);
        }
        return list;
    }

    /// <summary>
    /// indexA and indexB are table positions, mapped through ClubIX to the clubs' stat slots.
    /// Points are three per win plus one per draw.
    /// </summary>
    public static bool SortLeagueTables(League league, int indexA, int indexB)
    {
        int a = league.ClubIX[indexA];
        int b = league.ClubIX[indexB];
        return RanksAbove(
            league.GamesWon[a] * 3 + league.GamesDrawn[a], league.GoalsFor[a], league.GoalsAgainst[a],
            league.GamesWon[b] * 3 + league.GamesDrawn[b], league.GoalsFor[b], league.GoalsAgainst[b]);
    }

    public static void SortLeagueTables(CupGroup group)
    {
        SortGroupTable(group.clubix, group.gameswon, group.gamesdrawn, group.goalsfor, group.goalsagainst);
    }

    public static void SortLeagueTables(InterCupGroup group)
    {
        SortGroupTable(group.clubix, group.gameswon, group.gamesdrawn, group.goalsfor, group.goalsagainst);
    }

    /// <summary>
    /// A bubble sort over clubix, which holds indexes into the stat lists. Each pass swaps a
    /// neighbouring pair when the lower club ranks strictly above the upper one, and Count passes
    /// finish the sort. Level clubs are never swapped, so they keep their earlier order.
    /// </summary>
    private static void SortGroupTable(List<int> clubix, List<int> won, List<int> drawn, List<int> goalsFor, List<int> goalsAgainst)
    {
        for (int i = 0; i < clubix.Count; i++)
        {
            for (int j = 0; j < clubix.Count - 1; j++)
            {
                int a = clubix[j + 1];
                int b = clubix[j];
                if (RanksAbove(won[a] * 3 + drawn[a], goalsFor[a], goalsAgainst[a], won[b] * 3 + drawn[b], goalsFor[b], goalsAgainst[b]))
                {
                    clubix[j + 1] = b;
                    clubix[j] = a;
                }
            }
        }
    }

    /// <summary>
    /// Compares points, then goal difference, then goals scored. Two clubs on 10 points with 8-4
    /// and 6-2 are both at +4, so the club that scored 8 goes above. Fully level clubs give false
    /// both ways.
    /// </summary>
    private static bool RanksAbove(int pointsA, int forA, int againstA, int pointsB, int forB, int againstB)
    {
        if (pointsA != pointsB)
        {
            return pointsA > pointsB;
        }
        if (forA - againstA != forB - againstB)
        {
            return forA - againstA > forB - againstB;
        }
        return forA > forB;
    }

    /// <summary>
    /// Rebuilds every league table of the season from its played league fixtures (games, wins,
    /// draws, goals and form), then sorts each table; level clubs keep the league's club order.
    /// </summary>
    public static void calculateTableEntries()
    {
        Season season = Game.instance.g_season;
        foreach (League league in season.Leagues)
        {
            // ClubIX is reset so that position i maps to slot i again, and stale totals are
            // cleared before counting.
            for (int i = 0; i < league.NumClubs; i++)
            {
                league.ClubIX[i] = (short)i;
                league.GamesPld[i] = 0;
                league.GamesWon[i] = 0;
                league.GamesDrawn[i] = 0;
                league.GoalsFor[i] = 0;
                league.GoalsAgainst[i] = 0;
                league.Form[i] = string.Empty;
            }
        }

        List<FixtureSet> sets = season.Schedule.schedule.Sets;
        for (int i = 0; i < sets.Count; i++)
        {
            foreach (Fixture fixture in sets[i].Fixtures)
            {
                // Non-league fixtures, and fixtures with zero in possession[0], add nothing.
                if (fixture.competitiontype != Constants.CONST_COMPETITION_TYPE_LEAGUE || fixture.possession[0] == 0)
                {
                    continue;
                }
                League league = GetLeagueFromSeason(fixture.competitionid);
                if (league != null)
                {
                    // Each fixture counts twice, once from each club's side, with the scores
                    // swapped.
                    AddTableEntry(league, fixture.clubid[0], fixture.score[0], fixture.score[1]);
                    AddTableEntry(league, fixture.clubid[1], fixture.score[1], fixture.score[0]);
                }
            }
        }

        foreach (League league in season.Leagues)
        {
            League.SortLeagueTables(league);
        }
    }

    /// <summary>
    /// Searches only the first NumClubs ClubID entries, and a club that isn't found is skipped. A
    /// loss adds only a game played and an l to the form, because no loss count is kept.
    /// </summary>
    private static void AddTableEntry(League league, int clubId, int goalsFor, int goalsAgainst)
    {
        int ix = Array.IndexOf(league.ClubID, (short)clubId, 0, league.NumClubs);
        if (ix == -1)
        {
            return;
        }
        league.GamesPld[ix]++;
        league.GoalsFor[ix] += (short)goalsFor;
        league.GoalsAgainst[ix] += (short)goalsAgainst;
        if (goalsFor > goalsAgainst)
        {
            league.GamesWon[ix]++;
            league.Form[ix] += Translation.GetText("w");
        }
        else if (goalsFor == goalsAgainst)
        {
            league.GamesDrawn[ix]++;
            league.Form[ix] += Translation.GetText("d");
        }
        else
        {
            league.Form[ix] += Translation.GetText("l");
        }
    }

    /// <summary>
    /// Sets up a chosen country for a new career: a new Association (no bans), the country's
    /// leagues and cups of any earlier career dropped from the season, then its first season built.
    /// </summary>
    public static void CreateAndInitAssociation(int countryId)
    {
        Game.instance.g_association[countryId] = new Association();
        Season season = Game.instance.g_season;
        season.Leagues.RemoveAll(l => l.AssocID == countryId);
        season.Cups.RemoveAll(c => c.AssocID == countryId);

        SeasonDetails firstSeason = Association.GetFirstSeasonDetails(countryId);
        // With no SeasonID, the country keeps its new Association but has no leagues or cups in
        // the season.
        if (firstSeason.SeasonID != null)
        {
            Season.Init(firstSeason.SeasonID, season, countryId, firstSeason.StartDate);
        }
    }

    /// <summary>
    /// Writes JSON-like text: strings go in quotes with no escaping, and each key, value and item
    /// is stringified recursively; anything else uses invariant Convert.ToString. Strings are
    /// tested first because a string is also IEnumerable, and dictionaries before enumerables
    /// because a dictionary is both.
    /// </summary>
    public static string ObjectStringify(object value)
    {
        if (value == null)
        {
            return "null";
        }
        if (value is string)
        {
            return "\"" + value + "\"";
        }

        IDictionary dictionary = value as IDictionary;
        if (dictionary != null)
        {
            List<string> entries = new List<string>();
            foreach (DictionaryEntry entry in dictionary)
            {
                entries.Add(ObjectStringify(entry.Key) + ":" + ObjectStringify(entry.Value));
            }
            return "{" + string.Join(",", entries.ToArray()) + "}";
        }

        IEnumerable enumerable = value as IEnumerable;
        if (enumerable != null)
        {
            List<string> items = new List<string>();
            foreach (object item in enumerable)
            {
                items.Add(ObjectStringify(item));
            }
            return "[" + string.Join(",", items.ToArray()) + "]";
        }

        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    public static T DeepCopy<T>(T source)
    {
        // The map compares by reference, so each source object is copied once even when its type
        // overrides Equals.
        return (T)DeepCopyObject(source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
    }

    private static object DeepCopyObject(object source, Dictionary<object, object> copies)
    {
        if (source == null)
        {
            return null;
        }

        Type type = source.GetType();
        // These are returned as they are, so Unity objects, delegates and Type objects are shared
        // between the source and the copy.
        if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
            || source is UnityEngine.Object || source is Delegate || source is Type)
        {
            return source;
        }

        object existing;
        // Value types never enter the map, so each boxed struct is copied again wherever it
        // appears.
        if (!type.IsValueType && copies.TryGetValue(source, out existing))
        {
            return existing;
        }

        Array array = source as Array;
        if (array != null)
        {
            // Clone makes a shallow copy, which is registered before the elements are walked so
            // that an element pointing back at the array gets the copy. Primitive, enum and string
            // elements need no further work.
            Array arrayCopy = (Array)array.Clone();
            copies[source] = arrayCopy;
            Type elementType = type.GetElementType();
            if (!elementType.IsPrimitive && !elementType.IsEnum && elementType != typeof(string))
            {
                int[] index = new int[array.Rank];
                // Turns the flat position into one index per dimension, the last varying fastest,
                // offset by each lower bound. In a 2 by 3 array, flat 4 gives 4 % 3 = 1, then 4 /
                // 3 = 1, so the index is [1,1].
                for (int flat = 0; flat < array.Length; flat++)
                {
                    int rest = flat;
                    for (int d = array.Rank - 1; d >= 0; d--)
                    {
                        int length = array.GetLength(d);
                        index[d] = array.GetLowerBound(d) + rest % length;
                        rest /= length;
                    }
                    arrayCopy.SetValue(DeepCopyObject(array.GetValue(index), copies), index);
                }
            }
            return arrayCopy;
        }

        // Creates the object without running a constructor and registers it before copying its
        // fields, so cycles end at this copy. DeclaredOnly on each base type reaches private base
        // fields exactly once.
        object copy = RuntimeHelpers.GetUninitializedObject(type);
        if (!type.IsValueType)
        {
            copies[source] = copy;
        }
        for (Type t = type; t != null; t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                field.SetValue(copy, DeepCopyObject(field.GetValue(source), copies));
            }
        }
        return copy;
    }
}
