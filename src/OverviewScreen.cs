/*
 * Fills the club overview panel with the club's name, league, league position and next unplayed
 * fixture, and, for the user's own club only, the inbox tab with its unread count and the balance.
 * DrawOverviewScreen turns id 0 into the user's club, writes the fixed texts, then passes the
 * fixture panel to DrawNextFixture, which searches the season schedule. UpdateFacilitiesBlobs
 * refreshes only the facilities tab's count and can be called separately.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverviewScreen : MonoBehaviour
{
    /// <summary>
    /// Club id 0 is the managed club. Only the managed club's balance is shown.
    /// </summary>
    public void DrawOverviewScreen(int clubID)
    {
        // This must be worked out before clubID is replaced below. Both 0 and the user's real club
        // id count as managed, so either id shows the inbox and balance.
        bool managed = clubID == 0 || clubID == Game.GetCurrentUserClubID();
        if (clubID == 0)
        {
            clubID = Game.GetCurrentUserClubID();
        }

        transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(clubID);
        transform.Find("League").GetComponent<Text>().text = LeagueData.GetName(Club.GetLeagueDataId(clubID));

        int position = Club.GetLeaguePosition(clubID);
        // A position of 0 or less shows "-" in place of an ordinal.
        transform.Find("LeaguePosition").GetComponent<Text>().text = Translation.GetText("position") + ": "
            + (position > 0 ? Helpers.GetOrdinalString(position) : "-");

        DrawNextFixture(clubID);

        // The managed club's messages: the inbox, with its unread count.
        Transform inbox = transform.Find("Headers/InboxTab");
        // For another club the inbox tab is hidden and gets no button, so its old handler and
        // count are left in place until a managed draw replaces them.
        inbox.gameObject.SetActive(managed);
        if (managed)
        {
            UIRows.SetButton(inbox, Translation.GetText("inbox"), () => UI.GetInstance().ChangeScreen(Constants.SCREEN_ID_INBOX, null));
            // The count covers every message of the current user's managed club whose Read flag is
            // false.
            UI.GetInstance().UpdateCountBlob(inbox.Find("InboxBlob").gameObject, Game.instance.ManagedClub[Game.instance.g_currUser].messages.FindAll(m => !m.Read).Count);
        }

        GameObject balance = transform.Find("Balance").gameObject;
        // The balance is read from the current user's managed club and not looked up by clubID.
        // That is why it is shown only when managed is true.
        balance.SetActive(managed);
        if (managed)
        {
            balance.GetComponent<Text>().text = Translation.GetText("balance") + ": "
                + Helpers.GetValueText(Game.instance.ManagedClub[Game.instance.g_currUser].Balance, true);
        }
    }

    private void DrawNextFixture(int clubID)
    {
        Transform panel = transform.Find("NextFixture");
        panel.Find("Title").GetComponent<Text>().text = Translation.GetText("next-match");

        // The club's first fixture from today on that is not played yet: a match played today gives way to the next.
        Game.NextFixtureInfo next = null;
        // Sets are checked in list order and the loop stops at the first match, so the shown
        // fixture is the first qualifying one in that list. A fixture counts as unplayed while its
        // possession[0] is 0.
        foreach (FixtureSet set in Game.instance.g_season.Schedule.schedule.Sets)
        {
            Fixture unplayed = set.Date < Game.instance.CurrentDate ? null
                : set.Fixtures.Find(f => Fixture.IsFixtureForClub(f, clubID) && f.possession[0] == 0);
            if (unplayed != null) { next = new Game.NextFixtureInfo { date = set.Date, fixture = unplayed }; break; }
        }
        // With no fixture found, the date and competition lines are hidden and the opponent line
        // shows the no-fixtures text instead.
        panel.Find("Date").gameObject.SetActive(next != null);
        panel.Find("Competition").gameObject.SetActive(next != null);
        if (next == null)
        {
            panel.Find("Opponent").GetComponent<Text>().text = Translation.GetText("no-fixtures");
            return;
        }

        Fixture fixture = next.fixture;
        // Slot 0 of clubid is the home side. For a home game the opponent is read from slot 1;
        // otherwise it is read from slot 0.
        bool home = fixture.clubid[0] == clubID;
        panel.Find("Date").GetComponent<Text>().text = next.date.ToString("ddd dd MMM yyyy");
        panel.Find("Opponent").GetComponent<Text>().text = Club.GetName(fixture.clubid[home ? 1 : 0])
            + " (" + Translation.GetText(home ? "home" : "away") + ")";
        panel.Find("Competition").GetComponent<Text>().text = Helpers.getCompetitionName(fixture.competitiontype, fixture.competitionid, fixture.countryid);
    }

    public void UpdateFacilitiesBlobs()
    {
        // Only the facilities tab's count is refreshed here. The rest of the overview is
        // untouched.
        UI.GetInstance().UpdateCountBlob(transform.Find("Headers/FacilitiesTab/FacilitiesBlob").gameObject, Facilities.GetFacilitiesBlobCount());
    }
}
