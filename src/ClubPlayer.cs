/*
 * Keeps a club's squad as an array whose first NumPlys slots hold player ids, plus static helpers
 * that find squads by club id. Adding appends an id and grows the array when it is full. Removing
 * shifts later ids left so the live ids stay packed with no gaps. Reads use the international
 * game's squads while one exists, but removal and rating clamping use the main game's squads.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A club's squad: the first NumPlys entries of players are the club's player ids.
/// </summary>
[Serializable]
public class ClubPlayer
{
    public int[] players = new int[Constants.CONST_MAX_SQUADSIZE];
    public int NumPlys;

    public void AddPlayerNonStatic(int clubId, int playerId, DateTime date)
    {
        // A full array of n slots becomes 2n, so NumPlys can grow past CONST_MAX_SQUADSIZE.
        if (NumPlys == players.Length)
        {
            Array.Resize(ref players, players.Length * 2);
        }
        players[NumPlys] = playerId;
        NumPlys++;
    }

    public List<int> GetPlayersNonStatic()
    {
        // Copies only the live prefix, so the caller can change the list without changing the
        // squad.
        List<int> list = new List<int>(NumPlys);
        for (int i = 0; i < NumPlys; i++)
        {
            list.Add(players[i]);
        }
        return list;
    }

    /// <summary>
    /// The club's players; while the international tournament runs, the national team's.
    /// </summary>
    public static List<int> GetPlayers(int clubId)
    {
        ClubPlayer clubPlayer;
        Dictionary<int, ClubPlayer> squads = InternationalGame.Instance != null ? InternationalGame.Instance.g_ClubPlayer : Game.instance.g_ClubPlayer;
        if (squads.TryGetValue(clubId, out clubPlayer))
        {
            return clubPlayer.GetPlayersNonStatic();
        }
        return new List<int>();
    }

    public static void RemovePlayer(int clubId, int playerId)
    {
        ClubPlayer clubPlayer;
        if (!Game.instance.g_ClubPlayer.TryGetValue(clubId, out clubPlayer))
        {
            return;
        }
        // Searches only the first NumPlys slots; if an id appears twice, only its first occurrence
        // is removed.
        int index = Array.IndexOf(clubPlayer.players, playerId, 0, clubPlayer.NumPlys);
        if (index == -1)
        {
            return;
        }
        // Example: ids [5,8,9] with 8 at index 1 become [5,9,9]. The count then drops to 2 and
        // slot 2 is zeroed.
        Array.Copy(clubPlayer.players, index + 1, clubPlayer.players, index, clubPlayer.NumPlys - index - 1);
        clubPlayer.NumPlys--;
        clubPlayer.players[clubPlayer.NumPlys] = 0;
    }

    /// <summary>
    /// Keeps every squad player's rating within CONST_PLAYER_MIN_RATING and CONST_PLAYER_MAX_RATING
    /// and drops the ratings cached from before.
    /// </summary>
    public static void RefreshRatings()
    {
        foreach (ClubPlayer clubPlayer in Game.instance.g_ClubPlayer.Values)
        {
            for (int i = 0; i < clubPlayer.NumPlys; i++)
            {
                PlayerData player;
                if (Game.instance.g_PlayerData.TryGetValue(clubPlayer.players[i], out player))
                {
                    player.Rating = Math.Max(Constants.CONST_PLAYER_MIN_RATING, Math.Min(Constants.CONST_PLAYER_MAX_RATING, player.Rating));
                }
            }
        }
        // Runs after clamping so that cached ratings are rebuilt from the clamped values.
        Helpers.ClearPlayerRatingCache();
    }
}
