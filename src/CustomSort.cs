/// <summary>
/// Comparisons for List.Sort that put the highest first by comparing b against a: players by rating
/// on the current date, and clubs by value.
/// </summary>
public static class CustomSort
{
    public static int SortByRatingDesc(int playerA, int playerB)
    {
        return Player.GetRatingQuick(playerB, Game.instance.CurrentDate).CompareTo(Player.GetRatingQuick(playerA, Game.instance.CurrentDate));
    }

    public static int ClubSortByValue(League.ClubValue a, League.ClubValue b)
    {
        return b.Value.CompareTo(a.Value);
    }
}
