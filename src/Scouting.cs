/*
 * Static helpers that run scouting: they create, reset and recall the scouts in
 * Game.instance.g_Scouts, start country or player searches, and move entries of
 * Game.instance.g_ScoutingSearch through running, finished and expired states, showing each change
 * on the scout screen. A search counts as running while its dateend is DateTime.MaxValue. Process
 * finishes searches whose scouted duration has passed, then drops finished ones older than 180
 * days. Buying an instant finish completes a search locally before posting the purchase, and the
 * callback either keeps that result or undoes it through HandleBuyFinishReportError.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Scouting
{
    /// <summary>
    /// Hands all setup to Scout.Init.
    /// </summary>
    public static void Init()
    {
        Scout.Init();
    }

    /// <summary>
    /// Rebuilds the scout screen from saved state. It clears the scout rows and adds one row per
    /// entry in g_Scouts. It then adds a report row for each search in list order, passing the
    /// search's list index.
    /// </summary>
    public static void InitScoutScreen()
    {
        UI.GetInstance().scoutScreen.RemoveScouts();

        foreach( KeyValuePair<int,Scout> kp in Game.instance.g_Scouts )
        {
            int scoutId = kp.Key;
            UI.GetInstance().scoutScreen.AddScout( scoutId );
        }

        for( int i = 0; i < Game.instance.g_ScoutingSearch.Count; i++ )
        {
            ScoutSearch ss = Game.instance.g_ScoutingSearch[i];
            UI.GetInstance().scoutScreen.AddScoutReport( i, ( ScoutAssignmentTypes )ss.type  );

            // Scout is finished
            if( DateTime.Compare( ss.dateend, Game.instance.CurrentDate ) <= 0 )
            {
                // A search has ended when its dateend is on or before the current date. Running
                // searches keep dateend at DateTime.MaxValue, so they never pass this test.
                UI.GetInstance().scoutScreen.CompleteScoutReport( ss.searchid, ( ScoutAssignmentTypes )ss.type );
            }
        }
    }

    /// <summary>
    /// Only adds scouts: when Scout.GetNumberOfScouts exceeds the created count, the difference is
    /// created, e.g. 3 allowed and 2 created makes one new scout. Then the rows are drawn again for
    /// every scout.
    /// </summary>
    public static void RefreshScouts()
    {
        int currentNumScouts = Scout.GetNumberOfScouts();
        int numCreatedScouts = Game.instance.g_Scouts.Count;

        // Create extra scouts if needed because an enhancement was finished
        while( numCreatedScouts < currentNumScouts )
        {
            Scout.CreateScout();

            numCreatedScouts++;
        }

        // Rows are cleared before they are drawn again, so scouts already on screen are not listed
        // twice.
        UI.GetInstance().scoutScreen.RemoveScouts();

        // The scout screen must exist before rows are added to it.
        UI.GetInstance().CheckForAndCreateScreenIfNeeded( Constants.SCOUT_SCREEN );
        foreach( KeyValuePair<int,Scout> kp in Game.instance.g_Scouts )
        {
            UI.GetInstance().scoutScreen.AddScout( kp.Key );
        }
    }

    public static void RefreshScoutReports()
    {
        UI.GetInstance().scoutScreen.RemoveScoutReports();
        UI.GetInstance().scoutScreen.RefreshScoutReportDurations();
    }

    /// <summary>
    /// Recalls every scout from its search by passing false to Scout.RecallScout, and removes that
    /// search's report row. With changeAllScouts true, every scout is then deleted and
    /// RefreshScouts creates the allowed number afresh. With false, the first GetNumberOfScouts
    /// scouts in key order are kept and the rest deleted. For example, five scouts and an allowed
    /// count of three removes the fourth and fifth.
    /// </summary>
    public static void ResetScouts( bool changeAllScouts = true )
    {
        int numScouts = changeAllScouts ? 0 : Scout.GetNumberOfScouts();
        int numCreatedScouts = Game.instance.g_Scouts.Count;

        // The keys are copied into a list because the loop removes entries from g_Scouts.
        // Enumerating the dictionary itself while removing from it would throw.
        List<int> scoutIds = new List<int>( Game.instance.g_Scouts.Keys );

        UI.GetInstance().CheckForAndCreateScreenIfNeeded( Constants.SCOUT_SCREEN );

        int numScoutsChanged = 0;
        foreach( int scoutId in scoutIds )
        {
            Scout scout = Game.instance.g_Scouts[ scoutId ];
            int assignmentIndex = scout.GetCurrentAssignmentIndex();

            if( assignmentIndex > -1 )
            {
                // The search entry is read before the recall, so its id and type are at hand for
                // removing the report row.
                ScoutSearch ss = Game.instance.g_ScoutingSearch[ assignmentIndex ];
                scout.RecallScout( false );
                UI.GetInstance().scoutScreen.RemoveScoutReport( ss.searchid, ( ScoutAssignmentTypes )ss.type );
            }

            // The pre-increment counts the current scout. So with numScouts at 0, even the first
            // scout is removed.
            if( ++numScoutsChanged > numScouts )
            {
                Game.instance.g_Scouts.Remove( scoutId );
            }
        }

        UI.GetInstance().scoutScreen.RemoveScouts();
        // Creates scouts up to GetNumberOfScouts again and redraws the rows.
        RefreshScouts();
    }

    /// <summary>
    /// Scans from the end of the list, so if two searches shared an id the later one would be
    /// returned. Returns null when no search matches.
    /// </summary>
    public static ScoutSearch GetScoutSearchById( string id )
    {
        for( int i = Game.instance.g_ScoutingSearch.Count - 1; i >= 0; i-- )
        {
            if( Game.instance.g_ScoutingSearch[ i ].searchid == id )
                return Game.instance.g_ScoutingSearch[ i ];
        }

        return null;
    }

    /// <summary>
    /// Returns the id of the first scout, in dictionary order, whose GetCurrentAssignmentIndex is
    /// -1. Returns -1 when every scout is busy or there are none. The value comes from scout.id,
    /// not from the dictionary key.
    /// </summary>
    public static int GetAvailableScoutId()
    {
        int scoutId = -1;

        foreach( KeyValuePair<int,Scout> kp in Game.instance.g_Scouts )
        {
            Scout scout = kp.Value;
            int assignmentIndex = scout.GetCurrentAssignmentIndex();
            
            if( assignmentIndex == -1 )
            {
                scoutId = scout.id;
                break;
            }
        }

        return scoutId;
    }

    /// <summary>
    /// Starts a country search with the given scout, whose id must be a key of g_Scouts. A report
    /// id of -1 means Scout.CreateScoutReport refused; then the screen is left as it was and false
    /// is returned.
    /// </summary>
    public static bool CreateScoutCountryReport( int scoutId, List<int> countries, bool[] scoutFor, List<int> positions, List<int> attributes )
    {
        Scout scout = Game.instance.g_Scouts[ scoutId ];
        int reportId = scout.CreateScoutReport( ScoutAssignmentTypes.Country, countries, scoutFor, positions, attributes );

        if( reportId > -1 )
        {
            UI.GetInstance().CheckForAndCreateScreenIfNeeded( Constants.SCOUT_SCREEN );
            UI.GetInstance().scoutScreen.SetScoutOnAssignment( scoutId, reportId );
            UI.GetInstance().scoutScreen.AddScoutReport( reportId, ScoutAssignmentTypes.Country );
            ModalController.Instance().CloseAllModals();

            UI.GetInstance().UpdateFacilitiesBlobs();

            // RunScout is sent only once per device, guarded by a PlayerPrefs flag, while Scout is
            // sent for every search started.
            if( !PlayerPrefs.HasKey( "prefanalyticsrunscout" ) )
            {
                // Appsflyer and Unity analytics
                AppsFlyerPluginWrapper.TrackEvent( "RunScout", "true" );
                UnityEngine.Analytics.Analytics.CustomEvent( "RunScout" );

                PlayerPrefs.SetInt( "prefanalyticsrunscout", 1 );
            }

            AppsFlyerPluginWrapper.TrackEvent( "Scout", "true" );
            UnityEngine.Analytics.Analytics.CustomEvent( "Scout" );

            return true;
        }

        return false;
    }

    /// <summary>
    /// Takes the first idle scout and checks three things in order. A scout must be free, the
    /// player must have a club id above 0, and that club's country must lie on a continent the
    /// scout may search. The first failed check sets reason, which is shown as an error on the
    /// scout screen before false is returned.
    /// </summary>
    public static bool CreateScoutPlayerReport( int playerId )
    {
        int scoutId = GetAvailableScoutId();
        ScoutAssignmentError? reason = null;

        if( scoutId > -1 )
        {
            Scout scout = Game.instance.g_Scouts[ scoutId ];

            if( Player.GetClubID( playerId ) > 0 )
            {
                int playerContinentId = CountryData.GetContinent( Club.GetCountryDataID( Player.GetClubID( playerId ) ) );

                // Check if scout is available to scout player's country
                if( Array.IndexOf( scout.GetAvailableSearchContinents(), playerContinentId ) > -1 )
                {
                    int reportId = scout.CreatePlayerScoutReport( playerId );

                    UI.GetInstance().CheckForAndCreateScreenIfNeeded( Constants.SCOUT_SCREEN );
                    UI.GetInstance().scoutScreen.SetScoutOnAssignment( scoutId, reportId );
                    UI.GetInstance().scoutScreen.AddScoutReport( reportId, ScoutAssignmentTypes.Player );
                    Helpers.ShowToast( Translation.GetText( "scout-assignment-started" ) );
                    UI.GetInstance().UpdateFacilitiesBlobs();

                    // Same once-per-device RunScout tracking as for country searches.
                    if( !PlayerPrefs.HasKey( "prefanalyticsrunscout" ) )
                    {
                        // Appsflyer and Unity analytics
                        AppsFlyerPluginWrapper.TrackEvent( "RunScout", "true" );
                        UnityEngine.Analytics.Analytics.CustomEvent( "RunScout" );

                        PlayerPrefs.SetInt( "prefanalyticsrunscout", 1 );
                    }

                    AppsFlyerPluginWrapper.TrackEvent( "Scout", "true" );
                    UnityEngine.Analytics.Analytics.CustomEvent( "Scout" );

                    return true;
                }
                else
                {
                    reason = ScoutAssignmentError.PlayerCountryLocked;
                }
            }
            else
            {
                reason = ScoutAssignmentError.InvalidPlayer;
            }
        }
        else
        {
            reason = ScoutAssignmentError.ScoutUnavailable;
        }

        UI.GetInstance().CheckForAndCreateScreenIfNeeded( Constants.SCOUT_SCREEN );
        // Every path that reaches here has assigned reason, so reason.Value holds a value.
        UI.GetInstance().scoutScreen.DisplayError( reason.Value );

        return false;
    }

    /// <summary>
    /// Only a scout that has an assignment is recalled. The screen changes only when
    /// Scout.RecallScout(true) reports success, and an idle scout makes this do nothing.
    /// </summary>
    public static void RecallScout( int scoutId )
    {
        Scout scout = Game.instance.g_Scouts[ scoutId ];
        int assignmentIndex = scout.GetCurrentAssignmentIndex();

        if( assignmentIndex > -1 )
        {
            ScoutSearch ss = Game.instance.g_ScoutingSearch[ assignmentIndex ];
            // The id and type are read before the recall, so the report row can be removed
            // afterwards.
            string reportId = Game.instance.g_ScoutingSearch[ assignmentIndex ].searchid;
            ScoutAssignmentTypes type = ( ScoutAssignmentTypes )Game.instance.g_ScoutingSearch[ assignmentIndex ].type;

            bool scoutRecalled = scout.RecallScout( true );
            if( scoutRecalled )
            {
                UI.GetInstance().CheckForAndCreateScreenIfNeeded( Constants.SCOUT_SCREEN );
                UI.GetInstance().scoutScreen.SetScoutAvailable( scoutId );
                UI.GetInstance().scoutScreen.RemoveScoutReport( reportId, type );

                UI.GetInstance().UpdateFacilitiesBlobs();
            }
        }
    }

    /// <summary>
    /// Holds the report id of the purchase waiting for a reply. BuyFinishReportCallback uses it
    /// when the reply cannot be parsed. A second purchase started before the first reply arrives
    /// overwrites it.
    /// </summary>
    private static string pendingReportId;

    /// <summary>
    /// Fixed credit price for finishing one report at once. The same value is checked against the
    /// balance, posted and sent to analytics.
    /// </summary>
    public static int GetInstantReportCost()
    {
        return 100;
    }

    /// <summary>
    /// Checks the local credit balance first, then forces the report complete through
    /// ProcessUncompleteScoutReports before the server has charged anything. The purchase is posted
    /// only if a search was processed and the report has results or is of type 0. showPlayerModal
    /// is read back from the reply, and a value above 0 names the player whose profile the callback
    /// opens.
    /// </summary>
    public static void BuyFinishReport( string reportId, int showPlayerModal = 0 )
    {
        int cost = GetInstantReportCost();

        if( Game.instance.SMCredits >= cost )
        {
            // Returns true when any search completed in this pass, not only the one named by
            // reportId.
            bool process = ProcessUncompleteScoutReports( reportId );

            if( process )
            {
                ScoutSearch ss = GetScoutSearchById( reportId );
                // For types other than 0, an empty result list means the finished search found
                // nobody, and no purchase is made.
                bool checkValidReport = ss.type == 0 || ss.results.Count > 0;

                if( checkValidReport )
                {
                    UI.GetInstance().ShowGenericLoading();

                    AjaxRequest request = new AjaxRequest();
                    Dictionary<string, string> form = new Dictionary<string, string>();

                    form.Add( "action", "sync" );
                    form.Add( "productname", "scoutreport" );
                    form.Add( "credits", cost.ToString() );
                    form.Add( "reportid", reportId );
                    form.Add( "showplayermodal", showPlayerModal.ToString() );
                    form.Add( "clubdataid", Club.GetClubDataID( Game.instance.ManagedClub[ 0 ].ClubID ).ToString() );

                    // Kept so the callback can roll this report back if the reply cannot be
                    // parsed.
                    pendingReportId = reportId;
                    request.Post( form, BuyFinishReportCallback );
                }
                else
                {
                    Helpers.ShowToast( Translation.GetText( "no-players" ) );
                    ModalController.Instance().CloseAllModals();
                }
            }
        }
        else
        {
            ShowNotEnoughCredits();
        }
    }

    /// <summary>
    /// Undoes the forced completion of a report whose purchase failed: its players are no longer
    /// scouted by it, its completion message goes, and it runs on with its scout.
    /// </summary>
    public static void HandleBuyFinishReportError( string reportId )
    {
        ScoutSearch ss = GetScoutSearchById( reportId );
        foreach( ScoutSearchPlayer ssp in ss.results )
        {
            // Only scouted entries dated with this report's end date are removed. A player's entry
            // with a different date, from another report, is kept.
            if( Game.instance.g_PlayersScouted.ContainsKey( ssp.playerid ) && Game.instance.g_PlayersScouted[ ssp.playerid ].date == ss.dateend )
                Game.instance.g_PlayersScouted.Remove( ssp.playerid );
        }
        // Completion messages are matched by their type and by the report id stored in Params[1].
        Game.instance.ManagedClub[ Game.instance.g_currUser ].messages.RemoveAll( m => m.Type == Constants.CONST_MESSAGE_TYPE_SCOUT_SEARCH_COMPLETED && ( string )m.Params[ 1 ] == reportId );
        ss.results = new List<ScoutSearchPlayer>();
        // MaxValue marks the search as running again. ProcessUncompleteScoutReports will then
        // finish it once its duration passes, and the unviewed counts ignore it until then.
        ss.dateend = DateTime.MaxValue;
        UI.GetInstance().CheckForAndCreateScreenIfNeeded( Constants.SCOUT_SCREEN );
        // FindScoutReportById supplies the search's list index, so the scout is shown on this
        // assignment again.
        UI.GetInstance().scoutScreen.SetScoutOnAssignment( ss.staffid, Scout.FindScoutReportById( reportId ) );
        UI.GetInstance().scoutScreen.CompleteScoutReport( reportId, ( ScoutAssignmentTypes )ss.type );
    }

    /// <summary>
    /// Handles the server reply to the purchase posted by BuyFinishReport. The loading indicator is
    /// hidden first on every path.
    /// </summary>
    public static void BuyFinishReportCallback( WWW response )
    {
        UI.GetInstance().HideGenericLoading();

        SimpleJSON.JSONNode json = SimpleJSON.JSON.Parse( response.text );

        // No readable reply (offline, server error): the purchase did not happen.
        if( json == null )
        {
            HandleBuyFinishReportError( pendingReportId );
            Helpers.ShowToast( Translation.GetText( "dialog-error" ) );
            return;
        }

        // On success, the server's balance replaces the local credit value. The report id and
        // player id are read back from the posted object in the reply.
        bool success = json[ "success" ].AsBool;

        if( success )
        {
            // Appsflyer and Unity analytics
            AppsFlyerPluginWrapper.TrackRichEvent( "InGamePurchase",
                new Dictionary<string, string>() { { "Type", "scoutreport" },
                                                   { "Amount", GetInstantReportCost().ToString() } } );

            UnityEngine.Analytics.Analytics.CustomEvent( "InGamePurchase",
                                                         new Dictionary<string, object>() { { "Type", "scoutreport" },
                                                                                            { "Amount", GetInstantReportCost() } } );
            

            int balance = json[ "balance" ].AsInt;

            string reportId = json[ "posted" ][ "reportid" ].Value;
            // A showplayermodal of 0 reads back as 0, so no profile modal opens.
            int playerId = json[ "posted" ][ "showplayermodal" ].AsInt;

            Helpers.ShowToast( Translation.GetText( "msg-scout-search-completed" ) );

            if( playerId > 0 )
            {
                ModalController.Instance().CloseAllModals();
                ModalController.Instance().ShowPlayerProfileModal( playerId );
            }

            Game.instance.SaveSMCreditValue( balance );
            UI.GetInstance().UpdateTopBar();
        }
        else
        {
            // Any reply without success undoes the local completion and shows the
            // not-enough-credits modal.
            HandleBuyFinishReportError( json[ "posted" ][ "reportid" ].Value );
            ShowNotEnoughCredits();
        }
    }

    private static void ShowNotEnoughCredits()
    {
        // The same text serves as both the title and the body. Confirming opens the credits tab of
        // the shop and closes all modals.
        ModalController.Instance().ShowConfirmModal(
            Translation.GetText( "not-enough-credits" ),
            Translation.GetText( "not-enough-credits" ),
            delegate()
            {
                UI.GetInstance().ChangeScreen( ( int )ui_screens.SHOP_SCREEN, ShopScreen.ScreenTypes.Credits );
                ModalController.Instance().CloseAllModals();
            },
            Translation.GetText( "go-to-shop" ) );
    }

    /// <summary>
    /// Searches from the newest report back and returns the first match, the newest report holding
    /// this player; returns null when none does.
    /// </summary>
    public static ScoutSearchPlayer FindPlayerReportWithinScoutReports( int playerId )
    {
        ScoutSearchPlayer ssp = null;

        for( int i = Game.instance.g_ScoutingSearch.Count - 1; i >= 0; i-- )
        {
            ScoutSearch ss = Game.instance.g_ScoutingSearch[ i ];
            for( int j = 0; j < ss.results.Count; j++ )
            {
                if( ss.results[ j ].playerid == playerId )
                {
                    return ss.results[ j ];
                }
            }
        }

        return ssp;
    }
    
    /// <summary>
    /// Returns the g_ScoutingSearch index of the running player search for this player, or -1 if
    /// there is none. Player searches keep the player id at id[0], and only searches currently held
    /// by a scout are checked.
    /// </summary>
    public static int IsPlayerBeingScouted( int playerId )
    {
        // Check if the player is currently being scouted
        foreach( KeyValuePair<int, Scout> kp in Game.instance.g_Scouts )
        {
            Scout scout = kp.Value;
            int assignmentIndex = scout.GetCurrentAssignmentIndex();

            if( assignmentIndex > -1 )
            {
                ScoutSearch ss = Game.instance.g_ScoutingSearch[ assignmentIndex ];
                if( ss.type == ( int )ScoutAssignmentTypes.Player && ss.id[ 0 ] == playerId )
                {
                    return assignmentIndex;
                }
            }
        }

        return -1;
    }

    public static int GetScoutAssignmentDuration( int idx )
    {
        ScoutSearch ss = Game.instance.g_ScoutingSearch[ idx ];
        // Casting the float duration to int drops the fraction, so 12.7 days becomes 12.
        return ( int )Scout.GetTotalAssignmentDuration( ss.staffid, ss.id, ( ScoutAssignmentTypes )ss.type );
    }

    /// <summary>
    /// Looks up the search by id and marks it viewed, which also updates the blobs. It opens a
    /// player profile for player searches and the country report view for every other type. An
    /// unknown id does nothing.
    /// </summary>
    public static void ShowCompletedScoutReportModal( string id )
    {
        int idx = Scout.FindScoutReportById( id );
        if( idx > -1 )
        {
            ScoutSearch ss = Game.instance.g_ScoutingSearch[ idx ];
            SetScoutReportViewed( idx );

            switch( ( ScoutAssignmentTypes )ss.type )
            {
                case ScoutAssignmentTypes.Player:
                    ModalController.Instance().ShowPlayerProfileModal( ss.id[ 0 ] );
                    break;

                default:
                    ScoutScreen.ViewCountryScoutReport( ss.searchid );
                    break;
            }
        }
    }

    public static int GetNumUnviewedScoutReports()
    {
        return GetNumUnviewedCountryScoutReports() + GetNumUnviewedPlayerScoutReports();
    }

    /// <summary>
    /// Counts finished searches of the country type that are not yet viewed, where finished means
    /// dateend is not MaxValue. Running searches never count.
    /// </summary>
    public static int GetNumUnviewedCountryScoutReports()
    {
        int num = 0;

        foreach( ScoutSearch ss in Game.instance.g_ScoutingSearch )
        {
            if( !ss.viewed && ss.dateend != DateTime.MaxValue && ss.type == ( int )ScoutAssignmentTypes.Country )
                num++;
        }

        return num;
    }

    /// <summary>
    /// Same rule as the country count, applied to player searches.
    /// </summary>
    public static int GetNumUnviewedPlayerScoutReports()
    {
        int num = 0;

        foreach( ScoutSearch ss in Game.instance.g_ScoutingSearch )
        {
            if( !ss.viewed && ss.dateend != DateTime.MaxValue && ss.type == ( int )ScoutAssignmentTypes.Player )
                num++;
        }

        return num;
    }

    /// <summary>
    /// Adds one blob when there are no searches at all. For example, no searches gives 1, and four
    /// searches of which three are finished and unviewed gives 3.
    /// </summary>
    public static int GetNumScoutingBlobs()
    {
        int numBlobs = 0;
        
        if( Game.instance.g_ScoutingSearch.Count == 0 )
            numBlobs++;

        numBlobs += GetNumUnviewedScoutReports();

        return numBlobs;
    }

    /// <summary>
    /// Passes updateBlobs as false for each report, then refreshes the sidebar blobs once at the
    /// end instead of once per report.
    /// </summary>
    public static void SetAllScoutReportsViewed()
    {
        for( int i = 0; i < Game.instance.g_ScoutingSearch.Count; i++ )
        {
            ScoutSearch ss = Game.instance.g_ScoutingSearch[ i ];
            if( ss.dateend != DateTime.MaxValue && !ss.viewed )
            {
                SetScoutReportViewed( i, false );
            }
        }

        UI.GetInstance().UpdateFacilitiesSideBarBlobs();
    }

    /// <summary>
    /// Indexes at or past the end of the list are ignored.
    /// </summary>
    public static void SetScoutReportViewed( int idx, bool updateBlobs = true )
    {
        if( idx < Game.instance.g_ScoutingSearch.Count )
        {
            Game.instance.g_ScoutingSearch[ idx ].viewed = true;

            if( updateBlobs )
                UI.GetInstance().UpdateFacilitiesBlobs();
        }
    }

    /// <summary>
    /// Packs the low 8 bits of each value into one int, with rating in bits 0-7 and potential in
    /// bits 8-15. For example, rating 3 and potential 5 give 3 | 1280 = 1283. Values above 255 lose
    /// their high bits, so 300 is stored as 44.
    /// </summary>
    public static int EncodeRatingAndPotentialDescriptions( int ratingDesc, int potentialDesc )
    {
        int encodedRatingDesc = ( ratingDesc & 0xFF );
        int encodedPotentialDesc = ( potentialDesc & 0xFF ) << 8;

        return encodedRatingDesc | encodedPotentialDesc;
    }

    /// <summary>
    /// Reverses the packing. For example, 1283 gives 1283 &amp; 255 = 3 and (1283 &gt;&gt; 8) &amp;
    /// 255 = 5, returned as { rating, potential }.
    /// </summary>
    public static int[] DecodeRatingAndPotentialDescriptions( int encodedRatingPotentialDesc )
    {
        int encodedRatingDesc = ( encodedRatingPotentialDesc & 0xFF );
        int encodedPotentialDesc = ( encodedRatingPotentialDesc >> 8 ) & 0xFF;

        return new int[] { encodedRatingDesc, encodedPotentialDesc };
    }

    /// <summary>
    /// Completes due searches before expiring old ones. The result only tells whether a search was
    /// completed, not whether any expired.
    /// </summary>
    public static bool Process()
    {
        bool processed = ProcessUncompleteScoutReports();
        ProcessExpiredScoutReports();
        return processed;
    }

    /// <summary>
    /// Checks every running search, meaning dateend is MaxValue. It completes a search once its
    /// start date plus its scouted duration has passed, or earlier when its searchid equals
    /// scoutReportId. Completion needs the search's scout to still be in g_Scouts; otherwise the
    /// search stays running.
    /// </summary>
    public static bool ProcessUncompleteScoutReports( string scoutReportId = null )
    {
        bool nonExpiredReportProcessed = false;

        for( int i = 0; i < Game.instance.g_ScoutingSearch.Count; i++ )
        {
            ScoutSearch ss = Game.instance.g_ScoutingSearch[ i ];

            if( ss.dateend == DateTime.MaxValue )
            {
                float duration = Scout.GetTotalAssignmentDuration( ss.staffid, ss.id, ( ScoutAssignmentTypes )ss.type );
                // AddDays keeps fractional days, so a duration of 10.5 adds ten days and twelve
                // hours.
                DateTime finalDate = ss.datestart.AddDays( duration );

                // Process if the search should be completed
                if( DateTime.Compare( finalDate, Game.instance.CurrentDate ) <= 0 || 
                    ( scoutReportId != null && scoutReportId == ss.searchid ) )
                {
                    if( Game.instance.g_Scouts.ContainsKey( ss.staffid ) )
                    {
                        Game.instance.g_Scouts[ ss.staffid ].ProcessAssignment();
                        UI.GetInstance().CheckForAndCreateScreenIfNeeded( Constants.SCOUT_SCREEN );
                        UI.GetInstance().scoutScreen.SetScoutAvailable( ss.staffid );
                        UI.GetInstance().scoutScreen.CompleteScoutReport( ss.searchid, ( ScoutAssignmentTypes )ss.type );
                        // This is set for any completed search. A forced run therefore also
                        // returns true if another search happened to fall due.
                        nonExpiredReportProcessed = true;
                    }
                }
            }
        }

        return nonExpiredReportProcessed;
    }

    public static void ProcessExpiredScoutReports()
    {
        // Walks the list backwards, so RemoveAt does not shift entries that are still to be
        // visited.
        for( int i = Game.instance.g_ScoutingSearch.Count - 1; i >= 0; i-- )
        {
            ScoutSearch ss = Game.instance.g_ScoutingSearch[ i ];

            // Expire after 180 days
            if( ( Game.instance.CurrentDate - ss.dateend ).Days > 180 )
            {
                // Days counts whole days, so a search expires from 181 days after it ended.
                // Running searches have dateend at MaxValue, which gives a negative span, so they
                // never expire.
                UI.GetInstance().CheckForAndCreateScreenIfNeeded( Constants.SCOUT_SCREEN );
                UI.GetInstance().scoutScreen.RemoveScoutReport( ss.searchid, ( ScoutAssignmentTypes )ss.type );

                // Remove all player scouted from list
                foreach( ScoutSearchPlayer ssp in ss.results )
                {
                    int playerId = ssp.playerid;
                    // An entry is dropped only if its date equals this search's end date. An entry
                    // renewed by a later search survives.
                    if( Game.instance.g_PlayersScouted.ContainsKey( playerId ) && Game.instance.g_PlayersScouted[ playerId ].date == ss.dateend )
                    {
                        Game.instance.g_PlayersScouted.Remove( playerId );
                    }
                }

                Game.instance.g_ScoutingSearch.RemoveAt( i );
            }
        }
    }
}
