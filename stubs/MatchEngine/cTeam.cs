// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One side in the match. playerCache holds every player of the fixture by player number and
/// players those on the pitch; the first eleven start. tactics are the applied tactics and
/// pendingTactics those set from the tactics screen and not applied yet (null when none).
/// A player's lineup slot is tactics.lineUp[playerNum]: slots 1 to 11 take the formation's
/// cells in order (slot 1 the keeper), 12 and up are the bench.
/// </summary>
public class cTeam
{
    public string homeAway;
    public SeFixtureInfo.TeamInfo teamInfo;
    public Dictionary<int, cPlayer> playerCache = new Dictionary<int, cPlayer>();
    public Dictionary<int, cPlayer> players = new Dictionary<int, cPlayer>();
    public cSquad squad;
    public cTactics tactics;
    public cTactics pendingTactics;

    internal cMatch match;
    internal cTeamStats stats;
    internal bool isUser;

    // the fixture's players 1 to 18 take part (SeController draws 18 a side)
    private const int MATCH_SQUAD = 18;
    // TacticsMatchScreen copies lineUp into a 19-entry array
    private const int LINEUP_LENGTH = 19;

    public cTeam(cMatch match, string homeAway, SeFixtureInfo.TeamInfo teamInfo, cTeamStats stats)
    {
        this.match = match;
        this.homeAway = homeAway;
        this.teamInfo = teamInfo;
        this.stats = stats;
        squad = new cSquad(stats);

        int last = Math.Min(teamInfo.players.Length - 1, MATCH_SQUAD);
        for (int i = 1; i <= last; i++)
        {
            SeFixtureInfo.SePlayerInfo info = teamInfo.players[i];
            int id = info != null ? info.id : 0;
            cPlayer p = new cPlayer { playerNum = i, team = this };
            p.rating = Player.GetRatingQuick(id, Game.instance.CurrentDate);
            if (p.rating <= 0f)
                p.rating = 50f;
            p.positionMask = PlayerData.PlayerExists(id) ? PlayerData.GetPosition(id) : (info != null ? info.pos : 0);
            p.fit = info != null ? info.fitness : 0f;
            playerCache[i] = p;
            if (i <= Constants.CONST_NUM_OUTFIELD_PLYS)
                players[i] = p;
        }

        tactics = new cTactics(Math.Min(teamInfo.players.Length, LINEUP_LENGTH));
        cInstructions inst = tactics.inst;
        inst.formationid = teamInfo.formationID;

        ManagedClub mc = Game.instance.ManagedClub[Game.instance.g_currUser];
        isUser = mc.ClubID == teamInfo.clubDataID;
        if (isUser)
        {
            inst.tacklingstyle = mc.TacklingStyle;
            inst.passingstyleid = mc.PassingStyleID;
            inst.tempoid = mc.TempoID;
            inst.mentality = mc.Mentality;
            inst.attackingstyle = mc.AttackingStyle;
            inst.pressingid = mc.PressingID;
            inst.captain = mc.Captain + 1;
            inst.penaltytaker = mc.PenaltyTaker + 1;
            inst.deadballtaker = mc.DeadballTaker + 1;
            inst.cornertaker = mc.CornerTaker + 1;
            inst.playmaker = mc.Playmaker + 1;
        }
        else
        {
            inst.tacklingstyle = Constants.CONST_TACTICS_TACKLINGSTYLE_NORMAL;
            inst.passingstyleid = Constants.CONST_TACTICS_PASSINGSTYLE_MIXED;
            inst.tempoid = Constants.CONST_TACTICS_TEMPO_NORMAL;
            inst.mentality = Constants.CONST_TACTICS_MENTALITY_NORMAL;
            inst.attackingstyle = Constants.CONST_TACTICS_ATTACKINGSTYLE_MIXED;
            inst.pressingid = Constants.CONST_TACTICS_PRESSING_OWNHALF;
        }
    }

    public cTeam getOtherTeam()
    {
        return match.teams[homeAway == "home" ? "away" : "home"];
    }

