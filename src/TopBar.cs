/*
 * Shows a club's name and logo in the top bar, either the current user's managed club or any club
 * by ID; the logo is loaded by a coroutine started on Game.instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBar : MonoBehaviour
{
    public void Init()
    {
        ShowManagedClub();
    }

    public void ShowManagedClub()
    {
        // Looks up the current user's managed club and draws it through the same path as any other
        // club.
        ShowUnmanagedClub(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
    }

    public void ShowUnmanagedClub(int clubID)
    {
        transform.Find("TeamName").GetComponent<Text>().text = Club.GetName(clubID);

        string logo = Game.instance.g_ClubData[clubID].LogoFilename;
        // Because the coroutine runs on Game.instance rather than on this bar, deactivating the
        // bar does not stop the logo load.
        Game.instance.StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logo), logo, transform.Find("ClubLogo/ClubLogo-Img").GetComponent<Image>(),
            Game.instance.cachedClubImages, Constants.CLUB_ASSET_FOLDER, Constants.CLUB_IMAGE_URL));
    }
}
