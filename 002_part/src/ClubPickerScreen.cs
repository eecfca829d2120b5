using System;
using System.Collections;
using UnityEngine;

public class ClubPickerScreen : MonoBehaviour
{
    public void DrawCountryList()
    {
        throw new NotImplementedException();
    }

    public IEnumerator GrabImagesThenShowClubPicker(int leagueID, int countryID, bool fromMainMenu)
    {
        throw new NotImplementedException();
    }
}
