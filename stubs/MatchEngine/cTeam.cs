// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System;
using System.Collections.Generic;

/// <summary>
/// One side in the match. playerCache holds every player of the fixture by player number and
/// players those on the pitch; the first eleven start. tactics are the applied tactics and
/// pendingTactics those set from the tactics screen and not applied yet (null when none).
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

    private cMatch match;

    public cTeam(cMatch match, string homeAway, SeFixtureInfo.TeamInfo teamInfo, cTeamStats stats)
    {
        this.match = match;
        this.homeAway = homeAway;
        this.teamInfo = teamInfo;
        squad = new cSquad(stats);

        for (int i = 1; i < teamInfo.players.Length; i++)
        {
            cPlayer p = new cPlayer { playerNum = i, team = this };
            playerCache[i] = p;
            if (i <= Constants.CONST_NUM_OUTFIELD_PLYS)
                players[i] = p;
        }

        tactics = new cTactics(teamInfo.players.Length);
        cInstructions inst = tactics.inst;
        inst.formationid = teamInfo.formationID;

        ManagedClub mc = Game.instance.ManagedClub[Game.instance.g_currUser];
        if (mc.ClubID == teamInfo.clubDataID)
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
    /// Player numbers of this side's players on the pitch, nearest to pos first.
    /// </summary>
    public int[] getClosestPlayers(v3d pos, cPlayer exclude, int[] only, int[] without)
    {
        throw new NotImplementedException();
    }
}
