/// <summary>
/// Scout assignment kinds, valued from Constants.
/// </summary>
public enum ScoutAssignmentTypes
{
    Player = Constants.CONST_SCOUT_ASSIGNMENT_TYPE_PLAYER,
    Club = Constants.CONST_SCOUT_ASSIGNMENT_TYPE_CLUB,
    Country = Constants.CONST_SCOUT_ASSIGNMENT_TYPE_COUNTRY
}
