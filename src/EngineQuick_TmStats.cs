using System;
using System.Collections.Generic;

/// <summary>
/// One side in the quick match engine, by line-up slot (0-10 starters, 11-17 bench): who is in
/// each slot, the grid cell and line he plays (0 keeper, 1 defence, 2 midfield, 3 attack), his
/// match rating and what he did; and the strength of each line from the players on the pitch.
/// Play runs a whole fixture minute by minute on the game's RNG from the two sides that
/// Game.PreFixture loaded into Game.g_tm.
/// </summary>
[Serializable]
public class EngineQuick_TmStats
{
    private const int LINE_GK = 0;
    private const int LINE_DEF = 1;
    private const int LINE_MID = 2;
    private const int LINE_ATT = 3;
    private const int MATCH_MINUTES = 90;

    public int clubid;
    public int[] playerid = new int[Team.NUM_LINEUP_SLOTS];
    public int[] column = new int[Team.NUM_LINEUP_SLOTS];
    public int[] row = new int[Team.NUM_LINEUP_SLOTS];
    public int[] line = new int[Team.NUM_LINEUP_SLOTS];
    public int[] rating = new int[Team.NUM_LINEUP_SLOTS];
    public bool[] onPitch = new bool[Team.NUM_LINEUP_SLOTS];
    public bool[] played = new bool[Team.NUM_LINEUP_SLOTS];
    public int[] goals = new int[Team.NUM_LINEUP_SLOTS];
    public int[] assists = new int[Team.NUM_LINEUP_SLOTS];
    public int[] yellows = new int[Team.NUM_LINEUP_SLOTS];
    public bool[] sentOff = new bool[Team.NUM_LINEUP_SLOTS];
    public int subsUsed;
    public int goalkeeping;
    public int defence;
    public int midfield;
    public int attack;

    /// <summary>
    /// Puts the team's line-up on the pitch: starters in their formation cells, the bench waiting.
    /// </summary>
    public static void Load(EngineQuick_TmStats stats, Team team, DateTime date)
    {
        int[][] cells = FormationData.g_formations[team.formationid];
        stats.clubid = team.clubid;
        stats.subsUsed = 0;
        for (int slot = 0; slot < Team.NUM_LINEUP_SLOTS; slot++)
        {
            stats.playerid[slot] = team.lineup[slot];
            stats.goals[slot] = 0;
            stats.assists[slot] = 0;
            stats.yellows[slot] = 0;
            stats.sentOff[slot] = false;
            stats.onPitch[slot] = slot < Team.NUM_STARTERS && team.lineup[slot] != 0;
            stats.played[slot] = stats.onPitch[slot];
            if (slot < Team.NUM_STARTERS)
            {
                SetCell(stats, slot, cells[slot][0], cells[slot][1], date);
            }
        }
        Refresh(stats);
    }

    /// <summary>
    /// A player's rating in a cell: his rating less the distance of the cell from his positions,
    /// lowered by lost fitness and moved by his morale.
    /// </summary>
    private static void SetCell(EngineQuick_TmStats stats, int slot, int col, int cellRow, DateTime date)
    {
        stats.column[slot] = col;
        stats.row[slot] = cellRow;
        stats.line[slot] = cellRow == 0 ? LINE_GK : (cellRow <= 2 ? LINE_DEF : (cellRow <= 5 ? LINE_MID : LINE_ATT));
        int playerID = stats.playerid[slot];
        if (playerID == 0)
        {
            stats.rating[slot] = 0;
            return;
        }
        PlayerStatusInfo status = Player.GetStatus(playerID);
        int score = Team.GetCellScore(playerID, col, cellRow, date);
        stats.rating[slot] = score * (80 + status.fitness / 5) / 100 + (status.morale - PlayerStatusInfo.MAX_MORALE / 2);
    }

    /// <summary>
    /// Each line's strength is the mean rating of its players on the pitch (40 for an empty line),
    /// less 3 for every man the side is short.
    /// </summary>
    private static void Refresh(EngineQuick_TmStats stats)
    {
        int[] total = new int[4];
        int[] count = new int[4];
        int numOnPitch = 0;
        for (int slot = 0; slot < Team.NUM_LINEUP_SLOTS; slot++)
        {
            if (stats.onPitch[slot])
            {
                total[stats.line[slot]] += stats.rating[slot];
                count[stats.line[slot]]++;
                numOnPitch++;
            }
        }
        int shortBy = 3 * (Team.NUM_STARTERS - numOnPitch);
        stats.goalkeeping = (count[LINE_GK] > 0 ? total[LINE_GK] / count[LINE_GK] : 40) - shortBy;
        stats.defence = (count[LINE_DEF] > 0 ? total[LINE_DEF] / count[LINE_DEF] : 40) - shortBy;
        stats.midfield = (count[LINE_MID] > 0 ? total[LINE_MID] / count[LINE_MID] : 40) - shortBy;
        stats.attack = (count[LINE_ATT] > 0 ? total[LINE_ATT] / count[LINE_ATT] : 40) - shortBy;
    }

