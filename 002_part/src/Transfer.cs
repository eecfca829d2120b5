using System;
using System.Collections.Generic;

[Serializable]
public class Transfer
{
    public int ClubIDNew;
    public List<int> PlayersIn = new List<int>();
}
