/*
 * Refreshes the loading spinner's text; the date argument is not used.
 */
using System;

public static class AppInterface
{
    public static void UpdateSpinnerDate(DateTime date)
    {
        UI.GetInstance().UpdateLoadingSpinnerText();
    }
}
