using System;
using System.Collections.Generic;

/// <summary>
/// A member of staff, kept in Game.instance.g_staffdata by id with his attributes (1 to 20,
/// indexed by the CONST_STAFF_ATTRIBUTE_* constants) in g_staffdata_attributes. hired is true for
/// the managed club's staff; the others are free to hire.
/// </summary>
[Serializable]
public class Staff
{
    public const int MIN_ATTRIBUTE = 1;
    public const int MAX_ATTRIBUTE = 20;
    public const int NUM_UNATTACHED_PER_TYPE = 5;

    public int id;
    public int type;
    public string forename = string.Empty;
    public string surname = string.Empty;
    public int wage;
    public bool hired;

    /// <summary>
    /// New staff for a new career, the scouts already made by Scout.Init kept: the managed club's
    /// assistant manager and the fewest coaches and physios allowed, then a few of each type to
    /// hire. Attributes of the club's own staff follow the squad's rating.
    /// </summary>
    public static void GenerateStaff()
    {
        Game game = Game.instance;
        foreach (int staffId in new List<int>(game.g_staffdata.Keys))
        {
            if (!game.g_Scouts.ContainsKey(staffId))
            {
                game.g_staffdata.Remove(staffId);
                game.g_staffdata_attributes.Remove(staffId);
            }
        }
        game.g_stafftransferbids.Clear();
        game.staffcreationqueue = new List<int>();

        int level = GetClubStaffLevel();
        CreateStaff(Constants.CONST_STAFF_TYPE_ASSISTANT_MANAGER, level, true);
        for (int i = 0; i < Constants.CONST_STAFF_MIN_COACHES; i++)
        {
            CreateStaff(Constants.CONST_STAFF_TYPE_COACH, level, true);
        }
        for (int i = 0; i < Constants.CONST_STAFF_MIN_PHYSIOS; i++)
        {
            CreateStaff(Constants.CONST_STAFF_TYPE_PHYSIO, level, true);
        }

        int[] types = { Constants.CONST_STAFF_TYPE_ASSISTANT_MANAGER, Constants.CONST_STAFF_TYPE_COACH, Constants.CONST_STAFF_TYPE_SCOUT, Constants.CONST_STAFF_TYPE_PHYSIO };
        foreach (int type in types)
        {
            for (int i = 0; i < NUM_UNATTACHED_PER_TYPE; i++)
            {
                CreateStaff(type, game.Random.GetRand(MIN_ATTRIBUTE + 2, MAX_ATTRIBUTE - 2), false);
            }
        }
    }

    /// <summary>
    /// The managed club's staff level (1 to 20) from its squad rating: 60 gives 5, 90 gives 20.
    /// </summary>
    public static int GetClubStaffLevel()
    {
        int rating = Helpers.getClubPlayersRating(ManagerData.GetClubID(0));
        return Math.Max(MIN_ATTRIBUTE, Math.Min(MAX_ATTRIBUTE, (rating - 50) / 2));
    }

    /// <summary>
    /// Adds a member of staff of this type with a name made from the name pack's players, his own
    /// attributes around level (the others low) and a wage by level; returns his id.
    /// </summary>
    public static int CreateStaff(int type, int level, bool hired)
    {
        Game game = Game.instance;
        Staff staff = new Staff();
        staff.id = ++game.g_staffdata_nextstaffid;
        staff.type = type;
        staff.hired = hired;
        List<PlayerData> names = new List<PlayerData>(game.g_PlayerData.Values);
        if (names.Count > 0)
        {
            staff.forename = names[game.Random.GetRand(names.Count - 1)].Forename;
            staff.surname = names[game.Random.GetRand(names.Count - 1)].Surname;
        }

        int offset = 0;
        int count = 0;
        GetAttributeRange(type, out offset, out count);
        ArrayInt attributes = new ArrayInt(Constants.CONST_STAFF_NUM_ATTRIBUTES);
        for (int i = 0; i < Constants.CONST_STAFF_NUM_ATTRIBUTES; i++)
        {
            int value = i >= offset && i < offset + count ? level + game.Random.GetRand(-2, 2) : game.Random.GetRand(MIN_ATTRIBUTE, level / 2 + 1);
            attributes[i] = Math.Max(MIN_ATTRIBUTE, Math.Min(MAX_ATTRIBUTE, value));
        }
        staff.wage = 500 * level;

        game.g_staffdata[staff.id] = staff;
        game.g_staffdata_attributes[staff.id] = attributes;
        return staff.id;
    }