    /// <summary>
    /// Plays the fixture between Game.g_tm[0] (home) and g_tm[1] (InternationalGame's sides and RNG
    /// while the international tournament runs): possession from the midfields,
    /// chances from possession and goals from attack against defence and keeper, with bookings,
    /// sendings-off, injuries (InjuriesData) and substitutions along the way; a shoot-out when a
    /// knockout tie is level; then a performance for every player who played.
    /// </summary>
    public static void Play(Fixture fixture)
    {
        Game game = Game.instance;
        InternationalGame international = InternationalGame.Instance;
        RNG rng = international != null ? international.Random : game.Random;
        Team[] teams = international != null ? international.g_tm : game.g_tm;
        EngineQuick_TmStats[] side = new EngineQuick_TmStats[] { game.g_eq_tmstats[0], game.g_eq_tmstats[1] };
        for (int s = 0; s < 2; s++)
        {
            Load(side[s], teams[s], fixture.Time);
        }

        fixture.score = new int[2];
        fixture.pen = new int[2];
        fixture.goal = new List<Goal>();
        fixture.assist = new List<Assist>();
        fixture.yellow = new List<GameEvent>();
        fixture.red = new List<GameEvent>();
        fixture.injury = new List<Injury>();
        fixture.sub = new List<Sub>();

        int homeBonus = fixture.stadiumid == Club.GetStadiumDataID(fixture.clubid[0]) ? 2 : 0;
        int possession = 50 + side[0].midfield - side[1].midfield + homeBonus + rng.GetRand(-5, 5);
        fixture.possession[0] = Math.Max(30, Math.Min(70, possession));
        fixture.possession[1] = 100 - fixture.possession[0];

        for (int minute = 1; minute <= MATCH_MINUTES; minute++)
        {
            for (int s = 0; s < 2; s++)
            {
                EngineQuick_TmStats own = side[s];
                EngineQuick_TmStats opp = side[1 - s];

                // About 10 chances a match at even possession; about 1.1 bookings, 0.04 straight
                // reds and 0.13 injuries a match for each side.
                if (rng.GetRand(9999) < 10 * fixture.possession[s] * 10000 / 50 / MATCH_MINUTES)
                {
                    int edge = own.attack - (2 * opp.defence + opp.goalkeeping) / 3 + (s == 0 ? homeBonus : 0);
                    int conversion = Math.Max(300, Math.Min(2500, 800 + 50 * edge));
                    if (rng.GetRand(9999) < conversion)
                    {
                        ScoreGoal(fixture, own, s, minute, rng);
                    }
                }
                if (rng.GetRand(9999) < 11000 / MATCH_MINUTES)
                {
                    Book(fixture, own, minute, false, rng);
                }
                if (rng.GetRand(9999) < 4)
                {
                    Book(fixture, own, minute, true, rng);
                }
                if (rng.GetRand(9999) < 14)
                {
                    Injure(fixture, own, minute, rng);
                }
                if (minute >= 55 && minute <= 85 && own.subsUsed < Constants.CONST_MAX_NUM_SUBS && rng.GetRand(99) < 7)
                {
                    int off = PickSlot(own, rng, 0, 1, 1, 1);
                    if (off != -1 && off < Team.NUM_STARTERS)
                    {
                        Substitute(fixture, own, off, minute, rng);
                    }
                }
            }
        }

        if (IsLevelKnockoutDecider(fixture))
        {
            PlayShootout(fixture, rng);
        }

        for (int s = 0; s < 2; s++)
        {
            int[] ids = s == 0 ? fixture.tm1_playerid : fixture.tm2_playerid;
            int[] performance = s == 0 ? fixture.tm1_performance : fixture.tm2_performance;
            for (int slot = 0; slot < Team.NUM_LINEUP_SLOTS; slot++)
            {
                ids[slot] = side[s].playerid[slot];
                performance[slot] = side[s].played[slot] ? GetPerformance(side[s], slot, fixture.score[s], fixture.score[1 - s], rng) : 0;
            }
        }
    }

