/*
 * Brings the game from launch to a running career and keeps its client state in step with the
 * server. Awake sets the single Game instance. StartBackendSyncCallback copies the server sync
 * reply into PlayerPrefs and fields, and may open the update or data-pack modal. Init builds a new
 * career, switching between a background thread and Unity's main thread. TakeJobOffer and
 * MoveManager move managers between clubs and keep their career histories. The name-pack list, the
 * iOS login and payment bridge, and the image loaders with their date-stamped sprite caches are
 * handled here too.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using CielaSpike;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Analytics;
using UnityEngine.UI;

public partial class Game : MonoBehaviour
{
	/// <summary>
	/// Handles the reply to the "spdata" request sent by GetInitialData. If the JSON does not
	/// parse, only the offline flag is set. The data-pack check at the end runs in both cases.
	/// </summary>
	public void StartBackendSyncCallback(WWW response)
	{
		JSONNode node = JSON.Parse(response.text);

		if (node != null) {
			JSONNode customerSPData = node ["CustomerSPData"];
			JSONNode settings = node ["settings"];
			NumUnreadSupportMsgs = Convert.ToInt32 ((string)node ["numSupportMsgs"]);

			// serverTimeDifference is the server's "st" seconds minus the local Unix seconds. For
			// example, a server value of 1000 against a local 990 stores 10, which is added to
			// local time to get server time.
			int epoch_time = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
			serverTimeDifference = Convert.ToInt32 ((string)node ["st"]) - epoch_time;
			// Each field copied into PlayerPrefs is read back later by other code under these key
			// names. The "DataPackName" and "CountryCode" values come from ToString(), which keeps
			// the JSON quotes, so the quotes are stripped here.
			if (customerSPData != null) {
				freePackDate = Convert.ToInt32((string)customerSPData ["FreePackDate"]);
				PlayerPrefs.SetString ("prefservercid", (string)customerSPData ["CustomerID"]);
				PlayerPrefs.SetString ("prefserverplatcid", (string)customerSPData ["PlatformUserID"]);
				PlayerPrefs.SetString ("prefserverplatusername", (string)customerSPData ["PlatformUserName"]);
				PlayerPrefs.SetString ("prefsserverlang", (string)customerSPData ["Language"]);
				PlayerPrefs.SetString ("prefserverregistered", (string)customerSPData ["Registered"]);
				PlayerPrefs.SetString ("prefserversaveslots", (string)customerSPData ["NumSaveSlots"]);
				PlayerPrefs.SetString ("preffacebookid", (string)customerSPData ["FacebookID"]);
				PlayerPrefs.SetString ("prefofferdate", (string)customerSPData ["SpecialOfferTimestamp"]);
				PlayerPrefs.SetString ("namepackname", customerSPData ["DataPackName"].ToString().Replace("\"", string.Empty));
				CurrentNamePackName = PlayerPrefs.GetString ("namepackname");
				DatabaseNamePackID = Int32.Parse((string)customerSPData ["DataPackID"]);
				PlayerPrefs.SetInt ("selectednamepackid", DatabaseNamePackID);

				CustomerCountryCode = customerSPData ["CountryCode"].ToString().Replace("\"", string.Empty);
				// Only German accounts take the server's DataPackChanged value. Storing 1 marks
				// the pack as already chosen, so the modal check at the end of this method skips
				// it.
				if (CustomerCountryCode == "DE") {
					PlayerPrefs.SetInt ("hasdatapackchanged", Int32.Parse((string)customerSPData ["DataPackChanged"]));
				} else {
					// we dont want to show it for non-Germany
					PlayerPrefs.SetInt ("hasdatapackchanged", 1);
				}
				if (customerSPData ["Credits"] != null)
				{
					Debug.Log ("+++ Reset SMCredits");
					Debug.Log ("");
				}
				// A stored name that is missing or spelled "null" in any case counts as no local
				// name, and the server's ManagerName is adopted. When a real local name differs
				// from the server's, the local one wins and is pushed back through UsernameChange.
				if (PlayerPrefs.HasKey ("playerusernamekey1234") && PlayerPrefs.GetString ("playerusernamekey1234").ToLower () != "null") {
					if (customerSPData ["ManagerName"].ToString().Replace("\"", string.Empty) != PlayerPrefs.GetString ("playerusernamekey1234")) {
						// server doesnt match app cos changed username offline
						UsernameChange.ChangeUsername(PlayerPrefs.GetString ("playerusernamekey1234"), false);
					}
				} else {
					PlayerPrefs.SetString ("playerusernamekey1234", (string)customerSPData ["ManagerName"]);
				}

				// The flag stays unchanged when the key is absent. When present, only a value of
				// exactly 1 turns it on. GetClubImages and FireOffImageRequest read it to
				// re-download and replace cached club images.
				if (customerSPData ["ForceUpdateClubImages"] != null) {
					forceClubImageUpdate = int.Parse (customerSPData ["ForceUpdateClubImages"].ToString ().Replace ("\"", string.Empty)) == 1;
				}

				// Both the analytics and the install-tracking plugin are given the server
				// CustomerID as the user id.
				UnityEngine.Analytics.Analytics.SetUserId ((string)customerSPData ["CustomerID"]);
				AppsFlyerPluginWrapper.SetCustomerUserID ((string)customerSPData ["CustomerID"]);
			}
			if (settings != null) {
				// The update modal opens whenever RequiredVersion is sent and this is not a debug
				// build. Otherwise latestVersion falls back to a fixed string on iOS or the app's
				// own version elsewhere.
				if (settings ["RequiredVersion"] != null && !Debug.isDebugBuild) {
					ModalController.Instance ().showUpdateModal ();
					latestVersion = (string)settings ["RequiredVersion"];
				} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
					latestVersion = "1.04.03";
				} else {
					latestVersion = Application.version;
				}
				if (settings ["ShowInterstitial"] != null) {
					enableInHouseInterstitial = int.Parse ((string)settings ["ShowInterstitial"]) == 1;
				}
			}

			// Shop prices are read only for this one application identifier. Their order must
			// match the indices used in GetShopPriceData.
			if (Application.identifier == "com.jallevik.sm2018") {
				shopPricesData = new ShopPricesData ();
				shopPricesData.prices = new List<float>();
				shopPricesData.currencyCode = (string)node ["ShopPricesData"] ["currencyCode"];
				var prices = node ["ShopPricesData"] ["prices"].AsArray;
				foreach (var price in prices)
				{
					string priceStr = price.ToString ();
					priceStr = priceStr.Trim(new char[]{'\"'});
					// Prices arrive as quoted JSON strings, so the quotes are trimmed first.
					// Invariant culture makes "4.99" parse the same on devices whose locale uses a
					// decimal comma.
					var priceFloat = float.Parse (priceStr, System.Globalization.CultureInfo.InvariantCulture);
					shopPricesData.prices.Add (priceFloat);
				}
			}

		}
		else
		{
			ShowOffineText = true;
		}

		// A missing key is treated the same as 0, so a first run with no server reply still shows
		// the data-pack modal, except on China builds.
		if (!PlayerPrefs.HasKey ("hasdatapackchanged") || PlayerPrefs.GetInt ("hasdatapackchanged") == 0) {
			if (!IsChinaBuild) {
				ModalController.Instance().ShowDataPackModal(false); // show the datapack modal if they havent seen it
			}
		}
	}

	// WAN CMS Integration
	public void WanCMSLogin()
	{
	} 

	/// <summary>
	/// Builds a flat string dictionary, JSON-encodes it with MiniJson and passes it to
	/// SendMessageToIOS, as WanCMSPaymentInit also does.
	/// </summary>
	public void SetWanCMSIosRole(string userId, string userName)
	{
		var msg = new Dictionary<string,string> ();
		msg ["messageType"] = "setRole";
		msg ["userId"] = userId;
		msg ["userName"] = userName;
		var json = UnityEngine.Purchasing.MiniJson.JsonEncode (msg);
		SendMessageToIOS (json);
	}

	/// <summary>
	/// Called with the login result JSON. The name is stored under both username keys before
	/// AuthenticateUser runs, and InitGame runs after it. The time and sign values are kept in
	/// fields for later use.
	/// </summary>
	public void WanCMSLogInSuccess(string jsonResponse)
	{
		JSONNode node = JSON.Parse(jsonResponse);
		string username = (string)node ["userName"];
		wanCMSLogintime = (string)node ["loginTime"];
		wanCMSLoginSign = (string)node ["sign"];
		PlayerPrefs.SetString("prefusername", username);
		PlayerPrefs.SetString("prefscid", username);
		AuthenticateUser ();
		this.InitGame ();
	} 

	public void WanCMSLoginFail(string failResult)
	{
		// Play Offline
		ModalController.Instance().ShowPlayOfflineModal();
	}


	/// <summary>
	/// Maps a product id to its slot in shopPricesData.prices. For example, "smc_credits_2" gives
	/// index 4. Any id not listed keeps the initial 0 and so returns the first price.
	/// </summary>
	float GetShopPriceData(string id)
	{
		var i = 0;
		switch (id) {
		case "smc_bundle_1":
			i = 0;
			break;
		case "smc_bundle_2":
			i = 1;
			break;
		case "smc_bundle_3":
			i = 2;
			break;
		case "smc_credits_1":
			i = 3;
			break;
		case "smc_credits_2":
			i = 4;
			break;
		case "smc_credits_3":
			i = 5;
			break;
		case "smc_credits_4":
			i = 6;
			break;
		case "smc_credits_5":
			i = 7;
			break;
		case "smc_credits_6":
			i = 8;
			break;
		default:
			break;
		}

		return shopPricesData.prices [i];
	}

	// Initiate WAN IOS Payment
	public void WanCMSPaymentInit(string name)
	{
			// Nothing is sent until StartBackendSyncCallback has filled shopPricesData, which only
			// happens for the one application identifier.
			if (shopPricesData != null) {
				// Math.Round uses round-half-to-even here. 4.99 becomes 5, 4.5 becomes 4 and 5.5
				// becomes 6, and the integer is sent as a string.
				int price = (int)Math.Round (GetShopPriceData (name));
				// WAN IOS Payment --- START
				string customerID = PlayerPrefs.GetString("prefservercid");
				var msg = new Dictionary<string,string> ();
				msg ["messageType"] = "payment";
				msg ["productName"] = name;
				msg ["productDesc"] = "test";
				msg ["customerId"] = customerID;
				msg ["price"] = price.ToString ();
				var json = UnityEngine.Purchasing.MiniJson.JsonEncode (msg);
				SendMessageToIOS (json);
				// WAN IOS Payment --- END
			}
	}	

	/// <summary>
	/// Only productName is used to grant the item, through Shop.GivePurchasedProduct.
	/// </summary>
	public void WanCMSPaymentSuccess(string result)
	{
		JSONNode node = JSON.Parse(result);
		string message = (string)node ["message"];
		string iapName = (string)node ["productName"];
		Shop.GivePurchasedProduct(iapName);
	}

	public void WanCMSPaymentFail(string result)
	{
	}

	public void SendMessageToIOS(string json)
	{
	}
		


	/// <summary>
	/// Reaching this point only logs and then starts the backend sync.
	/// </summary>
	void ActivatePlayGamesPlatformForAndroid()
	{
		Debug.Log ("+++ ActivatePlayGamesPlatformForAndroid");
		StartBackendSync();
	}

	public void GetNamePackList()
	{
		// Each call adds a fresh AjaxRequest component to this GameObject. The reply is routed to
		// GetNamePackListCallback.
		AjaxRequest aj = gameObject.AddComponent<AjaxRequest> ();
		Dictionary<string, string> parameters = new Dictionary<string, string> ();
		parameters.Add ("action", "getnamepacks");
		aj.Post (parameters, GetNamePackListCallback);
	}

	/// <summary>
	/// Fills the open data-pack modal with one row per name pack from the server. An empty reply,
	/// or no modal in the scene, leaves the UI unchanged.
	/// </summary>
	public void GetNamePackListCallback(WWW response)
	{
		string result = response.text;
		if (result == null || result.Length <= 0)
			return;
		JSONNode node = JSON.Parse(result);
		GameObject modalGO = null;
		// The modal is found by its instantiated clone name, so it must have been opened with
		// ShowDataPackModal beforehand.
		modalGO = GameObject.Find ("DataPackModal(Clone)");
		if(modalGO != null)
		{
			modalGO.transform.Find("BottomPanel/PleaseWaitText").gameObject.SetActive(false);
			try
			{
				GameObject RowOrg = modalGO.transform.Find("BottomPanel/ScrollView/Content/Btn").gameObject;
				GameObject parentRow = modalGO.transform.Find("BottomPanel/ScrollView/Content").gameObject;
				GameObject noDataPackBtn = modalGO.transform.Find("BottomPanel/NoDataPack").gameObject;
				GameObject randomDataPackBtn = modalGO.transform.Find("BottomPanel/RandomPack").gameObject;
				GameObject PleaseWaitText = modalGO.transform.Find("BottomPanel/PleaseWaitText").gameObject;

				// The loop starts at 1 and keeps child 0, which is the inactive template row
				// "Btn", while removing rows from an earlier fill. Destroy is deferred to the end
				// of the frame, so the count and indices stay stable during the loop.
				int childCount = parentRow.transform.childCount;
				for (int i = 1; i < childCount; i++)
				{
					GameObject go = parentRow.transform.GetChild (i).gameObject;
					Destroy (go);
				}
				// Each pack is a JSON array of id, name and rating, in that order. The clone is
				// named after the id string.
				foreach(JSONNode childNode in node["namepacks"].Childs)
				{
					var dataPackID = int.Parse((string)childNode [0]);
					var dataPackName = (string)childNode[1];
					var dataPackRating = (string)childNode[2];
					GameObject obj = Instantiate<GameObject>(RowOrg);
					obj.transform.SetParent(parentRow.transform);
					obj.transform.localScale = RowOrg.transform.localScale;
					obj.transform.localPosition = RowOrg.transform.localPosition;
					obj.SetActive(true);
					obj.name = (string)childNode [0];
					// dataPackID and dataPackName are declared inside the loop, so each button's
					// closure keeps its own pack rather than the last one.
					obj.GetComponent<Button>().onClick.AddListener(()=>{
						StartCoroutine(showDataPackLoadingCoroutine(PleaseWaitText, dataPackID, dataPackName));
					});
					StartCoroutine(drawDataPacks(obj, dataPackID, dataPackName, dataPackRating));
				}

				noDataPackBtn.SetActive(true);
				noDataPackBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("no-data-pack");
				// These two fixed buttons pass constant pack ids together with their translated
				// names instead of values from the server list.
				noDataPackBtn.GetComponent<Button>().onClick.AddListener(()=>{
					StartCoroutine(showDataPackLoadingCoroutine(PleaseWaitText, 18, Translation.GetText("no-data-pack")));
				});

				randomDataPackBtn.SetActive(true);
				randomDataPackBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("default");
				randomDataPackBtn.GetComponent<Button>().onClick.AddListener(()=>{
					StartCoroutine(showDataPackLoadingCoroutine(PleaseWaitText, 11, Translation.GetText("default")));
				});

			}
			catch (Exception e)
			{
				// Any exception while building the rows, such as a missing child path or a number
				// that fails to parse, reuses the wait label to show the translated error text.
				modalGO.transform.Find("BottomPanel/PleaseWaitText").GetComponent<Text>().text = Translation.GetText("dialog-error");
				modalGO.transform.Find("BottomPanel/PleaseWaitText").gameObject.SetActive(true);
			}
		}
	}

	IEnumerator drawDataPacks(GameObject RowClone, int dataPackID, string dataPackName, string dataPackRating)
	{
		RowClone.transform.Find("Text").GetComponent<Text>().text = dataPackName;
		// The rating is rounded to the nearest half star by doubling, rounding and halving. For
		// example, "3.3" gives 6.6, then 7, then 3.5, so stars 1–3 are on, star 4 is half and star
		// 5 is off. Because rounding is half-to-even, "3.25" gives 6.5, then 6, then 3.0.
		double rating = double.Parse (dataPackRating, System.Globalization.CultureInfo.InvariantCulture) * 2;
		double numStars = Math.Round(rating) / 2;
		for (int i = 1; i < 6; i++) {
			if (numStars >= 1) {
				RowClone.transform.Find ("Star" + i).GetComponent<Image> ().sprite = UI.GetInstance ().StarOn;
			} else if (numStars >= 0.5) {
				RowClone.transform.Find ("Star" + i).GetComponent<Image> ().sprite = UI.GetInstance ().StarHalf;
			} else {
				RowClone.transform.Find ("Star" + i).GetComponent<Image> ().sprite = UI.GetInstance ().StarOff;
			}
			numStars--;
		}
		// This resets the scroll content to the top after each row is drawn. It runs when
		// StartCoroutine first steps the iterator, before the frame-end yield.
		RectTransform rect = RowClone.transform.parent.GetComponent<RectTransform> ();
		rect.anchoredPosition = new Vector2 (rect.anchoredPosition.x, 0);
		yield return new WaitForEndOfFrame ();
	}

	IEnumerator showDataPackLoadingCoroutine(GameObject TextObject, int packID, string packName)
	{
		TextObject.SetActive (true);
		TextObject.GetComponent<Text> ().text = Translation.GetText ("loading-please-wait");
		// Waiting for the end of the frame lets the loading text render before ChangeNamePack
		// runs.
		yield return new WaitForEndOfFrame ();
		instance.ChangeNamePack(packID, packName);
	}




	/// <summary>
	/// Posts the "spdata" action. Its reply drives StartBackendSyncCallback.
	/// </summary>
	public void GetInitialData()
	{
		AjaxRequest aj = gameObject.AddComponent<AjaxRequest> ();
		Dictionary<string, string> parameters = new Dictionary<string, string> ();
		parameters.Add ("action", "spdata");
		aj.Post (parameters, StartBackendSyncCallback);
	}

	/// <summary>
	/// Every slot of playerRatingCache gets a new dictionary mapping each key of g_PlayerData to 0,
	/// replacing any earlier contents. The keys come from a dictionary, so Add never meets a
	/// duplicate.
	/// </summary>
	public void PopulatePlayerRatingCache()
	{
		for (int i = 0; i < playerRatingCache.Length; i++)
		{
			playerRatingCache[i] = new Dictionary<int, int>();

			foreach (int id in g_PlayerData.Keys)
			{
				playerRatingCache[i].Add(id, 0);
			}
		}
	}

    /// <summary>
    /// The banner close and the delay call run on every Awake, before the singleton check.
    /// </summary>
    public void Awake()
	{
		Adunion4Unity.Instance.CloseBanner ();
		AdVedioCallBack.Instance.DoDelay ("10");
		// While Constants.isGameLoading is set, the singleton check is skipped and an extra Game
		// is neither registered nor destroyed.
		if (!Constants.isGameLoading)
		{
	        // If we don't currently have a game instance, set it to this.
	        if (instance == null)
	        {
	            instance = this;
	        }
	        // Else, destroy the new instance if it's different.
	        else if (instance != this)
	        {
	            Destroy(this.gameObject);
	            return;
	        }
		}
    }

	/// <summary>
	/// Returns the instance registered in Awake. With none registered, it logs an error and returns
	/// a newly constructed Game that is not the shared instance.
	/// </summary>
	public static Game GetInstance()
	{
		if (instance != null)
			return instance;

		Debug.LogError("There is no Game instance object");
		return new Game();
	}

    /// <summary>
    /// A new career with a random seed, treated as a fresh start rather than a loaded game.
    /// </summary>
    public IEnumerator Init(int managedClubDataID)
    {
        return Init(managedClubDataID, -1, false);
    }

    // called when starting a new career from start menu
    public IEnumerator Init(int managedClubDataId, int seed, bool gameLoading)
    {
		// Ninja.JumpToUnity moves the rest of the coroutine onto Unity's main thread, and JumpBack
		// moves it to a background thread. UI updates, StartCoroutine, GetInitialData and anything
		// else touching Unity objects must stay inside the JumpToUnity stretches.
		yield return Ninja.JumpToUnity;
		UI.SetLoadingScreenStatus (Translation.GetText ("loading-fixture-data"), 0.2f);

		yield return Ninja.JumpBack;
        g_startClubID = managedClubDataId;
        ManagedCountry = Club.GetAssociationID(managedClubDataId);
        g_clubRating = Helpers.getClubPlayersRating(managedClubDataId);
        // Generate a new seed.
        if (seed != -1)
            Seed = seed;
        else
        {
            // Passing -1 means "no seed", and a random seed from 0 to 999 is drawn. Any other
            // value, such as a loaded game's seed, is used as is so the game's own Random repeats
            // its sequence.
            System.Random _rand = new System.Random();
            Seed = _rand.Next(1000);
        }

        Random.SetSeed(Seed);
		FormationData.MakeGridPos();

        // Remove continental competitions that have no chosen country
        List<int> invalidContinentalCompIDs = new List<int>();
        // A continental competition is kept if at least one of its associations is in
        // ChosenCountries. The ids to drop are collected first because removing from
        // g_continentalCompetitions while enumerating its Keys would throw.
        foreach (int continentalCompID in g_continentalCompetitions.Keys)
        {
            var continentalComp = g_continentalCompetitions[continentalCompID];
            bool noAssocInChosenCountries = true;

            foreach (ContinentalCompAssocInfo assocInfo in continentalComp.associations)
            {
                if (ChosenCountries.Contains(assocInfo.associd))
                {
                    noAssocInChosenCountries = false;
                    break;
                }
            }

            if (!noAssocInChosenCountries)
                continue;
            else
            {
                invalidContinentalCompIDs.Add(continentalCompID);
            }
        }

        foreach (int continentalCompID in invalidContinentalCompIDs)
        {
			g_continentalCompetitions.Remove(continentalCompID);
        }

        int leagueAssoc = 0;
        int leagueDivision = 0;
        int leagueCountry = 0;
        // The break only leaves the inner loop, so every league is scanned. If the club appears in
        // more than one league, the last match sets leagueAssoc.
        foreach (int id in g_LeagueData.Keys)
        {
            LeagueData data = g_LeagueData[id];
            int count = data.ClubIDs.Count;
            for (int i = 0; i < count; i++)
            {
                if (data.ClubIDs[i] == managedClubDataId)
                {
                    leagueAssoc = data.AssociationID;
                    leagueDivision = data.Division;
                    break;
                }
            }
        }
        leagueCountry = leagueAssoc;

        /* Setup start conditions */
        SetStartDate(Club.GetLeagueDataId((short)managedClubDataId));

        timeLocked = false;

        // The club's current manager is read before manager 0 is attached to it. MoveManager can
        // then unseat that manager further down.
        int existingManagerId = Club.GetManagerID(managedClubDataId);
        this.g_ManagerData[0].ClubID = managedClubDataId;
        yield return Ninja.JumpToUnity;
		UI.SetLoadingScreenStatus (Translation.GetText ("loading-fixture-data"), 0.4f);

        /* Setup ChosenCountry's leagues */
        foreach (int countryID in instance.ChosenCountries)
        {
        	Helpers.CreateAndInitAssociation(countryID);
        }
		UI.SetLoadingScreenStatus (Translation.GetText ("loading-squad-data"), 0.6f);

        Player.GenerateAllPlayersPotential();
        Player.InitPlayerProfiles();

        Scouting.Init();

        ClubPlayer.RefreshRatings();

        /* Setup the managed team */
        ManagedClub = new ManagedClub[1];
        // The career holds one ManagedClub, and g_currUser is expected to index it.
        ManagedClub[g_currUser] = new ManagedClub();
        global::ManagedClub.Init(ManagedClub[g_currUser], (short)managedClubDataId, null, null);
		UI.SetLoadingScreenStatus (Translation.GetText ("loading-league"), 0.75f);

		yield return Ninja.JumpBack;
        /* Setup the Transfer Window */
		Transfers.SetupPreGameLoans();
        Transfers.Process();

        yield return Ninja.JumpToUnity;
		UI.SetLoadingScreenStatus (Translation.GetText ("loading-transfer-data"), 0.85f);

        Transfers.SendTransferWindowInfoMessages(leagueCountry);
        Transfers.SendPlayerRetirementWarningMessages();


        /* Setup The Stadium */
        g_StadiumPieces = Stadium.SetupStadium(-1, true);
		yield return Ninja.JumpBack;

		if(!gameLoading)
        	Staff.GenerateStaff();


        // Create new season based on the existing seed season
		string latestSeasonID = Enumerable.Last<string>(Association.GetAllSeasonIDsForDate(leagueCountry, StartDate));

		yield return Ninja.JumpToUnity;
		UI.SetLoadingScreenStatus (Translation.GetText ("loading-please-wait"), 0.9f);

        Season.processNewSeasonManagedClub(latestSeasonID, instance.g_season, leagueCountry, StartDate);

		yield return Ninja.JumpBack;
        // A loaded game already has its managers placed. For a new career, the club's previous
        // manager is moved to club 0, which closes their career entry.
        if (existingManagerId != -1 && !gameLoading)
        {
            MoveManager(existingManagerId, 0);
        }

		yield return Ninja.JumpToUnity;
		UI.SetLoadingScreenStatus (Translation.GetText ("loading-please-wait"), 0.95f);

		yield return Ninja.JumpBack;
        Helpers.calculateTableEntries();
        ManagedClub[g_currUser].Attendance = Economy.CalcClubAttendance((short)managedClubDataId, CurrentDate);

        /* Final game setup */
        g_playerDataIDLookup = null;
        g_ClubDataIDLookup = null;

        /* Setup Manager profile */
        instance.ManagedProfile = new ManagerProfile();
        instance.ManagedProfile.clubID = managedClubDataId;
        instance.ManagedProfile.managerName = "Mr. Manager";
		// CareerHistory is keyed by club id. TakeJobOffer later closes this entry by the same key.
		instance.ManagedProfile.CareerHistory.Add(
			managedClubDataId,
			new CareerEntry(
				managedClubDataId,
				instance.CurrentDate,
				instance.g_season.SeasonID
			)
		);

        instance.AddTrophies();
		yield return Ninja.JumpToUnity;

        // Backend sync is started from the main thread, after the world is built and before the
        // first save.
        GetInitialData();

        tutorial = UI.GetInstance().getTutorialObject();

        Save.SaveData(Save.currentSlot, true);
		yield return Ninja.JumpBack;
    }

    /// <summary>
    /// Moves the player's manager to a new club and resets all club-specific state. The old club's
    /// players are cleared from bids and lists while ManagedClub still points to the old club,
    /// because the second loop reads its ClubID before the Init call below switches it.
    /// </summary>
    public void TakeJobOffer(int managedClubDataId, int oldClubID)
    {
        ModalController.Instance().CloseAllModals();

        /* Dequeue any outstanding messages */
        Messages.DeleteAllMessages();

        // Reset scheduled messages
        g_scheduledMessages.Clear();

        // Remove Club Players from Transfer List and from having Transfer Bids on them
        List<int> players = ClubPlayer.GetPlayers(managedClubDataId);
        for (int i = 0; i < players.Count; i++)
        {
            Transfers.removeUnprocessedTransferBids(players[i], 0);
            Transfers.RemoveFromTransferList(players[i]);
            Transfers.removePlayerFromLoanList(players[i]);
        }
        players.Clear();
        // Remove Managed Club Players from Transfer List and from having Transfer Bids on them
        players = ClubPlayer.GetPlayers(ManagedClub[g_currUser].ClubID);
        for (int i = 0; i < players.Count; i++)
        {
            Transfers.removeUnprocessedTransferBids(players[i], 0);
            Transfers.RemoveFromTransferList(players[i]);
            Transfers.removePlayerFromLoanList(players[i]);
        }

        // Clear Managed Club Shortlist
        instance.ManagedClub[instance.g_currUser].PlayerShortlist.Clear();

        // Move managed club to the new club.
        this.ManagedCountry = Club.GetAssociationID(managedClubDataId);
        global::ManagedClub.Init(this.ManagedClub[g_currUser], (short)managedClubDataId, null, null);

        // Update profile
        instance.ManagedProfile.CareerHistory[oldClubID].EndDate = instance.CurrentDate;
        // oldClubID must already be a key in CareerHistory and managedClubDataId must not be one
        // yet, or the dictionary indexer or Add throws.
        instance.ManagedProfile.CareerHistory.Add(
            managedClubDataId,
            new CareerEntry(
                managedClubDataId,
                instance.CurrentDate,
                instance.g_season.SeasonID
            )
        );

        AddTrophies();

        // The new club's board starts as a new career's does.
        g_boardConfidencePercentage = 60;
        instance.ManagedProfile.resultsConfidence = 50;

		GameObject topBarLogo = GameObject.Find("OverlayCanvas/TopBar/ClubLogo");
		GameObject topBarText = GameObject.Find("OverlayCanvas/TopBar/TeamName");
		Club clubData = instance.g_ClubData[managedClubDataId];

		topBarText.GetComponent<Text>().text = Club.GetName(managedClubDataId);
		string logo = instance.g_ClubData[managedClubDataId].LogoFilename;
		// The new club's logo goes through LoadImage with the club image cache, so a cached sprite
		// less than a day old is shown without a download.
		StartCoroutine(instance.LoadImage(Helpers.GetClubImageUrl(logo), logo, topBarLogo.transform.Find("ClubLogo-Img").GetComponent<Image>(), instance.cachedClubImages, "SM2018_club_image_cache", "https://cdn.example/images/logos/clubs/"));

        /* Reset Facilities level has to come before reset youth academy due to updating xp */
        Facilities.ResetFacilities();

        YouthAcademy.ClearYouthPlayersList();
		Scouting.ResetScouts(true);
        Training.ResetTraining();

        /* Reset the Stadium */
        Stadium.SetupStadium(-1, true);
        this.ManagedClub[g_currUser].Attendance = Economy.CalcClubAttendance((short)managedClubDataId, CurrentDate);

        /* Update UI */
        UI.GetInstance().g_currentscreen = Constants.CLUB_OVERVIEW_SCREEN;
		UI.GetInstance().UpdateTopBar();
        UI.GetInstance().SetupNavBar();
        UI.GetInstance().ChangeScreen(Constants.CLUB_OVERVIEW_SCREEN, false);
        UI.GetInstance().HideSelectedSubMenu();

        /* Mark managed club as not recently sacked. */
        this.ManagedClub[g_currUser].sacked = false;

        Save.SaveData(Save.currentSlot, true);
    }

    /// <summary>
    /// Moves any manager to clubID, where 0 means no club. The last career entry is treated as
    /// still open when its EndDate is DateTime.MinValue.
    /// </summary>
    public static void MoveManager(int managerID, int clubID)
    {
        List<CareerEntry> careerHistory = ManagerProfile.GetCareerHistory(managerID);
        if (careerHistory != null)
        {
            // Only an open last entry is closed with the current date, so an already closed record
            // is left alone.
            if (careerHistory.Count > 0 && careerHistory[careerHistory.Count - 1].EndDate == DateTime.MinValue)
                careerHistory[careerHistory.Count - 1].EndDate = instance.CurrentDate;
        }
        else if (ManagerData.GetClubID(managerID) != 0)
        {
            // A manager without any history who holds a club gets one closed entry, from the
            // game's start date to now, for that club.
            careerHistory = new List<CareerEntry>();
            instance.g_ManagerData[managerID].CareerHistory = careerHistory;
            careerHistory.Add(new CareerEntry());
            careerHistory[0].ClubID = ManagerData.GetClubID(managerID);
            careerHistory[0].StartDate = instance.StartDate;
            careerHistory[0].EndDate = instance.CurrentDate;
        }

        // The new club gets an open entry. Its index equals the count before Add, so for example a
        // two-entry history places it at index 2.
        if (clubID != 0)
        {
            int historyIndex = careerHistory.Count;
            careerHistory.Add(new CareerEntry());
            careerHistory[historyIndex].ClubID = clubID;
            careerHistory[historyIndex].StartDate = instance.CurrentDate;
            careerHistory[historyIndex].EndDate = DateTime.MinValue;
        }

        int oldClubID = ManagerData.GetClubID(managerID);
        instance.g_ManagerData[managerID].ClubID = clubID;

        // Manager 0 is the player. Joining a club rebuilds ManagedClub and resets time lock and
        // matchday flow. Going to club 0 sets the managed ClubID to 0, queues two messages about
        // the old club and drops its pending transfers.
        if (managerID == 0)
        {
            if (clubID != 0)
            {
                instance.ManagedClub[instance.g_currUser] = new ManagedClub();
                global::ManagedClub.Init(instance.ManagedClub[instance.g_currUser], (short)clubID, null, null);
                instance.timeLocked = false;
                instance.g_matchday_flowpos = 0;
            }
            else
            {
                instance.ManagedClub[instance.g_currUser].ClubID = 0;
                Messages.Add(3, oldClubID);
                Messages.Add(6, oldClubID, instance.Random.GetRand(2));
                Transfers.RemovePendingTransfersForClub(oldClubID, false);
            }
            instance.ui.UpdateTopBar();
        }
    }

	/// <summary>
	/// Matches the remote-certificate validation callback signature and accepts a certificate only
	/// when the TLS policy check reported no errors.
	/// </summary>
	public static bool Validator(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
	{
		return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
	}
		
	public void LoadImageCache()
	{
		try
		{
		}
		catch (Exception ex)
		{
		}
		finally
		{
			// Whatever the body does, the finally block leaves all four image caches non-null, so
			// the loaders below can call ContainsKey on them.
			if (instance.cachedPlayerImages == null)
				instance.cachedPlayerImages = new Dictionary<string, Cache>();

			if (instance.cachedClubImages == null)
				instance.cachedClubImages = new Dictionary<string, Cache>();

			if (instance.cachedCupImages == null)
				instance.cachedCupImages = new Dictionary<string, Cache>();

			if (instance.cachedLeagueImages == null)
				instance.cachedLeagueImages = new Dictionary<string, Cache>();
		}
	}

	/// <summary>
	/// LoadImage passes its imageType here, so the first argument is really a base address.
	/// Addresses for club, league or cup logos get the missing-club sprite, and anything else gets
	/// the missing-player sprite.
	/// </summary>
	public void LoadDefaultImage(string imageUrl, Image imageToChange)
	{
		if (imageUrl.Contains ("https://cdn.example/images/logos/clubs/") || imageUrl.Contains ("https://cdn.example/images/logos/leagues/") || imageUrl.Contains ("https://cdn.example/images/logos/cups/"))
		{
			imageToChange.sprite = ImageController.MissingClubImage;
		} else {
			imageToChange.sprite = ImageController.MissingPlayerImage;
		}
		imageToChange.enabled = true;
	}

	/// <summary>
	/// imageInfo maps each download address to its cache name. Sprites are gathered in a separate
	/// dictionary and only written to the cache after every request finishes.
	/// </summary>
	public IEnumerator GetClubImages(Dictionary<string, string> imageInfo, Dictionary<string, Cache> clubImageCache, string saveFileName)
	{
		yield return Ninja.JumpToUnity;
		Dictionary<string, Sprite> spritesToCache = new Dictionary<string, Sprite>();
		List<Coroutine> imageRequests = new List<Coroutine>();
		foreach (KeyValuePair<string, string> kvp in imageInfo)
		{
			// All requests are started before any is awaited, so they download in parallel. The
			// loop that follows then waits for each in turn, which takes about as long as the
			// slowest one.
			imageRequests.Add(StartCoroutine(FireOffImageRequest(kvp, clubImageCache, spritesToCache)));
		}

		for (int i = 0; i < imageRequests.Count; i++) {
			yield return imageRequests [i];
		}

		// New names are added. Existing names are replaced only when forceClubImageUpdate is set,
		// otherwise the older cached sprite stays.
		foreach (KeyValuePair<string, Sprite> kvp in spritesToCache)
		{
			if (!clubImageCache.ContainsKey(kvp.Key))
			{
				Cache.AddImageToCache(kvp.Key, DateTime.Now, kvp.Value, clubImageCache);
			}
			else if (Game.forceClubImageUpdate)
			{
				clubImageCache.Remove(kvp.Key);
				Cache.AddImageToCache(kvp.Key, DateTime.Now, kvp.Value, clubImageCache);
			}
		}
	}

	private IEnumerator FireOffImageRequest(KeyValuePair<string, string> kvp, Dictionary<string, Cache> clubImageCache, Dictionary<string, Sprite> spritesToCache)
	{
		// The cache is keyed by the entry's Value, the cache name, while the Key is the address
		// that is downloaded.
		bool imageIsCached = clubImageCache.ContainsKey(kvp.Value);
		if (!imageIsCached || forceClubImageUpdate)
		{
			WWW www = new WWW(kvp.Key);
			www.threadPriority = ThreadPriority.High;
			yield return www;

			// A failed request adds nothing, so that image is simply missing from the cache
			// update.
			if (Helpers.WebRequestSuccessful(www))
			{
				Texture2D gotTex = www.texture;
				spritesToCache.Add(kvp.Value, Sprite.Create(gotTex, new Rect(0, 0, gotTex.width, gotTex.height), new Vector2(0.5F, 0.5F)));
			}
		}
	}

	/// <summary>
	/// Shows a sprite for imageName on imageToChange, using the cache when its entry is at most one
	/// day old and downloading otherwise. Each cache entry keeps a date with its sprite.
	/// </summary>
	public IEnumerator LoadImage(string imageUrl, string imageName, Image imageToChange, Dictionary<string, Cache> imageCache, string saveFileName, string imageType)
	{
		// GIF addresses and a null name never go to the network or the cache and get the default
		// sprite at once.
		if (imageUrl.EndsWith (".gif") || imageName == null) {
			LoadDefaultImage (imageType, imageToChange);
		} else {
			bool imageIsCached = imageCache.ContainsKey (imageName);
			// An entry stored 30 hours ago is 1.25 days old, which is more than 1, so it is
			// fetched again. An entry stored 20 hours ago is used as is.
			bool refreshCache = imageIsCached && (DateTime.Now - imageCache [imageName].dateStored).TotalDays > 1;
			if (imageIsCached && !refreshCache) {
				imageToChange.sprite = imageCache [imageName].sprite;
			} else {
				imageToChange.enabled = false;

				WWW www = new WWW (imageUrl);
				yield return www;

				// The Image may have been destroyed during the download, for example after a
				// screen change. Unity's null check catches that, and the coroutine stops without
				// touching it.
				if (imageToChange == null)
					yield break;

				if (!Helpers.WebRequestSuccessful (www)) {
					LoadDefaultImage (imageType, imageToChange);
					yield break;
				}

				Texture2D gotTex = www.texture;
				imageToChange.sprite = Sprite.Create (gotTex, new Rect (0, 0, gotTex.width, gotTex.height), new Vector2 (0.5F, 0.5F));
				imageToChange.enabled = true;

				if (refreshCache) {
					Cache.UpdateImageCache (imageName, DateTime.Now, imageToChange.sprite, imageCache);
				}
				// After a refresh the name is already present, so this only adds entries that are
				// new. The saveImages flag is then raised to mark the cache as changed.
				if (!imageCache.ContainsKey (imageName)) {
				
					Cache.AddImageToCache (imageName, DateTime.Now, imageToChange.sprite, imageCache);
				}
				Game.saveImages = true;
			}
		}
		yield break;
	}
}
