using System;

[Serializable]
public class StadiumPiece
{
    public bool underConstruction;
}
