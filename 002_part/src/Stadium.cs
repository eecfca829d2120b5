using System;

public static class Stadium
{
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

    public static StadiumPiece[] SetupStadium(int clubId, bool reset)
    {
        throw new NotImplementedException();
    }
}
