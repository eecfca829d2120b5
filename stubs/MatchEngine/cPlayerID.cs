// Stand-in for the match engine (plain replacement so the match scene runs headless).

/// <summary>
/// A player as the engine names him: his fixture player number and his side ("home"/"away").
/// </summary>
public class cPlayerID
{
    public int playerNum;
    public string team;
}
