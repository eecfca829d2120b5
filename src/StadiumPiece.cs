using System;

/// <summary>
/// One of the eight parts of the managed club's ground: the four stands (0 to 3) and the four
/// corners (4 to 7), with its seats and level (1 to Stadium.MAX_PIECE_LEVEL).
/// </summary>
[Serializable]
public class StadiumPiece
{
    public int seats;
    public int level;
    public bool underConstruction;
}
