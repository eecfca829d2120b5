/*
 * Drives the game's main UI controller: it scales the canvases for the screen shape, wires top-bar
 * and side-bar buttons to screen changes, and animates the side menu and incoming screens. SetupUI
 * runs the one-time setup and starts the screen-loading and save-error polling coroutines. Update
 * then finishes the in-game overlay setup once, on the first frame after inGame is set. Screen
 * navigation history lives in two parallel lists on Game.instance (screenStack and
 * screenStackOpts), which the stack helpers keep in step. The static instance is set in Awake and
 * handed out through GetInstance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Linq;
using UnityEngine.Events;

public partial class UI : MonoBehaviour {

#pragma warning disable 0649

	public int g_currentscreen;
	public InboxScreen inboxScreen;
	public Squad squadScreen;
	public ClubPickerScreen clubPickerScreen;
	public ClubWorldScreen clubWorldScreen;
	public OverviewScreen overviewScreen;
	public ScheduleScreen scheduleScreen;
	public LeagueTablesScreen leagueTablesScreen;
	public TacticsScreen tacticsScreen;
	public PlayerCompareScreen playerCompareScreen;

	public ScoutScreen scoutScreen;
	public ManagerScreen managerScreen;
	public ManagerTraitsScreen managerTraitsScreen;
	public ClubSearchScreen searchScreen;
	public SearchClubScreen searchClubScreen;
	public CommunityScreen communityScreen;
	public Squad unmanagedSquadScreen;
	public StadiumScreen unmanagedStadiumScreen;
	public ScheduleScreen unmanagedScheduleScreen;
	public ClubTransfersScreen unmanagedTransfersScreen;
	public FinanceScreen financeScreen;
	public MatchdayResultsFixturesScreen matchdayResultsFixturesScreen;
	public TrainingScreen trainingScreen;
	public ClubListScreen clubListScreen;
	public MatchPreviewScreen matchPreviewScreen;

	public MatchReportScreen matchReportScreen;
	public ScheduleDebugScreen scheduleDebugScreen;
	public CupDrawScreen cupDrawScreen;
	public ContinentalCompScreen continentalCompScreen;
	public ClubTransfersScreen clubTransfersScreen;
	public YouthScreen youthScreen;
	public MedicalScreen medicalScreen;
	public StadiumScreen stadiumScreen;
	public AssistantScreen assistantScreen;
	public ShopScreen shopScreen;
	public FacilitiesOverviewScreen faciltiiesOverviewScreen;
	public TransferScreen transferScreen;
	public CupScreen cupScreen;

	private bool inGame;

	[HideInInspector] GameObject overlayCanvas;
	[HideInInspector] public GameObject gameCanvas;
	GameObject Menu;
	public GameObject topBar;
	public GameObject sideBar;
	GameObject modalController;
	/// <summary>
	/// Set by the first UI to run Awake; later UI objects do not replace it.
	/// </summary>
	private static UI instance;
	private Toast toast;
	private Toast saveToast;
	public GameObject tutorial;
	/// <summary>
	/// True while the side menu sits at its open position. ShowHideSidebar uses it to choose the
	/// target position and flips it only after the slide ends.
	/// </summary>
	private bool menuShown = false;
	private bool mainMenuMoving = false;
	/// <summary>
	/// screenMoving and movingScreen together let SlideScreenTransition skip a second start for the
	/// screen already sliding, while a different screen may still start its own slide.
	/// </summary>
	private bool screenMoving = false;
	private GameObject movingScreen;
	private bool backBtnPressed = false;
	public SecondSideBars currentSideBar;
	public Dictionary<int, Sprite> countryFlagImages = new Dictionary<int, Sprite>();

	/// <summary>
	/// Resting local positions keyed by screen ID. SlideScreenTransition slides a screen back to
	/// its stored position, or to its current one if the ID has no entry.
	/// </summary>
	private Dictionary<int, Vector3> screenStartPos = new Dictionary<int, Vector3> { };
	private int oppClubID;

	public Sprite veryLowMorale;
	public Sprite lowMorale;
	public Sprite averageMorale;
	public Sprite goodMorale;
	public Sprite veryGoodMorale;

	public Sprite StarOn;
	public Sprite StarOff;
	public Sprite StarHalf;

	public GameObject flyingCashPrefab;
	public GameObject flyingCreditsPrefab;
	public GameObject flyingTokenPrefab;

	private bool topBarManagerPointsIncreasing;
	private int addedManagerPoints = 0;


	private const int CLUB_TAB_DISPLAY = 1;
    private const int FACILITIES_TAB_DISPLAY = 2;
    private const int COMPETITIONS_TAB_DISPLAY = 3;
    private const int TRANSFERS_TAB_DISPLAY = 4;
    private const int SEARCH_TAB_DISPLAY = 5;
    private const int COMMUNITY_TAB_DISPLAY = 6;
    private const int SHOP_TAB_DISPLAY = 7;
    private const int SETTINGS_TAB_DISPLAY = 8;

	public bool isChinaBuild;

#pragma warning restore 0649

	bool loadingUI = false;

	GameObject settingsBlob;
	GameObject helpBlob;

	GameObject clubTabs;
	GameObject oppClubTabs;
	GameObject facilitiesTab;
	GameObject competitionTabs;
	GameObject transfersTabs;
	GameObject searchTabs;
	GameObject communityTabs;
	GameObject shopTabs;
	GameObject settingsTabs;

	GameObject squadTab;
	GameObject tacticsTab;
	GameObject scheduleTab;
	GameObject clubTransferTab;
	GameObject financeTab;
	GameObject managerTab;

	public bool isUltraThinScreen = false;
	public float screenMargin = 0f;

	float desktopScreenWidth;
	float desktopScreenHeight;
	bool desktopResizeStarted;

	public bool isSecondBarHoverShowing;
	
	private int debugToolsKeyRequired = 100;
	private int debugToolsKeyCount = 0;
	
	List<int> DesktopScreensToExcludeFromResize = new List<int>{22,2,35};

	/// <summary>
	/// Tab-group value passed to ShowTabs on desktop during the deferred in-game setup in Update.
	/// </summary>
	private int showTabs;

	// Added to instantiate UI if it does not exist.
	public UI() { }


	/// <summary>
	/// Must run before any screen is used: it resolves the canvases, toasts and tutorial object
	/// that the other methods reach through these fields.
	/// </summary>
	public void SetupUI() {

		if (Application.identifier == "com.jallevik.sm2018")
		{
			isChinaBuild = true;
		}

		float targetAspect = 9f / 16f;
		float windowAspect = (float)Screen.height / (float)Screen.width;

		float scaleHeight = windowAspect / targetAspect;

		// Example: a 2340x1080 window gives windowAspect 0.4615 < 0.5625 and scaleHeight 0.8205.
		// The reference width becomes 1920/0.8205 = 2340, so screenMargin = (2340-1920)/2 = 210 on
		// each side.
		if (windowAspect < targetAspect) {
			isUltraThinScreen = true;
			screenMargin = (((1920f / scaleHeight) - 1920f) / 2f);
			CanvasScaler oCanvasScaler = GameObject.Find("OverlayCanvas").GetComponent<CanvasScaler>();
			CanvasScaler gCanvasScaler = GameObject.Find("GameCanvas").GetComponent<CanvasScaler>();
			oCanvasScaler.referenceResolution = new Vector2((1920f / scaleHeight), oCanvasScaler.referenceResolution.y);
			gCanvasScaler.referenceResolution = new Vector2((1920f / scaleHeight), gCanvasScaler.referenceResolution.y);
		}


		overlayCanvas = GameObject.Find ("OverlayCanvas");
		gameCanvas = GameObject.Find("GameCanvas");
		// The toasts are looked up on the real GameCanvas before gameCanvas may be swapped for the
		// scaler below, so they stay found under the canvas itself.
		toast = gameCanvas.transform.Find("Toast").GetComponent<Toast>();
		saveToast = overlayCanvas.transform.Find("SaveToast").GetComponent<Toast>();

		if (isUltraThinScreen) {
			// On thin screens a scaler child is inset by screenMargin on both sides. gameCanvas
			// then points to it, so anything later parented to gameCanvas sits inside the
			// 1920-wide centred area.
			GameObject scaler = (GameObject.Instantiate(Resources.Load<GameObject>("ThinScreenScaler"),gameCanvas.transform,false) as GameObject);
			scaler.GetComponent<RectTransform>().offsetMin = new Vector2(screenMargin, 0);
			scaler.GetComponent<RectTransform>().offsetMax = new Vector2(-screenMargin, 0);
			scaler.name = "ThinScreenScaler";
			gameCanvas = scaler;
		}

		tutorial = overlayCanvas.transform.Find("Tutorial").gameObject;

		if (Game.instance != null) {
			Game.instance.ResumeGameAfterMatch();
		}

		// Same identifier test as at the start of the method; here it hides both logo images on
		// the loading panel.
		if (Application.identifier == "com.jallevik.sm2018")
        {
            overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/SM18Logo").GetComponent<Image>().gameObject.SetActive(false);
			overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").GetComponent<Image>().gameObject.SetActive(false);
		}

		GameObject.Find("AudioController").GetComponent<AudioController>().LoadBackgroundMusic(AudioController.SoundToPlay.MENU_BACKGROUND);

		StartCoroutine(LoadAllScreensIntoMemory());
		StartCoroutine(PollForSaveError());
		// Coming back from a match day, the top bar starts hidden.
		if (Game.instance != null && Game.instance.ReturningFromMatchday) {
			GameObject topbar = overlayCanvas.transform.Find("TopBar").gameObject;
			topbar.SetActive(false);
		}

	}

	/// <summary>
	/// Every 2 seconds this checks the static save-error flags set elsewhere and clears them after
	/// reporting. An out-of-memory error only shows its message and is not sent to the database.
	/// The method starts a new copy of itself at the end, so polling goes on for as long as this
	/// component can run coroutines.
	/// </summary>
	private IEnumerator PollForSaveError() {
		yield return new WaitForSeconds(2f);
		if (Game.saveError) {
			
			if (Game.isOutOfMemoryError) {
				Helpers.ShowSaveOutOfMemory();
				Game.isOutOfMemoryError = false;
			} else {
				Save.SendErrorToDatabase();
				Helpers.ShowSaveToastFailed();
			}

			Game.saveError = false;
		}
		StartCoroutine(PollForSaveError());
	}

	void Awake() {
		// Null Check
		if (instance == null) {
			instance = this;
		}
	}
		
	/// <summary>
	/// Each frame it polls the static ad-callback flags, resetting each flag before registering the
	/// callback so a raised flag is handled once. It also runs the in-game overlay setup once after
	/// inGame is set, and maps the Android back key to BackButton.
	/// </summary>
	void Update () {

		if(AdVedioCallBack.endFlag)
        {
			AdVedioCallBack.endFlag = false;
			AdVedioCallBack.Instance.SetCallback(VideoCallBack2);
        }
		if(AdVedioCallBack.storeFlag)
        {
			AdVedioCallBack.storeFlag = false;
			AdVedioCallBack.Instance.SetCallback(VideoCallBack1);
		}

		Adunion4Unity.Instance.ShowExit();
			
		//stuff to load when UI is in game enabled.
		if (inGame) {
			// Every overlay child tagged MainOverlay is switched on before the top bar, side bar
			// and modal controller are checked.
			foreach (Transform child in overlayCanvas.transform) {
				if (child.tag == "MainOverlay") {
					child.gameObject.SetActive(true);
				}
			}

			CheckForOverlayElement(Constants.OverlayElement.TOP_BAR);
			CheckForOverlayElement(Constants.OverlayElement.SIDE_BAR);
			CheckForOverlayElement(Constants.OverlayElement.MODAL_CONTROLLER);

			AddOverlayOnclicks ();
			UpdateTopBar ();
			SetupNavBar ();
			if (Game.isDesktop)
			{
				ShowTabs(showTabs);
			}

			
			// Cleared here so the setup above runs once for each time inGame is set, not on every
			// frame.
			inGame = false;
			
			//set first screen here.
			
			if (g_currentscreen == Constants.SPLASH_SCREEN) {
				g_currentscreen = (int)Constants.UserInterface.Screens.Overview;
			}

			OverlaySpecifics(g_currentscreen);
		}

		if (Application.platform == RuntimePlatform.Android)
        {
			if (Input.GetKeyUp(KeyCode.Escape))
            {
				BackButton();
			}
           
		}
	}

	/// <summary>
	/// After a half-second wait, this derives one canvas scale factor for desktop from the window
	/// size and applies it to both canvases. desktopResizeStarted is reset at the end, including
	/// when a canvas is missing.
	/// </summary>
	private IEnumerator ResizeDesktopScreen() {
		yield return new WaitForSeconds(0.5f);
		if (gameCanvas != null && overlayCanvas != null) {
			desktopScreenWidth = Screen.width;
			desktopScreenHeight = Screen.height;

			float tarAspectW = 4f;
			float tarAspectH = 3;
			float tarAspect = tarAspectW / tarAspectH;
			float topbarFit = 111;
			// tarAspectW (4) never equals tarAspect (4/3), so the added term is 0 and windowAspect
			// is plain width/height.
			float windowAspect = (float)Screen.width / ((float)Screen.height + (tarAspectW == tarAspect ? topbarFit : 0));
			float scaleHeight = windowAspect / tarAspect;
			float maxScaleW = 1920f / (float)Screen.width;

			// Width decides the base factor unless the window is wider than 16:9; then height
			// does. Example: 1280x720 gives 1920/1280 = 1.5 and scale = 0.65/1.5 ≈ 0.433. A
			// 2560x1080 window (aspect 2.37) uses 1080/1080 = 1, giving scale 0.65.
			float scaleFactor = 1920f / (float)Screen.width;
			if (windowAspect > (16f / 9f)) {
				scaleFactor = 1080f / (float)Screen.height;
			}

			Debug.Log("isWide/TooThin? " + (scaleHeight > (0.65f / maxScaleW)));

			float scale = 0.65f / scaleFactor;
			
			Debug.Log("[ResizeDesktopScreen] Calculated AspectRatio - " + (windowAspect));
			// Exact float equality, so only a window whose width/height computes to exactly 4/3
			// swaps in the fitted splash background and enables the aspect-ratio fitters.
			if (windowAspect == 4f / 3f) {
				screens[Constants.SPLASH_SCREEN].transform.Find("SceneBackground").gameObject.SetActive(false);
				screens[Constants.SPLASH_SCREEN].transform.Find("SceneBackgroundFitted").gameObject.SetActive(true);

				gameCanvas.GetComponent<AspectRatioFitter>().enabled = true;
				overlayCanvas.GetComponent<AspectRatioFitter>().enabled = true;
			}

			if (gameCanvas.GetComponent<CanvasScaler>()) {
				gameCanvas.GetComponent<CanvasScaler>().scaleFactor = scale;
			}
			if (overlayCanvas.GetComponent<CanvasScaler>()) {
				overlayCanvas.GetComponent<CanvasScaler>().scaleFactor = scale;
			}

		}
		desktopResizeStarted = false;
	}

	public static UI GetInstance() {
		if (instance != null) {
			return instance;
		} else {
			Debug.LogError("There is no UI instance object");
			return new UI();
		}
	}
		
	private void HideInGameUI() {
	}

	/// <summary>
	/// Maps morale to five bands: up to 2 very low, 3-4 low, 5-6 average, 7-8 good, above 8 very
	/// good. For example, 5 returns averageMorale and 9 returns veryGoodMorale.
	/// </summary>
	public Sprite GetMoralSprite(int morale) {
		if (morale <= 2) {
			return veryLowMorale;
		} else if (morale > 2 && morale <= 4) {
			return lowMorale;
		} else if (morale > 4 && morale <= 6) {
			return averageMorale;
		} else if (morale > 6 && morale <= 8) {
			return goodMorale;
		} else {
			return veryGoodMorale;
		}

	}

	/// <summary>
	/// Mobile path. Each button's listeners are removed before its handler is added, so calling
	/// this again still leaves exactly one handler per button. Desktop goes to
	/// DesktopAddOverlayOnclicks, which uses different object paths.
	/// </summary>
	private void AddOverlayOnclicks() {
		if (!Game.isDesktop) {
			Menu = overlayCanvas.transform.Find ("SideBar").gameObject;

			Button continueBtn = overlayCanvas.transform.Find ("TopBar/ContinueBtn").GetComponent<Button> ();
			continueBtn.onClick.RemoveAllListeners ();
			continueBtn.onClick.AddListener (() => {
				// The continue coroutine runs on Game.instance rather than on this component, so
				// its lifetime follows the Game object.
				Game.instance.StartCoroutine (ContinueButtonClick (continueBtn));
			});

			Button backBtn = Menu.transform.Find ("BackBtn").GetComponent<Button> ();
			backBtn.onClick.RemoveAllListeners ();
			backBtn.onClick.AddListener (() => {
				BackButton ();
			});

			Button calendarBtn = overlayCanvas.transform.Find ("TopBar/GameCalendar").GetComponent<Button> ();
			calendarBtn.onClick.RemoveAllListeners ();
			calendarBtn.onClick.AddListener (() => {
				ChangeScreen ((int) Constants.UserInterface.Screens.Schedule);
			});

			Button menuBtn = overlayCanvas.transform.Find ("TopBar/MenuBtn").GetComponent<Button> (); // Needs a fancier animation
			menuBtn.onClick.RemoveAllListeners ();
			menuBtn.onClick.AddListener (() => {
				if (!mainMenuMoving) {
					StartCoroutine (ShowHideSidebar ());
				}
			});

			Button clubCashBtn = overlayCanvas.transform.Find ("TopBar/CurrencyBar/ClubCash").GetComponent<Button> ();
			clubCashBtn.onClick.RemoveAllListeners ();
			clubCashBtn.onClick.AddListener (() => {
				ChangeScreen ((int) Constants.UserInterface.Screens.Finance);
			});

			Button smCreditsBtn = overlayCanvas.transform.Find ("TopBar/CurrencyBar/SMCredits").GetComponent<Button> ();
			smCreditsBtn.onClick.RemoveAllListeners ();
			smCreditsBtn.onClick.AddListener (() => {
				ChangeScreen ((int) Constants.UserInterface.Screens.Shop, ShopScreen.ScreenTypes.Credits);
			});

			Button clubPointsBtn = overlayCanvas.transform.Find ("TopBar/CurrencyBar/Clubpoints").GetComponent<Button> ();
			clubPointsBtn.onClick.RemoveAllListeners ();
			clubPointsBtn.onClick.AddListener (() => {
				ChangeScreen ((int) Constants.UserInterface.Screens.Shop, ShopScreen.ScreenTypes.Points);
			});

			Button managerNameBtn = overlayCanvas.transform.Find ("TopBar/ClubPoints/managerName").GetComponent<Button> ();
			managerNameBtn.onClick.RemoveAllListeners ();
			managerNameBtn.onClick.AddListener (() => {
				ChangeScreen ((int) Constants.UserInterface.Screens.Manager, ManagerScreen.ScreenTypes.Profile);
			});

			Button homeBtn = overlayCanvas.transform.Find ("TopBar/Home").GetComponent<Button> ();
			homeBtn.onClick.RemoveAllListeners ();
			homeBtn.onClick.AddListener (() => {
				ChangeScreen ((int) Constants.UserInterface.Screens.Overview);
			});

			//Player Progress Screen
			Button playerProgBtn = overlayCanvas.transform.Find ("TopBar/ClubPoints").GetComponent<Button> ();
			playerProgBtn.onClick.RemoveAllListeners ();
			playerProgBtn.onClick.AddListener (() => {
				ChangeScreen ((int) Constants.UserInterface.Screens.PlayerProgression);
			});

			Button clubLogoBtn = overlayCanvas.transform.Find ("TopBar/ClubLogo").GetComponent<Button> ();
			Button teamNameBtn = overlayCanvas.transform.Find ("TopBar/TeamName").GetComponent<Button> ();
			Button pageNameBtn = overlayCanvas.transform.Find ("TopBar/PageName").GetComponent<Button> ();

			clubLogoBtn.onClick.RemoveAllListeners ();
			teamNameBtn.onClick.RemoveAllListeners ();
			pageNameBtn.onClick.RemoveAllListeners ();

			clubLogoBtn.onClick.AddListener (() => {
				ChangeScreen ((int) Constants.UserInterface.Screens.Overview);
			});
			teamNameBtn.onClick.AddListener (() => {
				ChangeScreen ((int) Constants.UserInterface.Screens.Overview);
			});

			pageNameBtn.onClick.AddListener (() => {
				ChangeScreen ((int) Constants.UserInterface.Screens.Overview);
			});
		} else {
			DesktopAddOverlayOnclicks();
		}
	}

	private void DesktopAddOverlayOnclicks()
	{
		// On desktop, Menu is the inner panel of the side bar, and the manager progress bar opens
		// player progression.
		Menu = overlayCanvas.transform.Find("SideBar/Menu/Panel").gameObject;
		GameObject topbar = overlayCanvas.transform.Find("TopBar").gameObject;
		GameObject manager = topbar.transform.Find("ClubPoints/managerName").gameObject;
		GameObject managerpb = topbar.transform.Find("ClubPoints/progbar").gameObject;
		GameObject teamName = topbar.transform.Find("TeamName").gameObject;
		GameObject pageName = topbar.transform.Find("PageName").gameObject;
		GameObject clubLogo = topbar.transform.Find("ClubLogo").gameObject;
		GameObject gameCalendar = topbar.transform.Find("GameCalendar").gameObject;
		GameObject clubcash = topbar.transform.Find("CurrencyBar/ClubCash").gameObject;
		GameObject sprop = topbar.transform.Find("CurrencyBar/SMCredits").gameObject;
		GameObject cprop = topbar.transform.Find("CurrencyBar/Clubpoints").gameObject;
		GameObject back = Menu.transform.Find("BackBtn").gameObject;

		back.GetComponent<Button>().onClick.AddListener(() =>
		{
			BackButton();
		});

		Button continueBtn = topbar.transform.Find("ContinueBtn").GetComponent<Button>();
		// Only the continue button has its listeners cleared here; the other buttons get their
		// handler added on top of any they already have.
		continueBtn.onClick.RemoveAllListeners();
		continueBtn.onClick.AddListener(() => {
			Game.instance.StartCoroutine(ContinueButtonClick(continueBtn));
		});

		manager.GetComponent<Button>().onClick.AddListener(() =>
		{
			ChangeScreen((int)Constants.UserInterface.Screens.Manager, ManagerScreen.ScreenTypes.Profile);
		});

		managerpb.GetComponent<Button>().onClick.AddListener(() =>
		{
			ChangeScreen((int)Constants.UserInterface.Screens.PlayerProgression);
		});

		teamName.GetComponent<Button>().onClick.AddListener(() =>
		{
			ChangeScreen((int)Constants.UserInterface.Screens.Overview);
		});

		pageName.GetComponent<Button>().onClick.AddListener(() =>
		{
			ChangeScreen((int)Constants.UserInterface.Screens.Overview);
		});

		clubLogo.GetComponent<Button>().onClick.AddListener(() =>
		{
			ChangeScreen((int)Constants.UserInterface.Screens.Overview);
		});

		gameCalendar.GetComponent<Button>().onClick.AddListener(() =>
		{
			ChangeScreen((int)Constants.UserInterface.Screens.Schedule);
		});
		
		clubcash.GetComponent<Button>().onClick.AddListener(() =>
		{
			ChangeScreen((int)Constants.UserInterface.Screens.Finance);
		});
		
		sprop.GetComponent<Button>().onClick.AddListener(() =>
		{
			ChangeScreen((int)Constants.UserInterface.Screens.Shop, ShopScreen.ScreenTypes.Credits);
		});

		cprop.GetComponent<Button>().onClick.AddListener(() =>
		{
			ChangeScreen((int)Constants.UserInterface.Screens.Shop, ShopScreen.ScreenTypes.Points);
		});
	}
		
	/// <summary>
	/// Slides the side menu to x = 25 (open) or -278 (closed) over about 0.2 seconds. Lerp clamps
	/// the last step at 1, so the menu ends exactly on target. mainMenuMoving blocks further
	/// toggles from the menu button until the slide ends.
	/// </summary>
	private IEnumerator ShowHideSidebar() {
		mainMenuMoving = true;
		GameObject menuBar = overlayCanvas.transform.Find ("SideBar/Menu").gameObject;
		var targetPos = menuShown ? -278f : 25;
		Vector3 currentPos = menuBar.transform.localPosition;
		Vector3 newPos = new Vector3 (targetPos, currentPos.y, 0);
		float timer = 0f;
		while (timer < 1) {
			timer += Time.deltaTime/0.2f;
			menuBar.transform.localPosition = Vector3.Lerp (currentPos, newPos, timer);
			yield return new WaitForEndOfFrame ();
		}
		menuShown = !menuShown; // Do this after, so the tween is only done after showing menu opening, and off after the menu is closing
		mainMenuMoving = false;
	}

	/// <summary>
	/// Places the screen one width to the right of its resting position (plus screenMargin on thin
	/// screens), waits, then eases it in over about 0.2 seconds.
	/// </summary>
	private IEnumerator SlideScreenTransition(GameObject screenEntering, int screenID) {
		if (!screenMoving || movingScreen != screenEntering) {
			screenMoving = true;
			movingScreen = screenEntering;

			RectTransform enteringRect = screenEntering.transform.GetComponent<RectTransform>();
			float screenEnteringWidth = enteringRect.rect.width;

			// Anchoring to the horizontal centre while keeping the measured width lets the x
			// offset move the screen without stretching it.
			enteringRect.anchorMin = new Vector2(0.5f, 0f);
			enteringRect.anchorMax = new Vector2(0.5f, 1f);
			enteringRect.sizeDelta = new Vector2(screenEnteringWidth, enteringRect.sizeDelta.y);
			if(!screenStartPos.ContainsKey(screenID)) Debug.Log("screenID: " + screenID);
			Vector3 currentPos = screenStartPos.ContainsKey(screenID) ? screenStartPos[screenID] : screenEntering.transform.localPosition;
			float extraDistance = 0;
			if (isUltraThinScreen) {
				extraDistance += screenMargin;
			}
			Vector3 startPos = new Vector3(currentPos.x + (screenEnteringWidth+extraDistance) * 1, currentPos.y, 0);
			screenEntering.transform.localPosition = startPos;

			// Screens 9, 12 and 27 wait 0.6 seconds before sliding; all others wait 0.3.
			if (screenID == 9 || screenID == 12 || screenID == 27) {
				yield return new WaitForSeconds (0.6f);
			} else {
				yield return new WaitForSeconds (0.3f);
			}

			//subtle springy effect towards end
			float time = 0, exTime = 0;
			while (time < 1) {
				time += Time.deltaTime / 0.2f;
				// Cubic ease-out: at time 0.5, exTime = 1 - 0.125 = 0.875, so most of the distance
				// is covered early and the motion slows near the end.
				exTime = 1f - (Mathf.Pow((1f-time),3));
				//transition to new pos 
				screenEntering.transform.localPosition = Vector3.Lerp(startPos, currentPos, exTime);
				yield return new WaitForEndOfFrame();
			}

			//final transition adjustment
			if (movingScreen == screenEntering) {
				screenMoving = false;
			}

		}
	}

	/// <summary>
	/// True only when the top of the navigation stack equals screenID. It reads the last element,
	/// so the stack must not be empty.
	/// </summary>
	public bool CheckLastInStackScreenID(int screenID) {
		int changeButNotActualScreen = Game.instance.screenStack.LastIndexOf(Constants.CUP_DRAW_SCREEN);
		int lastOne = Game.instance.screenStack.Last();
		if (lastOne == screenID) {
			return true;
		}
		return false;
	}

	public void AddToStack(int screenID) {
		// Pushes the screen with null options so the two lists stay aligned.
		AddToStack(screenID, null);
	}

	/// <summary>
	/// screenStack and screenStackOpts are parallel lists: each entry's options sit at the same
	/// index as its screen ID. Every change goes to both lists to keep them the same length.
	/// </summary>
	public void AddToStack(int screenID, object opts) {
		Game.instance.screenStack.Add(screenID);
		Game.instance.screenStackOpts.Add(opts);
	}
		
	public void ClearStack() {
		Game.instance.screenStack.Clear();
		Game.instance.screenStackOpts.Clear();
	}

	/// <summary>
	/// Removes the same index from both lists; the index must be valid in each.
	/// </summary>
	public void RemoveFromStack(int index) {
		Game.instance.screenStack.RemoveAt(index);
		Game.instance.screenStackOpts.RemoveAt(index);
	}
}
