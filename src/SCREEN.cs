/// <summary>
/// Gives the tactics screen id from Constants the name YOUR_TACTICS.
/// </summary>
public static class SCREEN
{
    public const int YOUR_TACTICS = Constants.TACTICS_SCREEN;
}
