/*
 * Holds the game's whole world state and runs its startup. Players, clubs, leagues, staff,
 * scouting, training and season data live in int-keyed dictionaries on this one MonoBehaviour. At
 * startup, Start sets IsChinaBuild and calls GameStart unless a load is already running. GameStart
 * prepares ES2 storage, then takes the regional login path, authentication, or an initial data
 * fetch. InitGame then does one-time setup, guarded by Constants.runOnce. The credit balance is
 * cached in smCredits and persisted under its own ES2 key. Authentication builds a form from the
 * stored credentials and posts it through an AjaxRequest to StartBackendSyncCallback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using SimpleJSON;

using System.Runtime.InteropServices;

public partial class Game : MonoBehaviour{

	public static Game instance;

	public bool DEBUG_TOOLS_PROCESSING = false;

	public static bool isDesktop = false;

	public int Seed;

	public List<int> ChosenCountries = new List<int>();
	public RNG Random = new RNG();

	public int g_currUser = 0;
	public string processEndOfSeasonErrorLogMessage = string.Empty;
	public bool showErrorReportBugModal  = false;
	public bool hasShownErrorReportBugModal = false;

	public enum DebugForceResults 
	{
		None,
		Draw,
		Promontion,
		Relegation,
	}
	public DebugForceResults debugForceResults = DebugForceResults.None;


	public bool debugFast2DPitchEngine = false;
	public bool debugUnlimitedTraining = false;


	public SeFixtureInfo g_fixInfo = new SeFixtureInfo();
	public Fixture g_matchday_nextfix;
	public List<LiveScoresOutput> g_LiveScores;
	public List<LiveScoresOutput> g_allGames;
	public List<LiveTableOutput> g_LiveTable;
	public int g_matchday_saveseed;

	public DateTime g_nextScheduledMessageDate;
	public UI ui;
	public bool g_bringUpToDate;
	
	public List<ScheduledMessage> g_scheduledMessages = new List<ScheduledMessage>();


	public TacticInfo g_tacticinfo = new TacticInfo();
	public TacticAction g_tacticaction = new TacticAction();
	
	/// <summary>
	/// Two slots, matching the two sides held in g_tm.
	/// </summary>
	public int[] g_tm_aim = new int[2];
	public int g_matchday_flowpos = 0;
	public bool g_loadingSaveGame = false;
	public int g_managedFixturesLength;

	public bool ClubMessagesEnabled = true;

	public List<ManagedFixture> g_managedFixtures = new List<ManagedFixture>();
	public InjuredPlayers g_injuredPlayers;

	public int g_PlayerData_NextPlayerID = 0;
	public int g_ClubDataLastClubIndex = 0;

	public DateTime g_StadiumPieceConstructionFinish;
	public bool g_StadiumUpgradeInProgress = false;
	public int g_AddedStadiumSeats = 0;
	public int g_BuildingSeats = 0;

	public bool g_instant_finishnow_inprogress = false;
	public int g_NewPromotedYouthPlayers = 0;

	public int g_staffdata_nextstaffid = 0;
	public List<int> staffcreationqueue;
	public Dictionary<int, double> g_playersExpectedGames;

	public Dictionary<int, int> g_thingsThatHaveHappenedThisSeason = new Dictionary<int, int>();

	public Dictionary<int, AssociationSeasonLogList> g_association_seasonlog = new Dictionary<int, AssociationSeasonLogList>(); 

	public Dictionary<int, ContinentalComp> g_continentalCompetitions = new Dictionary<int, ContinentalComp>();
	public List<ContinentalSeasonLogDictionary> g_continental_seasonlog = new List<ContinentalSeasonLogDictionary>();

	/// <summary>
	/// Index 0 and index 1 are the two sides. InitGame fills both with fresh Team objects during
	/// first-run setup.
	/// </summary>
	public Team[] g_tm = new Team[2];
	
	public Season g_season = new Season();
	public Season g_oldSeason = new Season();
	public Dictionary<int, Association> g_association = new Dictionary<int, Association>();
	public List<int> g_recentbans = new List<int>();

	public Dictionary<int, CountryData> g_CountryData = new Dictionary<int, CountryData>();
	public Dictionary<int, PlayerData> g_PlayerData = new Dictionary<int, PlayerData>();
	public Dictionary<int, int> g_playerDataIDLookup = new Dictionary<int, int>();
	public Dictionary<int, Club> g_ClubData = new Dictionary<int, Club>();
	public Dictionary<int, int> g_ClubDataIDLookup = new Dictionary<int, int>();
	public Dictionary<int, LeagueData> g_LeagueData = new Dictionary<int, LeagueData>();
	public Dictionary<int, InternationalTeam> g_InternationalTeamData = new Dictionary<int, InternationalTeam>();
	public Dictionary<string, CupData[]> g_CupData = new Dictionary<string, CupData[]>();

	public Dictionary<int, StadiumData> g_StadiumData = new Dictionary<int, StadiumData>();
	public Dictionary<int, int> g_StadiumDataIDLookup = new Dictionary<int, int>();
	public Dictionary<int, ManagerData> g_ManagerData = new Dictionary<int, ManagerData>();

	/// <summary>
	/// Select builds a new StadiumPiece for each of the eight indices, so no two slots share one
	/// object. Editing piece 3 leaves piece 4 untouched.
	/// </summary>
	public StadiumPiece[] g_StadiumPieces = Enumerable.Range(0,8).Select(i => new StadiumPiece()).ToArray();

	public Dictionary<int, ClubPlayer> g_ClubPlayer = new Dictionary<int, ClubPlayer>();
	public Dictionary<int, int> g_playerclub = new Dictionary<int, int>();
	public Dictionary<int, int> g_playerclub_int = new Dictionary<int, int>();
	public Dictionary<int, TransferProfile> g_clubdata_transferprofile = new Dictionary<int, TransferProfile>();
	public Dictionary<int, ListInt> g_clubdata_transferlist = new Dictionary<int, ListInt>();
	public Dictionary<int, ListInt> g_playerdata_clubsinterested = new Dictionary<int, ListInt>();
	public Dictionary<int, DateTime> g_clubdata_lastloandate = new Dictionary<int, DateTime>();

	public Dictionary<int, ManagedRatingList> g_PlayerData_ManagedRating = new Dictionary<int, ManagedRatingList>();
	public Dictionary<int, ManagedAttributesList> g_PlayerData_ManagedAttributes = new Dictionary<int, ManagedAttributesList>();
	public List<FacilityUpgrade> g_FacilityUpgrades = new List<FacilityUpgrade>();
	public Dictionary<int, int> FacilityLevels = new Dictionary<int, int>();

	public Dictionary<int, Scout> g_Scouts = new Dictionary<int, Scout>();
	public List<ScoutSearch> g_ScoutingSearch = new List<ScoutSearch>();
	public Dictionary<int, ScoutedAttributesPlayer> g_PlayersScouted = new Dictionary<int, ScoutedAttributesPlayer>();

	public Dictionary<int, TrainingPlayer> g_TrainingPlayer = new Dictionary<int, TrainingPlayer>();
	public LastTrainingReport g_LastTrainingReport = new LastTrainingReport();
	/// <summary>
	/// Each of the four keys, 1 to 4, starts at -1.
	/// </summary>
	public Dictionary<int, int> g_SelectedDrills = new Dictionary<int, int>{{1, -1}, {2,-1}, {3,-1}, {4,-1}};

	public List<RequiredYouthPlayer> g_RequiredYouthPlayer = new List<RequiredYouthPlayer>();
	public List<int> g_PromotedYouthPlayers = new List<int>();

	public Dictionary<int, Staff> g_staffdata = new Dictionary<int, Staff>();
	public List<TransferBid> g_stafftransferbids = new List<TransferBid>();
	public Dictionary<int, ArrayInt> g_staffdata_attributes = new Dictionary<int, ArrayInt>();

	public string g_vipCountryCode = "UK";

	public int CurrentNamePackID = 16;
	public int DatabaseNamePackID = -1;
	public string CustomerCountryCode = string.Empty;
	public string CurrentNamePackName = "Ultra World Pack";

	public List<Respawn> g_RespawnHistory = new List<Respawn>();

	public bool g_vipPackage = false;
	public int g_vip_respawnid;
	public string g_vip_respawn_firstname;
	public string g_vip_respawn_lastname;

	public PlayerRespawnProfile g_player_respawnprofile = new PlayerRespawnProfile();

	/// <summary>
	/// Two entries are created up front, so index 0 and index 1 can be read before any match fills
	/// them.
	/// </summary>
	public List<EngineQuick_TmStats> g_eq_tmstats = new List<EngineQuick_TmStats>(){new EngineQuick_TmStats(), new EngineQuick_TmStats()};

	public int g_boardConfidencePercentage = 60;

	/// <summary>
	/// The 25 slots start as null references; no dictionary is created here. InitGame calls
	/// PopulatePlayerRatingCache during first-run setup.
	/// </summary>
	public Dictionary<int, int>[] playerRatingCache = new Dictionary<int, int>[25];
	/// <summary>
	/// The Unix epoch in UTC, the reference point for seconds-based timestamps.
	/// </summary>
	public DateTime epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public int ManagerLevel = 1;
	
	/// <summary>
	/// Starts at 10. It is only read from outside through the ClubPoints property.
	/// </summary>
	[SerializeField] int clubPoints = 10;
	/// <summary>
	/// -1 means the balance has not yet been read from storage. The SMCredits getter loads it on
	/// first access.
	/// </summary>
	[NonSerialized] // the device's balance, kept under its own key: no save holds it
	public int smCredits = -1;

	public Dictionary<string, Trophy> g_trophies = new Dictionary<string, Trophy>();
	public List<int> screenStack = new List<int>();
	public List<object> screenStackOpts = new List<object>();
	public List<RandEvReaction> g_futureRespQueue = new List<RandEvReaction>();
	public Dictionary<int, ManagerList> g_ManagersOfTheMonth = new Dictionary<int, ManagerList>();
	public Dictionary<int, BestTeamDictionary> g_TeamOfTheMonth = new Dictionary<int, BestTeamDictionary>();
	public Dictionary<int, BestPlayerDictionary> g_playersOfTheMonth = new Dictionary<int, BestPlayerDictionary>();
	public Dictionary<int, BestPlayerDictionary> g_youthPlayersOfTheMonth = new Dictionary<int, BestPlayerDictionary>();
	[HideInInspector]
	public int nextScreen = -1;
	public List<Transfer> g_transferhistory = new List<Transfer>();

	private string googleServerAuthCode, iosCode, steamCode, facebookCode;
	private int platformType;
	private string platformID, steamId, facebookId;
	public string facebookName = null;
	public float fbCurrencyOffset;
	public float fbUsdExchange;
	public float fbUsdExchangeInverse;
	public string fbUserCurrency;

	public string NamePackPlayerImageURL;
	public string NamePackClubImageURL;
	public string NamePackLeagueImageURL;
	public string NamePackCupImageURL;

	public DateTime g_fixtureTime;

	public ManagedClub[] ManagedClub;
	public ManagerProfile ManagedProfile;
	public int ManagedCountry;
	public int g_startClubID;
	public int g_clubRating;
	public static bool drawUnmanagedStadium;
	public bool matchReportVisible;
	public bool showLevelUpModalOnContinue;
	public bool showRateAppModalOnContinue;
	public Tutorial tutorial;
	public int serverTimeDifference;
	public int NumUnreadSupportMsgs;

	public static bool saveImages;
	public static bool saveError;
	public static bool isOutOfMemoryError;
	public static bool enableInHouseInterstitial;
	public static bool SaveNextContinue;
	public static bool HasInitialAjaxFailes;
	public static bool ShowOffineText;
	public ShopPricesData shopPricesData;
	private string wanCMSLoginSign;
	private string wanCMSLogintime;
	public Dictionary<string, Cache> cachedPlayerImages;
	public Dictionary<string, Cache> cachedClubImages;
	public Dictionary<string, Cache> cachedCupImages;
	public Dictionary<string, Cache> cachedLeagueImages;
	public SaveFileUpload upload;
	public Transfers transferInstance;
	public static bool forceClubImageUpdate;
	public bool isUltraThinDevice;
	public bool ReturningFromMatchday;
	[HideInInspector]
	public Cup cup;
	[HideInInspector]
	public ContinentalComp competition;

	public int ClubPoints {
		get{
			return clubPoints;
		}
	}
	/// <summary>
	/// Loads the balance lazily. On the first read, smCredits is -1 and ES2.Load is tried. If that
	/// throws, 0 is saved and cached. If the save also throws, the field stays -1 and the next read
	/// tries again.
	/// </summary>
	public int SMCredits
	{
		get
		{
			if (smCredits == -1)
			{
				try
				{
					smCredits = ES2.Load<int>("unity_assetspolygon_count");
				}
				catch (Exception e)
				{
					// Reached when the key cannot be loaded. Writing 0 creates the entry, so later
					// reads take the plain load path.
					try
					{
						ES2.Save<int>(0, "unity_assetspolygon_count");
						smCredits = 0;
					}
					catch (Exception ex)
					{
						// No file - default
					}
				}
			}
			return smCredits;
		}
	}

	/// <summary>
	/// Set from the bundle identifier in Start, so it reads false until Start has run.
	/// </summary>
	public bool IsChinaBuild { get; private set; }

	/// <summary>
	/// Overwrites the cached balance, for example with a value from elsewhere, then writes it to
	/// storage.
	/// </summary>
	public void SaveSMCreditValue(int balance) {

		smCredits = balance;
		SaveSMCreditValue();

	}

	/// <summary>
	/// Write failures are swallowed, so the cached balance stays in use even if it was not stored.
	/// </summary>
	public void SaveSMCreditValue() {

		try
		{
			ES2.Save<int>(smCredits, "unity_assetspolygon_count");
		}
		catch (Exception e)
		{
			// No file - default
		}

	}


	/// <summary>
	/// Works on the cached field directly, not through the lazy load in SMCredits. It refreshes the
	/// top bar first, plays the flying-credits effect only when a source object is given, then
	/// persists.
	/// </summary>
	public void AddSMCredits(int amount, GameObject source)
	{

		smCredits += amount;
		UI.GetInstance().UpdateTopBar();
		if (source != null)
		{
			UI.GetInstance().DrawCreditsFlying(source);
		}

		SaveSMCreditValue();
		Debug.Log("+++ smCredits:" + smCredits);

	}
	/// <summary>
	/// Nothing here stops the result from dropping below zero. The top bar is refreshed before the
	/// value is saved.
	/// </summary>
	public void RemoveSMCredits(int amount)
	{

		smCredits -= amount;
		UI.GetInstance().UpdateTopBar();
		
		SaveSMCreditValue();

	}

	/// <summary>
	/// Refreshes and persists the locally cached balance, hides the loading overlay, and then
	/// parses the JSON reply for its verified flag.
	/// </summary>
	public void SyncCreditsWithServerCallback(WWW response) {

		UI.GetInstance().UpdateTopBar();
		SaveSMCreditValue();

		UI.GetInstance().HideGenericLoading();

		string query = response.text;
		JSONNode jsonNode = JSON.Parse(query);
		
		bool verified = jsonNode["verified"].AsBool;
		
	}

	/// <summary>
	/// The identifier and the PrefLang preference choose among three titles. Only the matching
	/// identifier combined with zh_CN gives the Chinese title.
	/// </summary>
	public static string GameName
	{
		get
		{
			if (Application.identifier == "com.jallevik.sm2018")
			{
				return PlayerPrefs.GetString("PrefLang") == "zh_CN" ? "中超足球经理手游" : "Top Football Masters";
			}
			return "Soccer Manager 2018";
		}
	}

	/// <summary>
	/// freePackState moves through these four states.
	/// </summary>
	public enum PackState{
		Inactive,
		WaitingForTimer,
		ReadyToAward,
		WaitingForServer,
	}
	public int freePackDate;
	public PackState freePackState;

	public int ManagerPoints;

	public bool timeLocked = false;

	//-------------

	public DateTime CurrentDate;
	public DateTime StartDate;

	/// <summary>
	/// IsChinaBuild is set before GameStart, so GameStart and AuthenticateUser see the right value.
	/// When Constants.isGameLoading is set, GameStart is not called from here.
	/// </summary>
	public void Start() {
		IsChinaBuild = Application.identifier == "com.jallevik.sm2018";
		if (!Constants.isGameLoading) {
			GameStart();
		}
	}

	void SetupAppsFlyer()
	{
		AppsFlyerPluginWrapper.SetupAppsFlyer(Application.identifier);		
	}

	/// <summary>
	/// ES2.Init runs before anything else that reads ES2, such as the SMCredits getter.
	/// GameObject.Find returns null when GameContainer is absent, so the .gameObject access would
	/// then throw. DontDestroyOnLoad keeps the container alive across scene loads.
	/// </summary>
	public void GameStart() {

		ES2.Init();
		Stadium.yourGrassCut = 0;

		GameObject obj = GameObject.Find("GameContainer").gameObject;
		DontDestroyOnLoad(obj);

		// The regional build hides the splash and hands over to WanCMSLogin. This branch does not
		// call InitGame itself.
		if (Application.identifier == "com.jallevik.sm2018" && runAuthenticate) {
			GameObject.Find ("SplashLoadingScreen").SetActive (false);
			WanCMSLogin ();
			runAuthenticate = false;
		} else {
			// runAuthenticate is cleared only after AuthenticateUser returns. If it throws, the
			// exception is swallowed and the flag stays true.
			if (runAuthenticate) {

				try {
					AuthenticateUser ();
					runAuthenticate = false;
				} catch (Exception e) {
				
				}

			} else {
				GetInitialData ();
			}
					
			// Runs after either authentication or GetInitialData on every non-regional path.
			InitGame();
		}

	}

	/// <summary>
	/// Logs into Facebook, reads the user's profile and currency data, then authenticates and
	/// initialises the game. Each step runs inside the previous callback.
	/// </summary>
	public void FacebookGameStart()
	{
        UI.GetInstance().ShowGenericLoading();
		// Computed before login, so it reflects whether a Facebook id was stored before this
		// session. A stored "0" also counts as a first login.
		bool firstTimeLogin = !PlayerPrefs.HasKey("preffacebookid") || PlayerPrefs.GetString("preffacebookid") == "0";
		if (FacebookManager.Initialised)
		{
			FacebookManager.FacebookLogin(delegate(bool loginSuccess, object loginResult)
			{
                Debug.Log("+++ test01");
                if (loginSuccess)
				{
					FacebookManager.GetGameroomInitialData(delegate(bool dataSuccess, object dataResult)
                    {
                        Debug.Log("+++ test02");
                        Facebook.Unity.IGraphResult result = (Facebook.Unity.IGraphResult)dataResult;
						IDictionary<string, object> data = result.ResultDictionary;
						
						// The email is saved only on a first login, and only when the reply
						// contains it.
						if(firstTimeLogin && data.ContainsKey("email"))
						{
							string email = data["email"] as string;
							FacebookManager.SaveFacebookEmailAddress(email);
						}
						
						Facebook.Unity.AccessToken token = Facebook.Unity.AccessToken.CurrentAccessToken;
						
						facebookId = token.UserId;
						facebookCode = token.TokenString;
						string name = data["name"].ToString();
						// Names longer than 99 characters are cut to their first 99. A
						// 120-character name keeps characters 0 to 98.
						facebookName = name.Substring(0, name.Length > 99 ? 99 : name.Length);
						
						// The exchange fields are parsed from the currency dictionary in the reply
						// and kept for price display and conversion.
						Dictionary<string, object> currency = (Dictionary<string, object>)data["currency"];
						
						fbCurrencyOffset = float.Parse(currency["currency_offset"].ToString());
						fbUsdExchange = float.Parse(currency["usd_exchange"].ToString());					
						fbUsdExchangeInverse = float.Parse(currency["usd_exchange_inverse"].ToString());
						fbUserCurrency = currency["user_currency"].ToString();

                        UI.GetInstance().HideGenericLoading();

                            // facebookId and facebookCode are set just above, so on the non-mobile
                            // path StartBackendSync can send them. runAuthenticate is cleared
                            // before InitGame runs.
                            AuthenticateUser();
                            runAuthenticate = false;
                            InitGame();
					});
				}
			});
		}
		else
		{
			UI.GetInstance().HideGenericLoading();
			Debug.LogError("Facebook Gameroom was not initialised");
		}
	}

	//-------------

	public void InitGame(){


		// Constants.runOnce gates the heavy setup. The else branch only refreshes UI references
		// for later entries.
		if( Constants.runOnce ){


			// On non-regional builds, setup waits until the hasdatapackchanged preference exists
			// or the initial request has failed. Until then it shows the loading overlay, returns,
			// and WaitForInitialResponse calls InitGame again one frame later.
			if (Application.identifier != "com.jallevik.sm2018" && !PlayerPrefs.HasKey ("hasdatapackchanged") && !HasInitialAjaxFailes) {
				StartCoroutine (WaitForInitialResponse ());
				UI.GetInstance ().ShowGenericLoading ();
				return; 
			}

			UI.GetInstance().HideGenericLoading();

			if (Application.identifier != "com.jallevik.sm2018") {
				InitialiseInAppPurchasing();
				SetupAppsFlyer();
			}
			NotificationController.InitialiseNotificationsPlugin ();

			// new DateTime(0) is midnight on 1 January of year 1, used as the starting value for
			// both dates.
			CurrentDate = new DateTime(0);
			StartDate = CurrentDate;

			ui = GameObject.Find("UI").GetComponent<UI>();

			// Static data is populated before the image cache, flags, name pack and rating cache
			// are loaded.
			PopulateStaticData(null);
			LoadImageCache ();
			ImageController.LoadCountryFlags();
			LoadNamePackFromResources ();

			PopulatePlayerRatingCache();

			// A default manager record is built from ten string fields, with id 0 and the
			// epoch-seconds value of DateTime(0). Dictionary.Add would throw if key 0 already
			// existed; the runOnce guard stops a second run.
			ManagerData mda = new ManagerData(new string[]{			
				"0","Jan","Demaker","0",new DateTime(0).GetEpochSeconds().ToString(),"0","0","1", "0", "0"
			});

			g_ManagerData.Add(0, mda);

			
			g_tm[0] = new Team();
			
			g_tm[1] = new Team();

			ui.DrawStartScreen();


			// GetString returns an empty string for a missing key, so HasKey catches the missing
			// case. A stored text of "null", in any letter case, also triggers the modal.
			if ( PlayerPrefs.GetString(("playerusernamekey1234")).ToLower() == "null" || !PlayerPrefs.HasKey("playerusernamekey1234")){
				// The modal appears half a second later, after the start screen has been drawn.
				StartCoroutine (WaitAndShowChangeNameModal (.5f));
			}


			upload = new SaveFileUpload();
			// The regional build shows prices in euros; every other build shows pounds.
			if (Application.identifier == "com.jallevik.sm2018") {
				CurrencySymbol = "€";
			} else {
				CurrencySymbol = "£";
			}
				
			// Clearing the flag sends every later InitGame call to the else branch.
			Constants.runOnce = false;

		} else {
			// A later entry only re-finds the UI, makes a new SaveFileUpload and reloads the image
			// cache.
			ui = GameObject.Find("UI").GetComponent<UI>();
			upload = new SaveFileUpload();
			LoadImageCache ();
		}
	}

	/// <summary>
	/// Together with the early return in InitGame, this forms a once-per-frame polling loop.
	/// </summary>
	IEnumerator WaitForInitialResponse() {
		yield return new WaitForEndOfFrame ();
		InitGame ();
	}

	IEnumerator WaitAndShowChangeNameModal (float waitTime){

		yield return new WaitForSeconds(waitTime);		
		ModalController.Instance().ShowUsernameChangeModal (true);

	}
	void InitialiseInAppPurchasing() {		
		Shop.Initialise();		
	}

	void TestCallback(WWW response) {
		
	}

    /****************************/
    /* Authenication and Sync   */
    /****************************/

    public void AuthenticateUser(){

		// Android sets platformType to 1, and platforms other than Android and iPhone set it to 3.
		// The iPhone branch leaves platformType unchanged.
		if (Application.platform == RuntimePlatform.Android) {
			platformType = 1;
			if (IsChinaBuild) {
				StartBackendSync ();
			} else {
				// GooglePlay.Implementation stuff
				ActivatePlayGamesPlatformForAndroid();
			}
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if(IsChinaBuild) {
				iosCode = wanCMSLoginSign;
				StartBackendSync();
			} else {
				// Keeps the keychain and PlayerPrefs in step, and the keychain wins when it holds
				// a value. In either case iosCode becomes "true", so StartBackendSync sends icode.
				string key = FSG.iOSKeychain.Keychain.GetValue("ioskeychainplatformid1234");
				string username = FSG.iOSKeychain.Keychain.GetValue("ioskeychainplatformname1234");

				if(key.Length > 0) {
					PlayerPrefs.SetString("prefscid", key);
					PlayerPrefs.SetString("prefusername", username);
					iosCode = "true";
				} else if(PlayerPrefs.HasKey("prefscid")) {
					FSG.iOSKeychain.Keychain.SetValue("ioskeychainplatformid1234", PlayerPrefs.GetString("prefscid"));
					FSG.iOSKeychain.Keychain.SetValue("ioskeychainplatformname1234", PlayerPrefs.GetString("prefusername"));
					iosCode = "true";
				}

				StartBackendSync ();
			}
		} else {
			platformType = 3;			
			StartBackendSync();
		}
	}

	/// <summary>
	/// Posts one form through a new AjaxRequest component added to this GameObject on each call.
	/// The action is getuser when platform credentials exist, getguest otherwise, or authenticate
	/// when a session id is already stored outside the regional build.
	/// </summary>
	public void StartBackendSync() {
		AjaxRequest req = gameObject.AddComponent<AjaxRequest>();
		Dictionary<string, string> d = new Dictionary<string, string>();

		// Has previously been through the authentication process?
		if(!PlayerPrefs.HasKey("prefssessionid") || IsChinaBuild) {
			if(PlayerPrefs.HasKey("prefscid") && PlayerPrefs.HasKey("prefusername")) {

				// The branches below pick one credential in a fixed priority order: Google auth
				// code, then iOS code, then the regional sign (Android only), then Steam, then
				// Facebook.
				if(googleServerAuthCode != null || wanCMSLoginSign != null || iosCode != null || steamCode != null || facebookCode != null) {

					if(googleServerAuthCode != null) {
						d.Add("gauthcode", googleServerAuthCode);
					} else if(iosCode != null) {
						d.Add("icode", iosCode);
					} else if(wanCMSLoginSign != null && Application.platform == RuntimePlatform.Android) {
						d.Add("wancmssign", wanCMSLoginSign);
						d.Add("wancmslogintime", wanCMSLogintime);
					} else if(steamId != null) {
						d.Add("steamId", steamId);
						d.Add("steamCode", steamCode);
					} else if(facebookId != null) {
						d.Add("facebookid", facebookId);
						d.Add("facebookCode", facebookCode);
					}

					d.Add("action", "getuser");
					d.Add("platformid", PlayerPrefs.GetString("prefscid"));
					d.Add("platformuser", PlayerPrefs.GetString("prefusername"));
					d.Add("lang", Application.systemLanguage.ToString());

				} else {

					// The guest key is made once as "Guest " plus an upper-case GUID and stored.
					// Later calls reuse the same key, so the server sees the same guest each time.
					string guestKey = null;
					if(PlayerPrefs.HasKey("prefguestkey")) {
						guestKey = PlayerPrefs.GetString("prefguestkey");
					} else {
						guestKey = "Guest " + Guid.NewGuid().ToString().ToUpper();
						PlayerPrefs.SetString("prefguestkey", guestKey);
					}

					d.Add("action", "getguest");
					d.Add("platformid", guestKey);
					d.Add("lang", Application.systemLanguage.ToString());
				}

			} else {
				// Without a stored platform id and username, the player always signs in as a
				// guest, whatever codes are set.
				string guestKey = null;
				if(PlayerPrefs.HasKey("prefguestkey")) {
					guestKey = PlayerPrefs.GetString("prefguestkey");
				} else {
					guestKey = "Guest " + Guid.NewGuid().ToString().ToUpper();
					PlayerPrefs.SetString("prefguestkey", guestKey);
				}

				d.Add("action", "getguest");
				d.Add("platformid", guestKey);
				d.Add("lang", Application.systemLanguage.ToString());
			}
		} else {
			// With a stored session, only the action name is sent.
			d.Add("action", "authenticate");
		}

		// The server's reply is handled by StartBackendSyncCallback.
		req.Post(d, this.StartBackendSyncCallback);
		
	}
}
