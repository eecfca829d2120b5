using System;

/// <summary>
/// An association taking part in a continental competition and how many clubs it enters.
/// </summary>
[Serializable]
public class ContinentalCompAssocInfo
{
    public int associd;
    public int minteams;
}
