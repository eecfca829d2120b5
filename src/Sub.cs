using System;

/// <summary>
/// A substitution in a fixture: the player going off, the player coming on and the match minute.
/// </summary>
[Serializable]
public class Sub
{
    public int playerOff;
    public int playerOn;
    public int time;
}
