using System;
using System.Collections.Generic;

/// <summary>
/// A completed move in Game.instance.g_transferhistory: the players who went from ClubIDOld to
/// ClubIDNew on Date for Amount (a fee, or one of the negative CONST_TRANSFER_*_AMOUNT markers;
/// a loan ends on LoanEndDate).
/// </summary>
[Serializable]
public class Transfer
{
    public int ClubIDOld;
    public int ClubIDNew;
    public List<int> PlayersIn = new List<int>();
    public DateTime Date;
    public long Amount;
    public DateTime LoanEndDate;
}
