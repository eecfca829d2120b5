using System;
using System.Collections.Generic;

/// <summary>
/// One answer the user can give to a random-event question: its text key and the reactions it
/// triggers.
/// </summary>
[Serializable]
public class RandEvResponse
{
    public string stringID;
    public List<int> reactions;

    public RandEvResponse(string stringID, List<int> reactions)
    {
        this.stringID = stringID;
        this.reactions = reactions;
    }
}
