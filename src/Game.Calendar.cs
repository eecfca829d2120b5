/*
 * Drives the game calendar. Continue is a CielaSpike Ninja coroutine that advances CurrentDate one
 * hour at a time, capped at 71 hours per call, and runs the matchday, finance, player, transfer,
 * cup and continental jobs for a separately tracked hour of day. It stops when a job asks for a
 * screen, then refreshes the UI, saves and shows modals on the Unity thread. At 1:00 on the 1st it
 * calls BringSeasonsUpToDate, which starts new seasons, retires and respawns players and
 * re-initialises continental competitions. ScheduleMessage and the hourly sendScheduledMessages
 * share g_scheduledMessages, kept sorted by date, and g_nextScheduledMessageDate. The remaining
 * helpers look up fixtures, dates, countries and board expectations for the managed club.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CielaSpike;
using UnityEngine;

public partial class Game : MonoBehaviour
{
    /// <summary>
    /// Each pass of the do-loop is one simulated hour: optionally advance the clock, run matchday
    /// and scheduled messages, run the switch case for hourOfDay, then check stadium construction.
    /// A job returning true sets stopLooping and usually nextScreen, ending the loop after the
    /// current pass. JumpToUnity moves execution to the Unity main thread and JumpBack to a
    /// background thread, so code after a JumpBack in cases 0 and 1 keeps running off the main
    /// thread until the JumpToUnity partway through the next pass.
    /// </summary>
    public IEnumerator Continue()
    {
        // The setup below, which resets screen state and reads the managed club, runs on the main
        // thread.
        yield
        return Ninja.JumpToUnity;
        // Apart from the counter cap and the timeLocked break, stopLooping is the only way out of
        // the loop.
        bool stopLooping = false;
        bool stopLooping2 = false; // used for transferprocessing and staffprocessing returns
        int counter = 0;
        // hourOfDay starts from CurrentDate.Hour but is then advanced by the loop itself, so the
        // matchday branch can shift it without moving the date.
        int hourOfDay = CurrentDate.Hour;
        // Reset on every call; during the loop nextScreen, cup and competition are set only when a
        // job asks to stop.
        nextScreen = -1;
        cup = null;
        competition = null;
        int assocId = this.ManagedClub[0].AssociationID;
        DateTime seasonStartDate = Association.GetSeasonStartDate(assocId, Association.GetCurrentSeasonID(assocId));

        do
        {
            // The counter is checked before the clock moves, so the pass where it reaches 72
            // breaks without advancing and at most 71 hours pass per call.
            if (++counter == 72)
            {
                stopLooping = true;
                break;
            }

            // When timeLocked is set, the date and hourOfDay stay put, matchday processing is
            // forced below, and the loop breaks after one pass, so the same hour is processed
            // again on each Continue.
            if (!timeLocked)
            {
                CurrentDate = CurrentDate.AddHours(1);
                AppInterface.UpdateSpinnerDate(CurrentDate);
                // Wraps 23 to 0 so hourOfDay stays in step with AddHours rolling the date past
                // midnight.
                if (hourOfDay == 23)
                {
                    hourOfDay = 0;
                }
                else
                {
                    ++hourOfDay;
                }
            }

            // --- Matchday Stuff ---
            bool processMatchDay = false;

            // Matchday.Process is allowed only on hours listed in CONST_FIXTURE_HOURS, or on every
            // pass while timeLocked.
            if (Array.IndexOf(Constants.CONST_FIXTURE_HOURS, hourOfDay) != -1 || timeLocked)
            {
                processMatchDay = true;
            }

            yield
            return Ninja.JumpToUnity;

            // The && skips Matchday.Process entirely on other hours. The cases for hours 6 to 9
            // assign stopLooping outright, so on those hours their result replaces this one
            // instead of adding to it.
            stopLooping = processMatchDay && Matchday.Process();

            if (stopLooping)
            {
                // matchday special case - as we don't calculate the current time.
                if (g_matchday_flowpos == 0)
                {
                    // The flow-position checks run in sequence, so a position just moved from 0 to
                    // 1 matches neither 13 nor 12 on the same pass.
                    nextScreen = 4;
                    g_matchday_flowpos += 1;
                }
                // scorecard-
                if (g_matchday_flowpos == 13)
                {
                    nextScreen = 4;
                    g_matchday_flowpos = 0;
                }
                // At flow position 12, hourOfDay jumps two hours ahead while CurrentDate is left
                // unchanged.
                if (g_matchday_flowpos == 12)
                {
                    hourOfDay += 2;
                }
            }
            // --- Messaging ---
            // if we want to send scheduled messages (not triggered by Matchday.Process) let's send them!
            sendScheduledMessages();
            // On the 1st and 15th, at hour 0 only, the limited-time offer modal appears when
            // CanHaveSpecialOffer allows it.
            if (CurrentDate.Day == 1 || CurrentDate.Day == 15)
            {
                if (hourOfDay == 0 && CanHaveSpecialOffer())
                {
                    ModalController.Instance().showLimitedTimeOffer(GetSpecialOfferDate());
                }
            }

            yield
            return Ninja.JumpToUnity;

            // So these boards are on separate screens to the HomeScreen, normally the HomeScreen would get updated by one of the  hourOfDay case statements below.  However in 
            // the special circumstances where the post-match stats board ( timelocked ) or the end of season analysis board are being currently shown the HomeScreen will not be 
            // updated below. so we add this special case here.
            if (UI.GetInstance().g_currentscreen == Constants.CUP_DRAW_SCREEN)
            {                
                // The cup draw screen is created first so its compid can be read. A compid other
                // than -1 means a continental draw is open, and that draw is finished before this
                // hour's jobs run.
                UI.GetInstance().CheckForAndCreateScreenIfNeeded(Constants.CUP_DRAW_SCREEN);
                if (UI.GetInstance().cupDrawScreen.compid != -1)
                {
                    UI.GetInstance().cupDrawScreen.finishContinentalDraw();
                }
            }
            
            // Each case runs once per simulated day, when hourOfDay reaches it. Hours without a
            // case do nothing in this switch.
            switch (hourOfDay)
            {
                // 0:00
                case 0:
                    {

                        // The spinner text needs the main thread. The rating work after JumpBack
                        // runs on the background thread.
                        yield
                        return Ninja.JumpToUnity;
                        UI.GetInstance().UpdateLoadingSpinnerText();
                        yield
                        return Ninja.JumpBack;

                        Helpers.ClearPlayerRatingCache();
                        Player.ProcessRatingChanges();

                        int ownClubID = ManagedClub[g_currUser].ClubID;
                        int division = Club.GetDivision((short)ownClubID);
                        DateTime endDate = Game.instance.g_season.Schedule.GetLastMatchDateForCountry(Club.GetAssociationID(ownClubID));
                        // 60*60*24*28 seconds is 28 days, so monthly awards begin only on a 1st
                        // that falls more than four weeks after StartDate. A career that starts
                        // ten days before a 1st gets no awards on that 1st.
                        DateTime startDateForAwards = StartDate.AddSeconds(60 * 60 * 24 * 28);
                        DateTime startDateForEndOfSeasonAwards = endDate;

                        if (CurrentDate.Day == 1 && CurrentDate > startDateForAwards)
                        {                            
                            // The award functions run on the main thread, then execution returns
                            // to the background thread for the rest of the hour.
                            yield
                            return Ninja.JumpToUnity;
                            TeamOfTheMonth();
                            TeamOfTheSeason(true);
                            BestPlayerOfTheMonth();
                            managerOfTheMonth();
                            yield
                            return Ninja.JumpBack;
                        }
                        break;
                    }
                // 1:00
                case 1:
                    {
                        // BringSeasonsUpToDate looks two hours back from this 1:00 call, which
                        // lands on 23:00 of the previous month's last day. Season rollover
                        // therefore happens before the inbox cleanup.
                        if (CurrentDate.Day == 1)
                        {
                            yield
                            return Ninja.JumpToUnity;
                            BringSeasonsUpToDate();
                            yield
                            return Ninja.JumpBack;

                            yield
                            return Ninja.JumpToUnity;
                            Messages.CleanupInbox();
                            yield
                            return Ninja.JumpBack;
                        }

                        // --- Weekly financials ---
                        if (CurrentDate.DayOfWeek == DayOfWeek.Saturday)
                        {
                            // Each Saturday a new balance sheet is appended and made current, so
                            // every weekly figure below is booked on that week's sheet.
                            ManagedClub[g_currUser].BalanceSheet.Add(new BalanceSheet());
                            ManagedClub[g_currUser].CurrentBalanceSheet = (ManagedClub[g_currUser].BalanceSheet.Count - 1);
                            int wages = Club.GetWages(ManagedClub[g_currUser].ClubID);
                            ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].PlayerWages += wages;
                            double multiplier = 0;
                            // For a non-negative roll, GetRand() % 3 gives 0, 1 or 2, adding 0 to
                            // 2 percentage points to every cost rate below.
                            multiplier = ((instance.Random.GetRand() % 3) * 0.01);
                            float staffBoost = Facilities.GetFacilityBoost(62);
                            float uniformBonusBoost = Facilities.GetFacilityBoost(64);
                            // Staff, administration and overheads are scaled by facility boosts 62
                            // and 64, while training and youth are not. With wages 10000,
                            // multiplier 0.01 and both boosts 1: staff 300, training 200, youth
                            // 300, administration 150 and overheads 130.
                            ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].StaffWages += wages * (0.02 + multiplier) * staffBoost * uniformBonusBoost;
                            ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].TrainingGround += wages * (0.01 + multiplier);
                            ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].YouthAcademy += wages * (0.02 + multiplier);
                            ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].Administration += wages * (0.005 + multiplier) * staffBoost * uniformBonusBoost;
                            ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].Overheads += wages * (0.003 + multiplier) * staffBoost * uniformBonusBoost;
                            // Balance is reduced by wages plus the other costs.
                            ManagedClub[g_currUser].Balance -= wages + ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].StaffWages + ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].TrainingGround + ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].YouthAcademy + ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].Administration + ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].Overheads;
                            // With no upcoming fixture the club receives season tickets, TvMoney,
                            // sponsorship and merchandise. Otherwise it receives a reduced set
                            // without season tickets or TV money.
                            if (GetNextFixture(ManagedClub[g_currUser].ClubID) == null)
                            {
                                int attendance = Club.GetAttendance(ManagedClub[g_currUser].ClubID, CurrentDate);
                                // For a non-negative roll the income multiplier ranges from -0.02
                                // to +0.02 in steps of 0.01.
                                multiplier = -0.02;
                                multiplier += ((instance.Random.GetRand() % 5) * 0.01);
                                // Attendance 20000 at ticket price 30 is 600000. With multiplier 0
                                // that gives season tickets 30000, sponsorship 180000 and
                                // merchandise 90000, and TvMoney is added on top.
                                double SC = attendance * ManagedClub[g_currUser].TicketPrice * (0.05 + multiplier);
                                double TV = ManagedClub[g_currUser].TvMoney;
                                double SP = attendance * ManagedClub[g_currUser].TicketPrice * (0.3 + multiplier);
                                double ME = attendance * ManagedClub[g_currUser].TicketPrice * (0.15 + multiplier);
                                ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].SeasonTicketReceipts += SC;
                                ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].TVRevenue += TV;
                                ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].Sponsor += SP;
                                ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].Merchandise += ME;
                                double amount = SC + TV + SP + ME;
                                ManagedClub[g_currUser].Balance += amount;
                            }
                            else
                            {
                                int attendance = Club.GetAttendance(ManagedClub[g_currUser].ClubID, CurrentDate);
                                multiplier = -0.02;
                                multiplier += ((instance.Random.GetRand() % 5) * 0.01);
                                float isContentinalComp = Facilities.GetFacilityBoost(55);
                                float hadMatchRST = Facilities.GetFacilityBoost(57);
                                // A boost 57 of exactly 1 is turned into 0, so other income is
                                // paid only when that boost differs from 1. Boost 55 scales
                                // merchandise.
                                if (hadMatchRST == 1f)
                                {
                                    hadMatchRST = 0f;
                                }

                                // Merchandise and sponsorship are half of their no-fixture amounts
                                // here.
                                double ME = attendance * ManagedClub[g_currUser].TicketPrice * (0.15 + multiplier) * 0.5 * isContentinalComp;
                                double OI = attendance * ManagedClub[g_currUser].TicketPrice * (0.06 + multiplier) * hadMatchRST;
                                double SP = attendance * ManagedClub[g_currUser].TicketPrice * (0.3 + multiplier) * 0.5;
                                ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].Merchandise += ME;
                                ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].Sponsor += SP;
                                ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].OtherIncome += OI;
                                double amount = SP + OI + ME;
                                ManagedClub[g_currUser].Balance += amount;
                            }
                        }
                        break;
                    }
                // 2:00
                case 2:
                    {
                        SeasonLogHealthCheck();
                        break;
                    }
                // 6:00
                case 6:
                    {
                        // Confidence is recalculated on the 14th, or whenever resultsConfidence
                        // has fallen to 0 or below, and only after more than 8 games in the
                        // current season's history.
                        if (CurrentDate.Day == 14 || instance.ManagedProfile.resultsConfidence <= 0)
                        {
                            if (ManagedProfile.CareerHistory[ManagedClub[g_currUser].ClubID].seasonHistory[instance.g_season.SeasonID].gamesPlayed > 8)
                            {
                                ManagedProfile.UpdateAllConfidence();
                            }
                        }
                        // If the sacking check returns true, the loop stops and screen 4 is shown.
                        stopLooping = checkedManagerSackng();
                        if (stopLooping)
                        {
                            nextScreen = 4;
                        }
                        break;
                    }
                // 7:00
                case 7:
                    {
                        if (CurrentDate.Day == 1)
                        {
                            // On the 1st, monthly morale runs before the daily Player.Process.
                            Player.ProcessMorale();
                        }
                        stopLooping = Player.Process();
                        if (stopLooping)
                        {
                            nextScreen = 4;
                        }
                        break;
                    }
                // 8:00
                case 8:
                    {
                        stopLooping = Scouting.Process();
                        // Physio.Process is the left operand of the OR, so it runs even when
                        // scouting has already asked to stop.
                        stopLooping = (Physio.Process() || stopLooping);
                        if (stopLooping)
                        {
                            nextScreen = 4;
                        }
                        break;
                    }
                // 9:00
                case 9:
                    {
                        stopLooping = Transfers.Process();
                        SquadHealthCheck();
                        // The staff result is kept in stopLooping2 so it is not overwritten by the
                        // transfer result. The loop condition reads only stopLooping, so a true
                        // from staff transfers alone sets nextScreen without ending the loop.
                        // stopLooping2 also stays true for the rest of this call.
                        stopLooping2 = Staff.ProcessTransfers();
                        if (stopLooping || stopLooping2)
                        {
                            nextScreen = 4;
                        }
                        break;
                    }
                // 10:00
                case 10:
                    {
                        YouthAcademy.Process();
                        Training.Process();
                        // Club morale runs only on days 1 to 28, up to the country's last match
                        // date, which matches the 1 to 28 range of the training-day rule below.
                        if (CurrentDate.Day <= 28 && CurrentDate <= g_season.Schedule.GetLastMatchDateForCountry(ManagedClub[0].AssociationID))
                        {
                            // Expected games are computed when none exist yet and are refreshed on
                            // the 20th.
                            if (instance.g_playersExpectedGames == null || instance.CurrentDate.Day == 20)
                            {
                                Club.CalculateExpectedNumGames(ManagedClub[0].ClubID);
                            }
                            // A player trains on the day equal to their ID modulo 28 plus one, so
                            // each player is counted once a month.
                            List<int> playersTrainedToday = Club.GetPlayers(ManagedClub[0].ClubID).Where(i => (i % 28 + 1 == CurrentDate.Day)).ToList();
                            // For example, player ID 57 gives 57 % 28 + 1 = 2, so that player is
                            // included on the 2nd.
                            Club.ProcessClubMorale((short)ManagedClub[0].ClubID, playersTrainedToday);
                        }
                        break;
                    }
                // 11:00
                case 11:
                    {
                        // Thwa-1898 cover edge scenario for late night matchdays, pass in null fixture if we haven't set one yet.
                        if (GetNextFixture(ManagedClub[g_currUser].ClubID) == null)
                        {
                            Training.randomlyInjuryPlayerTraining();
                        }
                        // play is later today. play it safe, don't train them.
                        else if (GetNextFixture(ManagedClub[g_currUser].ClubID).date.DayOfYear != CurrentDate.DayOfYear)
                        {
                            Training.randomlyInjuryPlayerTraining();
                        }
                        RandomEvent.SendMediaQuestion(RandomEvent.QuestionType.LowBalance);
                        RandomEvent.SendMediaQuestion(RandomEvent.QuestionType.Discipline);

                        // thwa-1631 send a message to a user saying that they need to make a decision about January transfer window once it opens.
                        DateTime midSeasonTransferWindowDate =
                            Transfers.GetMidSeasonTransferWindowDate(CurrentDate, (short)ManagedClub[g_currUser].AssociationID);
                        // MinValue means the association has no mid-season window. Otherwise the
                        // progress message goes out on the day whose day and month match the
                        // window date.
                        if (midSeasonTransferWindowDate != DateTime.MinValue && CurrentDate.Day == midSeasonTransferWindowDate.Day && CurrentDate.Month == midSeasonTransferWindowDate.Month)
                        {
                            sendUserProgressMessage();
                        }

                        // At this point stopLooping still holds this pass's matchday result and
                        // stopLooping2 any earlier hour-9 staff result. In the OR below,
                        // BuildUpProcess is the left operand, so it runs every day at 11:00, and a
                        // true result stops the loop without setting nextScreen.
                        if (stopLooping || stopLooping2)
                        {
                            nextScreen = 4;
                        }

                        // match previewed process!
                        stopLooping = Matchday.BuildUpProcess() || stopLooping;
                        break;
                    }
                // 12:00
                case 12:
                    {
                        // Sunday draws cup competition 0 and Thursday draws competition 1. A
                        // ClubID of 0 skips all draws.
                        if (CurrentDate.DayOfWeek == DayOfWeek.Sunday || CurrentDate.DayOfWeek == DayOfWeek.Thursday)
                        {
                            if (ManagedClub[g_currUser].ClubID != 0)
                            {
                                int clubId = ManagedClub[g_currUser].ClubID;
                                int userAssocId = ManagedClub[g_currUser].AssociationID;
                                Association association = g_association[userAssocId];
                                Season thisSeason = Game.instance.g_season;
                                for (int i = thisSeason.Cups.Count, j = 0; j < i; ++j)
                                {
                                    if ((thisSeason.Cups[j].CompetitionID == 0 && CurrentDate.DayOfWeek == DayOfWeek.Sunday) || (thisSeason.Cups[j].CompetitionID == 1 && CurrentDate.DayOfWeek == DayOfWeek.Thursday))
                                    {
                                        if (thisSeason.Cups[j].DrawIsDue)
                                        {
                                            Cup.DrawNextRound(thisSeason.Cups[j].AssocID, thisSeason, thisSeason.Cups[j]);
                                            // Only a draw in the user's association with more than
                                            // two clubs still in the cup stops the loop and opens
                                            // screen 36. If several cups qualify, cup ends up
                                            // holding the last one.
                                            if (thisSeason.Cups[j].AssocID == ManagedClub[instance.g_currUser].AssociationID
                                                && thisSeason.Cups[j].InCup.Count > 2)
                                            {
                                                stopLooping = true;
                                                nextScreen = 36;
                                                cup = thisSeason.Cups[j];
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                // 20:00
                case 20:
                    {
                        // At 20:00 each continental competition advances one step according to its
                        // status: it is initialised, has its cup drawn from the groups, or has its
                        // next round drawn.
                        foreach (ContinentalComp comp in g_continentalCompetitions.Values)
                        {
                            switch (comp.Status)
                            {
                                case ContinentalCompStatus.NotInitialised:
                                    ContinentalComp.InitCompetition(comp, g_season.SeasonID);
                                    // After initialisation, screen 36 opens only when the managed
                                    // club is entered and continent 1 is among the competition's
                                    // continents. competition keeps the last match.
                                    if (comp.clubs.Contains(this.ManagedClub[g_currUser].ClubID) && comp.continents.Contains(1))
                                    {
                                        nextScreen = 36;
                                        competition = comp;
                                        stopLooping = true;
                                    }
                                    break;
                                case ContinentalCompStatus.GroupStageComplete:
                                    ContinentalComp.DrawCupFromGroups(comp.competitionid);
                                    break;
                                case ContinentalCompStatus.AwaitingCupDraw:
                                    ContinentalComp.DrawNextRound(comp.competitionid, g_season.SeasonID, comp.CurrentCupTurnID);
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    }
                case 23:
                    {
                        // On the day the user's association's transfer window closes, transfers
                        // are processed again at 23:00. The result does not stop the loop.
                        if (Transfers.TransferWindowClosesToday(ManagedClub[g_currUser].AssociationID))
                        {
                            Transfers.Process();
                        }
                        break;
                    }
            }
            // test if we're spectating and the match scorcard has just been seen
            if (ManagedClub[g_currUser].ClubID == 0 && CurrentDate.DayOfWeek == DayOfWeek.Saturday && CurrentDate.Hour == 12)
            {
                // This check uses CurrentDate.Hour rather than hourOfDay, so a matchday shift of
                // hourOfDay does not change it.
                stopLooping = true;
                nextScreen = 4;
            }
            // When timeLocked, the loop ends after this single pass and skips the stadium check.
            if (timeLocked)
            {
                break;
            }
            // after each continue, check to see if the stadium has been completed.
            if (g_StadiumUpgradeInProgress && (DateTime.Compare(g_StadiumPieceConstructionFinish, CurrentDate) <= 0))
            {
                // Once the construction finish time is reached, every stadium piece leaves
                // construction and the seats being built are added to g_AddedStadiumSeats before
                // the counter is zeroed.
                for (int i = 0; i < Stadium.yourStadium.Length; i++)
                {
                    Stadium.yourStadium[i].underConstruction = false;
                }
                g_AddedStadiumSeats += g_BuildingSeats;
                g_StadiumUpgradeInProgress = false;
                g_BuildingSeats = 0;
                int clubID = instance.ManagedClub[instance.g_currUser].ClubID;
                ManagedClub managedClub = instance.ManagedClub[instance.g_currUser];
                // Attendance is recalculated now that construction has finished.
                managedClub.Attendance = Economy.CalcClubAttendance((short)clubID, instance.CurrentDate);
                if (!Game.ShowOffineText)
                {
                    // Message 707 is skipped while ShowOffineText is set, but the achievement
                    // below is still recorded.
                    Messages.Add(707);
                }               
                Achievements.SetUpradeStadium();
            }
        } while (!stopLooping);
        // After the loop, the main thread refreshes the top bar, saves if requested and changes
        // screen.
        yield
        return Ninja.JumpToUnity;
        ui.UpdateTopBar();
        if (SaveNextContinue)
        {
            Save.SaveData(Save.currentSlot);
            // The flag is cleared after saving, so only one Continue saves per request.
            SaveNextContinue = false;
        }
        UI.GetInstance().ChangeScreen();

        if (tutorial.getEnableTutorial())
        {
            // The pre-match tutorial stage is drawn only when the loop stopped at matchday flow
            // position 1, the position that the step from 0 to 1 leaves.
            if (tutorial.getWaitForMatch() && g_matchday_flowpos == 1 && tutorial.showPreMatchTutorial())
            {
                tutorial.DrawCurrentStage();
                tutorial.showTutorialOnNextContinue = false;
            }
            else
            {
                if (tutorial.shouldHideHighlights())
                {
                    tutorial.DisableActiveHighlightImages();
                }
            }
        }

        // The level-up modal takes precedence. The rate-app modal is shown only on a Continue
        // without a level-up, and never on desktop.
        if (showLevelUpModalOnContinue)
        {
            showLevelUpModalOnContinue = false;
            ModalController.Instance().ShowLevelUpModal(ManagerLevel);
            UI.GetInstance().UpdateTopBar();
            UI.GetInstance().UpdateClubPointsBlobs();  // thwa-753 fix, this one needs to be done in case of navigating away from levelup modal to cp screen before the modal is shown because updated club points are still required.

        }
        else if (showRateAppModalOnContinue && !isDesktop)
        {
            showRateAppModalOnContinue = false;
            ModalController.Instance().ShowRateAppModal();
        }
    }

    /// <summary>
    /// Predicts the club's league finish by counting league clubs with a higher top-fifteen rating,
    /// then maps that to a code from 1 to 5. thedate is only defaulted to StartDate and is not used
    /// afterwards.
    /// </summary>
    public int CalculateBoardExpectations(DateTime thedate)
    {
        if (thedate == DateTime.MinValue)
        {
            thedate = StartDate;
        }
        int clubID = ManagedClub[g_currUser].ClubID;
        int leagueDataID = Club.GetLeagueDataId((short)clubID);
        // clubsAbove starts at 1, so it equals the predicted position. Equal ratings do not push
        // the club down, because only a strictly higher rating counts.
        int clubsAbove = 1;
        int tableSize = g_LeagueData[leagueDataID].ClubIDs.Count;
        int rating = Club.GetTopFifteenTeamRating(clubID);

        System.Collections.Generic.List<short> thisClubIDs = new List<short>();
        thisClubIDs = Game.instance.g_LeagueData[leagueDataID].ClubIDs;

        for (int i = 0; i < thisClubIDs.Count; i++)
        {
            if (thisClubIDs[i] != clubID)
            {
                int thisRating = Club.GetTopFifteenTeamRating(thisClubIDs[i]);
                if (thisRating > rating)
                {
                    clubsAbove++;
                }
            }
        }
        // If the club is predicted first, division 1 always gets 1. Lower divisions get 1 or 5
        // depending on Random.GetRand(1).
        if (clubsAbove == 1)
        {
            if (g_LeagueData[leagueDataID].Division == 1)
            {
                return 1;
            }
            if (Random.GetRand(1) == 0)
            {
                return 1;
            }
            else
            {
                return 5;
            }
        }
        // In the top quarter, the result is 5 outside division 1 and 2 inside it.
        if (clubsAbove <= Math.Floor(tableSize / 4.0))
        {
            if (g_LeagueData[leagueDataID].Division > 1)
            {
                return 5;
            }
            else
            {
                return 2;
            }
        }
        // (tableSize / 4) is integer division. With 18 clubs: positions 2 to 4 were handled above,
        // positions 5 to 12 get 3, and 13 to 18 get 4. With 20 clubs: positions 6 to 15 get 3 and
        // 16 to 20 get 4.
        if (clubsAbove >= Math.Ceiling(tableSize / 4.0) && clubsAbove <= Math.Floor((tableSize / 4) * 3.0))
        {
            return 3;
        }
        else
        {
            return 4;
        }
    }

    public static ManagedClub GetCurrentUserClub(int currUser = 0)
    {
        // A currUser of 0 is replaced by the current user index, so index 0 is reached only when
        // g_currUser is 0.
        if (currUser == 0)
        {
            currUser = instance.g_currUser;
        }
        // Returns null when the instance, the club array or the entry is missing.
        if (instance == null || instance.ManagedClub == null || instance.ManagedClub.Length == 0 ||
            instance.ManagedClub[currUser] == null)
        {
            return null;
        }
        return instance.ManagedClub[currUser];
    }

    public static int GetCurrentUserClubID()
    {
        ManagedClub managedClub = GetCurrentUserClub(instance.g_currUser);
        if (managedClub != null)
        {
            return managedClub.ClubID;
        }
        return 0;// sensible loading screeen returns 0, per convention.
    }

    /// <summary>
    /// Returns the continent IDs 1 to 6 inclusive.
    /// </summary>
    public List<int> GetAllContinents()
    {
        List<int> allContinents = new List<int>();
        for (int i = 1; i < 6 + 1; ++i)
        {
            allContinents.Add(i);
        }
        return allContinents;
    }

    /// <summary>
    /// Returns the associations on the continent that have a division-1 league, sorted by country
    /// name. The dictionary keyed by association ID keeps each country once, even if it has several
    /// division-1 leagues.
    /// </summary>
    public List<int> GetCountriesFromContinent(int continentid)
    {
        List<int> assocIds = new List<int>();
        Dictionary<int, string> assocIdToCountryNames = new Dictionary<int, string>();
        List<int> orderedAssocIds = new List<int>();
        foreach (KeyValuePair<int, CountryData> key in g_CountryData)
        {
            if (key.Value.Continent == continentid)
            {
                assocIds.Add(key.Key);
            }
        }

        foreach (KeyValuePair<int, LeagueData> key in g_LeagueData)
        {
            for (int i = 0; i < assocIds.Count; ++i)
            {
                if (key.Value.AssociationID == assocIds[i] && key.Value.Division == 1)
                {
                    assocIdToCountryNames[assocIds[i]] = g_CountryData[assocIds[i]].Name;
                    break;
                }
            }
        }

        foreach (KeyValuePair<int, string> kvp in assocIdToCountryNames.OrderBy(key => key.Value))
        {
            orderedAssocIds.Add(kvp.Key);
        }

        return orderedAssocIds;
    }

    /// <summary>
    /// Keeps g_scheduledMessages sorted by ascending date, with g_nextScheduledMessageDate holding
    /// the earliest date. sendScheduledMessages depends on that order. MinValue marks an empty
    /// queue.
    /// </summary>
    public void ScheduleMessage(object[] msgTypeAndParams, DateTime date)
    {
        ScheduledMessage newMsg = new ScheduledMessage(msgTypeAndParams, date);
        // A message earlier than everything queued goes to the front and becomes the next due
        // date.
        if (instance.g_nextScheduledMessageDate == DateTime.MinValue || instance.g_nextScheduledMessageDate > date)
        {

            g_nextScheduledMessageDate = date;
            g_scheduledMessages.Insert(0, newMsg);
        }
        else
        {
            bool inserted = false;
            // Otherwise the message is inserted before the first message with an equal or later
            // date, so among equal dates the newest comes first. If there is no such message, it
            // is appended.
            for (int i = g_scheduledMessages.Count, j = 0; j < i; j++)
            {
                if (g_scheduledMessages[j].date >= date)
                {
                    g_scheduledMessages.Insert(j, newMsg);
                    inserted = true;
                    break;
                }
            }
            if (!inserted)
            {
                g_scheduledMessages.Add(newMsg);
            }
        }
    }

    /// <summary>
    /// Collects derbies involving clubid: competition type 2 against a club that Club.AreRivals
    /// accepts, with home or away taken from the club's slot. Starting j at 5 skips the first five
    /// fixture sets.
    /// </summary>
    public List<FirstFixtureDetails> GetImportantFixtures(int clubid)
    {
        List<FirstFixtureDetails> fixtures = new List<FirstFixtureDetails>();
        Schedule schedule = g_season.Schedule;
        for (int i = schedule.schedule.Count(), j = 5; j < i; j++)
        {
            for (int k = schedule.schedule[j].Fixtures.Count, l = 0; l < k; l++)
            {
                Fixture tmpFixture = schedule.schedule[j].Fixtures[l];
                if (tmpFixture.competitiontype == 2 && (tmpFixture.clubid[0] == clubid || tmpFixture.clubid[1] == clubid) &&
                    Club.AreRivals((short)tmpFixture.clubid[0], (short)tmpFixture.clubid[1]))
                {
                    if (tmpFixture.clubid[0] == clubid)
                    {
                        FirstFixtureDetails derby = new FirstFixtureDetails
                        {
                            Date = schedule.schedule[j].Date,
                            Opponent = tmpFixture.clubid[1],
                            Venue = "home",
                        };
                        fixtures.Add(derby);
                        // Breaking here limits the result to one derby per fixture set.
                        break;
                    }
                    FirstFixtureDetails derbyAway = new FirstFixtureDetails
                    {
                        Date = schedule.schedule[j].Date,
                        Opponent = tmpFixture.clubid[0],
                        Venue = "away",
                    };
                    fixtures.Add(derbyAway);
                    break;
                }
            }
        }
        return fixtures;
    }

    /// <summary>
    /// Collects friendlies (competition type 5) for the club, at most one per fixture set, with
    /// home or away taken from the club's slot. A null schedule gives an empty list.
    /// </summary>
    public List<FirstFixtureDetails> GetFriendlyFixtures(int clubID)
    {
        List<FirstFixtureDetails> fixtures = new List<FirstFixtureDetails>();
        FixtureSetList schedule = g_season.Schedule.schedule;
        if (schedule != null)
        {
            for (int i = schedule.Count(), j = 0; j < i; j++)
            {
                for (int k = schedule[j].Fixtures.Count, l = 0; l < k; l++)
                {
                    Fixture tmpFixture = schedule[j].Fixtures[l];
                    if (tmpFixture.competitiontype == 5)
                    {
                        if (tmpFixture.clubid[0] == clubID)
                        {
                            FirstFixtureDetails home = new FirstFixtureDetails
                            {
                                Date = schedule[j].Date,
                                Opponent = tmpFixture.clubid[1],
                                Venue = "home",
                            };
                            fixtures.Add(home);
                            break;
                        }
                        if (tmpFixture.clubid[1] == clubID)
                        {
                            FirstFixtureDetails away = new FirstFixtureDetails
                            {
                                Date = schedule[j].Date,
                                Opponent = tmpFixture.clubid[0],
                                Venue = "away",
                            };
                            fixtures.Add(away);
                            break;
                        }
                    }
                }
            }
        }
        return fixtures;
    }

    public List<int> getLeagueIDsForAssoc(int associd)
    {
        List<int> l = new List<int>();
        foreach (LeagueData leaguedata in g_LeagueData.Values)
        {
            if (leaguedata.AssociationID == associd)
            {
                l.Add(leaguedata.LeagueID);
            }
        }
        return l;
    }

    /// <summary>
    /// Continue calls this on every simulated hour. Because the queue is sorted by date, the due
    /// messages form a prefix: they are sent in order and counted, then that many are removed from
    /// the front, and the next due date becomes the new head's date or MinValue.
    /// </summary>
    public void sendScheduledMessages()
    {
        int numMessagesSent = 0;
        DateTime currentDate = CurrentDate;
        if (g_nextScheduledMessageDate <= currentDate)
        {
            for (int i = g_scheduledMessages.Count, j = 0; j < i; j++)
            {
                if (g_scheduledMessages[j].date <= currentDate)
                {

                    // Type 17 passes its two parameters as separate arguments. Every other type
                    // passes all parameters after the type as one array.
                    if ((int)g_scheduledMessages[j].typeAndParams[0] == 17)
                    {
                        Messages.Add((int)g_scheduledMessages[j].typeAndParams[0],
                            g_scheduledMessages[j].typeAndParams[1],
                            g_scheduledMessages[j].typeAndParams[2]);
                    }
                    else
                    {
                        Messages.Add((int)g_scheduledMessages[j].typeAndParams[0],
                            g_scheduledMessages[j].typeAndParams.Slice(1, g_scheduledMessages[j].typeAndParams.Count - 1)
                                .ToArray());
                    }
                    numMessagesSent++;
                }
            }
            g_scheduledMessages.RemoveRange(0, numMessagesSent);
            if (g_scheduledMessages.Count == 0)
            {
                g_nextScheduledMessageDate = DateTime.MinValue;
            }
            else
            {
                g_nextScheduledMessageDate = g_scheduledMessages[0].date;
            }
        }
    }

    /// <summary>
    /// Picks one progress message by comparing league position with half the league size, using
    /// integer division: with 20 teams, positions below 10 count as the top half. In the top half,
    /// division 0 on continent 1 gets the top-table message, position 5 or better the top-five
    /// message, and everyone else the promotion message. The rest get the relegation message, sent
    /// as type 21.
    /// </summary>
    public void sendUserProgressMessage()
    {
        int clubId = GetCurrentUserClubID();
        int assocId = Club.GetAssociationID(clubId);
        int position = Club.GetLeaguePosition(clubId);
        int division = Club.GetDivision((short)clubId);
        int continent = CountryData.GetContinent(Club.GetAssociationID(clubId));
        int leaguedataid = Club.GetLeagueDataId((short)clubId);
        short numTeams = g_LeagueData[leaguedataid].NumTeams;

        string msg = null;

        if (position < numTeams / 2)
        {
            if (division == 0 && continent == 1)
            {
                msg = Translation.GetText("string-msg-progress-top-half-top-table-europe");
            }
            else if (position <= 5)
            {
                msg = Translation.GetText("string-msg-progress-top-5-january-window");
            }
            else
            {
                msg = Translation.GetText("string-msg-progress-promotion-place-not-top-league");
            }
        }
        else
        {
            msg = Translation.GetText("string-msg-progress-relegation-zone");
        }
        if (msg != null)
        {
            Messages.Add(21, msg);
        }
    }

    /// <summary>
    /// Starts new seasons for chosen countries whose top division begins in the current month. For
    /// each one, the ending season's log is processed, a seasonHistory entry is ensured for the
    /// next season ID, and that season is initialised into g_season. Table entries, retirements and
    /// continental competitions are then updated whether or not any season started.
    /// </summary>
    public void BringSeasonsUpToDate()
    {
        Helpers.NotFullyPorted();
        DateTime dateToCheck = CurrentDate;
        int currentMonth = dateToCheck.Month;
        // Called at 1:00 on the 1st, two hours back is 23:00 on the previous month's last day, so
        // the season lookups below find the season that is ending.
        dateToCheck = dateToCheck.AddHours(-2);
        List<int> assocIdsToInit = new List<int>();

        for (int i = ChosenCountries.Count, j = 0; j < i; j++)
        {
            int assocId = ChosenCountries[j];
            LeagueData leagueData = Association.GetTopDivision(assocId);
            if (leagueData == null)
            {
                continue;
            }
            short sln1start = leagueData.SeasonOneStart;
            short sln1end = leagueData.SeasonOneEnd;

            if (currentMonth == sln1start)
            {
                assocIdsToInit.Add(assocId);
            }
        }

        int count = assocIdsToInit.Count;
        if (count > 0)
        {
            // This copy is taken before any Season.Init call below.
            g_oldSeason = Helpers.DeepCopy(g_season);
            // The ending season's month awards were given at midnight; the new season's months
            // are awarded again.
            resetAwards();
        }
        for (int i = 0; i < count; ++i)
        {
            int assocId = assocIdsToInit[i];
            List<string> seaonIds = Association.GetAllSeasonIDsForDate(assocId, dateToCheck);
            string oldSeasonId = string.Empty;
            if (seaonIds.Count > 0)
            {
                // The last season ID active at that date is treated as the ending season. If none
                // is found, the log step is skipped and oldSeasonId stays empty.
                oldSeasonId = seaonIds[seaonIds.Count - 1];
                if (Season.SeasonLogExists(assocId, oldSeasonId))
                {
                    Season.ProcessSeasonLog(assocId, Season.CreateOrGetSeasonLog(assocId, oldSeasonId));
                }
                else
                {
                    Debug.LogError(
                        "Game::BringSeasonsUpToDate() - no seasonlog existed for season " + oldSeasonId + " of assoc " +
                        assocId + " - pretty sure this is bad");
                }
            }
            string newSeasonID = Season.GetNextSeasonID(oldSeasonId);
            // The check guards the Add against a season ID that already has an entry.
            if (!instance.ManagedProfile.CareerHistory[instance.ManagedClub[instance.g_currUser].ClubID].seasonHistory.ContainsKey(newSeasonID))
            {
                instance.ManagedProfile.CareerHistory[instance.ManagedClub[instance.g_currUser].ClubID].seasonHistory.Add(newSeasonID, new SeasonHistory());
            }
            Season.Init(newSeasonID, g_season, assocId, Association.GetSeasonStartDate(assocId, newSeasonID));
        }
        Helpers.calculateTableEntries();
        ProcessMonthsRetirementsAndRespawns(currentMonth);
        ReInitialiseContinentalCompetitions(dateToCheck, currentMonth);
    }

    /// <summary>
    /// Fills the respawn profile, then collects associations whose division-1 season starts in
    /// currentMonth, plus the free-agent code 2 in August. Their players are retired into
    /// playersToRespawn, and that list is then respawned.
    /// </summary>
    public void ProcessMonthsRetirementsAndRespawns(int currentMonth)
    {
        // THWA-261 - use the instance on the game object, not calls to Helpers class, static classes are super dangerous, always ONLY use non static methods/classes where you can.
        instance.g_player_respawnprofile.FillRespawnProfile();

        List<int> assocsToRetire = new List<int>();
        List<int> playersToRespawn = new List<int>();

        foreach (int leagueDataKey in g_LeagueData.Keys)
        {
            LeagueData leagueData = g_LeagueData[leagueDataKey];
            int assocId = leagueData.AssociationID;
            // The season ID comes from the managed club's association for every league and is then
            // used to look up each league's own association start date.
            Association association = instance.g_association[ManagedClub[g_currUser].AssociationID];
            string seasonId = association.CurrentSeason;
            if (leagueData.Division == 1)
            {
                DateTime seasonStartDate = Association.GetSeasonStartDate(assocId, seasonId);
                if (currentMonth == seasonStartDate.Month)
                {
                    DebugTools.AddRespawnLogMessage("Game::ProcessMonthsRetirementsAndRespawns() Adding Country to assocsToRetire List: " + CountryData.GetName(assocId) + " (" + assocId + ")");
                    assocsToRetire.Add(assocId);
                }
            }
        }

        // also add free agents to assocs to retire list.
        if (currentMonth == 8)
        {
            DebugTools.AddRespawnLogMessage("Game::ProcessMonthsRetirementsAndRespawns() Adding Free Agents to assocsToRetire List: code " + 2);
            assocsToRetire.Add(2);
        }

        DebugTools.AddRespawnLogMessage("Game::ProcessMonthsRetirementsAndRespawns() assocsToRetire Array: " + Helpers.ObjectStringify(assocsToRetire));

        for (int i = 0; i < assocsToRetire.Count; ++i)
        {
            // The same playersToRespawn list is passed to every RetireAssoc call and then handed
            // whole to Respawn.
            Player.RetireAssoc(assocsToRetire[i], playersToRespawn);
        }

        DebugTools.AddRespawnLogMessage("Game::ProcessMonthsRetirementsAndRespawns() playersToRespawn: (retired players) count = " + playersToRespawn.Count() + " Array = " + Helpers.ObjectStringify(playersToRespawn));
        Player.Respawn(playersToRespawn);

        DebugTools.AddRespawnLogMessage("Game::ProcessMonthsRetirementsAndRespawns() finished.");
    }


    /// <summary>
    /// Only calls Helpers.Deprecated. Neither parameter is used.
    /// </summary>
    public void UpdateGlobalSeason(int associd, string seasonid)
    {
        Helpers.Deprecated();
    }

    /// <summary>
    /// Looks for the next fixture of any competition type.
    /// </summary>
    public NextFixtureInfo GetNextFixture(int clubid)
    {
        return GetNextFixture(clubid, null);
    }

    /// <summary>
    /// Scans fixture sets in list order and returns the first set dated at or after CurrentDate
    /// that has the club at home or away. When comptype is given, only that competition type
    /// counts. A clubid of 0, or no match, gives null, and leaguedataid is null in every result.
    /// </summary>
    public NextFixtureInfo GetNextFixture(int clubid, int? comptype)
    {
        if (clubid == 0)
        {
            return null;
        }
        int assocId = Club.GetAssociationID(clubid);
        DateTime dateToCheck = CurrentDate;
        FixtureSetList setList = g_season.Schedule.schedule;
        for (int i = setList.Count(), j = 0; j < i; j++)
        {
            if(setList[j].Date >= dateToCheck)
            {
                for (int k = setList[j].Fixtures.Count, l = 0; l < k; l++)
                {
                    if (setList[j].Fixtures[l].clubid[0] == clubid || setList[j].Fixtures[l].clubid[1] == clubid)
                    {
                        if (comptype != null)
                        {
                            if (setList[j].Fixtures[l].competitiontype != comptype)
                            {
                                continue;
                            }
                        }
                        return new NextFixtureInfo { leaguedataid = null, date = setList[j].Date, fixture = setList[j].Fixtures[l] };
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Sets StartDate and CurrentDate to 14:00 on the day before the association's first season
    /// starts. A season starting on the 10th gives the 9th at 14:00, so Continue's first pass moves
    /// to 15:00.
    /// </summary>
    public void SetStartDate(int LeagueDataID)
    {
        StartDate = DateTime.MinValue;
        StartDate = Association.GetFirstSeasonDetails(g_LeagueData[LeagueDataID].AssociationID).StartDate;
        StartDate = StartDate.AddDays(-1);
        StartDate = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day, 14, 0, 0);
        CurrentDate = StartDate;
    }

    /// <summary>
    /// For competitions starting in the month after currentMonth, finds a popular country on the
    /// competition's first continent that has a season one month ahead. The competition is
    /// re-initialised when its SeasonID differs from that country's latest season ID.
    /// </summary>
    public static void ReInitialiseContinentalCompetitions(DateTime currentdate, int currentMonth)
    {
        foreach (ContinentalComp comp in instance.g_continentalCompetitions.Values)
        {
            if (comp != null)
            {
                if (comp.startmonth == currentMonth + 1)
                {
                    int continent = comp.continents[0];
                    foreach (int associd in instance.g_CountryData.Keys)
                    {
                        if (instance.g_CountryData[associd].Popular)
                        {
                            if (CountryData.GetContinent(associd) == continent)
                            {
                                List<string> seasonids = Association.GetAllSeasonIDsForDate(associd, currentdate.AddMonths(1));
                                if (seasonids.Count > 0)
                                {
                                    string newseasonid = seasonids[seasonids.Count - 1];
                                    if (comp.SeasonID != newseasonid)
                                    {
                                        ContinentalComp.InitCompetition(comp, newseasonid);
                                    }
                                    // The break stops the search after the first qualifying
                                    // country, whether or not re-initialisation happened.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Calls the three-argument overload with false as the third argument.
    /// </summary>
    public static void PreFixture(Fixture fixture, DateTime fixturetime)
    {
        PreFixture(fixture, fixturetime, false);
    }
}
