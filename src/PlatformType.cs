/// <summary>
/// Platform kinds the game can tell apart; only Mobile exists.
/// </summary>
public enum PlatformType
{
    Mobile
}
