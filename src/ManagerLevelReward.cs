/// <summary>
/// Holds a level's reward as two plain integers: club points and cash.
/// </summary>
public class ManagerLevelReward
{
    public int ClubPoints;
    public int Cash;
}
