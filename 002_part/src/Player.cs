using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Player
{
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

    public static Color GetPositionColour(int playerId)
    {
        throw new NotImplementedException();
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

    public static long GetValue(int playerId, bool forceRecalculate = false, DateTime date = default(DateTime))
    {
        throw new NotImplementedException();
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

    public static bool Process()
    {
        throw new NotImplementedException();
    }

    public static void ProcessMorale()
    {
        throw new NotImplementedException();
    }

    public static void ProcessRatingChanges()
    {
        throw new NotImplementedException();
    }

    public static void RetireAssoc(int associationId, List<int> playersToRespawn)
    {
        throw new NotImplementedException();
    }

    public static void Respawn(List<int> playersToRespawn)
    {
        throw new NotImplementedException();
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
