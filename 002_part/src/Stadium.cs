using System;

public static class Stadium
{
    public const int NUM_STANDS = 4;
    public const int NUM_PIECES = 8;
    public const int MAX_PIECE_LEVEL = 5;
    public const int SEATS_PER_LEVEL = 5000;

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
}
