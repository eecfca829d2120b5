/*
 * Holds static lookup tables for the tactics screens. Each team-instruction table maps an
 * instruction id to the translation key for its label. formationPositionNames is a 9-row by
 * 7-column grid of position codes; getFormationPositionName reads it from a {column, row} pair.
 * The tables are filled once, when the class is first used.
 */
using System.Collections.Generic;

/// <summary>
/// Team-instruction tables (style id to translation key, ids as in Constants) and the position
/// name of each tactics grid cell as [row, column], row 0 the keeper's line and column 0 the right
/// flank (see FormationData).
/// </summary>
public static class Tactics
{
    /// <summary>
    /// Each table is built with a collection initializer that calls Add, so the Constants ids
    /// within one table must be distinct or the class fails to initialise.
    /// </summary>
    public static Dictionary<int, string> tacklingStyles = new Dictionary<int, string>
    {
        { Constants.CONST_TACTICS_TACKLINGSTYLE_TIMID, "inst-tacklingstyle-timid" },
        { Constants.CONST_TACTICS_TACKLINGSTYLE_SOFT, "inst-tacklingstyle-soft" },
        { Constants.CONST_TACTICS_TACKLINGSTYLE_NORMAL, "inst-tacklingstyle-normal" },
        { Constants.CONST_TACTICS_TACKLINGSTYLE_HARD, "inst-tacklingstyle-hard" },
        { Constants.CONST_TACTICS_TACKLINGSTYLE_AGGRESSIVE, "inst-tacklingstyle-aggressive" },
    };

    public static Dictionary<int, string> passingStyles = new Dictionary<int, string>
    {
        { Constants.CONST_TACTICS_PASSINGSTYLE_SHORT, "inst-passingstyleid-short" },
        { Constants.CONST_TACTICS_PASSINGSTYLE_MIXED, "inst-passingstyleid-mixed" },
        { Constants.CONST_TACTICS_PASSINGSTYLE_DIRECT, "inst-passingstyleid-direct" },
        { Constants.CONST_TACTICS_PASSINGSTYLE_LONGBALL, "inst-passingstyleid-longball" },
    };

    public static Dictionary<int, string> tempoStyle = new Dictionary<int, string>
    {
        { Constants.CONST_TACTICS_TEMPO_SLOW, "inst-tempoid-slow" },
        { Constants.CONST_TACTICS_TEMPO_NORMAL, "inst-tempoid-normal" },
        { Constants.CONST_TACTICS_TEMPO_FAST, "inst-tempoid-fast" },
    };

    public static Dictionary<int, string> mentalityStyle = new Dictionary<int, string>
    {
        { Constants.CONST_TACTICS_MENTALITY_VDEF, "inst-mentality-vdef" },
        { Constants.CONST_TACTICS_MENTALITY_DEF, "inst-mentality-def" },
        { Constants.CONST_TACTICS_MENTALITY_NORMAL, "inst-mentality-normal" },
        { Constants.CONST_TACTICS_MENTALITY_ATT, "inst-mentality-att" },
        { Constants.CONST_TACTICS_MENTALITY_VATT, "inst-mentality-vatt" },
    };

    public static Dictionary<int, string> attackingStyle = new Dictionary<int, string>
    {
        { Constants.CONST_TACTICS_ATTACKINGSTYLE_MIXED, "inst-attackingstyle-mixed" },
        { Constants.CONST_TACTICS_ATTACKINGSTYLE_BOTHFLANKS, "inst-attackingstyle-bothflanks" },
        { Constants.CONST_TACTICS_ATTACKINGSTYLE_LEFTFLANK, "inst-attackingstyle-leftflank" },
        { Constants.CONST_TACTICS_ATTACKINGSTYLE_RIGHTFLANK, "inst-attackingstyle-rightflank" },
        { Constants.CONST_TACTICS_ATTACKINGSTYLE_MIDDLE, "inst-attackingstyle-middle" },
    };

    public static Dictionary<int, string> pressingStyle = new Dictionary<int, string>
    {
        { Constants.CONST_TACTICS_PRESSING_OWNAREA, "inst-pressingid-ownarea" },
        { Constants.CONST_TACTICS_PRESSING_OWNHALF, "inst-pressingid-ownhalf" },
        { Constants.CONST_TACTICS_PRESSING_ALLOVER, "inst-pressingid-allover" },
    };

    /// <summary>
    /// Nine rows by seven columns. The outer columns take the flank codes (R in column 0, L in
    /// column 6), and columns 1 to 5 share the centre code. Some lines take two rows, for example
    /// defence in rows 1 and 2.
    /// </summary>
    public static string[,] formationPositionNames = new string[,]
    {
        { "GK",  "GK",  "GK",  "GK",  "GK",  "GK",  "GK"  },
        { "DR",  "DC",  "DC",  "DC",  "DC",  "DC",  "DL"  },
        { "DR",  "DC",  "DC",  "DC",  "DC",  "DC",  "DL"  },
        { "DMR", "DMC", "DMC", "DMC", "DMC", "DMC", "DML" },
        { "MR",  "MC",  "MC",  "MC",  "MC",  "MC",  "ML"  },
        { "MR",  "MC",  "MC",  "MC",  "MC",  "MC",  "ML"  },
        { "AMR", "AMC", "AMC", "AMC", "AMC", "AMC", "AML" },
        { "FR",  "FC",  "FC",  "FC",  "FC",  "FC",  "FL"  },
        { "FR",  "FC",  "FC",  "FC",  "FC",  "FC",  "FL"  },
    };

    /// <summary>
    /// The name of a formation cell given as {column, row}.
    /// </summary>
    public static string getFormationPositionName(int[] pos)
    {
        // Swaps the pair into [row, column]. For example {0, 1} gives row 1, column 0, which is
        // "DR", and {6, 7} gives "FL". Values outside 0–6 for the column or 0–8 for the row throw.
        return formationPositionNames[pos[1], pos[0]];
    }
}
