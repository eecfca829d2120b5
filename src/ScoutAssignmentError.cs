/// <summary>
/// Why a scout could not be sent to watch a player.
/// </summary>
public enum ScoutAssignmentError
{
    ScoutUnavailable,
    InvalidPlayer,
    PlayerCountryLocked
}
