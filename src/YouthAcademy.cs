using System;
using System.Collections.Generic;

/// <summary>
/// The managed club's youth academy: now and then a youngster is promoted into the squad; the
/// academy facilities make it more often, choose his position and raise his potential.
/// </summary>
public static class YouthAcademy
{
    public const int YOUTH_AGE = 16;
    public const int INTAKE_CHANCE_PERCENT = 30;
    public const int INTAKE_CHANCE_PER_LEVEL = 10;

    private static readonly int[] POSITION_MASKS = { 1, 14, 8176, 57344 };
    private static readonly int[] POSITION_SPECIALISTS =
    {
        Constants.CONST_FACILITY_YOUTH_ACADEMY_POSITION_SPECIALIST_GK,
        Constants.CONST_FACILITY_YOUTH_ACADEMY_POSITION_SPECIALIST_D,
        Constants.CONST_FACILITY_YOUTH_ACADEMY_POSITION_SPECIALIST_M,
        Constants.CONST_FACILITY_YOUTH_ACADEMY_POSITION_SPECIALIST_A
    };

    /// <summary>
    /// On the first of the month the academy may promote a youngster: INTAKE_CHANCE_PERCENT plus
    /// INTAKE_CHANCE_PER_LEVEL for each level of the academy network and size. His position is
    /// drawn with one share for each position plus one for each specialist level; he is made from
    /// a player of the club's country in that position, with a potential point for each level of
    /// the potential player upgrade. A full squad takes nobody, and the manager is told either way.
    /// </summary>
    public static void Process()
    {
        Game game = Game.instance;
        int clubId = Game.GetCurrentUserClubID();
        if (clubId == 0 || game.CurrentDate.Day != 1)
        {
            return;
        }
        int chance = INTAKE_CHANCE_PERCENT + INTAKE_CHANCE_PER_LEVEL * (Facilities.GetLevel(Constants.CONST_FACILITY_YOUTH_ACADEMY_ACADEMY_NETWORK) + Facilities.GetLevel(Constants.CONST_FACILITY_YOUTH_ACADEMY_ACADEMY_SIZE));
        if (game.Random.GetRand(99) >= chance)
        {
            return;
        }
        if (ClubPlayer.GetPlayers(clubId).Count >= Constants.CONST_MAX_SQUADSIZE)
        {
            Messages.Add(Constants.CONST_MESSAGE_TYPE_NO_YOUTH_PLAYERS_SQUAD_FULL);
            return;
        }

        int shares = 0;
        foreach (int specialist in POSITION_SPECIALISTS)
        {
            shares += 1 + Facilities.GetLevel(specialist);
        }
        int draw = game.Random.GetRand(shares - 1);
        int position = 0;
        while (draw >= 1 + Facilities.GetLevel(POSITION_SPECIALISTS[position]))
        {
            draw -= 1 + Facilities.GetLevel(POSITION_SPECIALISTS[position]);
            position++;
        }

        int country = Club.GetCountryDataID(clubId);
        List<int> templates = new List<int>();
        foreach (PlayerData player in game.g_PlayerData.Values)
        {
            if ((player.Position & POSITION_MASKS[position]) != 0 && (player.CountryDataID == country || templates.Count == 0))
            {
                templates.Add(player.PlayerDataID);
            }
        }
        if (templates.Count == 0)
        {
            return;
        }
        int youthId = Player.CreateRespawn(templates[game.Random.GetRand(templates.Count - 1)], YOUTH_AGE, clubId);
        if (youthId == 0)
        {
            return;
        }
        PlayerData youth = game.g_PlayerData[youthId];
        youth.Status = Constants.CONST_PLAYER_DATA_STATUS_RESPAWNED_AS_YOUTH;
        youth.GeneratedPotential = Math.Min(Constants.CONST_PLAYER_MAX_RATING, Math.Max(youth.Rating, youth.GeneratedPotential) + Facilities.GetLevel(Constants.CONST_FACILITY_YOUTH_ACADEMY_POTENTIAL_PLAYER));
        game.g_PromotedYouthPlayers.Add(youthId);
        game.g_NewPromotedYouthPlayers++;
        Messages.Add(Constants.CONST_MESSAGE_TYPE_PLAYER_YOUTH_PROMOTION, youthId);
    }

    public static int GetNumUnviewedYouthPlayers()
    {
        return Game.instance.g_NewPromotedYouthPlayers;
    }

    public static void ClearYouthPlayersList()
    {
        Game game = Game.instance;
        game.g_PromotedYouthPlayers.Clear();
        game.g_RequiredYouthPlayer.Clear();
        game.g_NewPromotedYouthPlayers = 0;
    }
}
