using System;
using UnityEngine;

public class FinanceScreen : MonoBehaviour
{
    public void drawFinanceScreen()
    {
        throw new NotImplementedException();
    }
}
