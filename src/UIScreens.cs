/// <summary>
/// Gives the screen identifiers held in Constants a second set of names for menu code, such as
/// InGameMenu for the club overview screen and CompetitionsMenu for the league tables screen.
/// Because each member is a const, every Constants member it names must itself be a compile-time
/// constant. Two members may share a value, and nothing here checks the identifiers against one
/// another.
/// </summary>
public static class UIScreens
{
    public const int InGameMenu = Constants.CLUB_OVERVIEW_SCREEN;
    public const int SquadMenu = Constants.SQUAD_SCREEN;
    public const int FacilitiesMenu = Constants.FACILITIES_OVERVIEW_SCREEN;
    public const int CompetitionsMenu = Constants.LEAGUE_TABLES_SCREEN;
    public const int TransferMenu = Constants.TRANSFER_SCREEN;
    public const int ShopScreen = Constants.SHOP_SCREEN;
    public const int CommunityScreen = Constants.COMMUNITY_SCREEN;
    public const int PlayerSearchScreen = Constants.SEARCH_SCREEN;
    public const int PlayerWorldSearchScreen = Constants.WORLD_SCREEN;
    public const int ClubSearchScreen = Constants.CLUB_SEARCH_SCREEN;
    public const int Tactics = Constants.TACTICS_SCREEN;
    public const int FixturesList = Constants.SCHEDULE_SCREEN;
    public const int Finance = Constants.FINANACE_SCREEN;
    public const int ClubTransfers = Constants.CLUB_TRANSFERS_SCREEN;
    public const int ManagerScreen = Constants.MANAGER_SCREEN;
    public const int TrainingScreen = Constants.TRAINING_SCREEN;
    public const int ScoutFacilityScreen = Constants.SCOUT_SCREEN;
    public const int YouthStadiumScreen = Constants.YOUTH_SCREEN;
    public const int StadiumScreen = Constants.STADIUM_SCREEN;
}
