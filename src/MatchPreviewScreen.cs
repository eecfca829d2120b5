/*
 * Fills the shared match-preview screen with the next fixture: club names and logos, stadium, a
 * localized date, the competition name and badge, and both teams' starting elevens and benches.
 * DrawMatchPreview reads both team entries from Game.instance.g_tm (index 0 home, 1 away) and
 * stores their lineups, club ids and formation ids in fields, then builds the kit colours. It then
 * calls DrawCompImage and DrawTeam, and DrawTeam reads those fields, so it relies on
 * DrawMatchPreview having set them first. Logos load through coroutines started on this component,
 * so images can appear after the text. Only the non-desktop branch rebinds the play button and
 * sets its label.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
using DG.Tweening;

/// <summary>
/// Pre-match screen for the next fixture; all drawing targets the shared screen object
/// UI.screens[Constants.MATCH_PREVIEW_SCREEEN], so the child paths below must match that hierarchy.
/// </summary>
public class MatchPreviewScreen : MonoBehaviour
{
    /// <summary>
    /// Lineup arrays: indices 0 to 10 are the starters placed on the pitch, and 11 to 17 are the
    /// bench, where an id of 0 means an empty bench slot.
    /// </summary>
    private int[] homeLineup;
    private int[] awayLineup;
    private int homeClubId;
    private int awayClubId;
    /// <summary>
    /// Formation ids index FormationData.g_formations; DrawMatchPreview sets them just before the
    /// DrawTeam calls that read them.
    /// </summary>
    private int homeFormationID;
    private int awayFormationID;
    /// <summary>
    /// Rebuilt on every DrawMatchPreview call; DrawTeam takes its shirt colours from it.
    /// </summary>
    private FixtureKitHelper fixtureKitHelper;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void DrawMatchPreview()
    {
        // Both branches run the same drawing sequence; the mobile one also rebinds the play button
        // and sets its label text.
        if (!Game.isDesktop)
        {
            GameObject prefab = UI.screens[Constants.MATCH_PREVIEW_SCREEEN];

            Button playMatchBtn = prefab.transform.Find("TopPanel/PlayMatch").GetComponent<Button>();

            // The stored preference uses underscores, so a value such as "pt_BR" becomes "pt-BR"
            // before CreateSpecificCulture; "en-EN" is swapped for "en-GB".
            string strlang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
            if (strlang == "en-EN") strlang = "en-GB";

            homeLineup = Game.instance.g_tm[0].lineup;
            awayLineup = Game.instance.g_tm[1].lineup;

            homeClubId = Game.instance.g_tm[0].clubid;
            awayClubId = Game.instance.g_tm[1].clubid;

            string homeLogoURL = Game.instance.g_ClubData[homeClubId].LogoFilename;
            string awayLogoURL = Game.instance.g_ClubData[awayClubId].LogoFilename;

            fixtureKitHelper = new FixtureKitHelper();
            // Passes the home club's home colours, then the away club's home and alternative
            // colours; DrawTeam later reads homeColour1, awayColour1 and awayColour2 from the
            // helper.
            fixtureKitHelper.SetFixtureKits(
                Game.instance.g_ClubData[homeClubId].HomeColour1,
                Game.instance.g_ClubData[homeClubId].HomeColour2,
                Game.instance.g_ClubData[awayClubId].HomeColour1,
                Game.instance.g_ClubData[awayClubId].HomeColour2,
                Game.instance.g_ClubData[awayClubId].AwayColour1, Game.instance.g_ClubData[awayClubId].AwayColour2);

            // Earlier runtime listeners are cleared first, so one click starts ContinueButtonClick
            // once however often this screen is drawn.
            playMatchBtn.onClick.RemoveAllListeners();
            // The coroutine runs on this component, so it stops if this object is disabled or
            // destroyed while it runs.
            playMatchBtn.onClick.AddListener(delegate {
                StartCoroutine(UI.GetInstance().ContinueButtonClick(playMatchBtn));
            });

            // Each logo loads in its own coroutine, with the shared image cache dictionary, a
            // cache key name and a base address handed to LoadImage, so the text below is set
            // before the images arrive.
            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(homeLogoURL), homeLogoURL,
                prefab.transform.Find("TopPanel/HomeTeamImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages,
                "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(awayLogoURL), awayLogoURL,
                prefab.transform.Find("TopPanel/AwayTeamImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages,
                "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

            prefab.transform.Find("TopPanel/HomeTeam/teamname").GetComponent<Text>().text = Club.GetName(homeClubId);
            prefab.transform.Find("TopPanel/AwayTeam/teamname").GetComponent<Text>().text = Club.GetName(awayClubId);

            prefab.transform.Find("TopPanel/PlayMatch/Text").GetComponent<Text>().text = Translation.GetText("play-match");
            prefab.transform.Find("MiddlePanel/Stadium").GetComponent<Text>().text = StadiumData.GetName(Game.instance.g_matchday_nextfix.stadiumid);
            // Weekday and month abbreviations come out in the chosen language: abbreviated
            // weekday, two-digit day, abbreviated month, four-digit year.
            prefab.transform.Find("MiddlePanel/Date").GetComponent<Text>().text = Game.instance.CurrentDate.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(strlang));

            // The fixture's competition type decides where the badge and name come from.
            DrawCompImage(Game.instance.g_matchday_nextfix.competitiontype);

            // These must be stored before the DrawTeam calls, which take the formation from fields
            // rather than from parameters.
            homeFormationID = Game.instance.g_tm[0].formationid;
            awayFormationID = Game.instance.g_tm[1].formationid;

            DrawTeam(homeLineup, MatchPreviewTeam.Home);
            DrawTeam(awayLineup, MatchPreviewTeam.Away);
        }
        else
        {
            GameObject prefab = UI.screens[Constants.MATCH_PREVIEW_SCREEEN];

            string strlang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
            if (strlang == "en-EN") strlang = "en-GB";

            homeLineup = Game.instance.g_tm[0].lineup;
            awayLineup = Game.instance.g_tm[1].lineup;

            homeClubId = Game.instance.g_tm[0].clubid;
            awayClubId = Game.instance.g_tm[1].clubid;

            string homeLogoURL = Game.instance.g_ClubData[homeClubId].LogoFilename;
            string awayLogoURL = Game.instance.g_ClubData[awayClubId].LogoFilename;

            fixtureKitHelper = new FixtureKitHelper();
            fixtureKitHelper.SetFixtureKits(
                Game.instance.g_ClubData[homeClubId].HomeColour1,
                Game.instance.g_ClubData[homeClubId].HomeColour2,
                Game.instance.g_ClubData[awayClubId].HomeColour1,
                Game.instance.g_ClubData[awayClubId].HomeColour2,
                Game.instance.g_ClubData[awayClubId].AwayColour1, Game.instance.g_ClubData[awayClubId].AwayColour2);

            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(homeLogoURL), homeLogoURL,
                prefab.transform.Find("TopPanel/HomeTeamImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages,
                "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(awayLogoURL), awayLogoURL,
                prefab.transform.Find("TopPanel/AwayTeamImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages,
                "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

            prefab.transform.Find("TopPanel/HomeTeam/teamname").GetComponent<Text>().text = Club.GetName(homeClubId);
            prefab.transform.Find("TopPanel/AwayTeam/teamname").GetComponent<Text>().text = Club.GetName(awayClubId);

            prefab.transform.Find("MiddlePanel/Stadium").GetComponent<Text>().text = StadiumData.GetName(Game.instance.g_matchday_nextfix.stadiumid);
            prefab.transform.Find("MiddlePanel/Date").GetComponent<Text>().text = Game.instance.CurrentDate.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(strlang));

            DrawCompImage(Game.instance.g_matchday_nextfix.competitiontype);

            homeFormationID = Game.instance.g_tm[0].formationid;
            awayFormationID = Game.instance.g_tm[1].formationid;

            DrawTeam(homeLineup, MatchPreviewTeam.Home);
            DrawTeam(awayLineup, MatchPreviewTeam.Away);
        }
    }

    /// <summary>
    /// Type 2 is a league read from g_LeagueData, type 3 a cup from the season's GetCup, and type 4
    /// a continental competition from g_continentalCompetitions. Any other type leaves the badge
    /// and name as the previous draw left them.
    /// </summary>
    void DrawCompImage(int compType)
    {
        string url = string.Empty;

        GameObject prefab = UI.screens[Constants.MATCH_PREVIEW_SCREEEN];
        switch (compType)
        {
            case 2:
                url = Game.instance.g_LeagueData[Game.instance.g_matchday_nextfix.competitionid].PhotoFilename;
                StartCoroutine(Game.instance.LoadImage(Helpers.GetLeagueImageUrl(url), url,
                    prefab.transform.Find("MiddlePanel/CompImage").GetComponent<Image>(), Game.instance.cachedLeagueImages,
                    "SM2018_league_image_cache", "https://images.example/images/logos/leagues/"));
                prefab.transform.Find("MiddlePanel/Comp").GetComponent<Text>().text = LeagueData.GetName(Game.instance.g_matchday_nextfix.competitionid);
                break;
            
            case 3:
                Cup comp = Game.instance.g_season.GetCup(Game.instance.g_matchday_nextfix.countryid,
                                        Game.instance.g_matchday_nextfix.competitionid);
                url = comp.LogoFilename;
                // A cup with no logo filename keeps whatever sprite the image already had, but its
                // name is still written below.
                if (url != null)
                {
                    // Cups with CompetitionID 2 or 3 take a sprite bundled under Resources, loaded
                    // by the logo filename, instead of a download; if no such asset exists,
                    // Resources.Load returns null and the image shows no sprite.
                    if (comp.CompetitionID == 2 || comp.CompetitionID == 3) {
                        prefab.transform.Find("MiddlePanel/CompImage").GetComponent<Image>().sprite = Resources.Load<Sprite>(comp.LogoFilename);
                    } else {
                        StartCoroutine(Game.instance.LoadImage(Helpers.GetCupImageUrl(url), url,
                            prefab.transform.Find("MiddlePanel/CompImage").GetComponent<Image>(), Game.instance.cachedCupImages,
                            "SM2018_cup_image_cache", "https://images.example/images/logos/cups/"));
                    }
                }
                prefab.transform.Find("MiddlePanel/Comp").GetComponent<Text>().text = comp.Name;
                break;

            case 4:
                Cup cont = Game.instance.g_season.GetCup(Game.instance.g_matchday_nextfix.countryid,
                                        Game.instance.g_matchday_nextfix.competitionid);
                // Only the logo is taken from g_continentalCompetitions, indexed by competition
                // id; the displayed name comes from Helpers.getCompetitionName.
                url = Game.instance.g_continentalCompetitions[Game.instance.g_matchday_nextfix.competitionid].LogoFilename;
                StartCoroutine(Game.instance.LoadImage(Helpers.GetCupImageUrl(url), url,
                    prefab.transform.Find("MiddlePanel/CompImage").GetComponent<Image>(), Game.instance.cachedCupImages,
                    "SM2018_cup_image_cache", "https://images.example/images/logos/cups/"));
                prefab.transform.Find("MiddlePanel/Comp").GetComponent<Text>().text = Helpers.getCompetitionName(Game.instance.g_matchday_nextfix.competitiontype,Game.instance.g_matchday_nextfix.competitionid);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Mirrors a formation column across the seven columns, so column 0 becomes 6, 2 becomes 4 and
    /// 3 stays 3, the same as 6 minus posX. Any value outside 0 to 6 maps to column 0.
    /// </summary>
    int SwitchPosXFormationData(int posX)
    {
        switch(posX)
        {
            case 6: return 0;

            case 5: return 1;

            case 4: return 2;

            case 3: return 3;

            case 2: return 4;

            case 1: return 5;

            case 0: return 6;

            default:
                return 0;                    
        }
    }

    /// <summary>
    /// Lays out one side: the eleven starters are moved to their formation cells on the pitch, and
    /// the bench names and shirts are filled in on the SubBench children.
    /// </summary>
    void DrawTeam(int[] lineup, MatchPreviewTeam homeAway)
    {
        string strHomeAway = (homeAway == MatchPreviewTeam.Home) ? "HomeTactics" : "AwayTactics";
        int formationID = (homeAway == MatchPreviewTeam.Home) ? homeFormationID : awayFormationID;
        // Away shirts use awayColour1 unless it equals the home colour, in which case awayColour2
        // is used so the sides differ on screen.
        Color colour = (homeAway == MatchPreviewTeam.Home) ? fixtureKitHelper.homeColour1 : fixtureKitHelper.awayColour1;

        if (homeAway == MatchPreviewTeam.Away && fixtureKitHelper.homeColour1 == fixtureKitHelper.awayColour1)
        {
            colour = fixtureKitHelper.awayColour2;
        }

        GameObject prefab = UI.screens[Constants.MATCH_PREVIEW_SCREEEN];

        GameObject pitch = prefab.transform.Find(strHomeAway + "/TacticPitch/Formation").gameObject;
        GameObject subs = prefab.transform.Find(strHomeAway + "/SubBench").gameObject;

        Vector2 size = pitch.GetComponent<RectTransform>().sizeDelta;
        // The pitch is split into 7 columns and 9 rows, and width and height are half a cell so
        // each marker lands on a cell centre. Example: a 700 by 900 pitch gives 50 and 50, so
        // column 2, row 3 places the marker at (2*100+50, 3*100+50) = (250, 350).
        float width = size.x / 7f / 2f;
        float height = size.y / 9f / 2f;

        // Posición siempre empezando a contar desde la izquierda para encajar bien
        // en la plantilla de ventana tanto en el modo local como el visitante.
        // Cuando se dibujan los marcadores de posiciones en los equipos visitantes,
        // si empiezan a contar siempre por la derecha, no cuadran bien los gráficos.
        for (int i = 0; i < 11; i++)
        {
            // Each formation entry gives a column in tactic[0] and a row in tactic[1] for slot i,
            // and slot i pairs with lineup[i] and with pitch child i.
            int[] tactic = FormationData.g_formations[formationID][i];
            int playerID = lineup[i];
            int tPos = Player.GetPosition(playerID);
            // Bit 1 of the position value marks a goalkeeper, whose shirt is drawn green whatever
            // the kit colour.
            bool isGK = ((tPos & 1) > 0) ? true : false;
            int posFormationX = SwitchPosXFormationData(tactic[0]);

            GameObject playerNode = pitch.transform.GetChild(i).gameObject;

            // Node names are replaced with "Player" plus the id on every draw, so they follow the
            // current lineup rather than the slot.
            playerNode.transform.name = "Player" + playerID;
            playerNode.GetComponent<RectTransform>().anchoredPosition = new Vector2(width * 2 * posFormationX + width, height * 2 * tactic[1] + height);
            playerNode.transform.Find("PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);
            playerNode.transform.Find("PlayerShirt").GetComponent<Image>().color = (isGK) ? Color.green : colour;
        }

        // Bench lineup slots 11 to 17 map to SubBench children 0 to 6; a zero id hides its child
        // before the rest of the loop body is skipped, so a short bench shows fewer shirts.
        for (int i = 11, s = 0; i < 18; i++, s++)
        {
            int playerID = lineup[i];
            subs.transform.GetChild(s).gameObject.SetActive(playerID != 0);
            if (playerID == 0) continue;
            int tPos = Player.GetPosition(playerID);
            bool isGK = ((tPos & 1) > 0) ? true : false;

            GameObject playerNode = subs.transform.GetChild(s).gameObject;

            playerNode.transform.name = "Player" + playerID;

            playerNode.transform.Find("PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);
            playerNode.transform.Find("PlayerShirt").GetComponent<Image>().color = (isGK) ? Color.green : colour;
        }
    }

    /// <summary>
    /// Selects the tactics panel, formation id and kit colour inside DrawTeam.
    /// </summary>
    enum MatchPreviewTeam { Home, Away }
}
