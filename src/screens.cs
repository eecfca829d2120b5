/// <summary>
/// Holds the Constants search screen identifier under the name PLAYERSEARCH.
/// </summary>
public static class screens
{
    public const int PLAYERSEARCH = Constants.SEARCH_SCREEN;
}