    /// <summary>
    /// A random slot on the pitch, weighted per line (keeper, defence, midfield, attack) and by
    /// rating; -1 when no one fits.
    /// </summary>
    private static int PickSlot(EngineQuick_TmStats stats, RNG rng, int gkWeight, int defWeight, int midWeight, int attWeight, int excludeSlot = -1)
    {
        int[] lineWeight = new int[] { gkWeight, defWeight, midWeight, attWeight };
        int total = 0;
        for (int slot = 0; slot < Team.NUM_LINEUP_SLOTS; slot++)
        {
            if (stats.onPitch[slot] && slot != excludeSlot)
            {
                total += lineWeight[stats.line[slot]] * Math.Max(1, stats.rating[slot]);
            }
        }
        if (total == 0)
        {
            return -1;
        }
        int pick = rng.GetRand(total - 1);
        for (int slot = 0; slot < Team.NUM_LINEUP_SLOTS; slot++)
        {
            if (stats.onPitch[slot] && slot != excludeSlot)
            {
                pick -= lineWeight[stats.line[slot]] * Math.Max(1, stats.rating[slot]);
                if (pick < 0)
                {
                    return slot;
                }
            }
        }
        return -1;
    }

    private static void ScoreGoal(Fixture fixture, EngineQuick_TmStats stats, int s, int minute, RNG rng)
    {
        int scorer = PickSlot(stats, rng, 0, 1, 3, 6);
        if (scorer == -1)
        {
            return;
        }
        fixture.score[s]++;
        stats.goals[scorer]++;
        fixture.goal.Add(new Goal { playerid = stats.playerid[scorer], time = minute });
        if (rng.GetRand(99) < 70)
        {
            int assister = PickSlot(stats, rng, 0, 1, 4, 3, scorer);
            if (assister != -1)
            {
                stats.assists[assister]++;
                fixture.assist.Add(new Assist { playerid = stats.playerid[assister], time = minute });
            }
        }
    }

    /// <summary>
    /// A booking of an outfield player, forwards half as often; a second yellow or a straight red sends
    /// him off.
    /// </summary>
    private static void Book(Fixture fixture, EngineQuick_TmStats stats, int minute, bool straightRed, RNG rng)
    {
        int slot = PickSlot(stats, rng, 0, 2, 2, 1);
        if (slot == -1)
        {
            return;
        }
        int playerID = stats.playerid[slot];
        if (!straightRed)
        {
            stats.yellows[slot]++;
            fixture.yellow.Add(new GameEvent { playerid = playerID, time = minute });
        }
        if (straightRed || stats.yellows[slot] == 2)
        {
            fixture.red.Add(new GameEvent { playerid = playerID, time = minute });
            stats.sentOff[slot] = true;
            stats.onPitch[slot] = false;
            Refresh(stats);
        }
    }

    /// <summary>
    /// A player is hurt: mostly a few days out, now and then months (InjuriesData gives the kind
    /// of injury for the length). He is replaced while substitutes are left.
    /// </summary>
    private static void Injure(Fixture fixture, EngineQuick_TmStats stats, int minute, RNG rng)
    {
        int slot = PickSlot(stats, rng, 1, 1, 1, 1);
        if (slot == -1)
        {
            return;
        }
        int chance = rng.GetRand(99);
        int length = chance < 55 ? rng.GetRand(1, 7) : (chance < 80 ? rng.GetRand(8, 21) : (chance < 95 ? rng.GetRand(22, 60) : rng.GetRand(61, 84)));
        List<int> types = InjuriesData.GetInjuryIDsFromLength(length);
        fixture.injury.Add(new Injury { playerid = stats.playerid[slot], length = length, type = types[rng.GetRand(types.Count - 1)] });
        if (stats.subsUsed < Constants.CONST_MAX_NUM_SUBS)
        {
            Substitute(fixture, stats, slot, minute, rng);
        }
        if (stats.onPitch[slot])
        {
            stats.onPitch[slot] = false;
            Refresh(stats);
        }
    }

