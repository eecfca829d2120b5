using System;
using System.Globalization;

/// <summary>
/// A domestic cup of the data file: Game.g_CupData[country code][CompetitionID].
/// </summary>
[Serializable]
public class CupData
{
    public int CupDataID;
    public int AssociationID;
    public int CompetitionID;
    public string Name = string.Empty;
    public string LogoFilename;

    /// <summary>
    /// Row layout: 0 cup id, 1 country id, 2 competition slot of the cup in its country (0 the main
    /// cup). The name pack gives Name and LogoFilename.
    /// </summary>
    public CupData(string[] row)
    {
        CupDataID = int.Parse(row[0], CultureInfo.InvariantCulture);
        AssociationID = int.Parse(row[1], CultureInfo.InvariantCulture);
        CompetitionID = int.Parse(row[2], CultureInfo.InvariantCulture);
    }
}
