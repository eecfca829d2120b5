using System;

/// <summary>
/// A bid by clubID to sign id (a member of staff in Game.g_stafftransferbids) for amount, made on
/// date; status is one of the CONST_STAFFTRANSFER_* states.
/// </summary>
[Serializable]
public class TransferBid
{
    public int id;
    public int clubID;
    public long amount;
    public DateTime date;
    public int status = Constants.CONST_STAFFTRANSFER_UNPROCESSED;
}
