using System;

public static class Stadium
{
    public const int NUM_STANDS = 4;
    public const int NUM_PIECES = 8;
    public const int MAX_PIECE_LEVEL = 5;
    public const int SEATS_PER_LEVEL = 5000;
    public const int BUILD_COST_PER_SEAT = 1000;
    public const int BUILD_DAYS_PER_THOUSAND_SEATS = 7;

    public static int yourGrassCut;

    /// <summary>
    /// The managed club's stadium pieces.
    /// </summary>
    public static StadiumPiece[] yourStadium
    {
        get
        {
            return Game.instance.g_StadiumPieces;
        }
    }

    /// <summary>
    /// The pieces of a club's stadium (the managed club's for -1) built from its capacity: a fifth
    /// to each stand, a twentieth to each corner, one level per SEATS_PER_LEVEL seats of a stand.
    /// For the managed club with reset, its building work and added seats are cleared and the
    /// pieces become its stadium.
    /// </summary>
    public static StadiumPiece[] SetupStadium(int clubId, bool reset)
    {
        bool managed = clubId == -1;
        if (managed)
        {
            clubId = Game.GetCurrentUserClubID();
        }

        int capacity = StadiumData.GetSize(Club.GetStadiumDataID(clubId));
        StadiumPiece[] pieces = new StadiumPiece[NUM_PIECES];
        for (int i = 0; i < NUM_PIECES; i++)
        {
            pieces[i] = new StadiumPiece();
            pieces[i].seats = i < NUM_STANDS ? capacity / 5 : capacity / 20;
            pieces[i].level = Math.Max(1, Math.Min(MAX_PIECE_LEVEL, 1 + (capacity / 5) / SEATS_PER_LEVEL));
        }

        if (managed && reset)
        {
            Game game = Game.instance;
            game.g_StadiumUpgradeInProgress = false;
            game.g_StadiumPieceConstructionFinish = DateTime.MinValue;
            game.g_AddedStadiumSeats = 0;
            game.g_BuildingSeats = 0;
            yourGrassCut = 0;
            game.g_StadiumPieces = pieces;
        }
        return pieces;
    }

    /// <summary>
    /// The seats a build adds to a piece: a level of a stand (SEATS_PER_LEVEL), a quarter of that
    /// for a corner, as SetupStadium shares the capacity.
    /// </summary>
    public static int GetBuildSeats(int piece)
    {
        return piece < NUM_STANDS ? SEATS_PER_LEVEL : SEATS_PER_LEVEL / 4;
    }

    public static int GetBuildCost(int piece)
    {
        return GetBuildSeats(piece) * BUILD_COST_PER_SEAT;
    }

    public static DateTime GetBuildFinish(int piece)
    {
        return Game.instance.CurrentDate.Date.AddDays(GetBuildSeats(piece) * BUILD_DAYS_PER_THOUSAND_SEATS / 1000);
    }

    /// <summary>
    /// A piece can be built on while no building work is in progress and it is below the top level.
    /// </summary>
    public static bool CanBuild(int piece)
    {
        return !Game.instance.g_StadiumUpgradeInProgress && yourStadium[piece].level < MAX_PIECE_LEVEL;
    }

    /// <summary>
    /// Starts building a level of the piece: its cost is taken from the balance and put on the
    /// balance sheet's ground maintenance, the piece is under construction with its new seats and
    /// level, and Game.Continue opens the seats (g_BuildingSeats) on the finish date. False, and
    /// nothing done, when it cannot be built or the balance is short of its cost.
    /// </summary>
    public static bool StartBuild(int piece)
    {
        Game game = Game.instance;
        ManagedClub club = game.ManagedClub[game.g_currUser];
        int cost = GetBuildCost(piece);
        if (!CanBuild(piece) || club.Balance < cost)
        {
            return false;
        }
        club.Balance -= cost;
        club.BalanceSheet[club.CurrentBalanceSheet].GroundMaintenance += cost;
        StadiumPiece stadiumPiece = yourStadium[piece];
        stadiumPiece.seats += GetBuildSeats(piece);
        stadiumPiece.level++;
        stadiumPiece.underConstruction = true;
        game.g_BuildingSeats += GetBuildSeats(piece);
        game.g_StadiumPieceConstructionFinish = GetBuildFinish(piece);
        game.g_StadiumUpgradeInProgress = true;
        return true;
    }
}
