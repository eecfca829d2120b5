using System;

/// <summary>
/// Where the generated players begin: ids from firstRespawnPlayerId on were made by the Generator,
/// whose name search only reads the players below it.
/// </summary>
[Serializable]
public class PlayerRespawnProfile
{
    public int firstRespawnPlayerId;

    /// <summary>
    /// Before the first respawn, the first generated id is the next free one.
    /// </summary>
    public void FillRespawnProfile()
    {
        if (firstRespawnPlayerId == 0)
        {
            firstRespawnPlayerId = Game.instance.g_PlayerData_NextPlayerID;
        }
    }
}
