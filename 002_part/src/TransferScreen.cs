using System;
using UnityEngine;

public class TransferScreen : MonoBehaviour
{
    public enum ScreenTypes
    {
        AllTransfers,
        TransferList,
        LoanList,
        ShortList,
        FreeTransferList
    }

    public void drawScreen(ScreenTypes screenType)
    {
        throw new NotImplementedException();
    }
}
