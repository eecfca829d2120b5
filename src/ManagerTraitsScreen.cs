using UnityEngine;

/// <summary>
/// The manager's progression (the top bar's level star): his level and manager points, then each
/// level with the points that reach it and its reward. As Game.AddManagerPoints counts them, level
/// n is reached with CONST_MANAGER_LEVEL_POINTS[n - 1] points at level n - 1 and brings
/// CONST_MANAGER_LEVEL_REWARDS[n].
/// </summary>
public class ManagerTraitsScreen : MonoBehaviour
{
    public void DrawManagerTraitsScreen()
    {
        Game game = Game.instance;
        int[] points = Constants.CONST_MANAGER_LEVEL_POINTS;
        UIRows.SetText(transform, "Name", ManagerData.GetName(0));
        UIRows.SetText(transform, "Level", Translation.GetText("level") + " " + game.ManagerLevel);
        UIRows.SetText(transform, "Points", Translation.GetText("points") + ": "
            + (game.ManagerLevel < points.Length ? Helpers.GetManagerLevelProgressText(game.ManagerPoints, game.ManagerLevel) : Translation.GetText("maximum")));

        Transform list = transform.Find("Levels");
        UIRows.HideRows(list);
        for (int level = 1; level <= points.Length; level++)
        {
            Transform row = UIRows.ShowRow(list, "Level" + level);
            UIRows.SetText(row, "Level", Translation.GetText("level") + " " + level);
            UIRows.SetText(row, "Points", points[level - 1] + " " + Translation.GetText("xp"));
            UIRows.SetText(row, "Reward", GetRewardText(level));
            UIRows.SetText(row, "State", level == game.ManagerLevel ? Translation.GetText("level-current")
                : level < game.ManagerLevel ? Translation.GetText("level-reached") : string.Empty);
        }
    }

    private static string GetRewardText(int level)
    {
        ManagerLevelReward reward;
        if (!Constants.CONST_MANAGER_LEVEL_REWARDS.TryGetValue(level, out reward))
        {
            return string.Empty;
        }
        string text = "+" + reward.ClubPoints + " " + Translation.GetText("club-points");
        int cash = Helpers.GetManagerLevelCashReward(level, Club.GetClubsLeagueReputation(Game.GetCurrentUserClubID()));
        if (cash > 0)
        {
            text += ", +" + Helpers.GetValueText(cash, true);
        }
        return text;
    }
}