    /// <summary>
    /// The attributes that make a member of staff of this type: coaching for coaches and the
    /// assistant manager, judging for scouts, physiotherapy for physios.
    /// </summary>
    public static void GetAttributeRange(int type, out int offset, out int count)
    {
        if (type == Constants.CONST_STAFF_TYPE_SCOUT)
        {
            offset = Constants.CONST_STAFF_SCOUTING_ATTRIBUTE_OFFSET;
            count = Constants.CONST_STAFF_NUM_SCOUTING_ATTRIBUTES;
        }
        else if (type == Constants.CONST_STAFF_TYPE_PHYSIO)
        {
            offset = Constants.CONST_STAFF_PHYSIO_ATTRIBUTE_OFFSET;
            count = Constants.CONST_STAFF_NUM_PHYSIO_ATTRIBUTES;
        }
        else
        {
            offset = Constants.CONST_STAFF_COACHING_ATTRIBUTE_OFFSET;
            count = Constants.CONST_STAFF_NUM_COACHING_ATTRIBUTES;
        }
    }

    public static string GetName(int staffId)
    {
        Staff staff;
        if (!Game.instance.g_staffdata.TryGetValue(staffId, out staff))
        {
            return string.Empty;
        }
        return (staff.forename + " " + staff.surname).Trim();
    }

    /// <summary>
    /// The day's staff business: bids made a day or more ago are settled (a member of staff joins
    /// a club whose level is no more than five below his own when the balance covers the fee; the
    /// free pool gets a new member of his type in his place), and the queued free staff are made.
    /// True when a bid was settled.
    /// </summary>
    public static bool ProcessTransfers()
    {
        Game game = Game.instance;
        bool settled = false;
        ManagedClub managedClub = game.ManagedClub[game.g_currUser];
        if (game.staffcreationqueue == null)
        {
            game.staffcreationqueue = new List<int>();
        }
        foreach (TransferBid bid in new List<TransferBid>(game.g_stafftransferbids))
        {
            Staff staff;
            if (bid.status != Constants.CONST_STAFFTRANSFER_UNPROCESSED || bid.date > game.CurrentDate.AddDays(-1))
            {
                continue;
            }
            if (!game.g_staffdata.TryGetValue(bid.id, out staff) || staff.hired)
            {
                bid.status = Constants.CONST_STAFFTRANSFER_PROCESSED_BID_CANCELLED;
            }
            else if (managedClub.Balance < bid.amount)
            {
                bid.status = Constants.CONST_STAFFTRANSFER_PROCESSED_INSUFFICIENT_FUNDS;
            }
            else if (GetLevel(staff.id) > GetClubStaffLevel() + 5)
            {
                bid.status = Constants.CONST_STAFFTRANSFER_PROCESSED_REJECTED_CLUB_RATING;
            }
            else
            {
                staff.hired = true;
                managedClub.Balance -= bid.amount;
                managedClub.BalanceSheet[managedClub.CurrentBalanceSheet].StaffWages += bid.amount;
                game.staffcreationqueue.Add(staff.type);
                bid.status = Constants.CONST_STAFFTRANSFER_PROCESSED_FINALISED;
            }
            game.g_stafftransferbids.Remove(bid);
            settled = true;
        }
        foreach (int type in game.staffcreationqueue)
        {
            CreateStaff(type, game.Random.GetRand(MIN_ATTRIBUTE + 2, MAX_ATTRIBUTE - 2), false);
        }
        game.staffcreationqueue.Clear();
        return settled;
    }

    /// <summary>
    /// A member of staff's level: the average of the attributes of his type.
    /// </summary>
    public static int GetLevel(int staffId)
    {
        int offset, count;
        GetAttributeRange(Game.instance.g_staffdata[staffId].type, out offset, out count);
        int total = 0;
        for (int i = offset; i < offset + count; i++)
        {
            total += Game.instance.g_staffdata_attributes[staffId][i];
        }
        return total / count;
    }
}
