using System;

[Serializable]
public class GameEvent
{
    public int playerid;
}
