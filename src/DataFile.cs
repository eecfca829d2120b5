/*
 * Splits raw text into rows of cells, then writes names from a pack into the dictionaries on
 * Game.instance. ApplyNamePack therefore needs the world loaded first. ReadTable keeps each cell
 * exactly as written, while ReadNamePack trims whole lines and groups rows under the latest
 * header. Ids are parsed by Id, so a row whose first cell is not a number throws.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads the data file (Resources/DATA_FILE_NAME/&lt;Table&gt;.txt, one comma-separated row a line)
/// and name packs (one text of [Section] headers, each followed by its comma-separated rows), and
/// names the world's tables from a name pack. Blank lines and lines starting with '#' are skipped.
/// </summary>
public static class DataFile
{
    public static List<string[]> ReadTable(string table)
    {
        // The table is loaded as a text resource named by folder and table, without a file
        // extension.
        TextAsset asset = Resources.Load<TextAsset>(Constants.DATA_FILE_NAME + "/" + table);
        List<string[]> rows = new List<string[]>();
        // A missing table is logged, and the caller gets an empty list instead of an exception.
        if (asset == null)
        {
            Debug.LogError("Data file table missing: " + table);
            return rows;
        }
        foreach (string line in asset.text.Split('\n'))
        {
            // Stripping the carriage return lets files with Windows line endings parse. Cells are
            // not trimmed, and a line is skipped as a comment only when '#' is its very first
            // character.
            string row = line.TrimEnd('\r');
            if (row.Length > 0 && row[0] != '#')
            {
                rows.Add(row.Split(','));
            }
        }
        return rows;
    }

    public static Dictionary<string, List<string[]>> ReadNamePack(string text)
    {
        Dictionary<string, List<string[]>> sections = new Dictionary<string, List<string[]>>();
        List<string[]> rows = null;
        // Null text is read as empty and gives an empty dictionary.
        foreach (string line in (text ?? string.Empty).Split('\n'))
        {
            // The whole line is trimmed, so indented headers and comment lines are still
            // recognised.
            string row = line.Trim();
            if (row.Length == 0 || row[0] == '#')
            {
                continue;
            }
            // A line such as "[Clubs]" starts the "Clubs" section. If a header repeats, it
            // replaces the earlier list, so only the last block under that name is kept.
            if (row[0] == '[' && row[row.Length - 1] == ']')
            {
                rows = new List<string[]>();
                sections[row.Substring(1, row.Length - 2)] = rows;
            }
            else if (rows != null)
            {
                rows.Add(row.Split(','));
            }
        }
        return sections;
    }

    public static Dictionary<string, List<string[]>> ReadBuiltInNamePack()
    {
        return ReadNamePack(Resources.Load<TextAsset>(Constants.NAME_PACK_FILE_NAME).text);
    }

    /// <summary>
    /// Sections: Countries (id,name,nationality), Leagues (id,name,logo), Cups (id,name,logo),
    /// ContinentalComps (ContinentalComp.LoadNamePack's row), Clubs (id,name,logo), Stadiums
    /// (id,name), Players (id,forename,surname,specialchars), Managers (id,forename,surname).
    /// Rows for ids the world does not hold are skipped; what the pack does not name keeps its name.
    /// </summary>
    public static void ApplyNamePack(string text)
    {
        Game game = Game.instance;
        Dictionary<string, List<string[]>> pack = ReadNamePack(text);
        // Each Countries row needs at least three cells; the Leagues, Cups and Clubs rows below
        // need the same.
        foreach (string[] row in Rows(pack, "Countries"))
        {
            CountryData country;
            if (game.g_CountryData.TryGetValue(Id(row), out country))
            {
                country.Name = row[1];
                country.Nationality = row[2];
            }
        }
        foreach (string[] row in Rows(pack, "Leagues"))
        {
            LeagueData league;
            if (game.g_LeagueData.TryGetValue(Id(row), out league))
            {
                league.Name = row[1];
                league.PhotoFilename = row[2];
            }
        }
        // Cups are held in per-country arrays, so each row scans every array, and every cup with
        // that id is renamed, not just the first.
        foreach (string[] row in Rows(pack, "Cups"))
        {
            foreach (CupData[] cups in game.g_CupData.Values)
            {
                foreach (CupData cup in cups)
                {
                    if (cup != null && cup.CupDataID == Id(row))
                    {
                        cup.Name = row[1];
                        cup.LogoFilename = row[2];
                    }
                }
            }
        }
        foreach (string[] row in Rows(pack, "ContinentalComps"))
        {
            ContinentalComp comp;
            if (game.g_continentalCompetitions.TryGetValue(Id(row), out comp))
            {
                comp.LoadNamePack(row);
            }
        }
        foreach (string[] row in Rows(pack, "Clubs"))
        {
            Club club;
            if (game.g_ClubData.TryGetValue(Id(row), out club))
            {
                club.Name = row[1];
                club.LogoFilename = row[2];
            }
        }
        // Passing false lets the pack overwrite every stadium it names, not only unnamed ones.
        ApplyStadiumNames(pack, false);
        foreach (string[] row in Rows(pack, "Players"))
        {
            PlayerData player;
            if (game.g_PlayerData.TryGetValue(Id(row), out player))
            {
                player.Forename = row[1];
                player.Surname = row[2];
                // Only "1" sets SpecialChars; any other value clears it.
                player.SpecialChars = row[3] == "1";
            }
        }
        ApplyManagerNames(pack, false);
    }

    public static void ApplyStadiumNames(Dictionary<string, List<string[]>> pack, bool onlyUnnamed)
    {
        foreach (string[] row in Rows(pack, "Stadiums"))
        {
            StadiumData stadium;
            // With onlyUnnamed set, only stadiums whose name is still empty take the pack's name.
            if (Game.instance.g_StadiumData.TryGetValue(Id(row), out stadium) && (!onlyUnnamed || stadium.Name == string.Empty))
            {
                stadium.Name = row[1];
            }
        }
    }

    /// <summary>
    /// Manager 0 is the user and is never renamed by a pack.
    /// </summary>
    public static void ApplyManagerNames(Dictionary<string, List<string[]>> pack, bool onlyUnnamed)
    {
        foreach (string[] row in Rows(pack, "Managers"))
        {
            ManagerData manager;
            // Id 0 is excluded before the lookup. With onlyUnnamed set, the empty-name test looks
            // only at the surname.
            if (Id(row) != 0 && Game.instance.g_ManagerData.TryGetValue(Id(row), out manager) && (!onlyUnnamed || manager.Surname == string.Empty))
            {
                manager.Forename = row[1];
                manager.Surname = row[2];
            }
        }
    }

    private static List<string[]> Rows(Dictionary<string, List<string[]>> pack, string section)
    {
        List<string[]> rows;
        // A missing section gives a new empty list, so callers loop over nothing instead of
        // checking for null.
        return pack.TryGetValue(section, out rows) ? rows : new List<string[]>();
    }

    private static int Id(string[] row)
    {
        // The id is parsed with the invariant culture; empty or non-numeric text throws.
        return int.Parse(row[0], CultureInfo.InvariantCulture);
    }
}
