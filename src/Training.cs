using System;
using System.Collections.Generic;

/// <summary>
/// The managed club's training: each day the drills chosen in Game.g_SelectedDrills (slot to
/// unlockable id, -1 for none) work the fit players towards their potential, faster with good
/// coaches and more drills; up to CONST_TRAINING_NUMBER_OF_DAILY_SESSIONS sessions a day.
/// </summary>
public static class Training
{
    public const int PROGRESS_PER_POINT = 3000;
    public const int TRAINING_INJURY_CHANCE_PERCENT = 3;
    public const int LAST_MINOR_INJURY_ID = 150;

    /// <summary>
    /// The day's training, once a day: a new report, then for every fit player below his potential
    /// (who starts somewhere along his bar) progress from each chosen drill (the coaches' level out of 20 times the drill's facility
    /// boost); a player who fills his bar gains a rating point, and the manager hears who did.
    /// </summary>
    public static void Process()
    {
        Game game = Game.instance;
        if (game.g_LastTrainingReport.Date == game.CurrentDate.Date)
        {
            return;
        }
        game.g_LastTrainingReport = new LastTrainingReport();
        game.g_LastTrainingReport.Date = game.CurrentDate.Date;

        List<int> drills = new List<int>();
        foreach (int drill in game.g_SelectedDrills.Values)
        {
            if (drill != -1)
            {
                drills.Add(drill);
            }
        }
        if (drills.Count == 0)
        {
            return;
        }
        game.g_LastTrainingReport.SessionsRun = Math.Min(drills.Count, Constants.CONST_TRAINING_NUMBER_OF_DAILY_SESSIONS);
        int coaching = GetCoachingLevel();
        ListInt improved = new ListInt();
        foreach (int playerId in ClubPlayer.GetPlayers(Game.GetCurrentUserClubID()))
        {
            PlayerData player = game.g_PlayerData[playerId];
            if (player.Rating >= player.GeneratedPotential || Player.IsInjured(playerId, game.CurrentDate))
            {
                continue;
            }
            TrainingPlayer training;
            if (!game.g_TrainingPlayer.TryGetValue(playerId, out training))
            {
                training = new TrainingPlayer();
                training.progress = game.Random.GetRand(PROGRESS_PER_POINT - 1);
                game.g_TrainingPlayer.Add(playerId, training);
            }
            foreach (int drill in drills)
            {
                training.progress += (int)(coaching * Facilities.GetFacilityBoost(drill) * game.Random.GetRand(50, 100) / 100f);
            }
            if (training.progress >= PROGRESS_PER_POINT)
            {
                training.progress -= PROGRESS_PER_POINT;
                player.Rating++;
                improved.Add(playerId);
            }
        }
        game.g_LastTrainingReport.Improved = improved.List;
        if (improved.Count() > 0)
        {
            Messages.Add(Constants.CONST_MESSAGE_TRAINING_IMPROVED, improved);
        }
    }

    /// <summary>
    /// The average coaching attributes (1 to 20) of the managed club's coaches and assistant
    /// manager; 1 without any.
    /// </summary>
    public static int GetCoachingLevel()
    {
        int total = 0;
        int count = 0;
        foreach (Staff staff in Game.instance.g_staffdata.Values)
        {
            if (!staff.hired || (staff.type != Constants.CONST_STAFF_TYPE_COACH && staff.type != Constants.CONST_STAFF_TYPE_ASSISTANT_MANAGER))
            {
                continue;
            }
            int offset, num;
            Staff.GetAttributeRange(staff.type, out offset, out num);
            for (int i = offset; i < offset + num; i++)
            {
                total += Game.instance.g_staffdata_attributes[staff.id][i];
                count++;
            }
        }
        return count == 0 ? Staff.MIN_ATTRIBUTE : total / count;
    }

    /// <summary>
    /// Now and then a fit managed player picks up a minor knock in training (one of the injuries up
    /// to LAST_MINOR_INJURY_ID, for a length in its range); the manager is told.
    /// </summary>
    public static void randomlyInjuryPlayerTraining()
    {
        Game game = Game.instance;
        int clubId = Game.GetCurrentUserClubID();
        List<int> players = ClubPlayer.GetPlayers(clubId).FindAll(p => !Player.IsInjured(p, game.CurrentDate));
        if (!Constants.INJURIES_ENABLED || players.Count == 0 || game.Random.GetRand(99) >= TRAINING_INJURY_CHANCE_PERCENT)
        {
            return;
        }
        int playerId = players[game.Random.GetRand(players.Count - 1)];
        List<int> injuries = new List<int>();
        foreach (int id in InjuriesData.g_newInjuries.Keys)
        {
            if (id <= LAST_MINOR_INJURY_ID)
            {
                injuries.Add(id);
            }
        }
        int injuryId = injuries[game.Random.GetRand(injuries.Count - 1)];
        string[] injury = InjuriesData.g_newInjuries[injuryId];
        int days = game.Random.GetRand(int.Parse(injury[1]), int.Parse(injury[2]));
        DateTime end = game.CurrentDate.AddDays(days);

        if (game.g_injuredPlayers == null)
        {
            game.g_injuredPlayers = new InjuredPlayers();
        }
        InjuredPlayers injured = game.g_injuredPlayers;
        if (!injured.InjuryStart.ContainsKey(playerId))
        {
            injured.InjuryStart.Add(playerId, new ListDate());
            injured.InjuryEnd.Add(playerId, new ListDate());
            injured.InjuryType.Add(playerId, new ListInt());
        }
        injured.InjuryStart[playerId].Add(game.CurrentDate);
        injured.InjuryEnd[playerId].Add(end);
        injured.InjuryType[playerId].Add(injuryId);
        Messages.Add(Constants.CONST_MESSAGE_TYPE_PLAYER_INJURED_FROM_TRAINING, playerId, clubId, days, end, injuryId);
    }

    /// <summary>
    /// Sessions remain today (or training is unlimited for debugging).
    /// </summary>
    public static bool CanTrainingBeRun()
    {
        return GetNumTraingingBlobs() > 0 || Game.instance.debugUnlimitedTraining;
    }

    /// <summary>
    /// The sessions still open today.
    /// </summary>
    public static int GetNumTraingingBlobs()
    {
        LastTrainingReport report = Game.instance.g_LastTrainingReport;
        int run = report.Date == Game.instance.CurrentDate.Date ? report.SessionsRun : 0;
        return Math.Max(0, Constants.CONST_TRAINING_NUMBER_OF_DAILY_SESSIONS - run);
    }

    public static void ResetTraining()
    {
        Game game = Game.instance;
        game.g_TrainingPlayer.Clear();
        game.g_LastTrainingReport = new LastTrainingReport();
        foreach (int slot in new List<int>(game.g_SelectedDrills.Keys))
        {
            game.g_SelectedDrills[slot] = -1;
        }
    }
}
