using System;

[Serializable]
public class PlayerRespawnProfile
{
    public int firstRespawnPlayerId;

    public void FillRespawnProfile()
    {
        throw new NotImplementedException();
    }
}
