using System;

/// <summary>
/// The fixture handed to the match scene: both sides with their players, where players[0] is
/// unused, players[1] is the keeper and the rest follow the lineup order (starters, then bench).
/// </summary>
[Serializable]
public class SeFixtureInfo
{
    public FixtureInfo fixtureInfo = new FixtureInfo();

    [Serializable]
    public class FixtureInfo
    {
        public TeamInfo home = new TeamInfo();
        public TeamInfo away = new TeamInfo();
        public bool isLeg2;
        public int leg1HomeScore;
        public int leg1AwayScore;
    }

    [Serializable]
    public class TeamInfo
    {
        public int clubDataID;
        public string name = string.Empty;
        public int formationID;
        public SePlayerInfo[] players = new SePlayerInfo[0];
    }

    [Serializable]
    public class SePlayerInfo
    {
        public int id;
        public string surName = string.Empty;
        public int pos;
        public int fitness;
    }
}