    /// <summary>
    /// Player numbers of this side's players on the pitch, nearest to pos first (where they are
    /// drawn now). exclude, only and without narrow the choice when given.
    /// </summary>
    public int[] getClosestPlayers(v3d pos, cPlayer exclude, int[] only, int[] without)
    {
        float dt = match.stateOffset();
        List<int> nums = new List<int>();
        List<float> dists = new List<float>();
        foreach (cPlayer p in players.Values)
        {
            if (p == exclude || (only != null && Array.IndexOf(only, p.playerNum) < 0) || (without != null && Array.IndexOf(without, p.playerNum) >= 0))
                continue;
            v3d at = p.getPosition(dt);
            float dx = at.vx - pos.vx;
            float dy = at.vy - pos.vy;
            int ix = 0;
            float d = dx * dx + dy * dy;
            while (ix < dists.Count && dists[ix] <= d)
                ix++;
            nums.Insert(ix, p.playerNum);
            dists.Insert(ix, d);
        }
        if (nums.Count == 0)
            nums.Add(0);
        return nums.ToArray();
    }

    internal cTactics latestTactics()
    {
        return pendingTactics != null ? pendingTactics : tactics;
    }

    internal int slotOf(int playerNum)
    {
        return playerNum < tactics.lineUp.Length ? tactics.lineUp[playerNum] : playerNum;
    }

    /// <summary>
    /// The formation cell {column, row} of the player's slot, or null off the eleven.
    /// </summary>
    internal int[] cellOf(int playerNum)
    {
        int fid = tactics.inst.formationid;
        int[][] formation = FormationData.g_formations[fid >= 0 && fid < FormationData.g_formations.Length ? fid : 0];
        int slot = slotOf(playerNum);
        return slot >= 1 && slot <= formation.Length ? formation[slot - 1] : null;
    }

    internal int onPitchInSlot(int slot)
    {
        foreach (cPlayer p in players.Values)
        {
            if (slotOf(p.playerNum) == slot)
                return p.playerNum;
        }
        return 0;
    }

    internal int keeperNum()
    {
        return onPitchInSlot(1);
    }

    internal bool wasSubbed(int playerNum)
    {
        return stats.sub.Exists(s => s.playerOff == playerNum || s.playerOn == playerNum);
    }

    /// <summary>
    /// The player's strength now: his rating, worn down by tiredness and by playing out of
    /// position (FormationData's distance from his positions to his cell).
    /// </summary>
    internal float eff(int playerNum)
    {
        cPlayer p = playerCache[playerNum];
        float e = p.rating * (0.8f + 0.2f * Mathf.Clamp(p.fit, 0f, 100f) / 100f);
        int[] cell = cellOf(playerNum);
        if (cell != null && p.positionMask != 0)
        {
            int best = int.MaxValue;
            for (int bit = 0; bit < FormationData.Grid_outtapos_multi.GetLength(0); bit++)
            {
                if ((p.positionMask & (1 << bit)) != 0)
                    best = Math.Min(best, FormationData.Grid_outtapos_multi[bit, cell[1], cell[0]]);
            }
            if (best != int.MaxValue)
                e -= 0.3f * best;
        }
        return Mathf.Max(5f, e);
    }

    internal float keeperEff()
    {
        int k = keeperNum();
        return k == 0 ? 20f : eff(k);
    }

    /// <summary>
    /// Strength of a line (1 defence, 2 midfield, 3 attack) from the players whose formation rows
    /// belong to it; a line with fewer players than usual counts for less.
    /// </summary>
    internal float lineStrength(int line)
    {
        float sum = 0f, weight = 0f, all = 0f;
        int n = 0;
        foreach (cPlayer p in players.Values)
        {
            int[] cell = cellOf(p.playerNum);
            if (cell == null || cell[1] == 0)
                continue;
            float e = eff(p.playerNum);
            float w = rowWeight(cell[1], line);
            all += e;
            n++;
            sum += w * e;
            weight += w;
        }
        if (weight < 0.25f)
            return (n > 0 ? all / n : 30f) * 0.6f;
        float expected = line == 3 ? 2f : 4f;
        return sum / weight * Mathf.Pow(Mathf.Min(weight / expected, 1.6f), 0.3f);
    }

    private static float rowWeight(int row, int line)
    {
        switch (line)
        {
            case 1: return row <= 2 ? 1f : row == 3 ? 0.4f : 0f;
            case 2: return row == 3 ? 0.6f : row <= 5 && row >= 4 ? 1f : row == 6 ? 0.5f : 0f;
            default: return row == 6 ? 0.5f : row >= 7 ? 1f : 0f;
        }
    }
}
