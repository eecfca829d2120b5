using System;

/// <summary>
/// The transfer market. Its state lives in the single instance, which the save keeps in
/// Game.transferInstance.
/// </summary>
[Serializable]
public class Transfers
{
    public static Transfers instance;

    public static Transfers GetInstance()
    {
        return instance;
    }

    public static void initialise(DateTime date, int countryID, bool loading)
    {
        throw new NotImplementedException();
    }

    public static void ResetTransferData()
    {
        throw new NotImplementedException();
    }

    public static bool Process()
    {
        throw new NotImplementedException();
    }

    public static void SetupPreGameLoans()
    {
        throw new NotImplementedException();
    }

    public static void SendTransferWindowInfoMessages(int countryID)
    {
        throw new NotImplementedException();
    }

    public static void SendPlayerRetirementWarningMessages()
    {
        throw new NotImplementedException();
    }

    public static DateTime GetMidSeasonTransferWindowDate(DateTime date, short associationID)
    {
        throw new NotImplementedException();
    }

    public static bool TransferWindowClosesToday(int associationID)
    {
        throw new NotImplementedException();
    }

    public static bool IsPlayerOnTransferList(int playerID, bool checkAll)
    {
        throw new NotImplementedException();
    }

    public static bool isPlayerOnLoanList(int playerID)
    {
        throw new NotImplementedException();
    }

    public static void RemoveFromTransferList(int playerID)
    {
        throw new NotImplementedException();
    }

    public static void removePlayerFromLoanList(int playerID)
    {
        throw new NotImplementedException();
    }

    public static void removeUnprocessedTransferBids(int playerID, int clubID)
    {
        throw new NotImplementedException();
    }

    public static void RemovePendingTransfersForClub(int clubID, bool managedClub)
    {
        throw new NotImplementedException();
    }

    public static int giveRespawnToManagedClub(int clubID, int positionMask)
    {
        throw new NotImplementedException();
    }

    public static int giveRespawnToClub(int clubID, int positionMask, int rating)
    {
        throw new NotImplementedException();
    }
}
