/*
 * Serializable record of one player's injury, giving its length and type code.
 */
using System;

[Serializable]
public class Injury
{
    public int playerid;
    public int length;
    public int type;
}
