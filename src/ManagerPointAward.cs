/// <summary>
/// Pairs a reason text key with a number of manager points.
/// </summary>
public class ManagerPointAward
{
    public string ReasonTextKey;
    public int ManagerPoints;
}
