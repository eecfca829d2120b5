using System;
using System.Collections.Generic;

/// <summary>
/// The managed club's medical work.
/// </summary>
public static class Physio
{
    public const int RECOVERED_FITNESS = 80;

    /// <summary>
    /// Each morning the physios treat the managed club's injured players: a day comes off an
    /// injury with a chance of the physios' level out of 20 (the medical centres raise it), and a
    /// treated player whose injury has ended today is fit again. Injuries over for a month are
    /// dropped from the records. Nothing here needs the user, so it never stops the clock.
    /// </summary>
    public static bool Process()
    {
        Game game = Game.instance;
        InjuredPlayers injured = game.g_injuredPlayers;
        if (injured == null)
        {
            return false;
        }
        DateTime now = game.CurrentDate;
        int clubId = Game.GetCurrentUserClubID();
        double chance = GetPhysioLevel() * Facilities.GetFacilityBoost(Constants.CONST_FACILITY_STADIUM_MEDICAL_CENTRE) * Facilities.GetFacilityBoost(Constants.CONST_FACILITY_STADIUM_ADVANCED_MEDICAL_CENTRE) / Staff.MAX_ATTRIBUTE;
        foreach (int playerId in new List<int>(injured.InjuryEnd.Keys))
        {
            List<DateTime> starts = injured.InjuryStart[playerId].List;
            List<DateTime> ends = injured.InjuryEnd[playerId].List;
            List<int> types = injured.InjuryType[playerId].List;
            bool managed = Player.GetClubID(playerId) == clubId && clubId != 0;
            for (int i = ends.Count - 1; i >= 0; i--)
            {
                if (managed && starts[i] <= now && ends[i] > now)
                {
                    if (game.Random.GetRand(99) < chance * 100)
                    {
                        ends[i] = ends[i].AddDays(-1);
                    }
                    if (ends[i] <= now)
                    {
                        Player.GetStatus(playerId).fitness = Math.Max(Player.GetStatus(playerId).fitness, RECOVERED_FITNESS);
                    }
                }
                if (ends[i] < now.AddDays(-30))
                {
                    starts.RemoveAt(i);
                    ends.RemoveAt(i);
                    if (i < types.Count)
                    {
                        types.RemoveAt(i);
                    }
                }
            }
            if (ends.Count == 0)
            {
                injured.InjuryStart.Remove(playerId);
                injured.InjuryEnd.Remove(playerId);
                injured.InjuryType.Remove(playerId);
            }
        }
        return false;
    }

    /// <summary>
    /// The average physiotherapy attributes (1 to 20) of the managed club's physios; 1 without any.
    /// </summary>
    public static int GetPhysioLevel()
    {
        int total = 0;
        int count = 0;
        int offset, num;
        Staff.GetAttributeRange(Constants.CONST_STAFF_TYPE_PHYSIO, out offset, out num);
        foreach (Staff staff in Game.instance.g_staffdata.Values)
        {
            if (staff.hired && staff.type == Constants.CONST_STAFF_TYPE_PHYSIO)
            {
                for (int i = offset; i < offset + num; i++)
                {
                    total += Game.instance.g_staffdata_attributes[staff.id][i];
                    count++;
                }
            }
        }
        return count == 0 ? Staff.MIN_ATTRIBUTE : total / count;
    }
}
