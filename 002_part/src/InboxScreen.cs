using System;
using UnityEngine;

public class InboxScreen : MonoBehaviour
{
    public void DrawInbox()
    {
        throw new NotImplementedException();
    }

    public void DrawInboxScreen()
    {
        throw new NotImplementedException();
    }
}