    /// <summary>
    /// The first unused bench player of the same kind (keeper or outfield) takes over the slot's
    /// cell; with none of that kind, the first unused one.
    /// </summary>
    private static void Substitute(Fixture fixture, EngineQuick_TmStats stats, int off, int minute, RNG rng)
    {
        bool keeper = stats.line[off] == LINE_GK;
        int on = -1;
        for (int slot = Team.NUM_STARTERS; slot < Team.NUM_LINEUP_SLOTS; slot++)
        {
            if (stats.playerid[slot] != 0 && !stats.played[slot])
            {
                bool benchKeeper = (PlayerData.GetPosition(stats.playerid[slot]) & 1) != 0;
                if (benchKeeper == keeper)
                {
                    on = slot;
                    break;
                }
                if (on == -1)
                {
                    on = slot;
                }
            }
        }
        if (on == -1)
        {
            return;
        }
        stats.onPitch[off] = false;
        stats.onPitch[on] = true;
        stats.played[on] = true;
        stats.subsUsed++;
        SetCell(stats, on, stats.column[off], stats.row[off], fixture.Time);
        Refresh(stats);
        fixture.sub.Add(new Sub { playerOff = stats.playerid[off], playerOn = stats.playerid[on], time = minute });
    }

    /// <summary>
    /// A level domestic cup tie, a level continental final, or a continental second leg level on
    /// aggregate and on away goals (as ContinentalComp.PostFixture reads them) needs a shoot-out;
    /// in the international tournament, a level knockout tie but a first leg (as
    /// Matchday.PostInternationalFixture reads it).
    /// </summary>
    private static bool IsLevelKnockoutDecider(Fixture fixture)
    {
        if (InternationalGame.Instance != null)
        {
            InternationalComp tournament = InternationalGame.Instance.Competition;
            Fixture firstLeg;
            int turn = Matchday.GetInternationalTie(tournament, fixture, out firstLeg);
            if (turn == -1 || (turn == 0 && tournament.cup.NumRounds > 1))
            {
                return false;
            }
            return firstLeg == null ? fixture.score[0] == fixture.score[1]
                : firstLeg.score[0] + fixture.score[1] == firstLeg.score[1] + fixture.score[0] && fixture.score[1] == firstLeg.score[1];
        }
        if (fixture.competitiontype == CompetitionType.Cup)
        {
            return fixture.score[0] == fixture.score[1];
        }
        if (fixture.competitiontype != CompetitionType.Continental)
        {
            return false;
        }
        ContinentalComp comp;
        if (!Game.instance.g_continentalCompetitions.TryGetValue(fixture.competitionid, out comp) || comp.Status == ContinentalCompStatus.GroupStage || comp.cup == null)
        {
            return false;
        }
        if (comp.cup.InCup.Count == 2)
        {
            return fixture.score[0] == fixture.score[1];
        }
        for (int t = comp.cup.Turn.Count - 1; t > 0; t--)
        {
            if (t % 2 == 1 && comp.cup.Turn[t].Fixture.Contains(fixture))
            {
                Fixture firstLeg = comp.cup.Turn[t - 1].Fixture.Find(f => f.clubid[0] == fixture.clubid[1] && f.clubid[1] == fixture.clubid[0]);
                return firstLeg != null
                    && firstLeg.score[0] + fixture.score[1] == firstLeg.score[1] + fixture.score[0]
                    && fixture.score[1] == firstLeg.score[1];
            }
        }
        return false;
    }

    /// <summary>
    /// Five kicks each, then sudden death; three in four are scored.
    /// </summary>
    private static void PlayShootout(Fixture fixture, RNG rng)
    {
        for (int kick = 0; kick < 5; kick++)
        {
            for (int s = 0; s < 2; s++)
            {
                if (rng.GetRand(99) < 75)
                {
                    fixture.pen[s]++;
                }
            }
        }
        while (fixture.pen[0] == fixture.pen[1])
        {
            for (int s = 0; s < 2; s++)
            {
                if (rng.GetRand(99) < 75)
                {
                    fixture.pen[s]++;
                }
            }
        }
    }

    /// <summary>
    /// 1 to 10: 6 for an average game by a player rated 75, more for goals, assists, a win and (for
    /// keepers and defenders) a clean sheet, less for goals conceded, bookings and a defeat.
    /// </summary>
    private static int GetPerformance(EngineQuick_TmStats stats, int slot, int scored, int conceded, RNG rng)
    {
        int tenths = 60 + (stats.rating[slot] - 75) / 2 + rng.GetRand(-10, 10);
        tenths += 10 * stats.goals[slot] + 5 * stats.assists[slot];
        tenths += scored > conceded ? 5 : (scored < conceded ? -5 : 0);
        if (stats.line[slot] <= LINE_DEF)
        {
            tenths += conceded == 0 ? 10 : -3 * conceded;
        }
        tenths -= 3 * stats.yellows[slot];
        if (stats.sentOff[slot])
        {
            tenths -= 20;
        }
        return Math.Max(1, Math.Min(10, (tenths + 5) / 10));
    }
}
