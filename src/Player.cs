using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Player
{
    public const int DAILY_FITNESS_GAIN = 5;
    public const int FREE_AGENTS_ASSOCIATION_ID = 2;

    public enum ATTRIBUTE_NAMES
    {
        OVERALL,
        DEFENCE,
        ATTACK
    }

    public static string GetName(int playerId, bool fullName = true)
    {
        if (!PlayerData.PlayerExists(playerId))
        {
            return string.Empty;
        }
        PlayerData player = Game.instance.g_PlayerData[playerId];
        if (string.IsNullOrEmpty(player.Forename) && string.IsNullOrEmpty(player.Surname))
        {
            return playerId.ToString();
        }
        if (!fullName && !string.IsNullOrEmpty(player.Forename))
        {
            return (player.Forename.Substring(0, 1) + ". " + player.Surname).Trim();
        }
        return (player.Forename + " " + player.Surname).Trim();
    }

    public static string GetSurname(int playerId)
    {
        if (!PlayerData.PlayerExists(playerId))
        {
            return string.Empty;
        }
        PlayerData player = Game.instance.g_PlayerData[playerId];
        if (string.IsNullOrEmpty(player.Surname))
        {
            return GetName(playerId);
        }
        return player.Surname;
    }

    public static string GetShortName(int playerId)
    {
        return GetSurname(playerId);
    }

    public static string GetLink(int playerId, bool surnameOnly)
    {
        string name = surnameOnly ? GetSurname(playerId) : GetName(playerId);
        return Helpers.GetLinkText(name, Helpers.LinkTextType.Player, playerId);
    }

    public static string GetProfileLink(int playerId)
    {
        return GetLink(playerId, false);
    }

    public static int GetClubID(int playerId, DateTime date = default(DateTime))
    {
        int clubId;
        if (Game.instance.g_playerclub.TryGetValue(playerId, out clubId))
        {
            return clubId;
        }
        return 0;
    }

    public static int GetAssociationID(int playerId)
    {
        return Club.GetAssociationID(GetClubID(playerId));
    }

    public static int GetPosition(int playerId, bool preferred = false)
    {
        return preferred ? PlayerData.GetPreferredPosition(playerId) : PlayerData.GetPosition(playerId);
    }

    /// <summary>
    /// By the group of the preferred position: goalkeeper, defence (with defensive midfield),
    /// midfield, attack (with attacking midfield).
    /// </summary>
    public static Color GetPositionColour(int playerId)
    {
        int position = PlayerData.PlayerExists(playerId) ? GetPosition(playerId, true) : 0;
        if ((position & 0x1) != 0)
        {
            return Helpers.HexToColour("F2B01EFF");
        }
        if ((position & 0x7E) != 0)
        {
            return Helpers.HexToColour("2F80EDFF");
        }
        if ((position & 0x380) != 0)
        {
            return Helpers.HexToColour("27AE60FF");
        }
        return Helpers.HexToColour("EB5757FF");
    }

    public static int GetAge(int playerId)
    {
        if (!PlayerData.PlayerExists(playerId))
        {
            return 0;
        }
        DateTime dob = Game.instance.g_PlayerData[playerId].DateOfBirth;
        DateTime now = Game.instance.CurrentDate;
        int age = now.Year - dob.Year;
        if (now.Month < dob.Month || (now.Month == dob.Month && now.Day < dob.Day))
        {
            age--;
        }
        return age;
    }

    public static int GetPotential(int playerId)
    {
        return Game.instance.g_PlayerData[playerId].GeneratedPotential;
    }

    public static int GetRatingQuick(int playerId, DateTime date)
    {
        if (!PlayerData.PlayerExists(playerId))
        {
            return 0;
        }
        return Game.instance.g_PlayerData[playerId].Rating;
    }

    /// <summary>
    /// The market value: 25,000 at CONST_PLAYER_MIN_RATING, a quarter more for every rating point,
    /// raised for young players and those far below their potential, lowered by a fifth for every
    /// year past 30; rounded to 5,000.
    /// </summary>
    public static long GetValue(int playerId, bool forceRecalculate = false, DateTime date = default(DateTime))
    {
        if (!PlayerData.PlayerExists(playerId) || PlayerData.GetRetired(playerId))
        {
            return 0;
        }
        PlayerData player = Game.instance.g_PlayerData[playerId];
        int age = GetAge(playerId);
        double value = 25000 * Math.Pow(1.25, player.Rating - Constants.CONST_PLAYER_MIN_RATING);
        if (age < Constants.CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_AGE)
        {
            value *= Constants.CONST_TRANSFERS_YOUNG_PLAYER_MULTIPLIER;
        }
        if (player.GeneratedPotential - player.Rating >= Constants.CONST_TRANSFERS_GREAT_POTENTIAL_DIFFERENCE)
        {
            value *= Constants.CONST_TRANSFERS_GREAT_POTENTIAL_MULTIPLIER;
        }
        if (age > 30)
        {
            value *= Math.Pow(0.8, age - 30);
        }
        return Math.Max(5000, (long)Math.Round(value / 5000) * 5000);
    }

    public static PlayerStatusInfo GetStatus(int playerId)
    {
        return Game.instance.g_PlayerData[playerId].StatusInfo;
    }

    public static int GetMorale(int playerId, DateTime date)
    {
        return GetStatus(playerId).morale;
    }

    public static void ChangeMorale(int playerId, int change, bool clamp)
    {
        PlayerStatusInfo status = GetStatus(playerId);
        status.morale += change;
        if (clamp)
        {
            status.morale = Math.Max(PlayerStatusInfo.MIN_MORALE, Math.Min(PlayerStatusInfo.MAX_MORALE, status.morale));
        }
    }

    public static int GetFitness(int playerId, DateTime date)
    {
        return GetStatus(playerId).fitness;
    }

    public static bool GetFirstTeam(int playerId)
    {
        return GetStatus(playerId).firstTeam;
    }

    public static void SetFirstTeam(int playerId, bool sendMessage)
    {
        GetStatus(playerId).firstTeam = true;
    }

    public static bool checkMinFirstTeam(int clubId)
    {
        int numFirstTeam = Club.GetPlayers(clubId).Count(GetFirstTeam);
        return numFirstTeam >= Constants.CONST_MIN_NUM_FIRST_TEAM_PLAYERS;
    }

    public static int GetKeyPlayer()
    {
        int keyPlayer = 0;
        int bestRating = -1;
        foreach (int playerId in Club.GetPlayers(Game.GetCurrentUserClubID()))
        {
            int rating = GetRatingQuick(playerId, Game.instance.CurrentDate);
            if (rating > bestRating)
            {
                bestRating = rating;
                keyPlayer = playerId;
            }
        }
        return keyPlayer;
    }

    public static bool IsInjured(int playerId, DateTime date)
    {
        InjuredPlayers injured = Game.instance.g_injuredPlayers;
        if (injured == null || !injured.InjuryStart.ContainsKey(playerId) || !injured.InjuryEnd.ContainsKey(playerId))
        {
            return false;
        }
        List<DateTime> starts = injured.InjuryStart[playerId].List;
        List<DateTime> ends = injured.InjuryEnd[playerId].List;
        for (int i = 0; i < starts.Count && i < ends.Count; i++)
        {
            if (starts[i] <= date && date < ends[i])
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsSuspended(int playerId, int associationId, int competitionType, int competitionId)
    {
        Dictionary<int, int> bans = null;
        if (competitionType == Constants.CONST_COMPETITION_TYPE_CONTINENTAL)
        {
            if (Game.instance.g_continentalCompetitions.ContainsKey(competitionId))
            {
                bans = Game.instance.g_continentalCompetitions[competitionId].matchban;
            }
        }
        else if (competitionType != Constants.CONST_COMPETITION_TYPE_FRIENDLY && Game.instance.g_association.ContainsKey(associationId))
        {
            bans = Game.instance.g_association[associationId].MatchBan;
        }
        int matches;
        return bans != null && bans.TryGetValue(playerId, out matches) && matches > 0;
    }

    /// <summary>
    /// The day's recovery: every player who is neither retired nor injured gains DAILY_FITNESS_GAIN
    /// fitness, up to 100. Nothing here needs the user, so it never stops the clock.
    /// </summary>
    public static bool Process()
    {
        Game game = Game.instance;
        foreach (PlayerData player in game.g_PlayerData.Values)
        {
            if (player.Status != Constants.CONST_PLAYER_DATA_STATUS_RETIRED && !IsInjured(player.PlayerDataID, game.CurrentDate))
            {
                player.StatusInfo.fitness = Math.Min(100, player.StatusInfo.fitness + DAILY_FITNESS_GAIN);
            }
        }
        return false;
    }

    /// <summary>
    /// The month's turn of morale: every player's morale moves one step back towards the middle,
    /// so the effect of results and playing time wears off.
    /// </summary>
    public static void ProcessMorale()
    {
        int middle = new PlayerStatusInfo().morale;
        foreach (PlayerData player in Game.instance.g_PlayerData.Values)
        {
            PlayerStatusInfo status = player.StatusInfo;
            status.morale += Math.Sign(middle - status.morale);
        }
    }

    /// <summary>
    /// Each player's monthly rating review falls on the day of the month given by his id: a player
    /// below his potential and not yet at CONST_POTENTIAL_RATING_ALLOCATION_MAX_AGE gains a point
    /// with the chance that spreads what he lacks over the months until that age (more with good
    /// morale); a player in decline loses one, five percent likelier for every year past his peak.
    /// The managed club hears of its players' changes.
    /// </summary>
    public static void ProcessRatingChanges()
    {
        Game game = Game.instance;
        int day = game.CurrentDate.Day;
        int managedClubID = Game.GetCurrentUserClubID();
        int declineAge = Constants.CONST_POTENTIAL_RATING_ALLOCATION_MAX_AGE + Constants.CONST_TRANSFERS_PLAYER_JUST_PAST_PEAK_NUM_YEARS;
        foreach (PlayerData player in game.g_PlayerData.Values)
        {
            if (player.PlayerDataID % 28 + 1 != day || player.Status == Constants.CONST_PLAYER_DATA_STATUS_RETIRED)
            {
                continue;
            }
            int age = GetAge(player.PlayerDataID);
            player.InDecline = age > declineAge;
            int oldRating = player.Rating;
            if (!player.InDecline && age <= Constants.CONST_POTENTIAL_RATING_ALLOCATION_MAX_AGE && player.Rating < player.GeneratedPotential)
            {
                int monthsToGrow = 12 * Math.Max(1, Constants.CONST_POTENTIAL_RATING_ALLOCATION_MAX_AGE - age);
                int chance = 100 * (player.GeneratedPotential - player.Rating) / monthsToGrow + 5 * (player.StatusInfo.morale - new PlayerStatusInfo().morale);
                if (game.Random.GetRand(99) < chance)
                {
                    player.Rating++;
                }
            }
            else if (player.InDecline && game.Random.GetRand(99) < 5 * (age - declineAge))
            {
                player.Rating = Math.Max(Constants.CONST_PLAYER_MIN_RATING, player.Rating - 1);
            }
            if (player.Rating != oldRating && managedClubID != 0 && GetClubID(player.PlayerDataID) == managedClubID)
            {
                int type = player.Rating > oldRating ? Constants.CONST_MESSAGE_TYPE_PLAYER_RATING_INCREASE : Constants.CONST_MESSAGE_TYPE_PLAYER_RATING_DECREASE;
                Messages.Add(type, player.PlayerDataID, oldRating, player.Rating);
            }
        }
    }

    /// <summary>
    /// Retires the players of the association's clubs (for association 2 also the free agents, as
    /// the caller asks) who reached CONST_TRANSFER_RETIRE_AGE, or, from three years before it, one
    /// in four at random for each year past that; they leave their clubs and are added to
    /// playersToRespawn. The managed club is told of its own.
    /// </summary>
    public static void RetireAssoc(int associationId, List<int> playersToRespawn)
    {
        if (!Constants.PLAYER_RETIREMENT_ENABLED)
        {
            return;
        }
        Game game = Game.instance;
        int managedClubID = Game.GetCurrentUserClubID();
        foreach (PlayerData player in new List<PlayerData>(game.g_PlayerData.Values))
        {
            int playerId = player.PlayerDataID;
            if (player.Status == Constants.CONST_PLAYER_DATA_STATUS_RETIRED || playersToRespawn.Contains(playerId))
            {
                continue;
            }
            int clubId = GetClubID(playerId);
            bool inAssociation = clubId != 0 ? Club.GetAssociationID(clubId) == associationId : associationId == FREE_AGENTS_ASSOCIATION_ID;
            int yearsPast = GetAge(playerId) - (Constants.CONST_TRANSFER_RETIRE_AGE - 4);
            if (!inAssociation || yearsPast <= 0 || (yearsPast < 4 && game.Random.GetRand(3) >= yearsPast))
            {
                continue;
            }
            player.Status = Constants.CONST_PLAYER_DATA_STATUS_RETIRED;
            player.StatusInfo.firstTeam = false;
            Transfers.RemoveFromTransferList(playerId);
            Transfers.removePlayerFromLoanList(playerId);
            if (clubId != 0)
            {
                ClubPlayer.RemovePlayer(clubId, playerId);
                game.g_playerclub.Remove(playerId);
                Transfer transfer = new Transfer();
                transfer.ClubIDOld = clubId;
                transfer.PlayersIn.Add(playerId);
                transfer.Date = game.CurrentDate;
                transfer.Amount = Constants.CONST_TRANSFER_RETIRED_AMOUNT;
                game.g_transferhistory.Add(transfer);
                if (clubId == managedClubID)
                {
                    Messages.Add(Constants.CONST_MESSAGE_TYPE_PLAYER_RETIRED, playerId, clubId);
                }
            }
            playersToRespawn.Add(playerId);
        }
    }

    /// <summary>
    /// Each retired player is followed by a new CONST_TRANSFERS_INSTANT_RESPAWN_AGE-year-old of his
    /// nationality and position made by the Generator, who joins the club the retired player left.
    /// </summary>
    public static void Respawn(List<int> playersToRespawn)
    {
        Game game = Game.instance;
        foreach (int playerId in playersToRespawn)
        {
            int clubId = 0;
            Transfer retirement = game.g_transferhistory.FindLast(t => t.Amount == Constants.CONST_TRANSFER_RETIRED_AMOUNT && t.PlayersIn.Contains(playerId));
            if (retirement != null)
            {
                clubId = retirement.ClubIDOld;
            }
            int newId = CreateRespawn(playerId, Constants.CONST_TRANSFERS_INSTANT_RESPAWN_AGE, clubId);
            DebugTools.AddRespawnLogMessage("Player::Respawn() " + playerId + " -> " + newId + " at club " + clubId);
        }
    }

    /// <summary>
    /// A new player of age made by the Generator from template's data, named from his nationality,
    /// with fresh status, put in clubId's squad (none for 0) by a respawn transfer; returns his id.
    /// </summary>
    public static int CreateRespawn(int template, int age, int clubId)
    {
        Game game = Game.instance;
        int nationality = PlayerData.GetCountryDataID(template);
        if (nationality <= 0)
        {
            nationality = Club.GetCountryDataID(clubId);
        }
        game.g_player_respawnprofile.FillRespawnProfile();
        int newId = Generator.RespawnPlayer(template, game.CurrentDate, age, nationality, -1);
        if (newId == 0)
        {
            return 0;
        }
        PlayerData player = game.g_PlayerData[newId];
        string[] name = Generator.GetPlayerName(newId, player.DateOfBirth, nationality).Split(',');
        player.Forename = name[0];
        player.Surname = name[1];
        player.StatusInfo = new PlayerStatusInfo();
        if (clubId != 0)
        {
            if (!game.g_ClubPlayer.ContainsKey(clubId))
            {
                game.g_ClubPlayer[clubId] = new ClubPlayer();
            }
            game.g_ClubPlayer[clubId].AddPlayerNonStatic(clubId, newId, game.CurrentDate);
            game.g_playerclub[newId] = clubId;
            Transfer transfer = new Transfer();
            transfer.ClubIDNew = clubId;
            transfer.PlayersIn.Add(newId);
            transfer.Date = game.CurrentDate;
            transfer.Amount = Constants.CONST_TRANSFER_RESPAWN_AMOUNT;
            game.g_transferhistory.Add(transfer);
        }
        return newId;
    }

    /// <summary>
    /// Players up to CONST_POTENTIAL_RATING_ALLOCATION_MAX_AGE get the data's potential (or, when
    /// the data has none, two points for each year still to grow) give or take two; older players
    /// have reached theirs. Always between the rating and CONST_PLAYER_MAX_RATING.
    /// </summary>
    public static void GenerateAllPlayersPotential()
    {
        foreach (PlayerData player in Game.instance.g_PlayerData.Values)
        {
            int yearsToGrow = Constants.CONST_POTENTIAL_RATING_ALLOCATION_MAX_AGE - GetAge(player.PlayerDataID);
            int potential = player.Rating;
            if (yearsToGrow > 0)
            {
                potential = player.Potential > 0 ? player.Potential : player.Rating + 2 * yearsToGrow;
                potential += Game.instance.Random.GetRand(-2, 2);
            }
            player.GeneratedPotential = Math.Max(player.Rating, Math.Min(Constants.CONST_PLAYER_MAX_RATING, potential));
        }
    }

    /// <summary>
    /// Fresh status for every player: full fitness, middling morale give or take one, in decline
    /// once past his peak, and the best CONST_NUM_FIRST_TEAM_PLAYERS of each squad in the first team.
    /// </summary>
    public static void InitPlayerProfiles()
    {
        int declineAge = Constants.CONST_POTENTIAL_RATING_ALLOCATION_MAX_AGE + Constants.CONST_TRANSFERS_PLAYER_JUST_PAST_PEAK_NUM_YEARS;
        foreach (PlayerData player in Game.instance.g_PlayerData.Values)
        {
            player.StatusInfo = new PlayerStatusInfo();
            player.StatusInfo.morale += Game.instance.Random.GetRand(-1, 1);
            player.InDecline = GetAge(player.PlayerDataID) > declineAge;
        }
        foreach (int clubId in Game.instance.g_ClubPlayer.Keys)
        {
            List<int> squad = ClubPlayer.GetPlayers(clubId);
            squad.Sort(CustomSort.SortByRatingDesc);
            for (int i = 0; i < squad.Count && i < Constants.CONST_NUM_FIRST_TEAM_PLAYERS; i++)
            {
                GetStatus(squad[i]).firstTeam = true;
            }
        }
    }
}
