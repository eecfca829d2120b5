/*
 * Processes match results and answers questions about the season schedule. PostFixture takes a
 * played fixture. For the user's managed club it records injuries in the shared injury tables,
 * sets match bans, books match-day income and board confidence, and adjusts squad morale. It then
 * passes type 3 and type 4 fixtures to their own handlers. The ClubHas and AssociationHas queries
 * scan the season schedule for fixtures whose first possession value is still 0, which the code
 * treats as unplayed. managerOfTheMonth and TeamOfTheSeason read the same schedule and per-club
 * statistics to build monthly and seasonal awards, store them in shared dictionaries and post them
 * as messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;



public partial class Game : MonoBehaviour
{

    /// <summary>
    /// Builds a text explanation of one player's match-day morale change from the same inputs that
    /// the morale loop in PostFixture uses. A non-zero matchEventMorale (1 sent off, 2 injured, 3
    /// great game, 4 awful game, 5 bad game) takes priority over the wording based on the result.
    /// </summary>
    private static void _DebugMatchDayMoraleChange(int playerId, bool isAvailable, int moraleChange, bool isTopPlayer, bool isBigMatch, Constants.MatchOutcome outcome, int performance, int matchEventMorale)
    {
        string description = String.Empty;
        if (matchEventMorale == 0)
        {

            // With no match event, a performance of 0 means the player did not take part;
            // otherwise the wording follows the team's outcome, and a draw always reads as no
            // change.
            description = performance == 0
                              ? "Did not participate in match, so is no change in morale. "
                              : "Played in match which is the team " +
                                (outcome == Constants.MatchOutcome.Drawn
                                     ? "Drawn, so no change in morale (" + moraleChange + ")"
                                     : (outcome ==
                                        Constants.MatchOutcome.Won
                                            ? "Won, so chance to increase in morale (" + moraleChange + ")"
                                            : "Lost, so chance to decrease in morale (" + moraleChange + ")"));

            // Big-match wording replaces the outcome text in two cases: an available top player
            // who sat out, or a non-top player who played in a match that was not lost.
            if (isBigMatch && performance == 0 && isTopPlayer && isAvailable)
            {
                description = "Is a top player who did not participate in a big game, so chance to decrease in morale (" + moraleChange + ")";
            }
            else if (isBigMatch && performance > 0 && outcome != Constants.MatchOutcome.Lost && !isTopPlayer)
            {
                description = "Is not a top player who played a part in a big game, which wasn't a defeat, so increase in morale (" + moraleChange + ")";
            }

        }
        else
        {
            switch (matchEventMorale)
            {
                case 1:// red
                    description = "Player was sent off in the match, so decrease morale (" + moraleChange + ")";
                    break;
                case 2:// injury
                    description = "Player was injured in the match, so decrease morale (" + moraleChange + ")";
                    break;
                case 3:// good game
                    description = "Player had a great game, so increase morale (" + moraleChange + ")";
                    break;
                case 4:// bad game
                    description = "Player had an awful game, so decrease morale (" + moraleChange + ")";
                    break;
                case 5:// noticeably bad game
                    description = "Player had an bad game, so POSSIBLY decrease morale (" + moraleChange + ")";
                    break;
                // Any event code outside 1 to 5 yields the text Error.
                default:
                    description = "Error";
                    break;
            }
        }
    }




    // Process a fixture result
    public static void PostFixture(Fixture fixture, DateTime fixturetime, bool replay)
    {
        // A possession value of 0 on either side marks the fixture as unplayed. When the user's
        // club is involved, the result is forced to 50/50 possession and a 5-0 win for that club
        // before the rest of the method runs.
        if (fixture.possession[0] == 0 || fixture.possession[1] == 0)
        { 
            Debug.LogError("Game::PostFixture() - called for a fixture that has not yet been played", null);

            if (fixture.clubid[0] == instance.ManagedClub[instance.g_currUser].ClubID ||
                       fixture.clubid[1] == instance.ManagedClub[instance.g_currUser].ClubID)
            {
                fixture.possession[0] = 50;
                fixture.possession[1] = 50;
                int this_club = fixture.clubid[0] == instance.ManagedClub[instance.g_currUser].ClubID ? 0 : 1;
                fixture.score[this_club] = 5;
                fixture.score[1 - this_club] = 0;
            }
        }

        // Competition type 5 counts as a friendly, which skips match bans here and morale changes
        // further down.
        bool isFriendly = false;
        if (fixture.competitiontype == 5)
        {
            isFriendly = true;
        }

        // clubnum and otherclub stay -1 unless the user's club played in this fixture. Every
        // club-specific step below checks clubnum first, and myplayers is only loaded in that
        // case.
        int cid = instance.ManagedClub[instance.g_currUser].ClubID;
        int clubnum = -1;
        int otherclub = -1;
        if (fixture.clubid[0] == cid)
        {
            clubnum = 0;
            otherclub = 1;
        }
        else if (fixture.clubid[1] == cid)
        {
            clubnum = 1;
            otherclub = 0;
        }

        List<int> myplayers = null;
        bool rescheduleInjury = true;
        // associd comes from the user's club, so injuries are recorded only for players in that
        // association, whoever played.
        int associd = Club.GetAssociationID(cid);
        if (clubnum != -1)
        {
            myplayers = Club.GetPlayers(cid, fixturetime);
            // LatestFixturePlayedDate only moves forward, so processing an older fixture leaves it
            // unchanged.
            if (fixturetime < instance.ManagedClub[instance.g_currUser].LatestFixturePlayedDate)
            {
                rescheduleInjury = false;
            }
            else
            {
                instance.ManagedClub[instance.g_currUser].LatestFixturePlayedDate = fixturetime;
            }

        }

        // Each injury is kept in three parallel per-player lists (start, end, type) that share the
        // same index. An injury whose start time is already listed for that player is skipped, so
        // processing the same fixture twice adds no second entry.
        for (int q = 0; q < fixture.injury.Count; q++)
        {
            int pid = fixture.injury[q].playerid;
            if (Player.GetAssociationID(pid) == associd)
            {
                // The injury ends length days after kick-off at the same time of day; for example,
                // a 14-day injury from a match on the 1st ends on the 15th.
                DateTime end = fixturetime.AddDays(fixture.injury[q].length);
                int t = fixture.injury[q].type;
                if (!instance.g_injuredPlayers.InjuryStart.ContainsKey(pid))
                {
                    instance.g_injuredPlayers.InjuryStart.Add(pid, new ListDate());
                    instance.g_injuredPlayers.InjuryStart[pid].Add(fixturetime);
                    instance.g_injuredPlayers.InjuryEnd.Add(pid, new ListDate());
                    instance.g_injuredPlayers.InjuryEnd[pid].Add(end);
                    instance.g_injuredPlayers.InjuryType.Add(pid, new ListInt());
                    instance.g_injuredPlayers.InjuryType[pid].Add(t);
                }
                else if (!instance.g_injuredPlayers.InjuryStart[pid].Contains(fixturetime))
                {
                    instance.g_injuredPlayers.InjuryStart[pid].Add(fixturetime);
                    instance.g_injuredPlayers.InjuryEnd[pid].Add(end);
                    instance.g_injuredPlayers.InjuryType[pid].Add(t);
                }
                // Messages and fitness changes apply only to the user's own players, only outside
                // replays, and only when the fixture started less than 180 minutes before the
                // current date.
                if (clubnum != -1 && !replay && myplayers.Contains(pid))
                {
                    if ((instance.CurrentDate - fixturetime).TotalMinutes < 180)
                    {
                        Messages.Add(105, pid, fixture.clubid[otherclub], fixture.injury[q].length, end, t);
                        // Injuries longer than 60 days add a second message on top of the injury
                        // report.
                        if (fixture.injury[q].length > 60)
                        {
                            Messages.Add(220, pid);
                        }
                        // Only players whose fitness is above 50 lose fitness from an injury;
                        // players at 50 or below are left as they are.
                        PlayerStatusInfo stats = Player.GetStatus(pid);
                        if (stats.fitness > 50)
                        {
                            // Fitness drops by 10 plus length + 1. For example, 70 with a 5-day
                            // injury becomes 70 - 10 - 6 = 54.
                            stats.fitness = stats.fitness - 10;
                            stats.fitness -= fixture.injury[q].length + 1;
                            if (stats.fitness < 40)
                            {
                                // A result below 40 is reset to 40 plus GetRand() % 10; for
                                // example, 55 with a 20-day injury would reach 24 and is lifted
                                // back into the 40s.
                                stats.fitness = 40 + (instance.Random.GetRand() % 10);
                            }
                        }
                    }
                }
            }
        }

        if (!isFriendly)
        {
            // g_recentbans is replaced with a new list for every non-friendly fixture, so
            // afterwards it holds only the players sent off in this fixture.
            instance.g_recentbans = new List<int>();
            for (int q = 0; q < fixture.red.Count; q++)
            {
                int pid = fixture.red[q].playerid;
                // A red card carries a 3-match ban, but a player who also has two yellow cards in
                // this fixture gets 1 match. The yellow count stops as soon as the second card is
                // found.
                int ban = 3;
                int yc_tot = 0;
                for (int q2 = 0; q2 < fixture.yellow.Count; q2++)
                {
                    if (fixture.yellow[q2].playerid == pid)
                    {
                        yc_tot++;
                        if (yc_tot >= 2)
                        {
                            ban = 1;
                            break;
                        }
                    }
                }
                // Type 4 bans go into that competition's own matchban table, keyed by
                // competitionid. All other bans go into the MatchBan table of the association
                // given by the fixture's countryid. In both cases an existing ban for the player
                // is overwritten rather than added to.
                if (fixture.competitiontype == 4)
                {
                    if (instance.g_continentalCompetitions[fixture.competitionid].matchban.ContainsKey(pid))
                    {
                        instance.g_continentalCompetitions[fixture.competitionid].matchban[pid] = ban;
                    }
                    else
                    {
                        instance.g_continentalCompetitions[fixture.competitionid].matchban.Add(pid, ban);
                    }
                    instance.g_recentbans.Add(pid);
                }
                else
                {
                    if (instance.g_association[fixture.countryid].MatchBan.ContainsKey(pid))
                    {
                        instance.g_association[fixture.countryid].MatchBan[pid] = ban;
                    }
                    else
                    {
                        instance.g_association[fixture.countryid].MatchBan.Add(pid, ban);
                    }
                    instance.g_recentbans.Add(pid);
                }
                // The ban message for the user's own player carries the opponent club, the ban
                // length and the competition type.
                if (clubnum != -1 && myplayers.IndexOf(pid) != -1 && !replay)
                {
                    if ((instance.CurrentDate - fixturetime).TotalMinutes < 180)
                    {
                        int compt = fixture.competitiontype;
                        Messages.Add(106, pid, fixture.clubid[otherclub], ban, compt);
                    }
                }

            }
        }

        // Finance, board confidence and morale apply only to the user's club, only outside
        // replays, and only within 180 minutes of the fixture time.
        if (clubnum != -1 && !replay)
        {
            if ((instance.CurrentDate - fixturetime).TotalMinutes < 180)
            {
                double gate, sponsormoney, merch, tv, other, gms;
                // Only home fixtures (user's club in slot 0) earn gate, sponsor, merchandise and
                // other income and pay ground maintenance. Each amount is attendance times ticket
                // price times a fixed rate and one or more facility boosts.
                if (fixture.clubid[0] == cid)
                {
                    float fgate = Facilities.GetFacilityBoost(56);
                    float ftv = Facilities.GetFacilityBoost(59);
                    float fovtic = Facilities.GetFacilityBoost(63); // overall ticket buy
                    // Example with attendance 10000, ticket price 20 and every boost at 1: gate
                    // 320000, sponsor 112000, merchandise 32000, other 10000 and maintenance
                    // 46000.
                    gate = fixture.attendance * (instance.ManagedClub[instance.g_currUser].TicketPrice * fovtic) * 1.6 * ftv; // Ticket Incone
                    sponsormoney = fixture.attendance * instance.ManagedClub[instance.g_currUser].TicketPrice * 0.56 * fgate; // Sponsor Money
                    merch = fixture.attendance * instance.ManagedClub[instance.g_currUser].TicketPrice * 0.16 * fgate * ftv; // Merchandising
                    other = fixture.attendance * instance.ManagedClub[instance.g_currUser].TicketPrice * 0.05 * ftv; // Other Revenue
                    tv = 0.0f;
                    float fgms = Facilities.GetFacilityBoost(72);
                    gms = fixture.attendance * instance.ManagedClub[instance.g_currUser].TicketPrice * 0.23 * fgms; // Ground Maintenance Costs 
                    // Each of these two boosts cuts maintenance by its excess over 1. With both at
                    // 1.1, 46000 becomes 41400 and then 37260; a boost below 1 would raise
                    // maintenance instead.
                    gms -= gms * (Facilities.GetFacilityBoost(66) - 1);
                    gms -= gms * (Facilities.GetFacilityBoost(65) - 1);

                }
                else
                {
                    gate = 0.0f;
                    sponsormoney = 0.0f;
                    merch = 0.0f;
                    tv = 0.0f;
                    other = 0.0f;
                    gms = 0.0f;
                }
                // Type 2 fixtures scale sponsorship and add TV money, home or away; an away club
                // gets TV money but still 0 sponsorship. Type 3 replaces gate with 40% of
                // attendance times ticket price, which also pays away clubs.
                if (fixture.competitiontype == 2)
                {
                    float fsm = Facilities.GetFacilityBoost(58);
                    float ftv = Facilities.GetFacilityBoost(60);
                    sponsormoney = sponsormoney * fsm * ftv;
                    tv = instance.ManagedClub[instance.g_currUser].TvMoney * fsm * ftv;
                }
                else if (fixture.competitiontype == 3)
                {
                    gate = fixture.attendance * instance.ManagedClub[instance.g_currUser].TicketPrice * 0.40; // Cup Attendance receipts
                }
                // Net income is the revenue total minus maintenance; with the example figures it
                // is 474000 - 37260 = 436740.
                double income = gate + tv + sponsormoney + merch + other;
                income -= gms;
                // The balance-sheet lines and the club balance are updated only when the current
                // balance sheet exists; otherwise the computed amounts are not recorded anywhere.
                if (instance.ManagedClub[instance.g_currUser].BalanceSheet != null
                    && instance.ManagedClub[instance.g_currUser].BalanceSheet[instance.ManagedClub[instance.g_currUser].CurrentBalanceSheet] != null)
                {
                    instance.ManagedClub[instance.g_currUser].BalanceSheet[instance.ManagedClub[instance.g_currUser].CurrentBalanceSheet].GateReceipts += gate;
                    instance.ManagedClub[instance.g_currUser].BalanceSheet[instance.ManagedClub[instance.g_currUser].CurrentBalanceSheet].TVRevenue += tv;
                    instance.ManagedClub[instance.g_currUser].BalanceSheet[instance.ManagedClub[instance.g_currUser].CurrentBalanceSheet].Sponsor += sponsormoney;
                    instance.ManagedClub[instance.g_currUser].BalanceSheet[instance.ManagedClub[instance.g_currUser].CurrentBalanceSheet].Merchandise += merch;
                    instance.ManagedClub[instance.g_currUser].BalanceSheet[instance.ManagedClub[instance.g_currUser].CurrentBalanceSheet].OtherIncome += other;
                    instance.ManagedClub[instance.g_currUser].BalanceSheet[instance.ManagedClub[instance.g_currUser].CurrentBalanceSheet].GroundMaintenance += gms;
                    instance.ManagedClub[instance.g_currUser].Balance += income;

                }
                // A win raises board confidence by GetRand(1, 10) and a loss lowers it by a second
                // draw; a draw leaves it as it is.
                if (fixture.score[clubnum] > fixture.score[otherclub])
                {
                    instance.g_boardConfidencePercentage += instance.Random.GetRand(1, 10);
                    instance.AddManagerPoints(Constants.CONST_MANAGER_REWARD_WIN_MATCH);
                    instance.showRateAppModalOnContinue = true;
                }
                else if (fixture.score[clubnum] < fixture.score[otherclub])
                {
                    instance.g_boardConfidencePercentage -= instance.Random.GetRand(1, 10);
                }
                // Board confidence is clamped to the range 0 to 100 after every live fixture.
                if (instance.g_boardConfidencePercentage > 100) instance.g_boardConfidencePercentage = 100;
                else if (instance.g_boardConfidencePercentage < 0) instance.g_boardConfidencePercentage = 0;

                if (fixture.competitiontype != 5)
                {
                    // The count is taken before sorting, and sorting does not change it, so the
                    // loop covers the whole squad.
                    int c = myplayers.Count;

                    // The outcome is seen from the user's side: a higher score in slot 0 counts as
                    // a win only when clubnum is 0.
                    Constants.MatchOutcome outcome = Constants.MatchOutcome.Drawn;
                    if (fixture.score[0] != fixture.score[1])
                    {
                        if (fixture.score[0] > fixture.score[1])
                        {
                            outcome = clubnum == 0 ? Constants.MatchOutcome.Won : Constants.MatchOutcome.Lost;
                        }
                        else
                        {
                            outcome = clubnum == 1 ? Constants.MatchOutcome.Won : Constants.MatchOutcome.Lost;
                        }
                    }

                    bool bigMatch = Fixture.IsBigMatch(fixture);
                    // myplayers is sorted in place with the comparer, and its first 15 entries
                    // count as top players. A squad of 15 or fewer makes every player a top
                    // player.
                    myplayers.Sort(CustomSort.SortByRatingDesc);
                    List<int> topplayers = myplayers.Take(15).ToList<int>();

                    for (int i = 0; i < c; i++)
                    {
                        int pid = myplayers[i];

                        // A player missing from the team sheet gets index -1 and therefore
                        // performance 0, which the rest of the loop treats as not having played.
                        int index = clubnum == 0 ? Array.IndexOf(fixture.tm1_playerid, pid) : Array.IndexOf(fixture.tm2_playerid, pid);
                        bool topplayer = (topplayers.IndexOf(pid) > -1);
                        bool available = true;
                        int performance = 0;
                        if (index > -1)
                        {
                            performance = clubnum == 0 ? fixture.tm1_performance[index] : fixture.tm2_performance[index];
                        }
                        int morale = 0;
                        if (performance > 0)
                        {
                            // Playing gives a base morale of +1 for a win, -1 for a loss and 0 for
                            // a draw.
                            morale = outcome == Constants.MatchOutcome.Drawn ? 0 : (outcome == Constants.MatchOutcome.Won ? 1 : -1);
                        }

                        if (bigMatch)
                        {
                            if (topplayer && performance == 0)
                            {
                                // In a big match, a top player who sat out gets base morale -1
                                // only if neither injured nor suspended. A non-top player who
                                // played in a match that was not lost gets +1 even after a draw.
                                available = !Player.IsInjured(pid, instance.CurrentDate) && !Player.IsSuspended(pid, instance.ManagedClub[0].AssociationID, fixture.competitiontype, fixture.competitionid);
                                if (available)
                                    morale = -1;
                            }
                            else if (!topplayer && performance > 0 && outcome != Constants.MatchOutcome.Lost)
                            {
                                morale = 1;
                            }
                        }
                        // For players who played, the first rule that applies decides the change.
                        // A red card gives -2, an injury -1, a performance of 9 or more +1, and a
                        // performance of 1 to 4 gives -1. A performance of 5 gives -1 only when
                        // GetRand() % 3 is 0. Only performances 6 to 8 fall through to the base
                        // morale.
                        if (performance > 0)
                        {
                            bool gotRed = false;
                            bool gotInjury = false;

                            foreach (GameEvent redCard in fixture.red)
                            {
                                if (redCard.playerid == pid)
                                {
                                    gotRed = true;
                                    break;
                                }
                            }
                            foreach (Injury injury in fixture.injury)
                            {
                                if (injury.playerid == pid)
                                {
                                    gotInjury = true;
                                    break;
                                }
                            }

                            if (gotRed)
                            {
                                Player.ChangeMorale(myplayers[i], -2, true);
                            }
                            else if (gotInjury)
                            {
                                Player.ChangeMorale(myplayers[i], -1, true);
                            }
                            else if (performance >= 9)
                            {
                                Player.ChangeMorale(myplayers[i], 1, true);
                            }
                            else if (performance > 0 && performance < 6)
                            {
                                if (performance <= 4)
                                {
                                    Player.ChangeMorale(myplayers[i], -1, true);
                                }
                                else
                                {
                                    if (instance.Random.GetRand() % 3 == 0)
                                    {
                                        Player.ChangeMorale(myplayers[i], -1, true);
                                    }
                                }
                            }
                            else if (morale != 0)
                            {
                                // The base change is applied when GetRand() % mod is 0. mod is 10
                                // normally; in a big match it is 2 for top players and 1 for the
                                // rest, and 1 always passes.
                                int mod = 10; //standard
                                if (bigMatch) // big match
                                {
                                    mod = topplayer ? 2 : 1;
                                }
                                if (instance.Random.GetRand() % mod == 0)
                                {
                                    Player.ChangeMorale(myplayers[i], morale, true);
                                }
                            }
                        }
                        else
                        {
                            // For players who did not play, the base morale can only be the
                            // big-match -1. It is applied when GetRand() % 2 is 0.
                            if (morale != 0)
                            {
                                if (instance.Random.GetRand() % 2 == 0)
                                {
                                    Player.ChangeMorale(myplayers[i], morale, true);
                                }
                            }
                        }
                    }
                }

            }
        }

        // Type 3 fixtures go on to Cup.PostFixture and type 4 fixtures to
        // ContinentalComp.PostFixture, whichever clubs played. The replay flag is passed only to
        // the first of these.
        if (fixture.competitiontype == 3)
        {
            Cup.PostFixture(fixture, fixturetime, replay);
        }
        else if (fixture.competitiontype == 4)
        {
            ContinentalComp.PostFixture(fixture, fixturetime);
        }

        // Old random-event messages are cleared only after a live fixture that involves the user's
        // club.
        if(!replay && Fixture.IsFixtureForClub(fixture, GetCurrentUserClubID()))
        {
            RandomEvent.ClearOldMessages();
        }
    }


    // Returns the Fixture if the specified club has an unplayed match today (or null if there isn't one today)
    public static Fixture ClubHasUnplayedMatchToday(int clubid)
    {
        return ClubHasUnplayedMatchOnDate(clubid, instance.CurrentDate);
    }


    // Returns the unplayed Fixture if the specified club has an unplayed match on the given date (or null if there isn't one)
    public static Fixture ClubHasUnplayedMatchOnDate(int clubid, DateTime thedate)
    {
        // Club id 0 returns null straight away without scanning.
        if (clubid == 0)
        {
            return null;
        }

        // The window runs from midnight of thedate up to and including midnight of the next day.
        DateTime start = thedate.TruncateDate();
        DateTime end = start.AddDays(1);
        end.AddSeconds(-60);
        FixtureSetList schedule = instance.g_season.Schedule.schedule;
        // schedule.Count() is read once before the loop, so sets added during the scan are not
        // seen.
        int numSets = schedule.Count();
        for (int q = 0; q < numSets; q++)
        {
            // The scan stops at the first set dated at or after end, so sets listed after it are
            // never checked.
            if (schedule[q].Date >= end)
            {
                return null;
            }
            if (schedule[q].Date >= start && schedule[q].Date <= end)
            {
                var _fixtures = schedule[q].Fixtures;
                var c = _fixtures.Count;
                for (int q2 = 0; q2 < c; q2++)
                {
                    Fixture fixture = _fixtures[q2];
                    // possession[0] == 0 marks an unplayed fixture, and the first one found that
                    // involves the club is returned.
                    if (fixture.possession[0] == 0)
                    {
                        if (fixture.clubid[0] == clubid || fixture.clubid[1] == clubid)
                        {
                            return fixture;
                        }
                    }
                }
            }
        }

        return null;
    }


    // Returns the Fixture if the specified association has any unplayed matches today (or null if there isn't one)
    public static Fixture AssociationHasUnplayedMatchToday(DateTime thedate)
    {
        // The window covers the day up to and including thedate: sets dated from one day before
        // thedate to thedate count. The first unplayed fixture of any club in them is returned.
        DateTime start = thedate.AddDays(-1);
        start.AddSeconds(-60);
        FixtureSetList schedule = instance.g_season.Schedule.schedule;
        int numSets = schedule.Count();
        for (int q = 0; q < numSets; q++)
        {
            if (schedule[q].Date >= start && schedule[q].Date <= thedate)
            {
                var _fixtures = schedule[q].Fixtures;
                var c = _fixtures.Count;
                for (int q2 = 0; q2 < c; q2++)
                {
                    Fixture fixture = _fixtures[q2];
                    if (fixture.possession[0] == 0)
                    {
                        return fixture;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Checks the current date and includes type 4 fixtures.
    /// </summary>
    public static bool AssociationHasUnplayedMatch(int associd)
    {
        return AssociationHasUnplayedMatch(associd, DateTime.MinValue);
    }

    /// <summary>
    /// A null flag is later turned into true, so type 4 fixtures are included.
    /// </summary>
    public static bool AssociationHasUnplayedMatch(int associd, DateTime thedate)
    {
        return AssociationHasUnplayedMatch(associd, thedate, null);
    }

    public static bool AssociationHasUnplayedMatch(int associd, DateTime thedate, bool? includeContinentalComps)
    {
        // An unknown association id returns false. Beyond this check the id is not used, so
        // unplayed fixtures of any association on that date count.
        if (!instance.g_association.ContainsKey(associd))
        {
            return false;
        }

        if (!includeContinentalComps.HasValue)
        {
            includeContinentalComps = true;
        }

        // DateTime.MinValue is replaced by the current date.
        if (thedate == DateTime.MinValue)
        {
            thedate = instance.CurrentDate;
        }

        // Only the single set returned by Season.FindFixturesForDate is checked; if there is no
        // set, the result is false.
        FixtureSet matches = Season.FindFixturesForDate(instance.g_season.Schedule.schedule, thedate);
        if (matches == null)
        {
            return false;
        }

        for (int i = matches.Fixtures.Count, j = 0; j < i; j++)
        {
            Fixture m = matches.Fixtures[j];
            if (m.possession[0] == 0)
            {
                // With includeContinentalComps false, unplayed type 4 fixtures are skipped and the
                // search goes on.
                if (m.competitiontype == 4 && !includeContinentalComps.Value)
                    continue;
                return true;
            }
        }

        return false;
    }



    // Returns the Fixture if the specified club has an unplayed match now (or null if there isn't one now)
    public static Fixture ClubHasUnplayedMatchNow(int clubid, DateTime thedate)
    {
        if (clubid == 0)
        {
            return null;
        }

        DateTime start = thedate.TruncateDate();
        DateTime end = start.AddDays(1);
        end.AddSeconds(-60);
        FixtureSetList schedule = instance.g_season.Schedule.schedule;
        int numSets = schedule.Count();
        for (int q = 0; q < numSets; q++)
        {
            if (schedule[q].Date >= end)
            {
                return null;
            }
            // Only sets whose time equals thedate exactly are checked; the day window serves only
            // to end the scan early.
            if (schedule[q].Date == thedate)
            {
                var _fixtures = schedule[q].Fixtures;
                var c = _fixtures.Count;
                for (int q2 = 0; q2 < c; q2++)
                {
                    Fixture fixture = _fixtures[q2];
                    if (fixture.possession[0] == 0)
                    {
                        if (fixture.clubid[0] == clubid || fixture.clubid[1] == clubid)
                        {
                            return fixture;
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the club's transfer profile, or null when none is stored for that id.
    /// </summary>
    public TransferProfile getTransferProfile(int clubid)
    {
        TransferProfile tp = null;
        if (g_clubdata_transferprofile.ContainsKey(clubid))
        {
            tp = g_clubdata_transferprofile[clubid];
        }
        return tp;
    }
    /// <summary>
    /// Returns DateTime.MinValue when no last loan date is stored for the id.
    /// </summary>
    public DateTime getLastLoanDate(int id)
    {
        if (g_clubdata_lastloandate.ContainsKey(id))
            return g_clubdata_lastloandate[id];
        return DateTime.MinValue;
    }

    /// <summary>
    /// Builds one manager-of-the-month entry per league competition from league fixtures in the 28
    /// days up to now. Entries are keyed by the month number of the date 28 days ago, with no year.
    /// Once that month number has an entry the method returns at once, so each key is filled only
    /// once.
    /// </summary>
    void managerOfTheMonth()
    {
        DateTime day = CurrentDate.AddDays(-28); //MONTH

        int month = day.Month;
        if (!g_ManagersOfTheMonth.ContainsKey(month))
        {
            g_ManagersOfTheMonth.Add(month, new ManagerList());
        }
        else
        {
            return;
        }
        //compID <clubid, points>
        Dictionary<int, Dictionary<int, int>> results = new Dictionary<int, Dictionary<int, int>>();

        // Each league fixture in the window awards points using each club's current average
        // rating, not the rating at the time of the match.
        for (int i = 0; i < g_season.Schedule.schedule.Count(); i++)
        {
            FixtureSet fSet = g_season.Schedule.schedule[i];
            if (fSet.Date >= day && fSet.Date <= CurrentDate)
            {
                for (int j = 0; j < fSet.Fixtures.Count; j++)
                {
                    if (Fixture.IsLeague(fSet.Fixtures[j]))
                    {

                        // Points are totalled separately per competitionid, so each league
                        // produces its own winner.
                        int compId = fSet.Fixtures[j].competitionid;
                        if (!results.ContainsKey(compId))
                        {
                            results.Add(compId, new Dictionary<int, int>());
                        }

                        int club1 = fSet.Fixtures[j].clubid[0];
                        int club2 = fSet.Fixtures[j].clubid[1];
                        int club1Score = fSet.Fixtures[j].score[0];
                        int club2Score = fSet.Fixtures[j].score[1];

                        int clubRating1 = Club.GetAverageRating(club1);
                        int clubRating2 = Club.GetAverageRating(club2);

                        List<int> points = calculatePointsForManagerAward(clubRating1, clubRating2, club1Score, club2Score);

                        if (!results[compId].ContainsKey(club1))
                        {
                            results[compId].Add(club1, 0);
                        }
                        if (!results[compId].ContainsKey(club2))
                        {
                            results[compId].Add(club2, 0);
                        }
                        results[compId][club1] += points[0];
                        results[compId][club2] += points[1];

                    }
                }
            }
        }

        // In each competition, the club with the strictly highest total above 0 wins. On a tie,
        // the club reached first keeps the award because later equal totals do not pass the
        // greater-than test.
        foreach (int leagueId in results.Keys)
        {
            Manager man = new Manager();
            int pointsTemp = 0;
            foreach (int clubId in results[leagueId].Keys)
            {

                if (results[leagueId][clubId] > pointsTemp)
                {
                    int manId = Club.GetManagerID(clubId);
                    string manName = ManagerData.GetName(manId);
                    // The division is looked up from the winning club at the time the award is
                    // built.
                    int divNum = Club.GetDivision((short)clubId);
                    man.division = divNum;
                    man.clubID = clubId;
                    man.points = results[leagueId][clubId];
                    man.managerName = manName;
                    pointsTemp = results[leagueId][clubId];
                }
            }
            g_ManagersOfTheMonth[month].Add(man);
        }
        // The message is posted only when at least one league fixture was found; the month entry
        // is kept either way.
        if (results.Count == 0) { return; }
        Messages.Add(902, g_ManagersOfTheMonth[month]);
    }

    /// <summary>
    /// Scores each fixture against the rating order. The higher-rated club gets 3 for a win and 1
    /// for a draw. The lower-rated club gets 5 for a win and 2 for a draw. Equal ratings give 3 for
    /// a win and 1 each for a draw. Example: ratings 70 and 65 with a 1-2 score give 0 to the first
    /// club and 5 to the second.
    /// </summary>
    private List<int> calculatePointsForManagerAward(int club1Rating, int club2Rating, int club1Score, int club2Score)
    {
        int points1;
        int points2;
        if (club1Rating > club2Rating)
        {
            if (club1Score > club2Score)
            {
                points1 = 3;
                points2 = 0;
            }
            else if (club2Score > club1Score)
            {
                points1 = 0;
                points2 = 5;
            }
            else
            {
                points1 = 1;
                points2 = 2;
            }
        }
        else if (club2Rating > club1Rating)
        {
            if (club2Score > club1Score)
            {
                points1 = 0;
                points2 = 3;
            }
            else if (club1Score > club2Score)
            {
                points1 = 5;
                points2 = 0;
            }
            else
            {
                points2 = 1;
                points1 = 2;
            }
        }
        else
        {
            if (club1Score > club2Score)
            {
                points1 = 3;
                points2 = 0;
            }
            else if (club2Score > club1Score)
            {
                points1 = 0;
                points2 = 3;
            }
            else
            {
                points1 = 1;
                points2 = 1;
            }
        }
        return new List<int> { points1, points2 };
    }

    /// <summary>
    /// For the season award the window starts at the association's season start. Otherwise it
    /// starts on the first day of the month 28 days back; for example, 10 March gives 10 February
    /// and then 1 February.
    /// </summary>
    DateTime getTeamAwardMinDate(bool isSeason)
    {
        DateTime day = CurrentDate.AddDays(-28); //MONTH
        DateTime minDate;
        if (isSeason)
        {
            minDate = Association.GetSeasonStartDate(Club.GetAssociationID(GetCurrentUserClubID()), instance.g_season.SeasonID);
        }
        else
        {
            minDate = day;
            minDate = minDate.AddDays(-(minDate.Day - 1));
        }
        return minDate;

    }

    /// <summary>
    /// Picks a best team from the division 1 league of the user's association, ranked by average
    /// rating among players with enough appearances between minDate and maxDate. It stores the team
    /// in g_TeamOfTheMonth under a year key and posts it as a message close to the association's
    /// last match.
    /// </summary>
    void TeamOfTheSeason(bool isSeason = true)
    {
        int clubID = this.ManagedClub[g_currUser].ClubID;

        DateTime lastMatchDate = instance.g_season.Schedule.GetLastMatchDateForCountry(Club.GetAssociationID(clubID));
        DateTime lastYear = lastMatchDate.AddDays(-365);

        // The key is the year of the date 365 days before the last match. Any team already stored
        // under that key is replaced by an empty one before the selection runs.
        int index = lastYear.Year;

        DateTime minDate = getTeamAwardMinDate(isSeason);

        DateTime awardMaxDate = lastMatchDate.AddDays(-1);

        // maxDate is the last day of the month before the day after CurrentDate. For example, 15
        // March gives 16 March minus 16 days, the end of February, while 31 March gives 1 April
        // minus 1 day, 31 March.
        DateTime maxDate = CurrentDate;
        maxDate = maxDate.AddDays(1);
        maxDate = maxDate.AddDays(-maxDate.Day);

        if (!g_TeamOfTheMonth.ContainsKey(index))
        {
            g_TeamOfTheMonth.Add(index, new BestTeamDictionary());
        }
        else
        {
            g_TeamOfTheMonth[index] = new BestTeamDictionary();
        }

        int c = GetCurrentUserClubID();
        int d = Club.GetDivision((short)c);
        int asso = Club.GetAssociationID(c);
        // Only division 1 of the user's association is used, whatever division the user's club
        // plays in.
        League league = null;
        foreach (League leag in g_season.Leagues)
        {
            if (leag.AssocID == asso && leag.Division == 1)
            {
                league = leag;
                break;
            }
        }
        int numClubs = league.NumClubs;
        Dictionary<string, Dictionary<int, float>> bestTeam = new Dictionary<string, Dictionary<int, float>>();
        for (int k = 0; k < numClubs; k++)
        {
            // ClubIX maps each slot to an index into ClubID, so every club in the league is
            // visited once.
            int _clubID = league.ClubID[league.ClubIX[k]];
            List<int> players = Club.GetPlayers(_clubID);
            Dictionary<int, PlayerStats> _stats = Club.GetCurrentSeasonStats(_clubID, minDate, maxDate);
            int games = Club.GetNumberOfGames(_clubID, minDate, maxDate);
            for (int l = 0; l < players.Count; l++)
            {
                int playerID = players[l];
                float points = 0;
                int pos = PlayerData.GetPosition(playerID);
                string by = string.Empty;
                // The position bits sort each player into gk, def, mid or forward, tested in that
                // order. A player matching none gets an empty group key.
                if ((pos & 1) != 0)
                    by = "gk";
                else if ((pos & 14) != 0)
                    by = "def";
                else if ((pos & 8176) != 0)
                    by = "mid";
                else if ((pos & 57344) != 0)
                    by = "forward";

                // A player counts only with appearances of at least 75% of the club's games in the
                // window (15 of 20, say) and a positive average. That average becomes the ranking
                // score.
                if (_stats.ContainsKey(playerID) && _stats[playerID].App >= 0.75 * games)
                {
                    points = _stats[playerID].AvP;
                }
                if (points > 0)
                {
                    if (!bestTeam.ContainsKey(by))
                    {
                        bestTeam.Add(by, new Dictionary<int, float>());
                    }

                    if (!bestTeam[by].ContainsKey(playerID))
                    {
                        bestTeam[by].Add(playerID, points);
                    }
                    else
                    {
                        bestTeam[by][playerID] = points;
                    }

                }
            }
        }
        // If fewer than four groups have a qualifying player, no team is picked and the freshly
        // emptied entry stays stored.
        if (bestTeam.Count < 4)
            return;
        // Each position group is rebuilt in descending order of average, so the loops below reach
        // the best candidates first.
        bestTeam["gk"] = bestTeam["gk"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
        bestTeam["def"] = bestTeam["def"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
        bestTeam["mid"] = bestTeam["mid"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
        bestTeam["forward"] = bestTeam["forward"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
        BestTeamDictionary bestTeamDictionary = new BestTeamDictionary();
        foreach (string key2 in bestTeam.Keys)
        {
            bestTeamDictionary.Add(key2, new PlayerForBestTeamList());

            // The slot counters are reset for every group, so left, right and centre limits apply
            // separately to defenders and midfielders.
            int bestTeamCentreStrikerCount = 0;
            int bestTeamLeftCount = 0;
            int bestTeamRightCount = 0;

            int bestTeamSelectedCount = 0;

            // Defenders and midfielders fill one left slot, one right slot and up to two centre
            // slots from the preferred-position masks. The goalkeeper group keeps only its top
            // player, and forwards keep their top two.
            foreach (int playerId in bestTeam[key2].Keys)
            {
                int preferedPos = (int)PlayerData.GetPreferredPosition(playerId);
                float playerAverage = bestTeam[key2][playerId];

                int playerClubId = Player.GetClubID(playerId);
                if (key2 == "def" || key2 == "mid")
                {

                    // A player whose preferred position matches more than one mask takes the first
                    // open slot among left, right and centre. A player whose matching slots are
                    // all full is passed over.
                    if ((preferedPos & 9362) != 0 && bestTeamLeftCount == 0)
                    {
                        PlayerForBestTeam a = new PlayerForBestTeam();
                        a.playerID = playerId;
                        a.playerPosition = preferedPos;
                        a.posString = key2 + "-left";
                        a.playerAvg = playerAverage;
                        a.clubID = playerClubId;
                        bestTeamDictionary[key2].Add(a);
                        bestTeamSelectedCount++;
                        bestTeamLeftCount++;
                    }
                    else if ((preferedPos & 37448) != 0 && bestTeamRightCount == 0)
                    {
                        PlayerForBestTeam a = new PlayerForBestTeam();
                        a.playerID = playerId;
                        a.playerPosition = preferedPos;
                        a.posString = key2 + "-right";
                        a.playerAvg = playerAverage;
                        a.clubID = playerClubId;
                        bestTeamDictionary[key2].Add(a);
                        bestTeamSelectedCount++;
                        bestTeamRightCount++;
                    }
                    else if ((preferedPos & 18724) != 0 && bestTeamCentreStrikerCount < 2)
                    {
                        PlayerForBestTeam a = new PlayerForBestTeam();
                        a.playerID = playerId;
                        a.playerPosition = preferedPos;
                        // Centre slots are labelled with a 0 or 1 suffix in the order they are
                        // filled.
                        a.posString = key2 + "-centre-" + bestTeamCentreStrikerCount;
                        a.playerAvg = playerAverage;
                        a.clubID = playerClubId;
                        bestTeamDictionary[key2].Add(a);
                        bestTeamSelectedCount++;
                        bestTeamCentreStrikerCount++;
                    }
                    else if (bestTeamSelectedCount == 4)
                        break;

                }
                else
                {
                    // The goalkeeper group stops after its first, highest-rated player.
                    if (key2 == "gk")
                    {
                        PlayerForBestTeam a = new PlayerForBestTeam();
                        a.playerID = playerId;
                        a.playerPosition = preferedPos;
                        a.posString = key2;
                        a.playerAvg = playerAverage;
                        a.clubID = playerClubId;
                        bestTeamDictionary[key2].Add(a);
                        break;
                    }
                    else
                    {
                        if (key2 == "forward" && bestTeamCentreStrikerCount < 2)
                        {
                            PlayerForBestTeam add = new PlayerForBestTeam();
                            add.playerID = playerId;
                            add.playerPosition = preferedPos;
                            // Forwards are labelled forward-0 and forward-1 in ranking order.
                            add.posString = key2 + "-" + bestTeamCentreStrikerCount;
                            add.playerAvg = playerAverage;
                            add.clubID = playerClubId;
                            bestTeamDictionary[key2].Add(add);
                            bestTeamCentreStrikerCount++;
                        }
                        else
                        {
                            if (bestTeamSelectedCount == 2)
                                break;
                        }
                    }
                }
            }
        }
        // The finished team overwrites whatever was stored under the year key.
        g_TeamOfTheMonth[index] = bestTeamDictionary;

        // The message is posted only when CurrentDate is on or after the day before the last match
        // and less than a month after that day.
        if (CurrentDate >= awardMaxDate && CurrentDate.AddMonths(-1) < awardMaxDate)
            Messages.Add(1004, bestTeamDictionary);
    }
}
