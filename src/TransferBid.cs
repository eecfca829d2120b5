using System;

/// <summary>
/// A bid by clubID to sign id (a member of staff in Game.g_stafftransferbids, status one of the
/// CONST_STAFFTRANSFER_* states; or a player in Transfers.bids, status one of the CONST_TRANSFER_*
/// states) for amount, made on date.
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
