/*
 * Loads the two placeholder sprites and, for each country with a code, a sprite from Flags/ named
 * by that code, cached by the code. LoadCountryFlags must run after the country data is loaded.
 * GetCountryFlag then returns null for a null code, an unknown code, or a flag that failed to
 * load.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ImageController
{
    public static Sprite MissingClubImage;
    public static Sprite MissingPlayerImage;

    private static Dictionary<string, Sprite> countryFlags = new Dictionary<string, Sprite>();

    public static void LoadCountryFlags()
    {
        MissingClubImage = Resources.Load<Sprite>("noimagefoundclub");
        MissingPlayerImage = Resources.Load<Sprite>("noimagefoundplayer");

        countryFlags.Clear();
        foreach (int countryID in Game.instance.g_CountryData.Keys)
        {
            string code = CountryData.GetCode(countryID);
            if (!string.IsNullOrEmpty(code))
            {
                countryFlags[code] = Resources.Load<Sprite>("Flags/" + code);
            }
        }
    }

    public static Sprite GetCountryFlag(string countryCode)
    {
        Sprite flag;
        if (countryCode != null && countryFlags.TryGetValue(countryCode, out flag))
        {
            return flag;
        }
        return null;
    }
}
