/*
 * Drives one simulated football match on screen: Start fits the overlay to the screen shape,
 * builds the keeper, outfield, referee, physio, medic and ball objects, creates the cSoccerEngine
 * and wires every overlay button. Each frame, Update scales the frame delta by a speed picked from
 * the intro, highlight and debug state, adds it to the shared `time`, and lets `sm.match.update`
 * return the time actually used. It then places every object from engine positions, refreshes the
 * scoreboard, commentary, name labels, sound and the side panels of live scores and live table.
 * liveUpdate reacts to engine state snapshots with goal, card and substitution rows and scoreboard
 * icons. The tactics screen pauses the match, and ConfirmTacticChanges or CancelTacticsChanges
 * resume it and set `sm.match.rollback`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class SeController : MonoBehaviour {

	/// <summary>
	/// Loop bound for the squad objects: i runs 1..17, fills team1Players/team2Players slots 0..16
	/// and reads fixture players 2..18, because fixture player 1 becomes the separate keeper
	/// object.
	/// </summary>
	private const int NUM_PLAYERS = 18;
    /// <summary>
    /// Mode values held in highlightMode, copied to sm.match.highlightMode and saved under the
    /// "HighlightMode" pref. Update runs FULLMATCH at 4x and SHORT at 150x, and any other mode at
    /// 80x, whenever the engine's highlightState is 0.
    /// </summary>
    public const int HIGHLIGHT_FULLMATCH = 0;
    public const int HIGHLIGHT_SHORT = 1;
    public const int HIGHLIGHT_EXTENDED = 2;
    public const int HIGHLIGHT_COMMENTARY = 3;
    /// <summary>
    /// Set only by slowDebug; debugGameSpeed then forces a time scale of 1, or 50 during dead-ball
    /// stretches when the debug script asks for that.
    /// </summary>
    public const int HIGHLIGHT_DEBUG = 4;
    /// <summary>
    /// Restore point for the debug replay: it tracks `time` on every debugGameSpeed call made while
    /// the mouse is not held, and the replay scrubs relative to it.
    /// </summary>
    public float debugReplayTime = 0;
    /// <summary>
    /// Read by debugFormations and debugGameSpeed for their debug switches; nothing in this class
    /// assigns it.
    /// </summary>
    private debugMatch debugMatchScript = null;

    /// <summary>
    /// Filled in Start by adding an ExampleClass component to this object.
    /// </summary>
    public ExampleClass test;
	public Material playerMaterial;
	public GameObject playerPrefab;
    public GameObject refereePrefab;
    public GameObject ballPrefab;
    public GameObject pitchPrefab;
	public GameObject refPrefab;
    public GameObject medicPrefab;
    public GameObject physioPrefab;
	public GameObject pitchDebugPoint;
	/// <summary>
	/// Seed handed to cSoccerEngine; debugMatchEnd increments it so each restarted debug match uses
	/// the next seed.
	/// </summary>
	public int seed = 2;

	/// <summary>
	/// Start creates one AudioSource per clip in array order, so clip N is what the SND_ constant
	/// with value N plays; the sounds array has eight slots, so at most eight clips fit.
	/// </summary>
	public AudioClip[] clips;
	/// <summary>
	/// Indexed by the SND_ constants. Slots beyond clips.Length stay null, and playSound reports
	/// false for them.
	/// </summary>
	AudioSource[] sounds = new AudioSource[8];

	GameObject team1Keeper;
	GameObject team2Keeper;
	/// <summary>
	/// Outfield objects only; getPlayerFromIndex maps engine index 0 to the keeper field and index
	/// n to slot n-1.
	/// </summary>
	GameObject[] team1Players = new GameObject[17];
	GameObject[] team2Players = new GameObject[17];

    private GameObject referee;
    private GameObject medic;
    private GameObject physio;
    private GameObject ball;
    private GameObject realBall;
    /// <summary>
    /// Player, referee, physio, medic and ball objects are all parented under this controller's
    /// transform, so their localPosition values are the pitchToScreen results.
    /// </summary>
    private GameObject pitch;

	/// <summary>
	/// Child transforms of the ball object, cached in Start so Update can offset them by ball
	/// height and spin them each frame without searching by name.
	/// </summary>
	private Transform ballVisual;
    private Transform ballShadow;
    private Transform ballVisualReal;
    private Transform ballShadowReal;

	/// <summary>
	/// Only the arrays below are read: initMatch fills them from FormationData.g_formations by each
	/// fixture's formationID.
	/// </summary>
	int homeFormationIndex = 0;
	int awayFormationIndex = 1;
	/// <summary>
	/// Each entry is an int pair (x, y) in engine pitch units. updatePlayerPositions reads entries
	/// 0..10, with entry 0 as the keeper.
	/// </summary>
	int[][] homeFormation;
	int[][] awayFormation;

	float width = 5f;
	float length = 6.6f;
	/// <summary>
	/// Depth baseline: players and referee sit at zPos - 0.5 and the ball at zPos - 0.045, so the
	/// ball's z differs from the players'.
	/// </summary>
	float zPos = 0.01f;

    /// <summary>
    /// Scale and offset used by pitchToScreen. For an engine point with vx = 52, vy = 0, the swap
    /// gives x = (0 + 0) * 0.102 = 0 and y = (-52 + 7) * 0.109 = -4.905.
    /// </summary>
    float realPitchWScale = 0.102f;
    float realPitchLScale = 0.109f;
    float realPitchWOffset = 0f;
    float realPitchLOffset = 7f;

    /// <summary>
    /// Engine instance. Start builds it after the audio sources exist, and debugMatchEnd replaces
    /// it with a fresh one on the next seed.
    /// </summary>
    public cSoccerEngine sm;
	/// <summary>
	/// Simulation clock in seconds. Update adds the scaled frame delta to it and then overwrites it
	/// with the value sm.match.update returns. Debug jumps and replay scrubbing also write it.
	/// </summary>
	public float time = 0;
	/// <summary>
	/// Multiplier set by the debug mouse slider. debugGameSpeed applies it to every time scale it
	/// computes, so a slider value near 0 nearly stops the match.
	/// </summary>
	private float debugTimeScale = 1f;
	private bool matchPaused = false;
	/// <summary>
	/// Running orientation of the ball visual. Update integrates the ball's angular velocity into
	/// it and renormalises it every frame.
	/// </summary>
	Quaternion ballRot = new Quaternion(0, 0, 0, 1);

	/// <summary>
	/// speedButton cycles this through matchSpeeds for the "X" label and saves it under
	/// "MatchSpeed"; Update's time scale does not read it.
	/// </summary>
	private int speedLevel = 0;
	private float[] matchSpeeds = {1, 8, 32, 64, 128};
    public float[] highlightSpeeds = { 1, 25, 80, 140, 180 };
    private int highlightMode = HIGHLIGHT_FULLMATCH;

    int lastEventCount = -1;
	/// <summary>
	/// Simulation time of the last event liveUpdate handled. Any later snapshot with the same time
	/// is skipped, whatever its state.
	/// </summary>
	private float lastEventTime = 0f;
	public Sprite pauseIcon;
	public Sprite playIcon;
	public Sprite soundOnIcon;
	public Sprite soundOffIcon;
	public Sprite yellowCard;
	public Sprite redCard;
	public Sprite secondYellow;
	public Sprite goalIcon;

	//Player overview mode switch
	bool overviewModeOn = false;
	/// <summary>
	/// In the tactics screen's player list, the injured and sent-off players this flags for are
	/// added to tacticsMatchScreen.injuredPlayers and sentOffPlayers.
	/// </summary>
	bool tacticsOn = false;
	bool playerStatsOn = false;

	/// <summary>
	/// CheckForcedTactics sets these when the engine suggests an injury or sending-off change, and
	/// ConfirmTacticChanges clears them.
	/// </summary>
	bool injuredPlayer = false;
	bool playerSentOff = false;
    /// <summary>
    /// Latched true by Update the first time the engine reports state 600 or 605, and never reset.
    /// From then on the scoreboard shows the shootout tally, and the outro shows the pens box.
    /// </summary>
    bool shootout = false;

    /// <summary>
    /// On desktop, Start deactivates the inspector-assigned tactics and overview objects and
    /// repoints these fields at the desktop variants, so later code always uses the variant in use.
    /// </summary>
    public GameObject overViewScreen;
    public GameObject tacticsScreen;
    public GameObject playerStatsScreen;
    public GameObject tacticsControls;
    public GameObject matchControls;
	public GameObject pitchControls;
    GameObject tutorial;
	GameObject topPanel;
	GameObject overviewModePanel;

    /// <summary>
    /// Shared with the tactics UI. Start gives it the managed team's tactics and player stats,
    /// ChangeView redraws it, and liveUpdate applies its confirmed changes.
    /// </summary>
    public TacticsMatchScreen tacticsMatchScreen;
    public GameObject liveTable;
    public GameObject statistics;
    public GameObject liveScores;
    public GameObject allGames;
    GameObject stats;
    GameObject statsPanel;
    //Live Scores Data Sctructs
    List<LiveScoresOutput> seLiveScores;
    /// <summary>
    /// Lists from Game.instance, left null when no Game instance exists. seLiveTable is replaced by
    /// a freshly sorted list each time UpdateLivetable runs, so indices into it are only valid
    /// until the next sort.
    /// </summary>
    LiveScoresOutput currentPlayerFixtureStats;
    List<LiveTableOutput> seLiveTable;
    List<LiveScoresOutput> seAllGames;

    /// <summary>
    /// Next unprocessed entry in seLiveScores. UpdateLiveScore stops at the first entry that does
    /// not match the current minute, so the list must be ordered by event time.
    /// </summary>
    int liveScoresCounter = 0;
    
    /// <summary>
    /// Tabs of the overview stats panel switched by ChangeOverView.
    /// </summary>
    enum StatsView { Statistics, LiveScores, LiveTable, OtherGames};
    enum MatchView { Pitch, Overview, Tactics, PlayerStats };
    enum MatchPerspective { Overview, Real };

    /// <summary>
    /// Faded by Update as the ball nears the top of the pitch. In matchControlsBar, slots 0 and 2
    /// never drop below 0.2 alpha.
    /// </summary>
    private CanvasGroup[] scoreboard;
    private CanvasGroup[] matchControlsBar;
    private CanvasGroup commentaryBar;
    /// <summary>
    /// Fade bands in engine y units. With SCOREBOARD_FADE_START -30 and distance -3, a ball at vy =
    /// -31.5 gives 1 - (-1.5 / -3) = 0.5 alpha, and at vy = -33 or below the scoreboard is fully
    /// hidden.
    /// </summary>
    const float SCOREBOARD_FADE_START = -30;
    const float SCOREBOARD_FADE_DISTANCE = -3; // distance in meters from pitch side
    const float COMMENTARY_FADE_START = 25;
    const float COMMENTARY_FADE_DISTANCE = 3;
    /// <summary>
    /// NAME_FADE_START also appears as a plain factor in the debug replay scrub and as the
    /// near-miss width in updateSound, so changing it changes both.
    /// </summary>
    const float NAME_FADE_START = 12;
    const float NAME_FADE_DISTANCE = 1;
    /// <summary>
    /// Flash state: every 0.25 s of real time Update swaps the commentary bar's background and text
    /// colours while commBarFlashing holds.
    /// </summary>
    private bool commBarFlashing = false;
    private float flashTimer = 0;
    private bool flashDimmed = false;
    /// <summary>
    /// Cleared by UpdateCameraZoom on screens wider than 16:9 by more than 0.3 in aspect. Only
    /// while it is true does Update dim the scoreboard near the ball.
    /// </summary>
    private bool narrowScreen = true;
    /// <summary>
    /// -1 means not yet captured. The first commentary line stores the bar image's own alpha, and
    /// every later colour change reuses it so commentary colours keep the prefab's transparency.
    /// </summary>
    private float commentaryBoxBackgroundAlpha = -1f;

    /// <summary>
    /// Kept so the flash can swap colours between commentary updates, when updateCommentary returns
    /// null.
    /// </summary>
    private cCommentaryRes lastComRes;

    /// <summary>
    /// new MatchView() is the enum default, Pitch. Only Pitch, Overview and PlayerStats are ever
    /// stored, so the tactics screen can return to the previous view.
    /// </summary>
    MatchView currentView = new MatchView();
    /// <summary>
    /// "home" or "away", whichever side the managed club plays. It is used for tactics, the cancel
    /// button and forced substitutions.
    /// </summary>
    string homeAway;

	MatchPerspective currentPerspective = MatchPerspective.Real;

	/// <summary>
	/// Index into cameras. Slot 0 is GameCamera; the value is saved under "MatchCameraAngle" and
	/// restored when the intro ends.
	/// </summary>
	int currentCam = 0;
	Camera[] cameras;
    int TOTAL_CAMERAS = 1;

    /// <summary>
    /// Real seconds the intro lasts: Update adds deltaTime / 5 to delayT, so it passes 1 after
    /// about five seconds. During that time the simulation runs at 7x.
    /// </summary>
    float startDelayTime = 5.0f;
    public bool introDelay = true;
    /// <summary>
    /// Cleared when a break's tactics screen is forced, and set again once the engine reaches state
    /// 6.
    /// </summary>
    bool halfStarted = true;

    [HideInInspector]
    public bool realPlayerSize = true;

    /// <summary>
    /// When set, Start drops a marker at each pitch reference point so the pitchToScreen mapping
    /// can be checked.
    /// </summary>
    public bool showDebugMarkings = false;

    /// <summary>
    /// Starts above the 0.5 s refresh threshold so the first Update refreshes match and player
    /// stats at once.
    /// </summary>
    float timeSinceLastStatsUpdate = 0.6f;

    float delayT = 0;

    /// <summary>
    /// Start time of the commentary sound segment last acted on. The -1 sentinel makes the first
    /// segment count as new. soundStart is the simulation time when that segment was first seen,
    /// used to interpolate the ball for roar volume.
    /// </summary>
    float soundTime = -1;
    float soundStart = 0;
    /// <summary>
    /// True while the looping crowd and roar sources have been started. soundPause and soundStop
    /// clear them so the loops are started again when sound resumes.
    /// </summary>
    bool crowdOn = false;
    bool roarOn = false;
    const float debugSoundScale = 1;
    /// <summary>
    /// Base volumes; debugSoundScale multiplies them all.
    /// </summary>
    float VOLUME_BALL = 1f * debugSoundScale;
    float VOLUME_WHISTLE = 0.5f * debugSoundScale;
    float VOLUME_CROWD = 0.15f * debugSoundScale;
    float VOLUME_ROAR = 0.7f * debugSoundScale;
    float VOLUME_JEER = 0.7f * debugSoundScale;
    /// <summary>
    /// Indices into sounds, matching the clip order.
    /// </summary>
    public static int SND_BALL = 1;
    public static int SND_CROWD = 2;
    public static int SND_GOAL = 3;
    public static int SND_MISS = 4;
    public static int SND_FARMISS = 5;
    public static int SND_ROAR = 6;
    public static int SND_JEER = 7;
    /// <summary>
    /// Has no initializer, so it is 0 and plays the first clip.
    /// </summary>
    public static int SND_WHISTLE;
    /// <summary>
    /// A sound scheduled for a later simulation time. updateSound plays entries from the front of
    /// soundTriggerList until it meets one still in the future, so an entry due later at the head
    /// holds back those behind it.
    /// </summary>
    public class cSoundTrigger
    {
        public float time;
        public string type = "";
        public int id;
        public float volume = 1;
    }
    List<cSoundTrigger> soundTriggerList = new List<cSoundTrigger>();
    /// <summary>
    /// Whether the AudioSources are currently unpaused; it guards soundPause and soundUnPause so
    /// each acts only on a real change.
    /// </summary>
    private bool soundPlaying = true;
    /// <summary>
    /// User sound switch, read from the "SFX" pref at the end of Start and flipped by toggleSound;
    /// playSound only starts clips while it is true.
    /// </summary>
    private bool soundOn
    {
        set; get;
    }
    /// <summary>
    /// Accumulated dead-ball simulation seconds for the debug statistics.
    /// </summary>
    private float debugDeadball = 0;
    /// <summary>
    /// Set to 1 by CheckForcedTactics when the tactics screen opens for that break. ChangeView then
    /// swaps the clock for the break label, and Confirm or Cancel restores the clock and resets the
    /// flag to 0.
    /// </summary>
    int halfTimeTacticsShown = 0;
    int extraTimeTacticsShown = 0;
    int extraHalfTimeTacticsShown = 0;
    /// <summary>
    /// The commentary bar stays at zero alpha until the first commentary line has been written.
    /// </summary>
    bool firstCommentaryShown = false;
    /// <summary>
    /// Makes the outro run once. matchFinished also stops the clock and switches updateSound to its
    /// final whistle.
    /// </summary>
    bool matchOutroStarted = false;
    private GameObject matchCanvas;
    private GameObject matchOverlayD;
    private GameObject homePlayersPanel;
    private GameObject awayPlayersPanel;
    private GameObject homePlayerTemplate;
    private GameObject homePlayerSubTemplate;
    private GameObject awayPlayerTemplate;    
    private GameObject awayPlayerSubTemplate;
    
    /// <summary>
    /// Set with matchOutroStarted. It hides the running clock for the FT label and switches
    /// updateSound to its end-of-match path.
    /// </summary>
    bool matchFinished = false;
    bool playedMatchOutroSound = false;

    /// <summary>
    /// Picked in Start. While tutorialShown is true, every Update calls togglePause(false, false),
    /// which pauses the match on the next frame.
    /// </summary>
    Tutorial tutorialObject;
    public bool tutorialShown = false;
    private SeFixtureInfo seFixInfo;
    FixtureKitHelper fixtureKitHelper;
    MatchTimeOfDay weatherController;
    [HideInInspector]
	public float fogDensity = 0;
    [HideInInspector]
    public bool nightMatch = false;

    /// <summary>
    /// Set in Start for screens whose height/width ratio is below 9:16. screenMargin is the
    /// reference-pixel inset applied to each overlay child.
    /// </summary>
    private bool isUltraThinScreen = false;
    private float screenMargin = 0;
    
    /// <summary>
    /// Window size recorded by ResizeDesktopScreen, which clears desktopResizeStarted once it has
    /// applied the scale.
    /// </summary>
    float desktopScreenWidth = 0f;
    float desktopScreenHeight = 0f;
    bool desktopResizeStarted = false;

    /// <summary>
    /// Allocates the debug accumulators before any Unity callback runs, so saveDebugStats always
    /// has containers to add to.
    /// </summary>
    public SeController()
    {
        debugInfo = new cDebugInfo();
        debugStats = new cDebugStats();
    }

    /// <summary>
    /// Per-side debug totals, index 0 home and 1 away, summed across matches in saveDebugStats.
    /// </summary>
    int[] debugThrows = new int[2];
    int[] debugCatches = new int[2];
    int[] debugSaves = new int[2];
    int[] debugPost = new int[2];
    int[] debugCepts = new int[2];
    /// <summary>
    /// Per-side totals summed across debug matches, index 0 home and 1 away. debugHomeAwayStr
    /// divides them by debugStats.played to print averages.
    /// </summary>
    public class cDebugInfo
    {
        public int[] goals = new int[2];
        public int[] shot = new int[2];
        public int[] shotot = new int[2];
        public int[] yellows = new int[2];
        public int[] reds = new int[2];
        public int[] injuries = new int[2];
        public int[] ownGoals = new int[2];
        public int[] pens = new int[2];
        public int[] pensOT = new int[2];
        public int[] corners = new int[2];
        public int[] shootout = new int[2];
    }
    /// <summary>
    /// Replaced by resetDebugStats; saveDebugStats adds into it after each debug match.
    /// </summary>
    public cDebugInfo debugInfo;

    /// <summary>
    /// played is the divisor for every average saveDebugStats prints and is incremented before
    /// printing, so the averages include the match just saved.
    /// </summary>
    public class cDebugStats
    {
        public int played;
        public int deadBall;
        public float[] throwins = new float[2];
        public float[] catches = new float[2];
        public float[] saves = new float[2];
        public float[] post = new float[2];
        public float[] cepts = new float[2];

        public float[] goals = new float[2];
        public float[] shot = new float[2];
        public float[] shotot = new float[2];
        public float[] yellows = new float[2];
        public float[] reds = new float[2];
        public float[] injuries = new float[2];
        public float[] ownGoals = new float[2];
        public float[] pens = new float[2];
        public float[] pensOT = new float[2];
        public float[] corners = new float[2];
        public float[] shootout = new float[2];
    }
    /// <summary>
    /// Paired with debugInfo; only played is written in this class.
    /// </summary>
    public cDebugStats debugStats;

    void Start ()
    {
        // Caps rendering at 30 fps and stops the device dimming during a long match.
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // set up overlay for different screens
        matchCanvas = GameObject.Find("OverlayCanvasMatch");

        // Ratios are height/width, so 0.5625 is 9:16. For a 2340x1080 landscape screen, curRatio =
        // 0.4615 and heightRatioFactor = 0.8205, which marks it ultra thin.
        float targetRatio = 0.5625f;
        float smallRatio = 0.75f;           // 16 : 12
        float minScreenHeightPlusBar = 0f;   // added so ultra thins will show letterbox
        float curRatio = ((float)Screen.height + minScreenHeightPlusBar) / (float)Screen.width;
        float heightRatioFactor = curRatio / targetRatio;
        if (curRatio < targetRatio) // ultra thin
        {
            // scales width only to fit screen (as there is adequate height available)
            isUltraThinScreen = true;
            // Widens the canvas reference width so the UI keeps its height. For 2340x1080, the
            // width becomes 1920 / 0.8205 = 2340, and the margin is (2340 - 1920) / 2 = 210
            // reference pixels on each side.
            screenMargin = (((1920 / heightRatioFactor) - 1920) / 2f);
            CanvasScaler scaler = matchCanvas.GetComponent<CanvasScaler>();
            // Only the reference width changes; the height is kept, so vertical UI scale stays the
            // same.
            scaler.referenceResolution = new Vector2(1920 / heightRatioFactor, scaler.referenceResolution.y);
            // adjust camera fov for widescreen, it should always be framing the pitch vertically anyway
            GameObject.Find("SceneManager/CameraAnchor/GameCamera").GetComponent<Camera>().fieldOfView += 1f;

            // offset horizontally
            for (int c = 0; c < matchCanvas.transform.childCount; c++)
            {
                // Each direct canvas child is inset by the margin on both sides, so content stays
                // within a central 1920-wide band.
                RectTransform childRect = matchCanvas.transform.GetChild(c).GetComponent<RectTransform>();
                childRect.offsetMin = new Vector2(screenMargin, childRect.offsetMin.y);
                childRect.offsetMax = new Vector2(-screenMargin, childRect.offsetMax.y);
            }
        }

        // Desktop layout: pick the top panel variant, set a fixed pixel scale, and repoint the
        // screen and control references at the desktop objects.
        if (Game.isDesktop)
        {
            // determine initial screen orientation
            
            if (curRatio != smallRatio)
            {
                // The fitter stays on only for an exact 0.75 ratio. 1024x768 and 1440x1080 give
                // exactly 0.75; every other shape turns it off.
                matchCanvas.GetComponent<AspectRatioFitter>().enabled = false;
            }

            // 4:3 desktop: the game camera's FOV grows by 1920/1440, and fixed FOVs are set on the
            // three cinema cameras.
            if (curRatio == smallRatio)    // 16 : 12
            {
                float widescreenFactor = 1920 / 1440f; // 4:3 pitch width as a % of the full screen width
                GameObject.Find("SceneManager/CameraAnchor/GameCamera").GetComponent<Camera>().fieldOfView *= widescreenFactor;
                GameObject.Find("CinemaCamera1").GetComponent<Camera>().fieldOfView = 95;
                GameObject.Find("CinemaCamera2").GetComponent<Camera>().fieldOfView = 110;
                GameObject.Find("CinemaCamera3").GetComponent<Camera>().fieldOfView = 110;

                // Letterbox bars are shown only for 4:3; the mobile-style top panel is used and
                // the desktop one hidden.
                matchCanvas.transform.Find("LetterBoxImageTop").gameObject.SetActive(true);// set to active whicb sets alpha to 1
                matchCanvas.transform.Find("LetterBoxImageBottom").gameObject.SetActive(true);

                topPanel = GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel");
                topPanel.SetActive(true);
                GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop").gameObject.SetActive(false);
            }
            else
            {
                // Any other desktop shape uses the desktop top panel and hides the mobile one.
                topPanel = GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop");
                topPanel.SetActive(true);
                GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel").gameObject.SetActive(false);
            }

            //Adjust overlay resolution for desktop & 'widescreen' mobile devices
            CanvasScaler cs = GameObject.Find("OverlayCanvasMatch").GetComponent<CanvasScaler>();
            // Constant pixel size with scaleFactor = 0.65 * Screen.width / 1920. A 1280-wide
            // window gives hdRatio 1.5 and a factor of about 0.433.
            cs.uiScaleMode = CanvasScaler.ScaleMode.ConstantPixelSize;
            //scaleFactor x CanvasScaler = 1920 / Screen.width
            float hdRatio = 1920f / Screen.width;
            // ResizeDesktopScreen recomputes this same value later, but from height when the
            // window is wider than it is tall.
            cs.scaleFactor = 0.65f / hdRatio;

            //Tactic Screen is a different scene for desktop so set a reference to gameobject
            tacticsScreen.SetActive(false);
            // The inspector tactics screen is switched off before the field is repointed, so only
            // the desktop tactics screen can appear.
            tacticsScreen = GameObject.Find("OverlayCanvasMatch").transform.Find("TacticsScreen_Desktop").gameObject;
            
            if (curRatio == smallRatio)
            {
                //Resize Formation Pitch
                tacticsScreen.transform.Find("TacticPitch/Formation").GetComponent<RectTransform>().sizeDelta = new Vector2(860f, 936f);
                // 4:3 only: the formation pitch, sub bench grid and instruction spacing are shrunk
                // to fit the narrower overlay.
                tacticsScreen.transform.Find("TacticPitch/Formation").GetComponent<RectTransform>().localPosition = new Vector3(0f, -4.74f, 0f);
                tacticsScreen.transform.Find("TacticsBG/SubBench").GetComponent<GridLayoutGroup>().cellSize = new Vector2(130f, 90f);
                tacticsScreen.transform.Find("TacticsBG/SubBench").GetComponent<GridLayoutGroup>().spacing = new Vector2(89.83f, 50f);
                tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel").GetComponent<VerticalLayoutGroup>().spacing = -100;
            }


            //Same as mobile for overview so find reference
            overViewScreen.SetActive(false);
            // The mobile overview is deactivated and the desktop overview becomes the active
            // reference.
            overViewScreen = GameObject.Find("OverlayCanvasMatch").transform.Find("OverviewMode_Desktop").gameObject;
            overViewScreen.SetActive(true);

            //Set reference to overlay buttons
            tacticsControls = topPanel.transform.Find("TacticsControls").gameObject;
            // Controls are looked up under whichever top panel was chosen above. ChangeView later
            // toggles these references, so they must point at the visible panel. A coroutine then
            // halves the last-5 possession bars once layout has run.
            matchControls = topPanel.transform.Find("MatchControls").gameObject;
            pitchControls = topPanel.transform.Find("2dMode").gameObject;

            //AdjustLast5PossesionForDesktop
            StartCoroutine(AdjustLast5PossesionForDesktop());
        }
        else
        {
            // Mobile
            matchCanvas.GetComponent<AspectRatioFitter>().enabled = false;
            
            // Mobile always uses the non-desktop top panel and finds its controls under
            // MatchOverlay.
            topPanel = GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel");
            matchOverlayD = matchCanvas.transform.Find("MatchOverlay").gameObject;
            tacticsControls = matchOverlayD.transform.Find("MatchDayTopPanel/TacticsControls").gameObject;
            matchControls = matchOverlayD.transform.Find("MatchDayTopPanel/MatchControls").gameObject;
            pitchControls = matchOverlayD.transform.Find("MatchDayTopPanel/2dMode").gameObject;
        }

        // Player stats container; InitPlayerStatsView and UpdatePlayerStats fill its HomePlayers
        // and AwayPlayers children.
        statsPanel = matchCanvas.transform.Find("PlayerStatsScreen/playerStatsPanel/Stats").gameObject;
        // Empty fixture info used when no Game instance exists. Later steps still read
        // Game.instance directly.
        seFixInfo = new SeFixtureInfo();

        if (Game.instance != null)
        {
            // Shares the live fixture data and the live scores, table and games lists with Game,
            // so edits made here (points, positions, sorting) act on those lists.
            seFixInfo = Game.instance.g_fixInfo;
            seLiveScores = Game.instance.g_LiveScores;
            seLiveTable = Game.instance.g_LiveTable;
            seAllGames = Game.instance.g_allGames;

            // The live-table tab is hidden unless this fixture is a league game or a continental
            // group-stage game.
            GameObject overviewMode = matchCanvas.transform.Find("OverviewMode").gameObject;
            GameObject leagueTable = overviewMode.transform.Find("statsPanel/Panel/LiveTableBtn").gameObject;

            leagueTable.SetActive(false);

            // League: each table row gets its starting draw point before DrawLeagueTablesTesting
            // builds the rows, so the first drawn table already includes those points.
            if (Game.instance.g_matchday_nextfix.competitiontype == (int)CompType.CT_LEAGUE)
            {
                AddStartGameDrawPoints();
                DrawLeagueTablesTesting(false);
                leagueTable.SetActive(true);
            }
            else if (Game.instance.g_matchday_nextfix.competitiontype == (int)CompType.CT_CONTINENTAL)
            {
                // Continental fixtures show the table only during the group stage; rows are built
                // with the extra top padding used for cup groups.
                ContinentalComp comp = Game.instance.g_continentalCompetitions[Game.instance.g_matchday_nextfix.competitionid];
                if (comp.Status == ContinentalCompStatus.GroupStage)
                {
                    AddStartGameDrawPoints();
                    DrawLeagueTablesTesting(true);
                    leagueTable.SetActive(true);
                }
            }
            // One row per other fixture, each named after its home club id, which
            // UpDateAllCurrentGamesPlayed later uses to find it.
            DrawAllCurrentGamesPlayed();
        }
        // Re-fetches the stats container and caches the row templates; UpdatePlayerStats hides
        // these templates after each refresh.
        statsPanel = matchCanvas.transform.Find("PlayerStatsScreen/playerStatsPanel/Stats").gameObject;
        homePlayersPanel = statsPanel.transform.Find("HomePlayers").gameObject;
        awayPlayersPanel = statsPanel.transform.Find("AwayPlayers").gameObject;
        homePlayerTemplate = homePlayersPanel.transform.Find("HomePlayer").gameObject;
        homePlayerSubTemplate = homePlayersPanel.transform.Find("HomePlayerSub").gameObject;
        awayPlayerTemplate = awayPlayersPanel.transform.Find("AwayPlayer").gameObject;
        awayPlayerSubTemplate = awayPlayersPanel.transform.Find("AwayPlayerSub").gameObject;

        // Tactics confirm and cancel labels are translated once here.
        tacticsControls.transform.Find("CancelBtn/Text").GetComponent<Text>().text = Translation.GetText("cancel");
        tacticsControls.transform.Find("ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
        // The intro camera starts enabled. Update disables the game camera on the first intro
        // frame and DrawCurrentCam chooses the camera once the intro ends.
        GameObject.Find("IntroCamera").GetComponent<Camera>().enabled = true;

        // Runs before the first Update because it sets narrowScreen, which the dimming logic
        // reads.
        UpdateCameraZoom();

        int homeClubID = seFixInfo.fixtureInfo.home.clubDataID;
        int awayClubID = seFixInfo.fixtureInfo.away.clubDataID;

        // The time of day is randomised from the home club id. SetFogDensity then uses whatever
        // fogDensity holds once that has run.
        weatherController = GameObject.Find("PitchExtras/Sun").GetComponent<MatchTimeOfDay>();
        weatherController.RandomiseTimeOfDay(homeClubID);
        SetFogDensity();

        Transform mo = topPanel.transform;
        // Fixed order matters: Update keeps matchControlsBar slots 0 (2dMode) and 2
        // (MatchControls) above 0.2 alpha.
        scoreboard = new CanvasGroup[3];
        scoreboard[0] = mo.Find("HomeTeam").GetComponent<CanvasGroup>();
        scoreboard[1] = mo.Find("AwayTeam").GetComponent<CanvasGroup>();
        scoreboard[2] = mo.Find("ScorePanel").GetComponent<CanvasGroup>();

        matchControlsBar = new CanvasGroup[4];
        matchControlsBar[0] = mo.Find("2dMode").GetComponent<CanvasGroup>();
        matchControlsBar[1] = mo.Find("Background").GetComponent<CanvasGroup>();
        matchControlsBar[2] = mo.Find("MatchControls").GetComponent<CanvasGroup>();
        matchControlsBar[3] = mo.Find("CameraButton").GetComponent<CanvasGroup>();

        // The commentary bar is faded and hidden through this group rather than by deactivating
        // the object.
        commentaryBar = GameObject.Find("OverlayCanvasMatch/MatchOverlay/CommentryBox").GetComponent<CanvasGroup>();

        // First run stores full-match mode. Otherwise the stored mode is applied through
        // highlightButton; sm is still null here, so only the field and buttons change until the
        // engine is created.
        if (!PlayerPrefs.HasKey("HighlightMode"))
        {
            PlayerPrefs.SetInt("HighlightMode", HIGHLIGHT_FULLMATCH);
        }
        else
        {
            highlightButton(PlayerPrefs.GetInt("HighlightMode"));
        }

        // don't inherit from TouchController anymore
        test = gameObject.AddComponent<ExampleClass>();

        // One AudioSource per clip on this object; the clip order defines what each SND_ index
        // plays.
        for (int i = 0; i < clips.Length; i++)
        {
            sounds[i] = gameObject.AddComponent<AudioSource>();
            sounds[i].clip = clips[i];
        }

        // The engine gets this controller as a reference and is built only after the audio sources
        // exist; highlightMode is copied in because highlightButton above could not reach it.
        sm = new cSoccerEngine(seed, this);
        sm.match.highlightMode = highlightMode;

        ballRot = Quaternion.identity;

        /* Set up tactics for home team */

        print(gameObject.name);
        // homeAway is decided by comparing the home club id with the current user's managed club,
        // so any other fixture is treated as an away game.
        homeAway = (homeClubID == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) ? "home" : "away";
        // The tactics screen works on the engine's tactics object for the managed side.
        // originalInst keeps a copy of its instructions so later screen code can compare edits
        // against it.
        cTactics tacticsMatch = sm.match.getTeamTactics(homeAway, true);
        tacticsMatchScreen = tacticsScreen.GetComponent<TacticsMatchScreen>();
        tacticsMatchScreen.tacticsMatch = tacticsMatch;
        tacticsMatchScreen.originalInst.copy(tacticsMatchScreen.tacticsMatch.inst);
        tacticsMatchScreen.matchPlayerStats = sm.match.matchStats.teams[homeAway].playerStats;
        // Kit colours come from the club data; FixtureKitHelper picks the home and away pairs.
        fixtureKitHelper = new FixtureKitHelper();
        fixtureKitHelper.SetFixtureKits(Game.instance.g_ClubData[homeClubID].HomeColour1, Game.instance.g_ClubData[homeClubID].HomeColour2, Game.instance.g_ClubData[awayClubID].HomeColour1, 
            Game.instance.g_ClubData[awayClubID].HomeColour2, Game.instance.g_ClubData[awayClubID].AwayColour1, Game.instance.g_ClubData[awayClubID].AwayColour2);

        // Each team gets its own copies of playerMaterial, so recolouring does not touch the
        // shared asset or the other team.
        Material homeShirtMaterial = new Material(playerMaterial);
        Material homeShortsMaterial = new Material(playerMaterial);
        homeShirtMaterial.color = fixtureKitHelper.homeColour1;
        homeShortsMaterial.color = fixtureKitHelper.homeColour2;
        Material awayShirtMaterial = new Material(playerMaterial);
        Material awayShortsMaterial = new Material(playerMaterial);
        awayShirtMaterial.color = fixtureKitHelper.awayColour1;
        awayShortsMaterial.color = fixtureKitHelper.awayColour2;
        // Exact colour equality only: if the away shirt matches the home shirt, the away shirt and
        // shorts swap colours.
        if (awayShirtMaterial.color == homeShirtMaterial.color)
        {
            awayShirtMaterial.color = fixtureKitHelper.awayColour2;
            awayShortsMaterial.color = fixtureKitHelper.awayColour1;
        }

        // Keeper kit tries green, then red, then blue, skipping any colour within 0.35 RGB
        // distance of either shirt. A shirt of (0.1, 0.8, 0.1) is 0.245 from green, so the keepers
        // turn red. Blue is used without checking.
        Material keeperMaterial = new Material(playerMaterial);
        keeperMaterial.color = Color.green;
        float threshold = 0.35f;
        if (compareColours(keeperMaterial.color, homeShirtMaterial.color, threshold) || compareColours(keeperMaterial.color, awayShirtMaterial.color, threshold))
        {
            keeperMaterial.color = Color.red;
            if (compareColours(keeperMaterial.color, homeShirtMaterial.color, threshold) || compareColours(keeperMaterial.color, awayShirtMaterial.color, threshold))
            {
                keeperMaterial.color = Color.blue;
            }
        }

        // Same fallback for the referee: black, then yellow, then cyan, the last unchecked.
        Material refereeMaterial = new Material(playerMaterial);
        refereeMaterial.color = Color.black;
        if (compareColours(refereeMaterial.color, homeShirtMaterial.color, threshold) || compareColours(refereeMaterial.color, awayShirtMaterial.color, threshold))
        {
            refereeMaterial.color = Color.yellow;
            if (compareColours(refereeMaterial.color, homeShirtMaterial.color, threshold) || compareColours(refereeMaterial.color, awayShirtMaterial.color, threshold))
            {
                refereeMaterial.color = Color.cyan;
            }
        }

        // Object names are built as fixture club name plus surname; RemoveShadow searches by a
        // name built the same way.
        string homeShortClub = seFixInfo.fixtureInfo.home.name;
        string awayShortClub = seFixInfo.fixtureInfo.away.name;

        //home keeper
        team1Keeper = Instantiate(playerPrefab) as GameObject;
        // Fixture player 1 becomes the keeper object; fixture player 0 is not drawn here.
        team1Keeper.name = homeShortClub + " " + seFixInfo.fixtureInfo.home.players[1].surName;
        team1Keeper.transform.SetParent(transform, false);
        // Temporary offset only; initMatch's updatePlayerPositions sets the real formation
        // position.
        team1Keeper.transform.Translate(Vector2.left * 2);

        team1Keeper.transform.Find("Name/PlayerName").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[1].surName;
        team1Keeper.transform.Find("Name/NameShadow").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[1].surName;
        team1Keeper.transform.Find("RealName/PlayerNameReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[1].surName;
        team1Keeper.transform.Find("RealName/NameShadowReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[1].surName;
        // Keepers use one keeper material on both the small and real-size models.
        team1Keeper.transform.Find("PlayerModel").GetComponent<MeshRenderer>().sharedMaterial = keeperMaterial;
        team1Keeper.transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().sharedMaterial = keeperMaterial;
        // NightShadow follows nightMatch as it stands during Start.
        team1Keeper.transform.Find("NightShadow").gameObject.SetActive( nightMatch ? true : false);

        //Away keeper
        team2Keeper = Instantiate(playerPrefab) as GameObject;
        // Away keeper is built exactly as the home keeper, from away player 1.
        team2Keeper.name = awayShortClub + " " + seFixInfo.fixtureInfo.away.players[1].surName;
        team2Keeper.transform.SetParent(transform, false);
        team2Keeper.transform.Translate(Vector2.left * 2);

        team2Keeper.transform.Find("Name/PlayerName").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[1].surName;
        team2Keeper.transform.Find("Name/NameShadow").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[1].surName;
        team2Keeper.transform.Find("RealName/PlayerNameReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[1].surName;
        team2Keeper.transform.Find("RealName/NameShadowReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[1].surName;
        team2Keeper.transform.Find("PlayerModel").GetComponent<MeshRenderer>().sharedMaterial = keeperMaterial;
        team2Keeper.transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().sharedMaterial = keeperMaterial;
        team2Keeper.transform.Find("NightShadow").gameObject.SetActive( nightMatch ? true : false);

        GameObject debugText = GameObject.Find("debugMatchText");
        // create outfield players (indexes 1 to 17 of filedPlayers array)
        for (int i = 1; i < NUM_PLAYERS; i++)
        {
            // Slot i-1 holds fixture player i+1, so engine player number n maps to slot n-2 via
            // getPlayerFromIndex(n - 1).
            team1Players[i - 1] = Instantiate(playerPrefab) as GameObject;
            team1Players[i - 1].name = homeShortClub + " " + seFixInfo.fixtureInfo.home.players[i+1].surName;
            team1Players[i - 1].transform.SetParent(transform, false);

            team1Players[i - 1].transform.Find("Name/PlayerName").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[i + 1].surName;
            team1Players[i - 1].transform.Find("Name/NameShadow").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[i + 1].surName;
            team1Players[i - 1].transform.Find("RealName/PlayerNameReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[i + 1].surName;
            team1Players[i - 1].transform.Find("RealName/NameShadowReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[i + 1].surName;
            team1Players[i - 1].transform.Find("PlayerModel").GetComponent<MeshRenderer>().sharedMaterials = new Material[] { homeShirtMaterial, homeShortsMaterial };
            team1Players[i - 1].transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().sharedMaterials = new Material[] { homeShirtMaterial, homeShortsMaterial };
            // Spreads objects along x by slot before updatePlayerPositions places the starters;
            // benched objects keep this spread.
            team1Players[i - 1].transform.Translate(Vector2.left * (i * 1));
            team1Players[i - 1].transform.localPosition = new Vector3(team1Players[i - 1].transform.localPosition.x, team1Players[i - 1].transform.localPosition.y, zPos - 0.5f);
            team1Players[i - 1].transform.Find("NightShadow").gameObject.SetActive( nightMatch ? true : false);
            // Any squad member whose fixture position is 1 is recoloured in keeper kit, such as a
            // keeper on the bench.
            if (seFixInfo.fixtureInfo.home.players[i + 1].pos == 1)
            {
                team1Players[i - 1].transform.Find("PlayerModel").GetComponent<MeshRenderer>().sharedMaterial = keeperMaterial;
                team1Players[i - 1].transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().sharedMaterial = keeperMaterial;
            }
        }

        //create Away Players
        for (int i = 1; i < NUM_PLAYERS; i++)
        {
            // The away squad is built the same way, in away kit.
            team2Players[i - 1] = Instantiate(playerPrefab) as GameObject;
            team2Players[i - 1].name = awayShortClub + " " + seFixInfo.fixtureInfo.away.players[i + 1].surName;
            team2Players[i-1].transform.SetParent(transform, false);

            team2Players[i - 1].transform.Find("Name/PlayerName").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[i + 1].surName;
            team2Players[i - 1].transform.Find("Name/NameShadow").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[i + 1].surName;
            team2Players[i - 1].transform.Find("RealName/PlayerNameReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[i + 1].surName;
            team2Players[i - 1].transform.Find("RealName/NameShadowReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[i + 1].surName;
            team2Players[i - 1].transform.Find("PlayerModel").GetComponent<MeshRenderer>().sharedMaterials = new Material[] { awayShirtMaterial, awayShortsMaterial };
            team2Players[i - 1].transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().sharedMaterials = new Material[] { awayShirtMaterial, awayShortsMaterial };
            team2Players[i - 1].transform.Translate(Vector2.left * (i * 1));
            team2Players[i - 1].transform.localPosition = new Vector3(team2Players[i - 1].transform.localPosition.x, team2Players[i - 1].transform.localPosition.y, zPos - 0.5f);
            team2Players[i - 1].transform.Find("NightShadow").gameObject.SetActive( nightMatch ? true : false);

            // Away squad members with position 1 also get keeper kit.
            if (seFixInfo.fixtureInfo.away.players[i + 1].pos == 1)
            {
                team2Players[i - 1].transform.Find("PlayerModel").GetComponent<MeshRenderer>().sharedMaterial = keeperMaterial;
                team2Players[i - 1].transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().sharedMaterial = keeperMaterial;
            }
        }

        // stadium generation
        GameObject.Find("PitchExtras").GetComponentInChildren<StadiumGenerator>(true).GenerateStadium(homeClubID, true, false);

        // When IsChinaBuild is false, slot 1 of the east hoarding's material array is replaced
        // with the loaded resource and the same array is assigned to all four hoardings.
        if (!Game.instance.IsChinaBuild)
        {
            // Reading materials returns an array of material instances, so it is edited and then
            // written back to each renderer.
            Material[] mats = GameObject.Find("PitchExtras/HoardingsE").GetComponent<MeshRenderer>().materials;
            // The loaded material replaces only slot 1; every other slot keeps the east hoarding's
            // materials.
            mats[1] = Resources.Load<Material>("PitchAdvertisingChina");
            GameObject.Find("PitchExtras/HoardingsE").GetComponent<MeshRenderer>().materials = mats;
            GameObject.Find("PitchExtras/HoardingsN").GetComponent<MeshRenderer>().materials = mats;
            GameObject.Find("PitchExtras/HoardingsW").GetComponent<MeshRenderer>().materials = mats;
            GameObject.Find("PitchExtras/HoardingsS").GetComponent<MeshRenderer>().materials = mats;
        }

        // Debug markers for pitch landmarks, in engine coordinates centred on the halfway spot,
        // with x along the pitch length.
        if (showDebugMarkings)
        {
            // pitch size
            float pitchWidth = 104;
            // A 104 x 78 pitch gives hpw 52 and hph 39; the other markings come from the engine's
            // matchSetup dimensions.
            float pitchHeight = 78;
            // half pitch size
            float hpw = pitchWidth / 2;
            float hph = pitchHeight / 2;

            // Engine dimensions: penaltyspot, penaltyarea.x and goalarea.x are measured from the
            // goal line, and the .y values are full widths, so they are halved.
            cMatchSetup.cDimensions d = sm.matchSetup.dimensions;

            // penalty spots
            List<v3d> points = new List<v3d>();
            // Penalty spots lie penaltyspot in from each goal line; a spot 11 in gives x = -41 and
            // +41.
            points.Add(new v3d(d.penaltyspot - hpw, 0, 0));
            points.Add(new v3d(hpw - d.penaltyspot, 0, 0));

            // goal
            points.Add(new v3d(-hpw, -d.goal.vy / 2, 0));
            // Goal post positions on both goal lines, at ±goal.vy / 2.
            points.Add(new v3d(+hpw, -d.goal.vy / 2, 0));
            points.Add(new v3d(-hpw, d.goal.vy / 2, 0));
            points.Add(new v3d(+hpw, d.goal.vy / 2, 0));

            // penalty area corners
            points.Add(new v3d(-hpw, -d.penaltyarea.y / 2, 0));
            // Penalty area corners are mirrored for both ends; x is the goal line moved inwards by
            // penaltyarea.x.
            points.Add(new v3d(d.penaltyarea.x - hpw, +d.penaltyarea.y / 2, 0));
            points.Add(new v3d(-hpw, +d.penaltyarea.y / 2, 0));
            points.Add(new v3d(d.penaltyarea.x - hpw, -d.penaltyarea.y / 2, 0));
            points.Add(new v3d(hpw - d.penaltyarea.x, -d.penaltyarea.y / 2, 0));
            points.Add(new v3d(hpw, +d.penaltyarea.y / 2, 0));
            points.Add(new v3d(hpw - d.penaltyarea.x, +d.penaltyarea.y / 2, 0));
            points.Add(new v3d(hpw, -d.penaltyarea.y / 2, 0));

            // goalarea corners
            points.Add(new v3d(-hpw, -d.goalarea.y / 2, 0));
            // Goal area corners, mirrored the same way.
            points.Add(new v3d(d.goalarea.x - hpw, +d.goalarea.y / 2, 0));
            points.Add(new v3d(-hpw, +d.goalarea.y / 2, 0));
            points.Add(new v3d(d.goalarea.x - hpw, -d.goalarea.y / 2, 0));
            points.Add(new v3d(hpw - d.goalarea.x, -d.goalarea.y / 2, 0));
            points.Add(new v3d(hpw, +d.goalarea.y / 2, 0));
            points.Add(new v3d(hpw - d.goalarea.x, +d.goalarea.y / 2, 0));
            points.Add(new v3d(hpw, -d.goalarea.y / 2, 0));

            // halfway line
            points.Add(new v3d(0, 0, 0));
            // Centre spot plus four points on the centre circle.
            points.Add(new v3d(d.centreCircle, 0, 0));
            points.Add(new v3d(-d.centreCircle, 0, 0));
            points.Add(new v3d(0, d.centreCircle, 0));
            points.Add(new v3d(0, -d.centreCircle, 0));

            // whole pitch
            points.Add(new v3d(-hpw, -hph, 0));
            // Pitch corners at ±52, ±39.
            points.Add(new v3d(hpw, -hph, 0));
            points.Add(new v3d(-hpw, hph, 0));
            points.Add(new v3d(hpw, hph, 0));

            // Each marker goes through the same pitchToScreen mapping as the players, so a wrong
            // scale or offset shows as markers off the drawn lines.
            for (int i = 0; i < points.Count; i++)
            {
                // Markers are parented under this controller with local coordinates, like the
                // players.
                GameObject p = Instantiate(pitchDebugPoint, transform, false);

                // The v3d overload swaps vx and vy before mapping.
                p.transform.localPosition = pitchToScreen(points[i]);

                p.name = "DebugPoint:" + i;
            }
        }
        
        // referee
        referee = Instantiate(refereePrefab) as GameObject;
        // Referee model turned -90 degrees about z and given the referee material chosen above.
        referee.name = "RefereeSprite";
        referee.transform.SetParent(transform, false);
        referee.transform.Translate(Vector2.left);
        referee.transform.localPosition = new Vector3(referee.transform.localPosition.x, referee.transform.localPosition.y, zPos - 0.5f);
        // Physio and medic get the same rotation below.
        referee.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
        referee.transform.Find("PlayerModel").GetComponent<MeshRenderer>().sharedMaterial = refereeMaterial;
        referee.transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().sharedMaterial = refereeMaterial;
        referee.transform.Find("NightShadow").gameObject.SetActive( nightMatch ? true : false);

        //physio ( set pos off pitch )
        physio = Instantiate(physioPrefab) as GameObject;
        // Physio starts at an offset position; Update hides or moves it according to the engine's
        // physio state.
        physio.name = "PhysioSprite";
        physio.transform.SetParent(transform, false);
        physio.transform.Translate(Vector2.left);
        physio.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
        physio.transform.Find("NightShadow").gameObject.SetActive( nightMatch ? true : false);

        //medic ( set pos off pitch )
        medic = Instantiate(medicPrefab) as GameObject;
        // Medic likewise; Update turns the whole object on or off.
        medic.name = "MedicSprite";
        medic.transform.SetParent(transform, false);
        medic.transform.Translate(Vector2.left);
        medic.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
        medic.transform.Find("NightShadow").gameObject.SetActive( nightMatch ? true : false);

        // ball
        ball = Instantiate(ballPrefab) as GameObject;
        // Ball object; Update moves the object across the pitch and offsets its visual and shadow
        // children by height.
        ball.name = "BallSprite";
        ball.transform.SetParent(transform, false);
        ball.transform.Translate(Vector2.left);

        // Cached so Update can position and rotate the children each frame without searching by
        // name.
        ballVisual = ball.transform.Find("BallVisual");
        ballShadow = ball.transform.Find("BallShadow");
        ballVisualReal = ball.transform.Find("BallVisualReal");
        ballShadowReal = ball.transform.Find("BallShadowReal");

        // Order matters: formations first, then overlay buttons (which read engine stats for the
        // aggregate), cameras, sidebar and stats views, and finally the starting view, which needs
        // matchControlsBar from above.
        initMatch(seFixInfo);
        InitMatchOverlay(seFixInfo);
        // Must run before any DrawCurrentCam or ShowTopCam call, since those index cameras.
        SetupMatchCameras();
        SetUpSideBar();
        InitMatchStatsView(seFixInfo);
        InitPlayerStatsView(seFixInfo);
        // currentView is still Pitch here; saveChoice is false so the stored view preference is
        // kept.
        ChangeView(currentView, false);

        // TUTORIAL
        if (Application.identifier != "com.jallevik.sm2018")
        {
            // The tutorial object is picked by comparing Application.identifier with a fixed id;
            // the other branch uses a separate tutorial child.
            tutorial = matchCanvas.transform.Find("Tutorial").gameObject;
        }
        else
        {
            tutorial = matchCanvas.transform.Find("ChinaTutorial").gameObject;
        }
        
        // InitTutorial runs before the checks. If the match-day tutorial is enabled, it moves to
        // its next stage and tutorialShown makes Update keep the match paused.
        tutorialObject = tutorial.GetComponent<Tutorial>();
        tutorialObject.InitTutorial();

        if (tutorialObject.getEnableTutorial() && tutorialObject.isMatchDayTutorial())
        {
            tutorialObject.GotoNextStage();
            tutorialShown = true;
        }

        //SOUND
        sm.match.commentary.SetupHomeAwayColours(fixtureKitHelper.homeColour1, fixtureKitHelper.awayColour1);
        // Match background music is loaded after the commentary gets the two shirt colours.
        GameObject.Find("AudioController").GetComponent<AudioController>().LoadBackgroundMusic(AudioController.SoundToPlay.MATCH_BACKGROUND);
        // A stored 0, or no stored value since GetInt then returns 0, means sound on; any other
        // value means off.
        if (PlayerPrefs.GetInt("SFX") == 0)
        {
            soundOn = true;
        }
        else
        {
            soundOn = false;
        }
    }

    /// <summary>
    /// Shows the loading panel, writes the result back into the fixture, then loads the main scene.
    /// </summary>
    public void LoadBackToMainMenu()
    {
        // Both branches turn the logo on, whatever the identifier.
        GameObject load_panel = GameObject.Find("OverlayCanvasMatch/LoadSpinner");
        load_panel.transform.Find("LoadingPanel/Text").GetComponent<Text>().text = Translation.GetText("loading");
        if (Application.identifier != "com.jallevik.sm2018")
        {
            load_panel.transform.Find("LoadingPanel/Logo").gameObject.SetActive(true);
        }
        else
        {
            load_panel.transform.Find("LoadingPanel/Logo").gameObject.SetActive(true);
        }
        load_panel.GetComponent<CanvasGroup>().alpha = 1;

        // The engine stats are written into Game's next-fixture record before the scene loads and
        // this object is destroyed.
        Game.SaveFixtureFromSE(ref Game.instance.g_matchday_nextfix, sm.matchStats, sm.matchSetup);

        // The load runs in a coroutine so this method returns at once.
        StartCoroutine(LoadBackToMainScene());
    }

    /// <summary>
    /// Yields until the asynchronous load of the main scene completes.
    /// </summary>
    IEnumerator LoadBackToMainScene()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("SP_Generated_Scene");
        yield return async;
    }

    /// <summary>
    /// Euclidean distance in RGB, ignoring alpha. The largest possible distance is √3 ≈ 1.73, so a
    /// threshold of 0.35 treats fairly close shades as a clash.
    /// </summary>
    bool compareColours(Color c0, Color c1, float threshold) {
        Vector3 v0 = new Vector3(c0.r, c0.g, c0.b);
        Vector3 v1 = new Vector3(c1.r, c1.g, c1.b);
        return Vector3.Distance(v0, v1) < threshold;
    }

	/// <summary>
	/// Loads both sides' formation tables, calls the per-side formation hooks, then places the
	/// starters.
	/// </summary>
	public void initMatch(SeFixtureInfo fixInfo)
    {
		// Throws if a formationID is outside FormationData.g_formations.
		homeFormation = FormationData.g_formations[fixInfo.fixtureInfo.home.formationID];
		awayFormation = FormationData.g_formations[fixInfo.fixtureInfo.away.formationID];

		changeHomeFormation(fixInfo.fixtureInfo.home.formationID);
		changeAwayFormation(fixInfo.fixtureInfo.away.formationID);
        // Only the 11 starters per side move; the benched objects keep their Start spread.
        updatePlayerPositions();
    }

    public void changeHomeFormation(int formationIndex)
    {
    }

    public void changeAwayFormation(int formationIndex)
    {
    }

    public void updatePlayerPositions()
    {
		// The pitchToScreen result has z 0, so every position gets the player depth.
		float newZPos = zPos - 0.5f; 
		Vector3 screenPos = new Vector3();

		// positions for home team 
		if (homeFormation != null) {
			// Entries 0..10 of the formation, so each formation must hold at least 11 points.
			for (int j = 0; j < 11; j++)
            {
                int[] point = homeFormation[j];
                // This is the Vector3 overload, which does not swap axes. Home point (10, 20) maps
                // to x = -10 * 0.102 = -1.02 and y = (-20 + 7) * 0.109 = -1.417.
                screenPos = pitchToScreen(new Vector3(point[0], point[1], 0));

                screenPos.z = newZPos;

                // Entry 0 is the keeper; entries 1..10 fill outfield slots 0..9.
                if (j == 0)
                    team1Keeper.transform.localPosition = screenPos;
                else
                    team1Players[j - 1].transform.localPosition = screenPos;
            }
        }

        // positions for away team 
        if (awayFormation != null) {
            // Away uses the same table with y negated, mirroring it to the other half.
            for (int i = 0; i < 11; i++)
            {
                int[] point = awayFormation[i];
                // Away point (10, 20) becomes y = (20 + 7) * 0.109 = 2.943, on the opposite side
                // of the local y axis from the home point.
                screenPos = pitchToScreen(new Vector3(point[0], -point[1], 0));

                screenPos.z = newZPos;

                if (i == 0)
                    team2Keeper.transform.localPosition = screenPos;
                else
                    team2Players[i - 1].transform.localPosition = screenPos;

            }
        }
    }

    /// <summary>
    /// Engine vectors have x along the pitch length, so vx feeds the y input and vy the x input.
    /// </summary>
    public Vector3 pitchToScreen(v3d v)
    {
        // Example: vx = 52, vy = 10 becomes (10, 52) and maps to (-1.02, -4.905).
        return pitchToScreen(new Vector3(v.vy, v.vx, v.vz));
    }
    /// <summary>
    /// Negates both axes, adds the offsets and scales, so engine units become local units of this
    /// controller; z is always 0, so callers set depth themselves.
    /// </summary>
    public Vector3 pitchToScreen(Vector3 v)
    {
        // With a zero width offset, the x result is just -v.x * 0.102.
        float x = (-v.x + realPitchWOffset) * realPitchWScale;
        float y = (-v.y + realPitchLOffset) * realPitchLScale;
        float z = 0;
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Team 0 is home and any other value is away. Index 0 returns the keeper and 1..17 return
    /// outfield slots 0..16, so engine playerNum n is looked up as n - 1.
    /// </summary>
    public GameObject getPlayerFromIndex(int team, int index)
    {
        if (team == 0)
        {
            if (index == 0)
                return team1Keeper;
            else
                return team1Players[index - 1];
        }
        else
        {
            if (index == 0)
                return team2Keeper;
            else
                return team2Players[index - 1];
        }
    }

    /// <summary>
    /// Switches to the debug highlight mode that debugGameSpeed recognises.
    /// </summary>
    public void slowDebug()
    {
        highlightMode = HIGHLIGHT_DEBUG;
    }
	/// <summary>
	/// Writes the text to all four name labels (small, small shadow, real, real shadow) so every
	/// view shows it.
	/// </summary>
	public void debugSetName(GameObject player, string text)
    {
        player.transform.Find("Name/PlayerName").GetComponent<TextMesh>().text = text;
        player.transform.Find("Name/NameShadow").GetComponent<TextMesh>().text = text;
        player.transform.Find("RealName/PlayerNameReal").GetComponent<TextMesh>().text = text;
        player.transform.Find("RealName/NameShadowReal").GetComponent<TextMesh>().text = text;
    }

	/// <summary>
	/// Debug view: draws each on-pitch player at its engine position, labels it, and draws a line
	/// to the opponent it marks.
	/// </summary>
	public void debugFormations(float liveTime)
    {
        // Returns at once unless the debug script's debugFormations flag is on.
        if (!debugMatchScript.debugFormations)
            return;

        // f counts the teams: 0 for home, 1 for away, matching getPlayerFromIndex.
        cMatch match = sm.match;
        string[] homeAways = new string[] { "home", "away" };
        int f = 0; // faction
        foreach (string homeAway in homeAways) {
            cTeam t1 = match.teams[homeAway];
            // playerCache holds every squad player; only those also present in players are drawn.
            foreach (KeyValuePair<int,cPlayer> pair in t1.playerCache) {
                cPlayer p1 = pair.Value;

                GameObject go1 = getPlayerFromIndex(f, p1.playerNum - 1);
                if (t1.players.ContainsKey(p1.playerNum))
                {
                    // The label shows debugMarkSort when it is positive, otherwise the side and
                    // player number.
                    if (p1.debugMarkSort > 0)
                    {
                        debugSetName(go1, string.Empty + p1.debugMarkSort);
                    }
                    else
                    {
                        debugSetName(go1, homeAway + " " + p1.playerNum);
                    }
                        

                    v3d v1 = p1.getPosition(liveTime);
        
					// While engineState is below 101, an |x| beyond 52 maps into (49, 52]: |x| 55
					// gives 52 - 3 * (1 - 1/2) = 50.5, and the result tends to 49 as |x| grows.
					// The sign is restored afterwards.
					float q1 = Mathf.Abs(v1.vx);
					if (q1 > 52 && match.engineState < 101){
						q1 = 52 - 3 * (1.0f - 1f / ((q1 - 52) / 3f + 1));
						if (v1.vx < 0) q1 *= -1;
						v1.vx = q1;
					}

                    // Positions are taken at liveTime through the v3d overload.
                    Vector3 pos1 = pitchToScreen(v1);

                    Color lineColor = Color.red;
                    if (homeAway == "away")          // overriding
                        lineColor = Color.blue;

                    // Line ends are built from pitchToScreen results with the two axes swapped.
                    Vector3 screenPos = new Vector3(-pos1.y, pos1.x, pos1.z);
					Vector3 targetPos = screenPos;
                    // debugMarkee names an opponent's player number. Values above 100 have 100
                    // taken off and draw black, so 107 means opponent 7 in black.
                    if (p1.debugMarkee > 0)
                    {
                    	int debugID = p1.debugMarkee;
                        if (debugID > 100)
                        {
                            debugID -= 100;
                            lineColor = Color.black;
                        }
                        // Looks up the marked player in the other team's on-pitch players, so the
                        // id must be on the pitch.
                        cPlayer p2 = t1.getOtherTeam().players[debugID];
                        Vector3 pos2 = pitchToScreen(p2.getPosition(liveTime));

                        targetPos = new Vector3(-pos2.y, pos2.x, pos2.z);
                    }

                    // Away lines move 0.02 sideways, perpendicular to the line, so they do not
                    // cover home lines between the same two players. When a player marks nobody
                    // both ends are equal and the offset is zero.
                    if (homeAway == "away")          // overriding
					{
						Vector3 d = screenPos - targetPos;
						d.Normalize();
						d *= 0.02f;
						screenPos.x += d.y;
						screenPos.y -= d.x;
						targetPos.x += d.y;
						targetPos.y -= d.x;
					}

                    // Both ends shift by the same fixed offset before drawing.
                    Vector3 vv = new Vector3(0.75f, 0.05f, 0);
                    screenPos += vv;
                    targetPos += vv;
                    // The line is drawn in world space for one frame, so it shows only in the
                    // scene view.
                    Debug.DrawLine(screenPos, targetPos, lineColor);

                    // The object uses the unswapped mapping, like the normal Update placement.
                    go1.transform.localPosition = pos1;
                }
            }
            // The next pass of the loop handles the away team.
            f++;
        }
    }

    //Called in update to set game speed for normal match or to play deadball(or for any special debug features);
    public float debugGameSpeed(float timeScale, float dt)
    {
        // Applies the debug script's switches to the requested time scale and returns the scale to
        // use. Several branches also move `time` directly.
        cMatch match = sm.match;

        // Sound is paused and switched off during the first simulated second.
        if (time < 1 && soundOn)
        {
            soundPause();
            soundOn = false;
        }
        // Leaving replay (the engine flag still set, the script flag now off) reloads the engine
        // state at debugReplayTime, drops later history and moves the clock there.
        if (match.debugReplay && !debugMatchScript.debugReplay)
        {
            match.loadStateFromDebugHistory(debugReplayTime);
            match.chopDebugHistory(debugReplayTime);
            time = debugReplayTime;
        }
        // Copies the script's replay flag into the engine; the check above reads the engine's flag
        // as it was before this copy.
        match.debugReplay = debugMatchScript.debugReplay;

        // Debug mode runs at 1x, or at 50x when dead-ball skipping is on and the engine sits in
        // states 100..600. The half second after the previous state change and before the next one
        // keep 1x.
        if (highlightMode == HIGHLIGHT_DEBUG && debugMatchScript != null)
        {
            timeScale = 1;
            if (debugMatchScript.debugDeadball)
            {
                if (match.engineState >= 100 && match.engineState < 601)
                {
                    if (match.nextEngineState >= 100 || match.time + match.timeTaken - time > 0.5f)
                    {
                        if (match.prevEngineState >= 100 || time - match.time > 0.5f)
                        {
                            timeScale = 50;
                        }
                    }
                }
            }
        }
        // The slider multiplier applies to every case above.
        timeScale *= debugTimeScale;

        if (debugMatchScript != null)
        {
            // debugTime is read as minutes.seconds: 45.30 gives 45 * 60 + 0.30 * 100 = 2730
            // simulation seconds.
            int debugHours = (int)debugMatchScript.debugTime;
            float debugSeconds = debugHours * 60 + (debugMatchScript.debugTime - debugHours) * 100;
            // Below that target time the match runs at 500x.
            if (time < debugSeconds)
            {
                timeScale = 500;
                // Reduces the speed when the product (time + 500) * dt passes the target, scaling
                // the excess back by dt.
                if ((time + timeScale) * dt > debugSeconds)
                {
                    timeScale = ((time + timeScale) * dt - debugSeconds) / dt;
                }
            }

            // debugDelay asks the engine to compute 15 seconds ahead; otherwise it computes with
            // no lead.
            if (debugMatchScript.debugDelay)
            {
                match.aheadTime = 15;
            }
            else
            {
                match.aheadTime = 0;
            }
        }

        // Replay freezes simulated time; the mouse scrubbing below moves `time` instead.
        if (match.debugReplay)
        {
            timeScale = 0;
        }

        // Mouse controls use the pointer position normalised to 0..1 and shifted by a small fixed
        // offset.
        if (Input.GetMouseButton(0))
        {
            Vector3 deltaAdjust = new Vector3(-0.045f, -0.005f, 0);
            Vector3 pos = Input.mousePosition;
            pos.x /= Screen.width;
            pos.y /= Screen.height;
            pos += deltaAdjust;
            // The bottom 11% of the screen is the speed or scrub strip.
            if (pos.y < 0.11f)
            {
                if (match.debugReplay)
                {
                    // Scrub offset = (x * 12)^4 with the sign of x, where x = pointer x - 0.447. x
                    // = 0.1 moves +2.07 s and x = 0.5 moves +1296 s. Results below 4 are clamped
                    // to 4.
                    float x = pos.x - 0.447f;
                    int sign = System.Math.Sign(x);
                    time = debugReplayTime + Mathf.Pow(x * NAME_FADE_START, 4) * sign;
                    if (time < 4) time = 4;
                }
                else
                {
                    // Slider value = (2x)^10: x = 0.5 gives 1x, x = 0.6 gives about 6.2x, and x =
                    // 0.25 gives about 0.001x. Anything left of zero is 0.
                    float slideX = pos.x * 2f;
                    if (slideX < 0)
                        slideX = 0;
                    slideX = Mathf.Pow(slideX, 10) * 1;
                    debugTimeScale = slideX;
                    timeScale = debugTimeScale;
                }
            }
            else
            {
                // A click within 0.08 of the point (0.455, 0.501) resets the slider to 1 and runs
                // this frame at 20x.
                Vector3 fs = pos - new Vector3(0.455f, 0.501f, 0);
                if (fs.x * fs.x + fs.y * fs.y < 0.08f*0.08f)
                {
                    timeScale = 20;
                    debugTimeScale = 1;
                }
                else
                    if (debugMatchScript.debugFreekick)
                {
                    // Any other click sets the free-kick spot when debugFreekick is on: an offset
                    // of 0.368 maps to 52 units along the length, 0.397 to 38 units across with
                    // the sign flipped, and the spot is then clamped to the pitch.
                    v3d p = new v3d(fs.x * 52f / 0.368f, -fs.y * 38f / 0.397f, 0);
                    match.clampToPitch(p, 0);
                    match.debugFreekickPos = p;
                }
            }
            
        }
        else
        {
            // While the mouse is up, the replay restore point follows the clock.
            debugReplayTime = time;
        }

        // A positive debugStopTime holds the clock there at 1x while debugStop is on; once the
        // script drops it, the stop time is cleared.
        if (match.debugStopTime > 0)
        {
            if (debugMatchScript.debugStop)
            {
                debugTimeScale = 1;
                timeScale = 1;
                time = match.debugStopTime;
            }
            else
            {
                match.debugStopTime = 0;
            }
        }

        return timeScale;
    }

    /// <summary>
    /// Drains the engine's debug messages in arrival order, printing and removing the first each
    /// time.
    /// </summary>
    public void debugPrint()
    {
        while (sm.match.debugPrint.Count > 0)
        {
            print(sm.match.debugPrint[0]);
            sm.match.debugPrint.RemoveAt(0);
        }
    }

    /// <summary>
    /// Ends a debug match: records its statistics, then starts a fresh engine on the next seed from
    /// time 0.
    /// </summary>
    public void debugMatchEnd()
    {
        saveDebugStats();

        time = 0;
        seed++;
        print("seed " + seed);
        // The new engine also receives this controller and the current highlight mode, as in
        // Start.
        sm = new cSoccerEngine(seed, this);
        sm.match.highlightMode = highlightMode;
    }

    /// <summary>
    /// Waits half a second, then recomputes the desktop overlay scale from the current window size
    /// and clears the resize flag.
    /// </summary>
    private IEnumerator ResizeDesktopScreen()
    {
        yield return new WaitForSeconds(0.5f);
        // get screen dimensions and calculate overlay scale , cap it to maintain 3D pitch edges exact position and prevent it being cut off
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");
        // Skips the rescale if the overlay canvas is absent, but the flag is still cleared.
        if (overlayCanvasMatch != null)
        {
            desktopScreenWidth = Screen.width;
            desktopScreenHeight = Screen.height;
            // With a target aspect of 1, any window wider than tall scales by height. 2560x1440
            // gives 1080 / 1440 = 0.75 and a scaleFactor of 0.65 / 0.75 ≈ 0.867.
            float deviceScreenAspectRatio = desktopScreenWidth / desktopScreenHeight;
            float targetScreenAspectRatio = 1f;
            //every 1px of deviceReference in px equals HDReferencePX / deviceScreenWidth in px
            float HDRatio = 1920 / desktopScreenWidth; //Always at least this for desktop if too small
            // Narrower windows keep the width-based ratio 1920 / width.
            if (deviceScreenAspectRatio > targetScreenAspectRatio)
            {
                HDRatio = 1080 / desktopScreenHeight;
            }

            if (overlayCanvasMatch.GetComponent<CanvasScaler>())
            {
                // Applied only when the canvas has a CanvasScaler.
                overlayCanvasMatch.GetComponent<CanvasScaler>().scaleFactor = 0.65f / HDRatio;               
            }
        }
        // Cleared whether or not the rescale ran.
        desktopResizeStarted = false;
    }

    /// <summary>
    /// Gives clubs one point and one game played at kick-off, matching the 0-0 that every live
    /// score starts from.
    /// </summary>
    void AddStartGameDrawPoints() 
    {
        bool homeFound = false;
        bool awayFound = false;

        //Add draw points of combined teams for the start of the game
        for (int i = 0; i < seAllGames.Count; i++)
        {
            // A row in another fixture gains a point and a game for each fixture it appears in.
            // Rows that are not in that fixture can match this match's home or away club instead;
            // those two gain theirs once only, through the found flags. An empty seAllGames loop
            // adds nothing to them.
            for (int j = 0; j < seLiveTable.Count; j++)
            {
                // Matching is by club name, not id.
                if (seAllGames[i].homeClubName == seLiveTable[j].clubName || seAllGames[i].awayClubName == seLiveTable[j].clubName)
                {
                    seLiveTable[j].currentPoints++;
                    seLiveTable[j].played++;
                }
                else if (seLiveTable[j].clubName == seFixInfo.fixtureInfo.home.name && homeFound == false)
                {
                    // The found flags stop the match's own clubs gaining a point on every pass of
                    // the outer loop.
                    seLiveTable[j].currentPoints++;
                    seLiveTable[j].played++;
                    homeFound = true;
                }
                else if (seLiveTable[j].clubName == seFixInfo.fixtureInfo.away.name && awayFound == false)
                {
                    seLiveTable[j].currentPoints++;
                    seLiveTable[j].played++;
                    awayFound = true;
                }
            }
        }
    }

    /// <summary>
    /// Recomputes points and goal difference for both clubs of one fixture. Index -1 means this
    /// match, scored from the engine; any other value is an entry of seLiveScores.
    /// </summary>
    void UpdateLiveTableStats(int index)
    {
        int homeClubIndex = 0;
        int awayClubIndex = 0;

        int homeScore = 0;
        int awayScore = 0;
        // This match: rows are located by club name from the engine's fixture info.
        if (index == -1)
        {
            cMatch match = sm.match;

            // Scores come straight from the engine's match stats at the moment of the call.
            homeScore = match.matchStats.teams["home"].score;
            awayScore = match.matchStats.teams["away"].score;

            //Get Indexs of home and away teams in live league table
            for (int j = 0; j < seLiveTable.Count; j++)
            {
                // The scan keeps the last matching row; a club with no row leaves the index at 0.
                if (seLiveTable[j].clubName == match.fixtureInfo.home.name)
                {
                    homeClubIndex = j;
                }
                if (seLiveTable[j].clubName == match.fixtureInfo.away.name)
                {
                    awayClubIndex = j;
                }
            }

            // If row 0 was left by a failed match, the scan repeats and takes the club's
            // currentPosition as its index.
            if (seLiveTable[homeClubIndex].clubName != match.fixtureInfo.home.name)
            {
                for (int j = 0; j < seLiveTable.Count; j++)
                {
                    if (seLiveTable[j].clubName == match.fixtureInfo.home.name)
                    {
                        homeClubIndex = seLiveTable[j].currentPosition;
                    }
                }
            }
            if (seLiveTable[awayClubIndex].clubName != match.fixtureInfo.away.name)
            {
                for (int j = 0; j < seLiveTable.Count; j++)
                {
                    if (seLiveTable[j].clubName == match.fixtureInfo.away.name)
                    {
                        awayClubIndex = seLiveTable[j].currentPosition;
                    }
                }
            }
        }
        else
        {
            // Other fixtures: for a matched row j above 0, the index is taken from row j-1's
            // currentPosition, and row 0 is never matched here.
            for (int j = 0; j < seLiveTable.Count; j++)
            {
                if (seLiveTable[j].clubID == seLiveScores[index].homeClubID && j != 0)
                {
                    homeClubIndex = seLiveTable[j - 1].currentPosition;
                }
                if (seLiveTable[j].clubID == seLiveScores[index].awayClubID && j != 0)
                {
                    awayClubIndex = seLiveTable[j - 1].currentPosition;
                }
            }
            // When that index's club id differs, the club's own currentPosition is used instead.
            if (seLiveTable[homeClubIndex].clubID != seLiveScores[index].homeClubID)
            {
                for (int j = 0; j < seLiveTable.Count; j++)
                {
                    if (seLiveTable[j].clubID == seLiveScores[index].homeClubID)
                    {
                        homeClubIndex = seLiveTable[j].currentPosition;
                    }
                }
            }
            if (seLiveTable[awayClubIndex].clubID != seLiveScores[index].awayClubID)
            {
                for (int j = 0; j < seLiveTable.Count; j++)
                {
                    if (seLiveTable[j].clubID == seLiveScores[index].awayClubID)
                    {
                        awayClubIndex = seLiveTable[j].currentPosition;
                    }
                }
            }

            // Scores come from the live score entry at that index.
            homeScore = seLiveScores[index].homeScore;
            awayScore = seLiveScores[index].awayScore;
        }

        
        // An index of 20 is stepped down to 19. This is an else-if, so when the home index is 20
        // the away index is not checked.
        if (homeClubIndex == 20)
        {
            homeClubIndex--;
        }
        else if (awayClubIndex == 20)
        {
            awayClubIndex--;
        }
        // Both values are rebuilt from the starting points and goal difference each call, so
        // calling it twice with the same score changes nothing. A 2-1 home win gives home GD + 1
        // and points + 3, and away GD - 1 with no points added.
        seLiveTable[homeClubIndex].currentGoalDifference = seLiveTable[homeClubIndex].StartingGD + (homeScore - awayScore);
        // A win adds 3, a draw adds 1 and a loss adds nothing to the starting points.
        if (homeScore > awayScore)
        {
            seLiveTable[homeClubIndex].currentPoints = seLiveTable[homeClubIndex].startingPoints + 3;
        }
        else if (homeScore == awayScore)
        {
            seLiveTable[homeClubIndex].currentPoints = seLiveTable[homeClubIndex].startingPoints + 1;
        }
        else
        {
            seLiveTable[homeClubIndex].currentPoints = seLiveTable[homeClubIndex].startingPoints;
        }

        // The row is flagged for redraw when it differs from its starting values.
        if (seLiveTable[homeClubIndex].currentPoints != seLiveTable[homeClubIndex].startingPoints || seLiveTable[homeClubIndex].currentGoalDifference != seLiveTable[homeClubIndex].StartingGD)
        {
            seLiveTable[homeClubIndex].redraw = true;
        }
        // The away side is scored from the away point of view: its goal difference is awayScore -
        // homeScore.
        seLiveTable[awayClubIndex].currentGoalDifference = seLiveTable[awayClubIndex].StartingGD + (awayScore - homeScore);
        if (homeScore < awayScore)
        {
            seLiveTable[awayClubIndex].currentPoints = seLiveTable[awayClubIndex].startingPoints + 3;
        }
        else if (homeScore == awayScore)
        {
            seLiveTable[awayClubIndex].currentPoints = seLiveTable[awayClubIndex].startingPoints + 1;
        }
        else
        {
            seLiveTable[awayClubIndex].currentPoints = seLiveTable[awayClubIndex].startingPoints;
        }

        if (seLiveTable[awayClubIndex].currentPoints != seLiveTable[awayClubIndex].startingPoints || seLiveTable[awayClubIndex].currentGoalDifference != seLiveTable[awayClubIndex].StartingGD)
        {
            seLiveTable[awayClubIndex].redraw = true;
        }
    }

    /// <summary>
    /// Plays back the other fixtures' events that fall in the current minute, then updates the live
    /// panels for each.
    /// </summary>
    private void UpdateLiveScore(int minute , float time)
    {
        // fix is not read below; the competition type is read from Game.instance directly.
        Fixture fix = Game.instance.g_matchday_nextfix;

        // TimeSpan.Minutes only runs 0..59, so events from minute 60 onward are matched as 60 +
        // minute once time exceeds 3600. At 75:00 minute is 15, so an event at 75 matches.
        int secondHalfEvent = 60;
        // Without live scores from Game, nothing is processed.
        if (seLiveScores != null)
        {
            // Starts from the first unprocessed event; several events in the same minute are all
            // handled in one call.
            for (int i = liveScoresCounter; i < seLiveScores.Count; i++)
            {
                //Fix for events in second half at the same time match time
                if (seLiveScores[i].eventTime == minute || (seLiveScores[i].eventTime == (secondHalfEvent + minute) && (time > (secondHalfEvent * secondHalfEvent))))
                {
                    // Ids of both clubs in the fixture, passed to UpdateLivetable to find their
                    // table rows.
                    int[] clubIDs = { seLiveScores[i].homeClubID, seLiveScores[i].awayClubID };
                    // DrawLiveGoalEvent reads the entry at liveScoresCounter, which equals i here
                    // because the counter rises with each processed event.
                    DrawLiveGoalEvent(minute);
                    
                        // League fixtures update table stats and redraw the table; continental
                        // fixtures only log the NotFullyPorted message.
                        if (Game.instance.g_matchday_nextfix.competitiontype == (int)CompType.CT_LEAGUE)
                        {
                            UpdateLiveTableStats(i);
                            UpdateLivetable(clubIDs,i);
                        }
                        else if (Game.instance.g_matchday_nextfix.competitiontype == (int)CompType.CT_CONTINENTAL)
                        {
                            Helpers.NotFullyPorted("Needs the update functions updating to accomodate group fixtures which are being played at the same time as yoru current game");
                        }
                    
                    
                    // Updates the other-games card, then advances the counter. The counter must
                    // not change before these calls, since both read the entry at the counter.
                    UpDateAllCurrentGamesPlayed(minute, time);
                    // Advancing only on a match keeps later events for later minutes.
                    liveScoresCounter++;
                }
                else
                {
                    //Stop loop no more events to process
                    break;
                }
            }
        }
    }
    
	/// <summary>
	/// Per-frame driver: scoreboard and clock, time advance, engine update, commentary, object
	/// placement, outro, tactics prompts and UI dimming, in that order.
	/// </summary>
	void Update ()
    {
        // While paused, nothing below runs. Weather effects keep their normal speed only before
        // kick-off, when engine time is 0, and freeze otherwise.
        if (matchPaused)
        {
            if (sm.match.time == 0.0f)
                weatherController.SetWeatherEffectSpeed(1.0f);
            else
                weatherController.SetWeatherEffectSpeed(0.0f);
            // Returns before the engine update, so the simulation clock stands still.
            return;
        }

        // With the tutorial showing, this call pauses the match, so from the next frame Update
        // returns at the top.
        if (tutorialShown)
            togglePause(false, false);


        cMatch match = sm.match;

        // Engine state 212 sets halfTimeRun; liveUpdate checks it to apply confirmed tactics at
        // that state.
        if (match.engineState == 212)
            match.halfTimeRun = true;

        // A debug time set by the engine is a one-shot jump: the clock takes it and the engine's
        // value is cleared.
        if (match.debugTime > 0)
        {
            time = match.debugTime;
            match.debugTime = 0;
        }

        GameObject topPanel_ = topPanel;
        // Score fields and the HT and FT labels are looked up and translated every frame.
        UnityEngine.UI.Text homeScore_ = topPanel_.transform.Find("ScorePanel/HomeScore").GetComponent<UnityEngine.UI.Text>();
        UnityEngine.UI.Text awayScore_ = topPanel_.transform.Find("ScorePanel/AwayScore").GetComponent<UnityEngine.UI.Text>();
        topPanel_.transform.Find("ScorePanel/HalfTimeString").GetComponent<Text>().text = Translation.GetText("mrbar-ht");
        topPanel_.transform.Find("ScorePanel/FullTimeString").GetComponent<Text>().text = Translation.GetText("mrbar-ft");
        //TIME
        
        if (CheckForShootout(match.engineState))
        {
            // The shootout latch also shows the pens panel; it stays on for the rest of the match.
            shootout = true;
            topPanel_.transform.Find("ScorePanel/pen").gameObject.SetActive(true);
        }

        if (!shootout)
        {
            // Before a shootout, the scoreboard shows the normal score.
            int homeScoreInt = match.matchStats.teams["home"].score;
            int awayScoreInt = match.matchStats.teams["away"].score;
            homeScore_.text = homeScoreInt.ToString();
            awayScore_.text = awayScoreInt.ToString();

            // In a second leg, home's aggregate adds its first-leg away goals. First leg 2-1 to
            // the other side and now 1-0 gives (1 + 1) - (2 + 0) = 2 - 2.
            if (match.fixtureInfo.isLeg2)
            {
                topPanel_.transform.Find("ScorePanel/agg/aggregatescore").GetComponent<Text>().text = "( " + (match.fixtureInfo.leg1AwayScore + homeScoreInt).ToString() + " - " + (match.fixtureInfo.leg1HomeScore + awayScoreInt).ToString() + " )";
            }
        }
        else
        {
            // During a shootout, the panel shows the shootout tally and the main score is left
            // unchanged.
            topPanel_.transform.Find("ScorePanel/pen/PenScore").GetComponent<Text>().text = "( " + match.matchStats.teams["home"].shootout.ToString() + " - " + match.matchStats.teams["away"].shootout.ToString() + " )";
        }

        UnityEngine.UI.Text text_ = topPanel_.transform.Find("ScorePanel/Time").GetComponent<UnityEngine.UI.Text>();
        // Simulation time is converted to match time for the clock only.
        float matchTime = match.simTimeToMatchTime(time);

        System.TimeSpan t = System.TimeSpan.FromSeconds(matchTime);
        // Minutes are counted past 60 by adding Hours * 60: 5430 s gives 1 h 30 m 30 s and
        // displays "90:30".
        string answer = string.Format("{0:D1}:{1:D2}", t.Hours * 60 + t.Minutes, t.Seconds);
        // After a forced break, halfStarted stays false until the engine reaches state 6.
        if (!halfStarted)
        {
            if (match.engineState == 6)
                halfStarted = true;
        }

        // Once the match has finished, the clock is swapped for the FT label a single time.
        if (matchFinished)
        {
            if (topPanel_.transform.Find("ScorePanel/Time").gameObject.activeSelf)
            {
                topPanel_.transform.Find("ScorePanel/Time").gameObject.SetActive(false);
                topPanel_.transform.Find("ScorePanel/FullTimeString").gameObject.SetActive(true);
            }
        }
        else
        {
            // The clock text is not updated in engine states 210 and 211.
            if (match.engineState != 211 && match.engineState != 210)
            {
                text_.text = answer;
            }
        }
        // Stats refresh on real time, every 0.5 s, whatever the match speed.
        timeSinceLastStatsUpdate += Time.deltaTime;
        if (timeSinceLastStatsUpdate > 0.5f)
        {
            updateMatchStats();
            UpdatePlayerStats();
            timeSinceLastStatsUpdate = 0f;
        }


        float dt = Time.deltaTime;

        // Base speed is 1x; a debug flag on Game can raise it to 250x.
        float timeScale = 1.0f;
        if (Game.instance.debugFast2DPitchEngine)
            timeScale = 250f;

        // The intro runs the simulation at 7x, with the game camera off from the first intro
        // frame.
        if(introDelay)
        {
            if(delayT == 0)
            {
                GameObject.Find("SceneManager/CameraAnchor/GameCamera").GetComponent<Camera>().enabled = false;
            }
            timeScale = 7.0f;
            // delayT reaches 1 after startDelayTime real seconds (five by default), so about 35
            // simulation seconds pass during the intro.
            delayT += Time.deltaTime / startDelayTime;
            if(delayT > 1)
            {
                // Intro end restores the saved camera and the saved view choice.
                introDelay = false;
                if (PlayerPrefs.HasKey("MatchCameraAngle"))
                {
                    currentCam = PlayerPrefs.GetInt("MatchCameraAngle");
                }
                // The saved index is used as stored; DrawCurrentCam enables only that camera.
                DrawCurrentCam();

                if (PlayerPrefs.HasKey("MatchViewChoice"))
                {
                    int viewChoice = PlayerPrefs.GetInt("MatchViewChoice");

                    // Choices 0, 1 and 2 map to Pitch, Overview and PlayerStats; any other stored
                    // value leaves the view as it is.
                    switch (viewChoice)
                    {
                        case 0:
                            ChangeView(MatchView.Pitch);
                            break;
                        case 1:
                            ChangeView(MatchView.Overview);
                            break;
                        case 2:
                            ChangeView(MatchView.PlayerStats);
                            break;
                    }
                }
            }
        }
        else if (match.highlightState == 0)              // running full speed in highlight
        {
            // The multiplier depends on the mode; any highlightState other than 0 leaves the base
            // speed.
            if (highlightMode == HIGHLIGHT_FULLMATCH)
            {
                timeScale = 4f;
            }
            else if (highlightMode == HIGHLIGHT_SHORT)
            {
                timeScale = 150f;
            }
            else
            {
                timeScale = 80f;
            }
        }

        // Weather effects run at the same multiplier as the simulation.
        weatherController.SetWeatherEffectSpeed(timeScale);

        // The frame delta is scaled before it is added to the clock.
        dt *= timeScale;

        time += dt;
        // The engine may hand back a different time than requested; the clock takes that value, so
        // placement below uses the engine's time.
        time = sm.match.update(time, true);
        // Passes the clock's minute component and the simulation time so other fixtures' events
        // appear at the same moment.
        UpdateLiveScore(t.Minutes, time);
        // Sound runs after the engine update so its segment data is current.
        updateSound();
        // Commentary and flashing only need the engine's bar object; without it this block is
        // skipped.
        if (match.commBar != null)
        {
            // CommentryText is the text child of the engine's bar object.
            GameObject commentBoxNew = match.commBar.transform.Find("CommentryText").gameObject;
            cCommentaryRes comRes = null;
            // don't show commentary in full highlight mode
            if (match.highlightState == 1)
            {
                // Commentary is asked for only while highlightState is 1; a null result leaves the
                // last line and colours in place.
                comRes = match.commentary.updateCommentary(time);
                // A non-null result is a new line: its colours, text and flashing are applied
                // below.
                if (comRes != null)
                {
                    // The last result is kept for the flash, which needs the colours between
                    // updates.
                    lastComRes = comRes;
                    //get current background alpha and then replace that in the colour
                    Image commImage = match.commBar.GetComponent<Image>();
                    // The bar's own alpha is captured once, before the first recolour, and reused
                    // from then on.
                    if (commentaryBoxBackgroundAlpha == -1.0f)
                    {
                        commentaryBoxBackgroundAlpha = commImage.color.a;
                    }
                    // colours[0] is the bar background and colours[1] the text colour.
                    Color commColor = (Color)comRes.colours[0];
                    // The background takes the commentary colour but keeps the alpha captured
                    // above.
                    Color commColor_ = new Color(commColor.r, commColor.g, commColor.b, commentaryBoxBackgroundAlpha);
                    //If the time event is 'kick-off' then hide commentry
                    if(comRes.text == string.Empty)
                        commColor_.a = 0.0f;

                    // An empty commentary line makes the background fully transparent.
                    commImage.color = commColor_;
                    commentBoxNew.GetComponent<Text>().color = (Color)comRes.colours[1];
                    commentBoxNew.GetComponent<Text>().text = comRes.text;
                    if (!firstCommentaryShown)
                    {
                        firstCommentaryShown = true;
                    }
                    // show referee card sprites
                    if (match.engineState == 301)
                    {
                        referee.transform.Find("YellowCard").GetComponent<SpriteRenderer>().enabled = true;
                        referee.transform.Find("YellowCardReal").GetComponent<SpriteRenderer>().enabled = true;
                    }
                    // The referee's card sprites turn on with commentary at states 301 and 302;
                    // Update turns them off again once the referee state is 0 outside those
                    // states.
                    if (match.engineState == 302)
                    {
                        referee.transform.Find("RedCard").GetComponent<SpriteRenderer>().enabled = true;
                        referee.transform.Find("RedCardReal").GetComponent<SpriteRenderer>().enabled = true;
                    }

                    // Whether the new line flashes comes from the commentary result.
                    commBarFlashing = comRes.flashing;
                }
            }
            else
            {
                // In any other highlight state, flashing stops and the text is cleared.
                commBarFlashing = false;
                commentBoxNew.GetComponent<Text>().text = "";
            }
        }

        // make the commentary bar flash by swapping its colours
        if (commBarFlashing)
        {
            // Real-time timer, so the flash rate is the same at every match speed.
            flashTimer += Time.deltaTime;
            // Every 0.25 s the two colours swap roles between background and text.
            if (flashTimer > 0.25f)
            {
                flashTimer = 0;
                Image i = match.commBar.GetComponent<Image>();
                Text commText = match.commBar.transform.Find("CommentryText").GetComponent<Text>();
                Color bg = new Color();
                Color text = new Color();

                // flashDimmed records which way round the colours are, so each tick flips them.
                if (flashDimmed)
                {
                    flashDimmed = false;
                    bg = (Color)lastComRes.colours[1];
                    text = (Color)lastComRes.colours[0];
                }
                else
                {
                    flashDimmed = true;
                    bg = (Color)lastComRes.colours[0];
                    text = (Color)lastComRes.colours[1];
                }

                // The swap replaces the background alpha with the raw commentary colours' alpha.
                i.color = bg;
                commText.color = text;
            }
        }
        else
        {
            // The timer resets so the next flash starts a full 0.25 s later.
            flashTimer = 0;
        }

        // The engine's minority report window: inside it, the view is forced to the pitch while
        // highlightState is set to 1.
        cMinorityReport minorityReport = match.minorityReport;
        // Both bounds are exclusive, in simulation time.
        if (time > minorityReport.startTime && time < minorityReport.endTime)
        {
            // Entering the window switches to the pitch but puts currentView back, so leaving the
            // window can return to the user's view.
            if (match.highlightState != 1 && match.highlightState != 2)
            {
                // Setting state 1 also turns on commentary for the window.
                match.highlightState = 1;
                MatchView oldView = currentView;
                ChangeView(MatchView.Pitch);
                // Restores the stored view so leaving the window can return to it.
                currentView = oldView;
            }
        }
        else
        {
            // Leaving the window drops back to state 0 and clears hasChanges.
            if (match.highlightState == 1)
            {
                match.highlightState = 0;
                minorityReport.hasChanges = false;
                // The previous view is restored only while the clock is below 89 minutes; from
                // 89:00 the pitch stays.
                if (t.Hours * 60 + t.Minutes < 89)
                {
                    ChangeView(currentView);
                }
            }
        }

        // Positions are evaluated at this offset past the engine's last state time.
        float dt_ = time - match.time;
        
        if (dt_ < 0) // has happened sometimes in extra time i think when you pause and change to tactics....
            dt_ = 0;

        // position ball
        cBall b = match.ball;
        // The ball position is taken first because it decides each team's name-label player and
        // the UI dimming.
        v3d ballPos = b.getPosition(dt_);
        Vector3 screenPos = new Vector3();
        
        // f is 0 for home and 1 for away, for getPlayerFromIndex.
        string[] homeAways = new string[] { "home", "away" };
        int f = 0; // faction
        foreach (string homeAway in homeAways)
        {
            cTeam t1 = match.teams[homeAway];
            // The first entry is the team's player closest to the ball; that player's name is
            // shown by default.
            int closestDefId = t1.getClosestPlayers(ballPos, null, null, null)[0];

            // playerCache covers the whole squad, so objects for benched or removed players are
            // handled too.
            foreach (KeyValuePair<int, cPlayer> pair in t1.playerCache)
            {
                cPlayer p1 = pair.Value;

                float playerAlpha = 0;

                // Engine playerNum n maps to getPlayerFromIndex(n - 1).
                GameObject go1 = getPlayerFromIndex(f, p1.playerNum - 1);
                // Only players currently on the pitch are shown; the rest have both models hidden.
                if (t1.players.ContainsKey(p1.playerNum))
                {
                    // Both models are enabled every frame for on-pitch players.
                    go1.transform.Find("PlayerModel").GetComponent<MeshRenderer>().enabled = true;
                    go1.transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().enabled = true;
                    v3d v1 = p1.getPosition(dt_);

                    // Positions are clamped to ±55.8 along the length and ±41.8 across, so the
                    // objects stay near the edge of the pitch.
                    if (v1.vx > 55.8f)
                        v1.vx = 55.8f;
                    else if (v1.vx < -55.8f)
                        v1.vx = -55.8f;
                    if (v1.vy > 41.8f)
                        v1.vy = 41.8f;
                    else if (v1.vy < -41.8f)
                        v1.vy = -41.8f;

                    // The v3d overload swaps axes before mapping.
                    Vector3 pos1 = pitchToScreen(v1);
					
                    go1.transform.localPosition = pos1;

                    // Only the closest player gets a visible label; others stay at alpha 0 unless
                    // a rule below shows them.
                    if (closestDefId == p1.playerNum)
                    {
                        playerAlpha = 1;
                    }
                }
                else
                {
                    // Players off the pitch have both models hidden.
                    go1.transform.Find("PlayerModel").GetComponent<MeshRenderer>().enabled = false;
                    go1.transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().enabled = false;
                }
                // The rules below override the closest-player label in order; only the first one
                // that applies takes effect.
                if (match.engineState == 2)      // if the ball has been kicked then make all names disappear
                {
                    // The player on the ball keeps their name only if they are on the team in
                    // play.
                    if (p1.playerNum == match.playerOnBall && p1.team.homeAway == match.teamInPlay)
                    {
                        playerAlpha = 1;
                    }
                    else
                    {
                        playerAlpha = 0;
                    }
                } // alwas hide names during penalties
                else
                    if (match.prevEngineState == 2 || match.engineState == 250 || match.engineState == 251 || match.engineState == 252)
                {
                    // Also hidden when the previous state was 2.
                    playerAlpha = 0;
                } // sub can show extra names
                else 
                    if (p1.showNameOverride)
                {
                    // While the override flag is set, states 504 and 505 show the name and mark
                    // subStarted.
                    if (match.engineState == 504 || match.engineState == 505)
                    {
                        // subStarted records that the override has been seen in a sub state.
                        if (!p1.subStarted)
                            p1.subStarted = true;
                        playerAlpha = 1;
                    }
                    else
                    {
                        // After the sub states end, the override and the mark are cleared, so the
                        // name goes back to the default rules.
                        if (p1.subStarted)
                        {
                            p1.showNameOverride = false;
                            p1.subStarted = false;
                        }
                    }
                }
                // hide for sent-off players
                else
                    if (match.squads[homeAway].isSentOff(p1.playerNum))
                {
                    // Sent-off players get no name; this branch is reached only when the player
                    // has no name override.
                    playerAlpha = 0;
                }
                

                // Labels are looked up by path on every frame for every player.
                TextMesh textMesh = go1.transform.Find("Name/PlayerName").GetComponent<TextMesh>();
                TextMesh textMesh2 = go1.transform.Find("Name/NameShadow").GetComponent<TextMesh>();

                TextMesh textMeshReal = go1.transform.Find("RealName/PlayerNameReal").GetComponent<TextMesh>();
                TextMesh textMesh2Real = go1.transform.Find("RealName/NameShadowReal").GetComponent<TextMesh>();

                // Colours are written only when the alpha changes, comparing against the main
                // label.
                if (textMesh.color.a != playerAlpha)
                {
                    // The shadow keeps its own RGB and takes the same alpha.
                    Color newColor = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, playerAlpha);
                    Color newColor2 = new Color(textMesh2.color.r, textMesh2.color.g, textMesh2.color.b, playerAlpha);

                    textMesh.color = newColor;
                    textMesh2.color = newColor2;

                    // Real-size labels get the same colours as the small ones.
                    textMeshReal.color = newColor;
                    textMesh2Real.color = newColor2;

                }
            }
            // Move on to the away side.
            f++;
        }

        //referee position
        if (match.referee.refState == 0 
            && match.engineState != 301  // fix referee vanishing during card events
            && match.engineState != 302)
        {
            // The referee is hidden while its state is 0 outside card states. Children 0 and 3 are
            // the two model renderers, so the child order in the prefab matters.
            referee.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            referee.transform.GetChild(3).GetComponent<MeshRenderer>().enabled = false;
            referee.transform.Find("YellowCard").GetComponent<SpriteRenderer>().enabled = false;
            referee.transform.Find("RedCard").GetComponent<SpriteRenderer>().enabled = false;
            referee.transform.Find("YellowCardReal").GetComponent<SpriteRenderer>().enabled = false;
            referee.transform.Find("RedCardReal").GetComponent<SpriteRenderer>().enabled = false;
            referee.transform.Find("NightShadow").gameObject.SetActive(false);
        }
        else
        {
            // Otherwise the models are shown, the night shadow set and the referee placed at its
            // engine position.
            referee.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
            referee.transform.GetChild(3).GetComponent<MeshRenderer>().enabled = true;

            // The night shadow is turned back on only for night matches.
            referee.transform.Find("NightShadow").gameObject.SetActive( nightMatch ? true : false);
            // Placed with the same time offset as the players.
            Vector3 pos1 = pitchToScreen(match.referee.getPosition(dt_));
            referee.transform.localPosition = pos1;
        }

        //physio position
        if (match.physio.physioState == 0)
        {
            // Physio children 0 and 1 are its two models; state 0 hides them and the shadow.
            physio.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            physio.transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;
            physio.transform.Find("NightShadow").gameObject.SetActive(false);
        }
        else
        {
            // A non-zero physio state shows and places it.
            physio.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
            physio.transform.GetChild(1).GetComponent<MeshRenderer>().enabled = true;
            
            // Placed at its engine position, with the same time offset.
            Vector3 pos1 = pitchToScreen(match.physio.getPosition(dt_));
            physio.transform.localPosition = pos1;
            physio.transform.Find("NightShadow").gameObject.SetActive( nightMatch ? true : false);
        }

        // medic
        if (match.medics.medicState == 0)
        {
            // The medic object is switched on or off only when its state changes, rather than
            // every frame.
            if (medic.activeSelf)
            {
                medic.SetActive(false);
            }
        }
        else
        {
            if (!medic.activeSelf)
            {
                medic.SetActive(true);
            }
            // The medic is placed like the others, through the same mapping.
            Vector3 pos1 = pitchToScreen(match.medics.getPosition(dt_));
            medic.transform.localPosition = pos1;
        }

        // The ball object follows the ground position; height is shown through the child offset
        // below.
        Vector3 ballPos_ = pitchToScreen(ballPos);

        // Visual and shadow children move by -2 x ball height on local z; a ball at height 1.5
        // moves -3.
        Vector3 aim = new Vector3(0, 0, -(ballPos.vz * 2));
        // Fixed depth for the ball object, close to zPos.
        ballPos_.z = zPos - 0.045f;

        // The spin axis is the cross product of the up axis and the ball velocity; it is scaled by
        // -0.3, so faster balls spin faster.
        b.angVel = v3d.cross(new v3d(0, 0, 1), b.getVelocity(dt_), true);
        v3d.scale(b.angVel, -.3f, false);

        // The spin's vx and vy are swapped into the quaternion, matching pitchToScreen's axis
        // swap.
        Quaternion rot = new Quaternion(b.angVel.vy, b.angVel.vx, b.angVel.vz, 0);
        // The spin quaternion is multiplied by the current orientation before integration.
        rot *= ballRot;
        // Integration of q' = ½ ω q over the scaled frame delta, so spin keeps pace with the match
        // speed; normalising keeps it a valid rotation.
        float st = 0.5f * dt;
        ballRot.x += rot.x * st;
        ballRot.y += rot.y * st;
        ballRot.z += rot.z * st;
        ballRot.w += rot.w * st;
        // Normalised after each step so the orientation stays unit length.
        ballRot = cQuat.Normalize(ballRot);

        // bigScale is worked out from ball height here but not applied.
        float bigScale = 1f + ballPos.vz * 0.2f;

        // Visual and shadow get the same height offset and the visual gets the spin, for both the
        // small and the real-size balls.
        ball.transform.localPosition = ballPos_;
        ballVisual.localPosition = aim;
        ballShadow.localPosition = aim;
        ballVisual.localRotation = ballRot;

        ballVisualReal.localPosition = aim;
        ballShadowReal.localPosition = aim;
        ballVisualReal.localRotation = ballRot;

        // In engine state 210, the outro runs once when every player is off the pitch or the
        // simulation time is below 5400.
        if (match.engineState == 210)     // engine stopped
        {
            // Either condition starts the outro.
            if (match.allPlayersOffPitch() || time < 5400f)
            {
                // totalScore is worked out here but not read.
                int totalScore = match.matchStats.teams["home"].score + match.matchStats.teams["away"].score;
                if (!matchOutroStarted)
                {
                    // Fades the overlay, fills the outro scores and switches to the pitch view.
                    GameObject.Find("OverlayCanvasMatch/MatchOverlay").GetComponent<Animator>().SetTrigger("FadeOut");
                    Transform outroScores = GameObject.Find("OverlayCanvasMatch/MatchOverlay/OutroScores").transform;
                    outroScores.Find("HomeScore").GetComponent<Text>().text = match.matchStats.teams["home"].score.ToString();
                    outroScores.Find("AwayScore").GetComponent<Text>().text = match.matchStats.teams["away"].score.ToString();
                    // Aggregate box only for a second leg, with first-leg goals added the same way
                    // as the scoreboard.
                    if (seFixInfo.fixtureInfo.isLeg2)
                    {
                        outroScores.Find("AggrBox").GetComponent<CanvasGroup>().alpha = 1f;
                        outroScores.Find("AggrBox/AggText").GetComponent<Text>().text = Translation.GetText("aggregate-score");
                        outroScores.Find("AggrBox/AggHomeScore").GetComponent<Text>().text = (seFixInfo.fixtureInfo.leg1AwayScore + sm.match.matchStats.teams["home"].score).ToString();
                        outroScores.Find("AggrBox/AggAwayScore").GetComponent<Text>().text = (seFixInfo.fixtureInfo.leg1HomeScore + sm.match.matchStats.teams["away"].score).ToString();
                    }
                    else
                    {
                        outroScores.Find("AggrBox").GetComponent<CanvasGroup>().alpha = 0f;
                    }

                    // The pens box shows only after a shootout.
                    if (shootout)
                    {
                        outroScores.Find("PensBox").GetComponent<CanvasGroup>().alpha = 1f;
                        outroScores.Find("PensBox/PenText").GetComponent<Text>().text = Translation.GetText("penalties");
                        outroScores.Find("PensBox/PenHomeScore").GetComponent<Text>().text = match.matchStats.teams["home"].shootout.ToString();
                        outroScores.Find("PensBox/PenAwayScore").GetComponent<Text>().text = match.matchStats.teams["away"].shootout.ToString();
                    }
                    else
                    {
                        outroScores.Find("PensBox").GetComponent<CanvasGroup>().alpha = 0f;
                    }

                    // Setting matchFinished here switches updateSound to its final whistle on the
                    // same frame.
                    ChangeView(MatchView.Pitch);
                    matchOutroStarted = true;
                    matchFinished = true;
                }
            }
        }

        // Checked every frame, so an engine suggestion opens the tactics screen straight away.
        CheckForcedTactics();

        // Pending markers show for both teams, from each side's tactics.
        topPanel.transform.Find("TacticsPendingHome").gameObject.SetActive(sm.match.getTeamTactics("home", false).pending);
        topPanel.transform.Find("TacticsPendingAway").gameObject.SetActive(sm.match.getTeamTactics("away", false).pending);

        // Cancel is only usable while the managed side has pending tactics; grey means disabled.
        if (!sm.match.getTeamTactics(homeAway, false).pending)
        {
            tacticsControls.transform.Find("CancelBtn").GetComponent<Button>().enabled = false;
            tacticsControls.transform.Find("CancelBtn").GetComponent<Image>().color = Color.grey;
        }
        else
        {
            tacticsControls.transform.Find("CancelBtn").GetComponent<Button>().enabled = true;
            tacticsControls.transform.Find("CancelBtn").GetComponent<Image>().color = Color.red;
        }

        // Dimming applies on narrow screens in the pitch view at 2x or less.
        bool doControllers = false;
        // Wider screens and faster speeds skip the scoreboard dimming.
        if (narrowScreen && currentView == MatchView.Pitch && timeScale <= 2)
        {
            // dim the top corners, exclude for set-pieces/subs
            float dim1 = 1f;
            // Scoreboard fades over the band -30..-33 in engine y; see the fade constants for a
            // worked value.
            if (ballPos.vy < SCOREBOARD_FADE_START)
            { 
                // Past the end of the band the scoreboard is fully hidden.
                if (ballPos.vy < SCOREBOARD_FADE_START + SCOREBOARD_FADE_DISTANCE) dim1 = 0;
                else dim1 = 1f - (ballPos.vy - SCOREBOARD_FADE_START) / SCOREBOARD_FADE_DISTANCE;
            }
            // States 504 and 505 keep the scoreboard fully visible.
            if (match.engineState == 504 || match.engineState == 505 ) dim1 = 1f;

            // The whole scoreboard fades together.
            for (int n = 0; n < scoreboard.Length; n++)
                scoreboard[n].alpha = dim1;

            // The control bar fades with the scoreboard, but its 2dMode and MatchControls slots
            // keep at least 0.2 alpha.
            for (int n = 0; n < matchControlsBar.Length; n++)
            {
                matchControlsBar[n].alpha = dim1;
                // never fully dim SPEED and AUTO BTN in the scoreboard
                if (n == 0 || n == 2)
                {
                    // Slots 0 and 2 keep a minimum alpha of 0.2.
                    if (dim1 < 0.2f)
                        matchControlsBar[n].alpha = 0.2f;
                }
            }
            // The commentary fade below also runs for this pitch case.
            doControllers = true;
        }
        else if (currentView == MatchView.PlayerStats || currentView == MatchView.Overview)
        {
            // Overview and player-stats views get the commentary fade without scoreboard dimming.
            doControllers = true;
        }

        if (doControllers)
        {
            // Commentary fades over 25..28 in engine y: a ball at 26.5 gives 1 - 1.5 / 3 = 0.5.
            float dim0 = 1f;
            // Below 25 the bar stays fully visible.
            if (ballPos.vy > COMMENTARY_FADE_START)
            {
                if (ballPos.vy > COMMENTARY_FADE_START + COMMENTARY_FADE_DISTANCE) dim0 = 0;
                else dim0 = 1f - (ballPos.vy - COMMENTARY_FADE_START) / COMMENTARY_FADE_DISTANCE;
            }

            // The fade is written straight to the bar's CanvasGroup.
            commentaryBar.alpha = dim0;
        }

        // Above 2x, everything is shown fully and the commentary is hidden; this runs after the
        // dimming, so it wins.
        if (timeScale > 2)
        {
            for (int n = 0; n < scoreboard.Length; n++)
                scoreboard[n].alpha = 1f;

            for (int n = 0; n < matchControlsBar.Length; n++)
                matchControlsBar[n].alpha = 1f;

            // The commentary is hidden at these speeds.
            commentaryBar.alpha = 0f;
        }

        // hide commentry bar if statements dont exist yet
        if (!firstCommentaryShown || match.engineState == 52 || match.engineState == 210)
            commentaryBar.alpha = 0f;
    }

    /// <summary>
    /// Turns an engine state snapshot into goal and card rows, live table updates, sub icons and
    /// the cancel button's state.
    /// </summary>
    public void liveUpdate(cState state)
    {
        // Snapshots arriving before the engine exists are ignored.
        if (sm == null) return;
        cMatch match = sm.match;

        // Goal: handled once per event time.
        if (state.engineState == 2 && lastEventTime != state.time)   // goal & ball kicked - the same might occur for cards etc
        {
            // Records the time so a repeat snapshot at the same time is skipped.
            lastEventTime = state.time;
            // The first player id in the snapshot is taken as the scorer.
            cPlayerID[] players = (cPlayerID[])(state.engineStateInfo["players"]);
            int playerIx = players[0].playerNum;
            string team = players[0].team;
            string team_ = team;
            // Own goal: the row goes to the other side, created here before the general check
            // below.
            if ((int)state.engineStateInfo["goalType"] == 300)
            {
                // The row belongs to the side credited with the goal, not the scorer's own side.
                team_ = team == "home" ? "away" : "home";
                CreateMatchEventUI(team_, playerIx, state.engineState, (int)state.engineStateInfo["goalType"]);
            }
            // More than one scorer entry for the player means a row already exists ("goal" +
            // player number), so the minute is added to it; otherwise a new row is made.
            bool alreadyFoundExisting = sm.matchStats.teams[team_].scorerInfo[playerIx].Count > 1;
            if (alreadyFoundExisting)
                UpdateMatchEvents(team_, playerIx, "goal", (int)state.engineStateInfo["goalType"]);
            else
                CreateMatchEventUI(team_, playerIx, state.engineState, (int)state.engineStateInfo["goalType"]);

            // League: this match's table rows are recomputed and the table re-sorted.
            if (Game.instance.g_matchday_nextfix.competitiontype == (int)CompType.CT_LEAGUE)
            {
                UpdateLiveTableStats(-1);
                UpdateLivetable(null, -1);
            }
            else if (Game.instance.g_matchday_nextfix.competitiontype == (int)CompType.CT_CONTINENTAL)
            {
                // Continental: only group-stage games update the table, through the cup overload.
                ContinentalComp comp = Game.instance.g_continentalCompetitions[Game.instance.g_matchday_nextfix.competitionid];
                if (comp.Status == ContinentalCompStatus.GroupStage)
                {
                    // Cup group tables use the overload that takes its row count from the
                    // competition's first group.
                    UpdateLiveTableStats(-1);
                    UpdateLivetable(null, -1, true);
                }
            }
        }
        // Book casualty
        if ((state.engineState == 307 && lastEventTime != state.time) ||
            (state.engineState == 301 && lastEventTime != state.time)) // engineState == 301 is a yellow card
        {
            // Booking: handled once per event time, and the referee's yellow sprites turn on.
            lastEventTime = state.time;
            // The booked player is read from the snapshot's team and playerNum.
            string team = (string)state.engineStateInfo["team"];
            int playerIx = (int)state.engineStateInfo["playerNum"];

            //Turn on yellow card sprite referee
            referee.transform.Find("YellowCard").GetComponent<SpriteRenderer>().enabled = true;
            // Both referee models get the yellow card sprite.
            referee.transform.Find("YellowCardReal").GetComponent<SpriteRenderer>().enabled = true;
            //-------

            bool alreadyFoundExisting = sm.matchStats.teams[team].ycInfo[playerIx].Count == 2;
            // redName is read but not used.
            bool redName = sm.matchStats.teams[team].rcInfo[playerIx] != 0;
            // An existing entry pair means a second booking, so the existing "yellow" row gets the
            // minute and the second-yellow sprite. A first booking creates a row and records the
            // player id for the tactics screen.
            if (alreadyFoundExisting)
            {
                // Finds the row by "yellow" + player number, so the first booking must have
                // created it.
                UpdateMatchEvents(team, playerIx, "yellow");
                
            }
            else
            {
                // The id is the fixture player's id, read from the engine's team info.
                CreateMatchEventUI(team, playerIx, state.engineState);
                tacticsMatchScreen.yellowCardPlayers.Add(sm.match.teams[team].teamInfo.players[playerIx].id);
            }
                
        }
        // dismissal
        if (state.engineState == 302 && lastEventTime != state.time)
        {
            // Dismissal: a red row is always created, and it also removes the player's night
            // shadow.
            lastEventTime = state.time;
            string team = (string)state.engineStateInfo["team"];
            int playerIx = (int)state.engineStateInfo["playerNum"];
            // Each dismissal creates a new red row.
            CreateMatchEventUI(team, playerIx, state.engineState);
        }
        // States 501, or 212 once halfTimeRun is set, are when confirmed tactics are applied to
        // the engine.
        if (state.engineState == 501 ||              // may be an issue with getting changes back in the right order with blocking  
            (state.engineState == 212 && match.halfTimeRun))
        {
            // The tactics screen's instructions are snapshotted before applying, and the confirm
            // flag is cleared so they apply once.
            if (tacticsMatchScreen.confirmChanges)
            {

                // Snapshots the instructions before they are applied.
                tacticsMatchScreen.originalInst.copy(tacticsMatchScreen.tacticsMatch.inst);
                // Applies the confirmed tactics while the engine is in that state.
                tacticsMatchScreen.ConfirmChanges();
                tacticsMatchScreen.confirmChanges = false;
            }

            //Hide blue 'S' on Scoreboard
            if (state.engineStateInfo != null && state.engineStateInfo.ContainsKey("team"))
            {
                // The sub icon for the team named in the snapshot is hidden; cancel is then
                // re-enabled.
                if ((string)state.engineStateInfo["team"] == "home")
                {
                    topPanel.transform.Find("SubIconHome").gameObject.SetActive(false);
                }
                else if ((string)state.engineStateInfo["team"] == "away")
                {
                    topPanel.transform.Find("SubIconAway").gameObject.SetActive(false);
                }
            }
            //This code sets the cancel button back to red meaning you can make changes 
            tacticsControls.transform.Find("CancelBtn").GetComponent<Button>().enabled = true;
            // Cancel goes back to red, meaning it can be used again.
            tacticsControls.transform.Find("CancelBtn").GetComponent<Image>().color = Color.red;
        }
        // At 501 the icon for that team is then shown again, since this runs after the hide above.
        if (state.engineState == 501)
        {
            // Shows the sub icon for the team named in the snapshot.
            if ((string)state.engineStateInfo["team"] == "home")
            {
                topPanel.transform.Find("SubIconHome").gameObject.SetActive(true);
            }
            else if ((string)state.engineStateInfo["team"] == "away")
            {
                topPanel.transform.Find("SubIconAway").gameObject.SetActive(true);
            }

            // For the managed side, cancel ends this call disabled, overriding the re-enable
            // above.
            if ((string)state.engineStateInfo["team"] == homeAway)
            {
                tacticsControls.transform.Find("CancelBtn").GetComponent<Button>().enabled = false;
                tacticsControls.transform.Find("CancelBtn").GetComponent<Image>().color = Color.grey;
            }
        }

        // State 503 removes the sub icon.
        if (state.engineState == 503)         // remove sub icon from scoreboard
        {
            // The icon is only touched when the snapshot names a team.
            if (state.engineStateInfo != null && state.engineStateInfo.ContainsKey("team"))
            {
                if ((string)state.engineStateInfo["team"] == "home")
                {
                    topPanel.transform.Find("SubIconHome").gameObject.SetActive(false);
                }
                else if ((string)state.engineStateInfo["team"] == "away")
                {
                    topPanel.transform.Find("SubIconAway").gameObject.SetActive(false);
                }
            }
        }
        // State 504 for the managed side also locks cancel.
        if (state.engineState == 504 && (string)state.engineStateInfo["team"] == homeAway)
        {
            tacticsControls.transform.Find("CancelBtn").GetComponent<Button>().enabled = false;
            tacticsControls.transform.Find("CancelBtn").GetComponent<Image>().color = Color.grey;
        }
    }

    /// <summary>
    /// Sets the volume, plays only when sound is on, and reports whether a source exists for the
    /// id. Ids must be below 8.
    /// </summary>
    public bool playSound(int id, float volume = 1, bool loop = false)
    {
        // Only guards an empty array; a slot with no clip is reported as false.
        if (sounds.Length > 0)
        {
            // A null slot, meaning no clip for that index, returns false.
            if (sounds[id] != null)
            {
                // Volume is set even when sound is off, so the level is ready when sound resumes.
                sounds[id].volume = volume;
                    // The return value is true even when sound is off.
                    if (soundOn)
                        sounds[id].Play();
                // Looping is only ever switched on here, never off.
                if (loop)
                    sounds[id].loop = true;
                // True means the source exists, not that it started playing.
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Stops the goal, miss and far-miss clips so a new reaction can start; the crowd and roar
    /// loops keep playing.
    /// </summary>
    public void stopCrowd()
    {
        // The three reaction clips are stopped by their SND_ indices.
        sounds[SND_GOAL].Stop();
        sounds[SND_MISS].Stop();
        sounds[SND_FARMISS].Stop();
    }
    /// <summary>
    /// Each frame: end-of-match sounds, or else the looping crowd, timed triggers, reactions to the
    /// commentary's sound segment and the roar volume.
    /// </summary>
    public void updateSound()
    {
        // When the match is finished, the final whistle and goal clip play once, then every later
        // call pauses sound.
        if (matchFinished)
        {
            // if played sound then return else play sound
            if (playedMatchOutroSound)
            {
                // Pausing also clears the loop flags.
                soundPause();
                return;
            }

            // The final whistle plays at its whistle volume.
            playSound(SND_WHISTLE, VOLUME_WHISTLE);
            playSound(SND_GOAL);
            stopCrowd();
            sounds[SND_CROWD].Stop();
            // Marks the outro sounds as done, so later calls only pause.
            playedMatchOutroSound = true;
        }
        // Normal play: no end-of-match sounds.
        if (!matchFinished)
        {
            // The commentary's sound data describes the current segment: its times, states, action
            // and ball movement.
            cCommentary.cSoundData cd = sm.match.commentary.soundData;
            
            // With sound on, sources are unpaused and the crowd and roar loops started if a pause
            // cleared them.
            if (soundOn)
            {
                // Unpausing only acts when sound was paused.
                soundUnPause();

                // The flags take playSound's result, so a missing clip is retried each frame.
                if (!crowdOn)
                        crowdOn = playSound(SND_CROWD,1,true);
                if (!roarOn)
                        roarOn = playSound(SND_ROAR,0.18f,true);
            }

            // Due triggers are played from the front until one lies in the future.
            while (soundTriggerList.Count > 0)
            {
                // The head of the list is the next trigger checked.
                cSoundTrigger st = soundTriggerList[0];
                // A future trigger at the head stops the scan for this frame.
                if (st.time > time)
                    break;
                string type = st.type;
                if (type == "play")
                    playSound(st.id, st.volume);
                // Played triggers leave the list.
                soundTriggerList.RemoveAt(0);
            }

            // A new segment start time means a new event, so reactions are decided once per
            // segment.
            if (soundTime != cd.startTime)
            {
                // soundStart records when the segment was first seen, for the roar interpolation
                // below.
                soundStart = time;
                int engineState = cd.engineState;
                
                int action = cd.action;
                int prevAction = cd.prevAction;
                
                int prevEngineState = cd.prevEngineState;
                // The sentinel is replaced, so the same segment is not handled again.
                soundTime = cd.startTime;

                // ese holds the segment's engine state info and is not read below.
                Dictionary<string, object> ese = cd.engineStateInfo;
                // Action 8, or state 205 after an in-play state below 101, whistles 0.3 s later;
                // action 8 also plays the jeer at once.
                if (action == 8 || (engineState == 205 && prevEngineState < 101))
                {
                    // Triggers use simulation time, so they wait longer in real time at low
                    // speeds.
                    soundTriggerList.Add(new cSoundTrigger { time = time + 0.3f, type = "play", id = SND_WHISTLE, volume = VOLUME_WHISTLE });
                    if (action == 8)
                        playSound(SND_JEER, VOLUME_JEER);
				}
                        
                // These states whistle at once.
                if (engineState == 53 || engineState == 55 || engineState == 56 || engineState == 54 || engineState == 607)
                {
                    // Played straight away at whistle volume.
                    playSound(SND_WHISTLE, VOLUME_WHISTLE);
                }
                else if (engineState == 101 || engineState == 0)
                {
                    // States 101 and 0 whistle 2.5 simulation seconds later.
                    soundTriggerList.Add(new cSoundTrigger { time = time + 2.5f, type = "play", id = SND_WHISTLE, volume = VOLUME_WHISTLE });
                }
                else if (engineState == 62)
                {
                    // State 62 stops the reaction clips and plays the far miss.
                    stopCrowd();
                    playSound(SND_FARMISS);
                }
                else if (engineState == 2) // GOAL
                {
                    // Goal: reaction clips stop and the goal clip plays.
                    stopCrowd();
                    playSound(SND_GOAL);
                }
                else if (engineState == 604)
                {
                    // State 604 plays the goal clip 0.18 s later instead.
                    stopCrowd();
                    // This trigger is queued behind any already waiting.
                    soundTriggerList.Add(new cSoundTrigger { time = time + 0.18f, type = "play", id = SND_GOAL });
                }
                else if (engineState == 3)
                {
                    // State 3 plays the miss clip.
                    stopCrowd();
                    playSound(SND_MISS);
                }
                else if (engineState == 100 && Mathf.Abs(cd.ballStartPos.vz) < 4.5f)
                {
                    // State 100 with the ball below 4.5 in height: within 12 across plays the miss
                    // clip, within 20 the far miss, and anything wider plays nothing.
                    if(Mathf.Abs(cd.ballStartPos.vy) < NAME_FADE_START)
                    {
                        stopCrowd();
                        playSound(SND_MISS);
                    }
                    else if (Mathf.Abs(cd.ballStartPos.vy) < 20)
                    {
                        // Between 12 and 20 across, the far-miss clip plays.
                        stopCrowd();
                        playSound(SND_FARMISS);
                    }
                }

                // A kick sound plays for every segment with a ball velocity.
                if (cd.ballVel != null)
                {
                    // Speed squared over 1000: a speed of 20 gives 0.4, and speeds of about 31.6
                    // or more reach the cap of 1.
                    float bbp = v3d.lengthSquared(cd.ballVel) / 1000;
                    // The level is also capped by the ball volume.
                    float volumeBall = Mathf.Min(1f, bbp * VOLUME_BALL);

                    if(bbp < 0.7f)
                        playSound(SND_BALL, volumeBall);
                    else
                        playSound(SND_BALL, volumeBall);
                }
            }
            // Roar volume follows the ball, interpolated along the segment from start to end
            // position.
            if (cd.ballStartPos != null && roarOn)
            {
                // The starting value is replaced before use.
                float vol = 0.18f;
                // v is the full movement of the ball over the segment.
                v3d v = v3d.sub(cd.ballEndPos, cd.ballStartPos, true);

                // f is the share of the segment elapsed since it was first seen.
                float f = (time - soundStart) / (cd.endTime - cd.startTime);
                v = v3d.scale(v, f, false);
                // Estimated current ball position.
                v3d ballPos = v3d.add(cd.ballStartPos, v, true);

                // x becomes the distance from the nearer goal line along the length.
                ballPos.vx = (52 - Mathf.Abs(ballPos.vx));
                // Volume falls with distance from the nearer goal line's centre: a ball at (45, 5)
                // gives x = 7, distance √74 ≈ 8.6, 1 - 8.6 / 70 = 0.877, and 0.877 * 0.7 = 0.614.
                vol = 1 - v3d.length(ballPos) / 70;
                // Scaled by the roar volume and clamped to 0..1.
                vol = Mathf.Min(1, Mathf.Max(0f, vol * VOLUME_ROAR));

                // Written only while sound is on.
                if (soundOn)
                    sounds[SND_ROAR].volume = vol;
            }
        }
    }

    /// <summary>
    /// After one real second, marks the outro sound as played.
    /// </summary>
    IEnumerator StopPlayingCrowd()
    {
        // Waits one second of real time.
        yield return new WaitForSeconds(1.0f);
        playedMatchOutroSound = true;
    }
    
    /// <summary>
    /// Pauses all sources once, then always clears the loop flags so they are restarted, and their
    /// volumes reset, when sound resumes.
    /// </summary>
    public void soundPause()
    {
        // The soundPlaying flag stops a second pause acting on sources already paused.
        if (soundPlaying)
        {
            foreach (AudioSource a in sounds)
            {
                a.Pause();
            }
            // Records that sources are paused.
            soundPlaying = false;
        }
        // Cleared every call, whether or not sources were playing.
        crowdOn = false;
        roarOn = false;
    }
    /// <summary>
    /// Resumes paused sources; the loops themselves are restarted by updateSound.
    /// </summary>
    public void soundUnPause()
    {
        if (!soundPlaying)
        {
            foreach (AudioSource a in sounds)
            {
                a.UnPause();
            }
            soundPlaying = true;
        }
    }
    /// <summary>
    /// Stops every source and clears the loop flags; soundPlaying is left as it is.
    /// </summary>
    public void soundStop()
    {
        foreach (AudioSource a in sounds)
        {
            a.Stop();
        }
        // Clears the loop flags so updateSound restarts them.
        crowdOn = false;
        roarOn = false;
    }

    /// <summary>
    /// Adds time spent in engine states at or above 100 to the dead-ball total.
    /// </summary>
    public void updateDebugStats()
    {
        cMatch match = sm.match;
        // Only states at or above 100 count as dead ball.
        if (match.engineState >= 100)
        {
            // Adds the time between the engine's previous state change and now.
            debugDeadball += match.time - match.prevStateTime;
        }
    }

    /// <summary>
    /// Replaces every accumulator with a fresh zeroed one.
    /// </summary>
    public void resetDebugStats()
    {
        debugInfo = new cDebugInfo();
        debugStats = new cDebugStats();
        debugThrows = new int[2];
        debugCatches = new int[2];
        debugSaves = new int[2];
        debugPost = new int[2];
        debugCepts = new int[2];
        debugDeadball = 0;
    }

    /// <summary>
    /// Formats the per-match average for both sides. With 20 played and totals 30 and 24, it gives
    /// "goals: [1.50 1.20]  "; with nothing played the division is by zero.
    /// </summary>
    public string debugHomeAwayStr(string label, int[] info)
    {
        // Float division, formatted with two decimals.
        string str = label + "[" + ((float)info[0] / (float)debugStats.played).ToString("N2");
        str += " " + ((float)info[1] / (float)debugStats.played).ToString("N2") + "]  ";
        return str;
    }
    /// <summary>
    /// Adds this match's engine stats to the running totals, prints the averages and appends them
    /// to a text file.
    /// </summary>
    public void saveDebugStats()
    {
        cDebugInfo d = debugInfo;
        cDebugStats s = debugStats;
        cMatch match = sm.match;
        // Incremented first, so the averages include this match.
        s.played++;
        d.goals[0] += match.matchStats.teams["home"].score;
        d.shot[0] += match.matchStats.teams["home"].shot;
        d.shotot[0] += match.matchStats.teams["home"].shotot;
        d.yellows[0] += match.matchStats.teams["home"].ycIDs.Count;
        d.reds[0] += match.matchStats.teams["home"].rcIDs.Count;
        d.injuries[0] += match.matchStats.teams["home"].injIDs.Count;
        d.corners[0] += match.matchStats.teams["home"].corner;
        // Shootout values are assigned rather than added, so they hold the last match only.
        d.shootout[0] = match.matchStats.teams["home"].shootout;
        d.shootout[0] = match.matchStats.teams["home"].shootout;

        d.goals[1] += match.matchStats.teams["away"].score;
        d.shot[1] += match.matchStats.teams["away"].shot;
        d.shotot[1] += match.matchStats.teams["away"].shotot;
        d.yellows[1] += match.matchStats.teams["away"].ycIDs.Count;
        d.reds[1] += match.matchStats.teams["away"].rcIDs.Count;
        d.injuries[1] += match.matchStats.teams["away"].injIDs.Count;
        d.corners[1] += match.matchStats.teams["away"].corner;
        d.shootout[1] = match.matchStats.teams["away"].shootout;

        // Penalty, own-goal and penalty-related counts are read from the engine's debug arrays.
        d.pens[0] += match.debugPens[0];
        d.pens[1] += match.debugPens[1];
        d.ownGoals[0] += match.debugOwnGoals[0];
        d.ownGoals[1] += match.debugOwnGoals[1];
        d.pensOT[0] += match.debugPensOT[0];
        d.pensOT[1] += match.debugPensOT[1];

        // Throw-ins, catches, saves, post hits and interceptions are kept in this class's own int
        // arrays, not in debugStats.
        debugThrows[0] += match.debugThrows[0];
        debugThrows[1] += match.debugThrows[1];
        debugCatches[0] += match.debugCatches[0];
        debugCatches[1] += match.debugCatches[1];
        debugSaves[0] += match.debugSaves[0];
        debugSaves[1] += match.debugSaves[1];
        debugPost[0] += match.debugPost[0];
        debugPost[1] += match.debugPost[1];
        debugCepts[0] += match.debugCepts[0];
        debugCepts[1] += match.debugCepts[1];

        // Builds one summary line of per-match averages.
        string str = string.Empty;
        str += "played: " + s.played + " ";
        str += debugHomeAwayStr("goals: ", d.goals);
        str += debugHomeAwayStr("shot: ", d.shot);
        str += debugHomeAwayStr("shotot: ", d.shotot);

        str += debugHomeAwayStr("yellows: ", d.yellows);
        str += debugHomeAwayStr("reds: ", d.reds);
        str += debugHomeAwayStr("injuries: ", d.injuries);

        str += debugHomeAwayStr("ownGoals: ", d.ownGoals);
        str += debugHomeAwayStr("pens: ", d.pens);
        str += debugHomeAwayStr("pensOT: ", d.pensOT);

        str += debugHomeAwayStr("corners: ", d.corners);
        str += debugHomeAwayStr("throwins: ", debugThrows);
        str += debugHomeAwayStr("catches: ", debugCatches);
        str += debugHomeAwayStr("saves: ", debugSaves);
        str += debugHomeAwayStr("post: ", debugPost);
        str += debugHomeAwayStr("cepts: ", debugCepts);

        str += debugHomeAwayStr("shootout: ", d.shootout);
        // The same line goes to the console and to a file.
        print(str);

        // Dead-ball time is shown in minutes per match.
        print("deadBall: " + (debugDeadball / s.played / 60f).ToString("N2"));

        // Appends the line and a blank line to a fixed file path on disk.
        System.IO.File.AppendAllText("C:\\sm18Dumps\\debugStats.txt", str + "\r\n\r\n");
    }

    /// <summary>
    /// Flips the sound switch, pauses or resumes sources and swaps the icon.
    /// </summary>
    public void toggleSound()
    {
        bool toggle = true;
        // XOR with true inverts the flag.
        soundOn ^= toggle;
        if (!soundOn)
        {
            soundPause();
            // Sound off shows the off icon; sound on resumes and shows the on icon.
            topPanel.transform.Find("MatchControls/SoundOn/Image").GetComponent<Image>().sprite = soundOffIcon;
        }
        else
        {
            soundUnPause();
            topPanel.transform.Find("MatchControls/SoundOn/Image").GetComponent<Image>().sprite = soundOnIcon;
        }
    }

    /// <summary>
    /// Despite the name, the result is paused unless unpause is true and tacticsScreenOn is false.
    /// The Play button calls it with defaults, so it only pauses; resuming goes through
    /// highlightButton or unpause = true.
    /// </summary>
    public void togglePause(bool tacticsScreenOn = false, bool unpause = false)
    {
        // Pause is the default result.
        matchPaused = true;
        // Unpause can only clear it when the tactics flag is false.
        if (unpause)
            matchPaused = false;
        // The tactics flag always wins, keeping the match paused.
        if (tacticsScreenOn)
            matchPaused = true;

        // Pausing stops sound; resuming restores it only when the user has sound on.
        if (matchPaused)
        {
            soundPause();
        }
        else
        {
            // Resuming without sound on leaves the sources paused.
            if (soundOn)
            {
                soundUnPause();
            }
        }
  
        // All mode buttons go grey, and Play turns green while paused.
        topPanel.transform.Find("2dMode/Full").GetComponent<Image>().color = new Color32(45, 45, 45, 255);
        topPanel.transform.Find("2dMode/Short").GetComponent<Image>().color = new Color32(45, 45, 45, 255);
        topPanel.transform.Find("2dMode/Extended").GetComponent<Image>().color = new Color32(45, 45, 45, 255);
        // Play is coloured only when paused.
        if (matchPaused)
        {
            // Green Play marks a paused match.
            topPanel.transform.Find("MatchControls/Play").GetComponent<Image>().color = new Color32(76, 180, 57, 255);
        }

        // Resuming re-lights the current mode's button through highlightButton, which finds the
        // match already unpaused.
        if (unpause)
        {
            // Runs only when unpausing, so the mode button lights again.
            highlightButton(highlightMode);
        }
    }

    /// <summary>
    /// Cycles speedLevel through matchSpeeds, wrapping to 0, updates the label and saves the level.
    /// </summary>
    public void speedButton()
    {
        speedLevel++;
        // Wraps to 0 after the last entry.
        if (speedLevel >= matchSpeeds.Length)
            speedLevel = 0;
        // Shows entries such as "X8" or "X128".
        topPanel.transform.Find("MatchControls/Speed/Text").GetComponent<UnityEngine.UI.Text>().text = "X" + matchSpeeds[speedLevel].ToString();
        // The level is stored under "MatchSpeed".
        PlayerPrefs.SetInt("MatchSpeed", speedLevel);
    }

    /// <summary>
    /// Lights the button of the chosen mode (Full, Short or Extended). Choosing a mode also resumes
    /// a paused match, and the choice is saved.
    /// </summary>
    public void highlightButton(int mode)
    {
        // The mode is stored here and in the engine, if the engine exists yet.
        highlightMode = mode;

        // The engine is still null when Start applies the stored mode.
        if (sm != null)
            sm.match.highlightMode = highlightMode;
        // pStr is not read.
        string[] pStr = new string[] { "FULL MATCH", "SHORT", "EXTENDED", "COMMENTARY" };
        // A paused match resumes through togglePause with unpause, which calls back here with the
        // match already unpaused.
        if (matchPaused)
            togglePause(false, true);
        
        // Play and all mode buttons reset to grey before one is lit.
        topPanel.transform.Find("MatchControls/Play").GetComponent<Image>().color = new Color32(45, 45, 45, 255);
        topPanel.transform.Find("2dMode/Full").GetComponent<Image>().color = new Color32(45, 45, 45, 255);
        topPanel.transform.Find("2dMode/Short").GetComponent<Image>().color = new Color32(45, 45, 45, 255);
        topPanel.transform.Find("2dMode/Extended").GetComponent<Image>().color = new Color32(45, 45, 45, 255);
        // Modes 0, 1 and 2 light a button; COMMENTARY and DEBUG light none.
        if (highlightMode == 0)        // full
        {
            topPanel.transform.Find("2dMode/Full").GetComponent<Image>().color = new Color32(76, 180, 57, 255);
        }
        else if(highlightMode == HIGHLIGHT_SHORT)   // short highlight
        {
            topPanel.transform.Find("2dMode/Short").GetComponent<Image>().color = new Color32(76, 180, 57, 255);
        }
        else if (highlightMode == HIGHLIGHT_EXTENDED)   // extended highlight
        {
            topPanel.transform.Find("2dMode/Extended").GetComponent<Image>().color = new Color32(76, 180, 57, 255);
        }

        // Saved for the next match.
        PlayerPrefs.SetInt("HighlightMode", highlightMode);
    }
    
	/// <summary>
	/// Handles an engine suggestion to change tactics: records the cause, forces a sub and opens
	/// the tactics screen.
	/// </summary>
	void CheckForcedTactics ()
    {
        // A non-empty suggestion is read and cleared at once, so each one is handled a single
        // time.
        if (sm.match.isTacticsChangeSuggested() != string.Empty)
        {
            // The suggestion type is read before it is cleared.
            string tacticsChangeType = sm.match.tacticsChangeSuggested;
            // Cleared so the next frame does not handle it again.
            sm.match.clearSuggestedTacticsChange();
            //Start injury time
            if (tacticsChangeType == "injury")
            {
                // The last injured player of the managed side is added once to the screen's
                // injured list.
                injuredPlayer = true;
				// Uses the last entry of the managed side's injured list.
				int injuredPlayerNum = sm.matchStats.teams[homeAway].injIDs.Last();
                // The player id goes in once.
                if (!tacticsMatchScreen.injuredPlayers.Contains(sm.match.teams[homeAway].teamInfo.players[injuredPlayerNum].id))
                {
                    tacticsMatchScreen.injuredPlayers.Add(sm.match.teams[homeAway].teamInfo.players[injuredPlayerNum].id);
                }
                //Force them to do a sub
                sm.match.forceSub = true;
            }
            //Start Red Card
            if (tacticsChangeType == "sendingOff")
            {
                // Same for the last red-carded player of the managed side.
                playerSentOff = true;
                // Uses the last entry of the managed side's red-card list.
                int redCardedPlayer = sm.matchStats.teams[homeAway].rcIDs.Last();
                if (!tacticsMatchScreen.sentOffPlayers.Contains(sm.match.teams[homeAway].teamInfo.players[redCardedPlayer].id))
                {
                    tacticsMatchScreen.sentOffPlayers.Add(sm.match.teams[homeAway].teamInfo.players[redCardedPlayer].id);
                }
                // The engine is told a substitution is required.
                sm.match.forceSub = true;
            }
            // Each break clears halfStarted and forces the sub prompt.
            if (tacticsChangeType == "halfTime")
            {
                // halfStarted comes back once the engine reaches state 6.
                halfStarted = false;
                sm.match.forceSub = true;
            }
            if (tacticsChangeType == "extraTime")
            {
                halfStarted = false;
                sm.match.forceSub = true;
            }
            if (tacticsChangeType == "extraHalfTime")
            {
                halfStarted = false;
                sm.match.forceSub = true;
            }

            // A break type sets its flag to 1, and other types leave the flags as they were.
            halfTimeTacticsShown = tacticsChangeType == "halfTime" ? 1 : halfTimeTacticsShown;
            extraTimeTacticsShown = tacticsChangeType == "extraTime" ? 1 : extraTimeTacticsShown;
            extraHalfTimeTacticsShown = tacticsChangeType == "extraHalfTime" ? 1 : extraHalfTimeTacticsShown;
            // Opening tactics pauses the match unless the engine is in a sub state.
            ChangeView(MatchView.Tactics);
        }
    }

    /// <summary>
    /// Turns off the night shadow of the object found under PitchHolder named club name plus
    /// surname.
    /// </summary>
    void RemoveShadow(int playerID)
    {
        // The player's club is found from the player id.
        int clubID = Player.GetClubID(playerID);
        // Overwrites the pitchPrefab field with the scene's PitchHolder.
        pitchPrefab = GameObject.Find("PitchHolder").gameObject;
        // The name built here must equal the one given in Start from the fixture's club name.
        GameObject activePitch = pitchPrefab.transform.Find(Club.GetName(clubID) + " " + Player.GetSurname(playerID)).gameObject;
        // Only the NightShadow child is switched off.
        activePitch.transform.Find("NightShadow").gameObject.SetActive(false);
    }

    /// <summary>
    /// Confirm button handler: restores the scoreboard after a break, then either discards
    /// unchanged tactics or hands new ones to the engine, and resumes.
    /// </summary>
    void ConfirmTacticChanges(int homeClubID)
    {
        // Each break flag restores the clock and hides its label; the half-time case also brings
        // back the aggregate in a second leg.
        if (halfTimeTacticsShown == 1)
        {
            halfTimeTacticsShown = 0;
            GameObject topPanel_ = topPanel;
            topPanel_.transform.Find("ScorePanel/Time").gameObject.SetActive(true);
            topPanel_.transform.Find("ScorePanel/HalfTimeString").gameObject.SetActive(false);
            if (seFixInfo.fixtureInfo.isLeg2)
            {
                topPanel_.transform.Find("ScorePanel/agg").gameObject.SetActive(true);
            }
        }
        if (extraTimeTacticsShown == 1)
        {
            extraTimeTacticsShown = 0;
            GameObject topPanel_ = topPanel;
            topPanel_.transform.Find("ScorePanel/Time").gameObject.SetActive(true);
            topPanel_.transform.Find("ScorePanel/ExtraTimeString").gameObject.SetActive(false);
        }

        if (extraHalfTimeTacticsShown == 1)
        {
            extraHalfTimeTacticsShown = 0;
            GameObject topPanel_ = topPanel;
            topPanel_.transform.Find("ScorePanel/Time").gameObject.SetActive(true);
            topPanel_.transform.Find("ScorePanel/ExtraHalfTimeString").gameObject.SetActive(false);
        }
        // Line-ups are compared element by element, in order.
        bool lineupSame = tacticsMatchScreen.lineup.SequenceEqual(tacticsMatchScreen.currentLineup);
        //check if there are any sub players or a new lineup has been submitted
        if (tacticsMatchScreen.subsPending.Count <= 0 && !tacticsMatchScreen.tacticsMatch.pending && lineupSame)
        {
            // With no subs, no pending tactics and the same line-up, it behaves like Cancel:
            // pending tactics are dropped and the screen reset from the engine.
            sm.match.clearPendingTactics(homeAway);
            tacticsMatchScreen.tacticsMatch = sm.match.getTeamTactics(homeAway, true);
            tacticsMatchScreen.originalInst.copy(tacticsMatchScreen.tacticsMatch.inst);
            tacticsMatchScreen.cancelChanges = true;
            tacticsMatchScreen.ResetPlayerGameObjects();
        }
        else
        {
            // Otherwise the edited tactics go to the engine. confirmChanges makes liveUpdate apply
            // them at the next 501 or 212 state.
            cTactics newTactics = tacticsMatchScreen.tacticsMatch;
            // The engine gets the screen's tactics object for the managed side.
            sm.match.setTeamTactics(newTactics, homeAway);
            //See if the managed team has used all 5 subs
            if (sm.match.teams[homeAway].squad.usedAllSubs())
            {
                // Records on the screen when the managed side has used all its subs.
                tacticsMatchScreen.usedAllSubs = true;
                injuredPlayer = false;
            }
            // Both forced-change flags clear whichever branch ran.
            injuredPlayer = false;
            playerSentOff = false;
            sm.match.clearSuggestedTacticsChange();
            // Picked up by liveUpdate at the next 501 or 212 state.
            tacticsMatchScreen.confirmChanges = true;
        }
        // Camera and view are restored before resuming.
        DrawCurrentCam();
        // currentView still holds the view from before tactics.
        ChangeView(currentView);
        // unpause = true with the tactics flag false resumes the match.
        togglePause(false, true);
        // Tells the engine to roll back after the pause.
        sm.match.rollback = true;
       
    }

    /// <summary>
    /// Cancel button handler: restores the scoreboard, discards pending tactics, resets the screen
    /// and resumes.
    /// </summary>
    void CancelTacticsChanges()
    {
        if (halfTimeTacticsShown == 1)
        {
            halfTimeTacticsShown = 0;
            GameObject topPanel_ = topPanel;
            topPanel_.transform.Find("ScorePanel/Time").gameObject.SetActive(true);
            topPanel_.transform.Find("ScorePanel/HalfTimeString").gameObject.SetActive(false);
        }
        if (extraTimeTacticsShown == 1)
        {
            extraTimeTacticsShown = 0;
            GameObject topPanel_ = topPanel;
            topPanel_.transform.Find("ScorePanel/Time").gameObject.SetActive(true);
            topPanel_.transform.Find("ScorePanel/ExtraTimeString").gameObject.SetActive(false);
        }

        if (extraHalfTimeTacticsShown == 1)
        {
            extraHalfTimeTacticsShown = 0;
            GameObject topPanel_ = topPanel;
            topPanel_.transform.Find("ScorePanel/Time").gameObject.SetActive(true);
            topPanel_.transform.Find("ScorePanel/ExtraHalfTimeString").gameObject.SetActive(false);
        }
        // The engine's pending tactics are dropped and the screen reloads the current ones.
        sm.match.clearPendingTactics(homeAway);
        tacticsMatchScreen.tacticsMatch = sm.match.getTeamTactics(homeAway, true);
        tacticsMatchScreen.originalInst.copy(tacticsMatchScreen.tacticsMatch.inst);
        tacticsMatchScreen.cancelChanges = true;
        tacticsMatchScreen.ResetPlayerGameObjects();

        // Same resume steps as confirm, with view before camera.
        ChangeView(currentView);
        DrawCurrentCam();
        togglePause(false, true);
        // Tells the engine to roll back after the pause.
        sm.match.rollback = true;
    }

    /// <summary>
    /// Wires and labels the four side-bar tabs; only the pitch tab saves the choice.
    /// </summary>
    void SetUpSideBar()
    {
        // The side bar lives under MatchOverlay on the overlay canvas.
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");

        GameObject parent = overlayCanvasMatch.transform.Find("MatchOverlay/SideBarMatch/Menu/Panel").gameObject;

        // Overview and player stats are opened without saving, so only a pitch click updates
        // "MatchViewChoice".
        parent.transform.Find("2DPitch").GetComponent<Button>().onClick.AddListener(() => ChangeView(MatchView.Pitch, true));
        parent.transform.Find("Overview").GetComponent<Button>().onClick.AddListener(() => ChangeView(MatchView.Overview));
        parent.transform.Find("Tactics").GetComponent<Button>().onClick.AddListener(() => ChangeView(MatchView.Tactics));
        parent.transform.Find("PlayerStats").GetComponent<Button>().onClick.AddListener(() => ChangeView(MatchView.PlayerStats));

        // Tab labels are translated once.
        parent.transform.Find("2DPitch/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("stadium");
        parent.transform.Find("Overview/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("overview");
        parent.transform.Find("Tactics/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("tactics");
        parent.transform.Find("PlayerStats/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("search-Players");
    }

    /// <summary>
    /// Shows one of the four overview panels and selects its tab; any value not listed falls back
    /// to statistics.
    /// </summary>
    void ChangeOverView(StatsView statsView)
    {
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");

        // Always uses the mobile OverviewMode object.
        GameObject overviewMode = overlayCanvasMatch.transform.Find("OverviewMode").gameObject;
        GameObject statsPanel = overviewMode.transform.Find("statsPanel/Stats").gameObject;
        GameObject liveTable = overviewMode.transform.Find("statsPanel/Table").gameObject;
        GameObject liveScores = overviewMode.transform.Find("statsPanel/LatestScores").gameObject;
        GameObject allGames = overviewMode.transform.Find("statsPanel/AllGames").gameObject;

        // The tab script marks the selected tab.
        Transform tabPanel = overviewMode.transform.Find("statsPanel/Panel");
        TabsBlue tabScript = tabPanel.GetComponent<TabsBlue>();
            // Each case switches on one panel and switches off the other three.
            switch (statsView)
            {
                case StatsView.Statistics:
                    statsPanel.SetActive(true);
                    liveTable.SetActive(false);
                    liveScores.SetActive(false);
                    allGames.SetActive(false);
                    tabScript.TabSelected(tabPanel.Find("StatsBtn").gameObject);
                    break;
                case StatsView.LiveScores:
                    liveScores.SetActive(true);
                    statsPanel.SetActive(false);
                    liveTable.SetActive(false);
                    allGames.SetActive(false);
                    tabScript.TabSelected(tabPanel.Find("LiveScoresBtn").gameObject);
                    break;
                case StatsView.LiveTable:
                    liveTable.SetActive(true);
                    statsPanel.SetActive(false);
                    liveScores.SetActive(false);
                    allGames.SetActive(false);
                    tabScript.TabSelected(tabPanel.Find("LiveTableBtn").gameObject);
                    break;
                case StatsView.OtherGames:
                    liveTable.SetActive(false);
                    statsPanel.SetActive(false);
                    liveScores.SetActive(false);
                    allGames.SetActive(true);
                    tabScript.TabSelected(tabPanel.Find("AllGamesBtn").gameObject);
                    break;
                // Unknown values show statistics.
                default:
                    statsPanel.SetActive(true);
                    liveTable.SetActive(false);
                    liveScores.SetActive(false);
                    allGames.SetActive(false);
                    tabScript.TabSelected(tabPanel.Find("StatsBtn").gameObject);
                    break;
            }
    }

    /// <summary>
    /// Switches the overlay to one view: everything is hidden, then the chosen view's screens and
    /// controls are shown. Pitch, Overview and PlayerStats become currentView; Tactics does not.
    /// </summary>
    void ChangeView(MatchView matchView, bool saveChoice = false)
    {
        // View codes 0, 1 and 2 are saved only when asked; the tactics view is never saved.
        if (saveChoice)
        {
            // The codes match what Update reads back when the intro ends.
            switch (matchView)
            {
                case MatchView.Pitch:
                    PlayerPrefs.SetInt("MatchViewChoice", 0);
                    break;
                case MatchView.Overview:
                    PlayerPrefs.SetInt("MatchViewChoice", 1);
                    break;
                case MatchView.PlayerStats:
                    PlayerPrefs.SetInt("MatchViewChoice", 2);
                    break;
            }
        }

        // Found by name on every call.
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");

        Transform tabPanel = overlayCanvasMatch.transform.Find("MatchOverlay/SideBarMatch/Menu/Panel");
        TabsBlue tabScript = tabPanel.GetComponent<TabsBlue>();

        // Every screen and control set is turned off first, so each case only turns on what it
        // needs.
        playerStatsScreen.SetActive(false);
        overViewScreen.SetActive(false);
        tacticsScreen.SetActive(false);
        tacticsControls.SetActive(false);

        pitchControls.SetActive(false);
        matchControls.SetActive(false);

        // The camera button is on in every view except tactics.
        matchControlsBar[3].gameObject.SetActive(true);
        // Each case turns on its own controls and selects its tab.
        switch (matchView)
        {
            // Pitch shows the match and pitch controls.
            case MatchView.Pitch:
                pitchControls.SetActive(true);
                matchControls.SetActive(true);
                currentView = matchView;
                tabScript.TabSelected(tabPanel.Find("2DPitch").gameObject);
                break;
            case MatchView.Overview:
                overViewScreen.SetActive(true);
                matchControls.SetActive(true);
                pitchControls.SetActive(true);
                currentView = matchView;
                tabScript.TabSelected(tabPanel.Find("Overview").gameObject);
                break;
            case MatchView.Tactics:
                {
                    // In a sub state, the tactics case does nothing more, so the screens and
                    // controls switched off above stay off.
                    if (!sm.match.isSubState(sm.match.engineState))
                    {
                        // Tactics shows its screen and controls.
                        tacticsScreen.SetActive(true);
                        tacticsControls.SetActive(true);
                        // The screen gets current player stats and is redrawn each time it opens.
                        tacticsMatchScreen.matchPlayerStats = sm.match.matchStats.teams[homeAway].playerStats;
                        tacticsMatchScreen.DrawTacticsMatch();
                        // The camera button is hidden while tactics is open.
                        matchControlsBar[3].gameObject.SetActive(false);
                        // The top camera is shown behind the tactics screen.
                        ShowTopCam();
                        // The tactics flag keeps the match paused until Confirm or Cancel.
                        togglePause(true);
                        GameObject topPanel_ = topPanel;
                        // At a break, the clock is replaced by that break's label, and the
                        // half-time label also hides the aggregate in a second leg.
                        if (halfTimeTacticsShown == 1 || extraTimeTacticsShown == 1 || extraHalfTimeTacticsShown == 1)
                        {
                            if (topPanel_.transform.Find("ScorePanel/Time").gameObject.activeSelf)
                            {
                                topPanel_.transform.Find("ScorePanel/Time").gameObject.SetActive(false);
                            }
                        }
                        // Half time shows its label.
                        if (halfTimeTacticsShown == 1)
                        {
                            topPanel_.transform.Find("ScorePanel/HalfTimeString").gameObject.SetActive(true);
                            if (seFixInfo.fixtureInfo.isLeg2)
                            {
                                topPanel_.transform.Find("ScorePanel/agg").gameObject.SetActive(false);
                            }
                        }
                        if (extraTimeTacticsShown == 1)
                        {
                            topPanel_.transform.Find("ScorePanel/ExtraTimeString").gameObject.SetActive(true);
                        }
                        if (extraHalfTimeTacticsShown == 1)
                        {
                            topPanel_.transform.Find("ScorePanel/ExtraHalfTimeString").gameObject.SetActive(true);
                        }
                        tabScript.TabSelected(tabPanel.Find("Tactics").gameObject);
                        // A fresh snapshot of the instructions is taken each time the screen
                        // opens.
                        tacticsMatchScreen.originalInst.copy(tacticsMatchScreen.tacticsMatch.inst);
                    }
                    break;
                }
            // Player stats shows the player screen with the match and pitch controls.
            case MatchView.PlayerStats:
                pitchControls.SetActive(true);
                matchControls.SetActive(true);
                playerStatsScreen.SetActive(true);
                currentView = matchView;
                tabScript.TabSelected(tabPanel.Find("PlayerStats").gameObject);
                break;
        }
    }
    
    /// <summary>
    /// Fills the scoreboard names and logos, wires the match, mode, camera and tactics buttons, and
    /// sets the aggregate box.
    /// </summary>
    void InitMatchOverlay(SeFixtureInfo fixInfo)
    {
        // Club ids come from the fixture info.
        int homeClubID = fixInfo.fixtureInfo.home.clubDataID;
        int awayClubID = fixInfo.fixtureInfo.away.clubDataID;
        GameObject topPanel_ = topPanel;
        // Names come from Club.GetName with the club ids.
        topPanel_.transform.Find("HomeTeam/HomeName").GetComponent<UnityEngine.UI.Text>().text = Club.GetName(homeClubID);
        topPanel_.transform.Find("AwayTeam/AwayName").GetComponent<UnityEngine.UI.Text>().text = Club.GetName(awayClubID);

        // Every call adds these listeners again.
        topPanel_.transform.Find("MatchControls/Play").GetComponent<Button>().onClick.AddListener(() => togglePause());
        topPanel_.transform.Find("MatchControls/Speed").GetComponent<Button>().onClick.AddListener(() => speedButton());
        topPanel_.transform.Find("MatchControls/Speed/Text").GetComponent<UnityEngine.UI.Text>().text = "X" + matchSpeeds[speedLevel].ToString();
        topPanel_.transform.Find("MatchControls/SoundOn").GetComponent<Button>().onClick.AddListener(() => toggleSound());

        // Each mode button calls highlightButton with its mode.
        topPanel_.transform.Find("2dMode/Full").GetComponent<Button>().onClick.AddListener(() => highlightButton(HIGHLIGHT_FULLMATCH));
        topPanel_.transform.Find("2dMode/Short").GetComponent<Button>().onClick.AddListener(() => highlightButton(HIGHLIGHT_SHORT));
        topPanel_.transform.Find("2dMode/Extended").GetComponent<Button>().onClick.AddListener(() => highlightButton(HIGHLIGHT_EXTENDED));
        // The camera button cycles cameras.
        topPanel_.transform.Find("CameraButton").GetComponent<Button>().onClick.AddListener(() => NextCamera());

        // Without a Game instance it stops after the buttons, with no logos, tactics buttons or
        // aggregate.
        if (Game.instance == null)
        {
            return;
        }
        // club logo images
        string logoStrH = Game.instance.g_ClubData[homeClubID].LogoFilename;
        // Logo file names come from the club data.
        string logoStrA = Game.instance.g_ClubData[awayClubID].LogoFilename;
        // Logos load through Game's coroutine into the scoreboard badges, sharing its club image
        // cache.
        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoStrH), logoStrH, topPanel_.transform.Find("HomeTeam/HomeBadge").GetComponent<UnityEngine.UI.Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://clubimages.example/images/logos/clubs/"));
        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoStrA), logoStrA, topPanel_.transform.Find("AwayTeam/AwayBadge").GetComponent<UnityEngine.UI.Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://clubimages.example/images/logos/clubs/"));

        // Tactics confirm and cancel are wired only here, after the Game check.
        tacticsControls.transform.Find("ConfirmBtn").GetComponent<Button>().onClick.AddListener(() => ConfirmTacticChanges(homeClubID));
        tacticsControls.transform.Find("CancelBtn").GetComponent<Button>().onClick.AddListener(() => CancelTacticsChanges());

        // The last-5 possession bars take the two shirt colours.
        GameObject last5Possesion = GameObject.Find("Last5Possesion");

        // Home and away bars take each side's first kit colour.
        last5Possesion.transform.Find("Home").GetComponent<Image>().color = fixtureKitHelper.homeColour1;
        last5Possesion.transform.Find("Away").GetComponent<Image>().color = fixtureKitHelper.awayColour1;
        last5Possesion.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("last-5-poss");

        // The speed title is translated.
        topPanel_.transform.Find("MatchControls/SpeedTitle").GetComponent<Text>().text = Translation.GetText("game-speed");

        // Intro animation uses the club logos.
        Transform introLogos = GameObject.Find("OverlayCanvasMatch/MatchOverlay/IntroLogos").transform;
        // The intro badges load the same logos.
        base.StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoStrH), logoStrH, introLogos.Find("HomeIntroBadge").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://clubimages.example/images/logos/clubs/"));
        base.StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoStrA), logoStrA, introLogos.Find("AwayIntroBadge").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://clubimages.example/images/logos/clubs/"));
        introLogos.Find("HomeIntroBadge/HomeIntroName").GetComponent<Text>().text = Club.GetName(homeClubID);
        introLogos.Find("AwayIntroBadge/AwayIntroName").GetComponent<Text>().text = Club.GetName(awayClubID);

        // A second leg shows the aggregate at once, read from the engine created before this call.
        if (fixInfo.fixtureInfo.isLeg2)
        {
            GameObject topPanel_dot_ScorePanel = topPanel_.transform.Find("ScorePanel").gameObject;
            topPanel_dot_ScorePanel.transform.Find("agg").gameObject.SetActive(true);
            // Same formula as in Update.
            topPanel_dot_ScorePanel.transform.Find("agg/aggregatescore").GetComponent<Text>().text = "( " + (fixInfo.fixtureInfo.leg1AwayScore + sm.match.matchStats.teams["home"].score).ToString() + " - " + (fixInfo.fixtureInfo.leg1HomeScore + sm.match.matchStats.teams["away"].score).ToString() + " )";
        }
        else
        {
            // First legs and single games hide the aggregate.
            topPanel_.transform.Find("ScorePanel/agg").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Labels and wires the overview stats tabs, shows the statistics tab and colours every stat
    /// bar.
    /// </summary>
    void InitMatchStatsView(SeFixtureInfo fixInfo)
    {
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");
        

        // These panels are always looked up on the mobile overview.
        GameObject overviewMode = overlayCanvasMatch.transform.Find("OverviewMode").gameObject;
        GameObject statsPanel = overviewMode.transform.Find("statsPanel").gameObject;
        GameObject tabPanel = overviewMode.transform.Find("statsPanel/Panel").gameObject;
        GameObject stats = overviewMode.transform.Find("statsPanel/Stats").gameObject;
        
        GameObject statsBtn = tabPanel.transform.Find("StatsBtn").gameObject;
        GameObject tableBtn = tabPanel.transform.Find("LiveTableBtn").gameObject;
        GameObject liveScoreBtn = tabPanel.transform.Find("LiveScoresBtn").gameObject;
        GameObject allGamesBtn = tabPanel.transform.Find("AllGamesBtn").gameObject;

        // The shared fields are repointed at the overview's panels.
        liveScores = statsPanel.transform.Find("LatestScores").gameObject;
        liveTable = statsPanel.transform.Find("Table").gameObject;
        allGames = statsPanel.transform.Find("AllGames").gameObject;

        // Tab labels are translated.
        overviewMode.transform.Find("statsPanel/Panel/StatsBtn/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("match-statistics");
        overviewMode.transform.Find("statsPanel/Panel/LiveTableBtn/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("string-live") + " " + Translation.GetText("league-table-title");
        overviewMode.transform.Find("statsPanel/Panel/LiveScoresBtn/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("string-live-scores");
        allGamesBtn.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("live-games");

        // Each tab calls ChangeOverView with its panel.
        statsBtn.GetComponent<Button>().onClick.AddListener(() => ChangeOverView(StatsView.Statistics));
        tableBtn.GetComponent<Button>().onClick.AddListener(() => ChangeOverView(StatsView.LiveTable));
        liveScoreBtn.GetComponent<Button>().onClick.AddListener(() => ChangeOverView(StatsView.LiveScores));
        allGamesBtn.GetComponent<Button>().onClick.AddListener(() => ChangeOverView(StatsView.OtherGames));
        

        //Set up side tabs for statistics
        Transform tabPanelTransform = overlayCanvasMatch.transform.Find("OverviewMode/statsPanel/Panel");
        // Statistics is the tab selected at the start.
        TabsBlue tabScript = tabPanelTransform.GetComponent<TabsBlue>();
        tabScript.TabSelected(tabPanelTransform.Find("StatsBtn").gameObject);

        // The statistics panel is shown and the others hidden.
        stats.SetActive(true);

        // The other three panels start hidden.
        liveTable.SetActive(false);
        liveScores.SetActive(false);
        allGames.SetActive(false);

        // Stat1..Stat6 are labelled in the same order updateMatchStats fills them.
        stats.transform.Find("Stat1/StatName").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("possession");
        stats.transform.Find("Stat2/StatName").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("shots");
        stats.transform.Find("Stat3/StatName").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("shots-on-target");
        stats.transform.Find("Stat4/StatName").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("attr-corners");
        stats.transform.Find("Stat5/StatName").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("yellow-cards");
        stats.transform.Find("Stat6/StatName").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("red-cards");
        

        overviewMode.transform.Find("statsPanel/Panel/StatsBtn/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("match-statistics");

        // Kit colours from the fixture helper.
        Color homeC1 = fixtureKitHelper.homeColour1;
        Color homeC2 = fixtureKitHelper.homeColour2;
        Color awayC1 = fixtureKitHelper.awayColour1;
        Color awayC2 = fixtureKitHelper.awayColour2;

        // Every child of the stats panel must have StatBars/StatBarHome and StatBarAway, or the
        // lookup fails.
        foreach(Transform child in stats.transform)
        {
            // Bars use each side's first kit colour.
            child.transform.Find("StatBars/StatBarHome").GetComponent<Image>().color = homeC1;
            child.transform.Find("StatBars/StatBarAway").GetComponent<Image>().color = awayC1;
        }
    }
    /// <summary>
    /// Sets the scoreboard names and, when a Game instance exists, starts loading both club logos.
    /// </summary>
    void InitOverview(SeFixtureInfo fixInfo)
    {
        // Club ids come from the fixture info.
        int homeClubID = fixInfo.fixtureInfo.home.clubDataID;
        int awayClubID = fixInfo.fixtureInfo.away.clubDataID;
        GameObject topPanel_ = topPanel;
        topPanel_.transform.Find("HomeTeam/HomeName").GetComponent<UnityEngine.UI.Text>().text = Club.GetName(homeClubID);
        topPanel_.transform.Find("AwayTeam/AwayName").GetComponent<UnityEngine.UI.Text>().text = Club.GetName(awayClubID);

        // hacky to have this here again, consider extending to a lightweight game state object?
        if (Game.instance == null)
        {
            return;
        }

        // club logo images
        string logoStrH = Game.instance.g_ClubData[homeClubID].LogoFilename;
        string logoStrA = Game.instance.g_ClubData[awayClubID].LogoFilename;
        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoStrH), logoStrH, topPanel_.transform.Find("HomeTeam/HomeBadge").GetComponent<UnityEngine.UI.Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://clubimages.example/images/logos/clubs/"));
        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoStrA), logoStrA, topPanel_.transform.Find("AwayTeam/AwayBadge").GetComponent<UnityEngine.UI.Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://clubimages.example/images/logos/clubs/"));
    }
    /// <summary>
    /// True for engine states 600 and 605.
    /// </summary>
    bool CheckForShootout(int state)
    {
        // Update calls it with the current engine state each frame.
        return state == 600 || state == 605;
    }
    /// <summary>
    /// Builds one row per fixture player from index 1: the first 11 as starters, the rest as subs.
    /// Each row is named "Player i" for UpdatePlayerStats.
    /// </summary>
    void InitPlayerStatsView(SeFixtureInfo fixInfo)
    {
        // Rows are built from the scene's templates.
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");

        // Templates live under HomePlayers and AwayPlayers.
        GameObject playerStatsScreen = overlayCanvasMatch.transform.Find("PlayerStatsScreen/playerStatsPanel/Stats").gameObject;
        GameObject homePlayersPanel = playerStatsScreen.transform.Find("HomePlayers").gameObject;
        GameObject awayPlayersPanel = playerStatsScreen.transform.Find("AwayPlayers").gameObject;

        GameObject homePlayer = homePlayersPanel.transform.Find("HomePlayer").gameObject;
        GameObject homePlayerSub = homePlayersPanel.transform.Find("HomePlayerSub").gameObject;
        GameObject awayPlayer = awayPlayersPanel.transform.Find("AwayPlayer").gameObject;
        GameObject awayPlayerSub = awayPlayersPanel.transform.Find("AwayPlayerSub").gameObject;

        // Panel title is translated.
        overlayCanvasMatch.transform.Find("PlayerStatsScreen/playerStatsPanel/Panel/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("player-statistics");

        GameObject playerBtn;

        // Fixture player arrays; index 0 gets no row.
        SeFixtureInfo.SePlayerInfo[] homePlayers = fixInfo.fixtureInfo.home.players;
        SeFixtureInfo.SePlayerInfo[] awayPlayers = fixInfo.fixtureInfo.away.players;

        // Rows start at index 1, matching the player numbers.
        for (int i = 1; i < homePlayers.Length; i++)
        {
            // Indexes 1..11 are starters.
            if (i <= 11)
            {
                // Rows are cloned under the same parent as the template.
                playerBtn = Instantiate(homePlayer, homePlayersPanel.transform, false);
                // Starters begin with a random placeholder rating of 6..10 (GetRand % 5 + 6, for a
                // non-negative GetRand) until the first stats refresh.
                playerBtn.transform.Find("Rating").GetComponentInChildren<UnityEngine.UI.Text>().text = ((Game.instance.Random.GetRand() % 5) + 6).ToString();
            }
            else
            {
                // Subs show "-" until they come on.
                playerBtn = Instantiate(homePlayerSub, homePlayersPanel.transform, false);
                playerBtn.transform.Find("Rating").GetComponentInChildren<UnityEngine.UI.Text>().text = "-";
            }
            // The row name is how UpdatePlayerStats finds it.
            playerBtn.name = "Player " + i;
            // Anchored at the origin.
            playerBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            playerBtn.transform.Find("Number").GetComponent<UnityEngine.UI.Text>().text = i.ToString();
            playerBtn.transform.Find("Name").GetComponent<UnityEngine.UI.Text>().text = Player.GetShortName(homePlayers[i].id);
            playerBtn.transform.Find("Fitness").GetComponent<UnityEngine.UI.Text>().text = homePlayers[i].fitness + "%";
            
            // Rows are activated once filled.
            playerBtn.SetActive(true);
        }

        // The away rows are built the same way.
        for (int i = 1; i < awayPlayers.Length; i++)
        {
            if (i <= 11)
            {
                playerBtn = Instantiate(awayPlayer, awayPlayersPanel.transform, false);
                playerBtn.transform.Find("Rating").GetComponentInChildren<UnityEngine.UI.Text>().text = ((Game.instance.Random.GetRand() % 5) + 6).ToString();
            }
            else
            {
                playerBtn = Instantiate(awayPlayerSub, awayPlayersPanel.transform, false);
                playerBtn.transform.Find("Rating").GetComponentInChildren<UnityEngine.UI.Text>().text = "-";
            }
            playerBtn.name = "Player " + i;
            playerBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            playerBtn.transform.Find("Number").GetComponent<UnityEngine.UI.Text>().text = i.ToString();
            playerBtn.transform.Find("Name").GetComponent<UnityEngine.UI.Text>().text = Player.GetShortName(awayPlayers[i].id);
            playerBtn.transform.Find("Fitness").GetComponent<UnityEngine.UI.Text>().text = awayPlayers[i].fitness + "%";
            playerBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Refreshes each player row's rating, sub markers and fitness from the engine stats; Update
    /// calls it twice a second.
    /// </summary>
    void UpdatePlayerStats()
    {
        GameObject playerBtn;

        // Per-player stats arrays from the engine, indexed by player number.
        cPlayerStats[] playerStatsHome = sm.match.matchStats.teams["home"].playerStats;
        cPlayerStats[] playerStatsAway = sm.match.matchStats.teams["away"].playerStats;

        // Every index from 1 needs a "Player i" row, so the stats array must not be longer than
        // the fixture player list.
        for (int i = 1; i < playerStatsHome.Length; i++)
        {
            // Sub records are searched by player number for going off and coming on.
            bool off = sm.match.matchStats.teams["home"].sub.Exists(x => x.playerOff == i);
            bool on = sm.match.matchStats.teams["home"].sub.Exists(x => x.playerOn == i);

            // Found by the name given when the rows were built.
            playerBtn = homePlayersPanel.transform.Find("Player " + i).gameObject;

            // Starters always show their performance rating.
            if (i <= 11)
            {
                playerBtn.transform.Find("Rating").GetComponentInChildren<UnityEngine.UI.Text>().text = playerStatsHome[i].perf.ToString();
            }
            else
            {
                // A sub shows a rating only after coming on.
                playerBtn.transform.Find("Rating").GetComponentInChildren<UnityEngine.UI.Text>().text = on ? playerStatsHome[i].perf.ToString() : "-";
            }
            // The sub-off marker shows the rounded-up minute: a record at 3605 s shows 61.
            if (off)
            {
                // Ceiling of the record time over 60.
                int subOff = (int)Mathf.Ceil(sm.match.matchStats.teams["home"].sub.Find(x => x.playerOff == i).time / 60);
                playerBtn.transform.Find("SubOff").gameObject.SetActive(off);
                playerBtn.transform.Find("SubOff/Text").GetComponent<UnityEngine.UI.Text>().text = subOff.ToString();
            }

            // Coming on is marked the same way.
            if (on)
            {
                int subOn = (int)Mathf.Ceil(sm.match.matchStats.teams["home"].sub.Find(x => x.playerOn == i).time / 60);
                playerBtn.transform.Find("SubOn").gameObject.SetActive(on);
                playerBtn.transform.Find("SubOn/Text").GetComponent<UnityEngine.UI.Text>().text = subOn.ToString();
            }            
            // Fitness is shown as a percentage.
            playerBtn.transform.Find("Fitness").GetComponent<UnityEngine.UI.Text>().text = playerStatsHome[i].fitness + "%";
        }

        // The away rows are refreshed the same way.
        for (int i = 1; i < playerStatsAway.Length; i++)
        {
            bool off = sm.match.matchStats.teams["away"].sub.Exists(x => x.playerOff == i);
            bool on = sm.match.matchStats.teams["away"].sub.Exists(x => x.playerOn == i);

            playerBtn = awayPlayersPanel.transform.Find("Player " + i).gameObject;

            if (i <= 11)
            {
                playerBtn.transform.Find("Rating").GetComponentInChildren<UnityEngine.UI.Text>().text = playerStatsAway[i].perf.ToString();
            }
            else
            {
                playerBtn.transform.Find("Rating").GetComponentInChildren<UnityEngine.UI.Text>().text = on ? playerStatsAway[i].perf.ToString() : "-";
            }
            if (off)
            {
                int subOff = (int)Mathf.Ceil(sm.match.matchStats.teams["away"].sub.Find(x => x.playerOff == i).time / 60);
                playerBtn.transform.Find("SubOff").gameObject.SetActive(off);
                playerBtn.transform.Find("SubOff/Text").GetComponent<UnityEngine.UI.Text>().text = subOff.ToString();
            }
            if (on)
            {
                int subOn = (int)Mathf.Ceil(sm.match.matchStats.teams["away"].sub.Find(x => x.playerOn == i).time / 60);
                playerBtn.transform.Find("SubOn").gameObject.SetActive(on);
                playerBtn.transform.Find("SubOn/Text").GetComponent<UnityEngine.UI.Text>().text = subOn.ToString();
            }

            playerBtn.transform.Find("Fitness").GetComponent<UnityEngine.UI.Text>().text = playerStatsAway[i].fitness + "%";
        }

        // The templates are kept hidden after each refresh.
        if (homePlayerTemplate.activeSelf)
        {
			homePlayerTemplate.SetActive (false);
		}
		if (homePlayerSubTemplate.activeSelf)
		{
			homePlayerSubTemplate.SetActive (false);
		}
		if (awayPlayerTemplate.activeSelf)
		{
			awayPlayerTemplate.SetActive (false);
		}
		if (awayPlayerSubTemplate.activeSelf)
		{
			awayPlayerSubTemplate.SetActive (false);
		}
    }
    /// <summary>
    /// Adds a card to the latest-scores list for the live score event at liveScoresCounter: a
    /// scorer line for goals, or a red-card line otherwise.
    /// </summary>
    void DrawLiveGoalEvent(int minute)
    {
        // The card goes into the mobile overview's latest scores.
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");

        GameObject overviewMode = overlayCanvasMatch.transform.Find("OverviewMode").gameObject;
        GameObject statsPanel = overviewMode.transform.Find("statsPanel").gameObject;
        GameObject goalGame = statsPanel.transform.Find("LatestScores").gameObject;
        GameObject goalPanel = goalGame.transform.Find("ScoresContainer/ScrollView/ScoresPanel").gameObject;
        // DetailsHelper is the template card that is cloned.
        GameObject goalDetails = goalPanel.transform.Find("DetailsHelper").gameObject;
        
        // These two flags are not read.
        bool isYellowCardEvent = false;
        bool isRedCardEvent = false;
        // Cloned next to the template, then reparented to the scores panel.
        GameObject currScore = Instantiate(goalDetails, goalDetails.transform.parent, false);
        //Shouldn't just perform getcomponent because you need the rectTransfrom from the currScore
        RectTransform testRect = currScore.GetComponent<RectTransform>();
        // Reparented under the scores panel.
        currScore.transform.SetParent(goalPanel.transform);
        // Local position is set from this controller's world position.
        testRect.localPosition = new Vector3(transform.position.x, transform.position.y, 0);
        // Scale matches the template.
        currScore.transform.localScale = goalDetails.transform.localScale;

        // Reads the entry at the counter, not the minute argument, so it must be called before the
        // counter moves.
        currScore.transform.Find("HomeTeamName").GetComponent<Text>().text = seLiveScores[liveScoresCounter].homeClubName;
        currScore.transform.Find("AwayTeamName").GetComponent<Text>().text = seLiveScores[liveScoresCounter].awayClubName;
        currScore.transform.Find("HomeScore").GetComponent<Text>().text = seLiveScores[liveScoresCounter].homeScore.ToString();
        currScore.transform.Find("AwayScore").GetComponent<Text>().text = seLiveScores[liveScoresCounter].awayScore.ToString();

        // Goals name the scorer under the scoring side with the minute; type 4 adds the own-goal
        // label and type 1 the "p" label.
        if (seLiveScores[liveScoresCounter].goalEvent)
        {
            // The card is named after the scorer.
            currScore.name = "goalscorer " + seLiveScores[liveScoresCounter].playerName;
            // HomeEvent picks the side the scorer line goes under.
            if (seLiveScores[liveScoresCounter].HomeEvent)
            {
                currScore.transform.Find("HomeTeamName/GoalScorerNameHome").GetComponent<Text>().text = seLiveScores[liveScoresCounter].playerName;
                currScore.transform.Find("HomeTeamName/GoalTime").GetComponent<Text>().text = seLiveScores[liveScoresCounter].eventTime.ToString();
                // Type 4 appends the own-goal text.
                if (seLiveScores[liveScoresCounter].type == 4)
                {
                    currScore.transform.Find("HomeTeamName/GoalScorerNameHome/GoalType").GetComponent<Text>().text = "(" + Translation.GetText("player-own-goals") + ")";
                }
                else if (seLiveScores[liveScoresCounter].type == 1)
                {
                    currScore.transform.Find("HomeTeamName/GoalScorerNameHome/GoalType").GetComponent<Text>().text = "(" + Translation.GetText("p") + ")";
                }
            }
            else
            {
                currScore.transform.Find("AwayTeamName/GoalScorerNameAway").GetComponent<Text>().text = seLiveScores[liveScoresCounter].playerName;
                currScore.transform.Find("AwayTeamName/GoalTime").GetComponent<Text>().text = seLiveScores[liveScoresCounter].eventTime.ToString();
                if (seLiveScores[liveScoresCounter].type == 4)
                {
                    currScore.transform.Find("AwayTeamName/GoalScorerNameAway/GoalType").GetComponent<Text>().text = "(" + Translation.GetText("player-own-goals") + ")";
                }
                else if (seLiveScores[liveScoresCounter].type == 1)
                {
                    currScore.transform.Find("AwayTeamName/GoalScorerNameAway/GoalType").GetComponent<Text>().text = "(" + Translation.GetText("p") + ")";
                }
            }
            // Goal cards use the goal icon.
            currScore.transform.Find("Image").GetComponent<Image>().sprite = goalIcon;
        }
        else if (seLiveScores[liveScoresCounter].goalEvent == false)
        {
            // Any non-goal event is drawn as a red card under the side it belongs to.
            currScore.name = "Carded Player " + seLiveScores[liveScoresCounter].playerName;
            if (seLiveScores[liveScoresCounter].HomeEvent)
            {
                currScore.transform.Find("HomeTeamName/RedCardNameHome").GetComponent<Text>().text = seLiveScores[liveScoresCounter].playerName;
                currScore.transform.Find("HomeTeamName/GoalTime").GetComponent<Text>().text = seLiveScores[liveScoresCounter].eventTime.ToString();                
            }
            else
            {
                currScore.transform.Find("AwayTeamName/RedCardNameAway").GetComponent<Text>().text = seLiveScores[liveScoresCounter].playerName;
                currScore.transform.Find("AwayTeamName/GoalTime").GetComponent<Text>().text = seLiveScores[liveScoresCounter].eventTime.ToString();                
            }
            // Non-goal cards use the red card sprite.
            currScore.transform.Find("Image").GetComponent<Image>().sprite = redCard;
        }
        currScore.transform.Find("Versus").GetComponent<Text>().text = Translation.GetText("Versus");
        // The card is activated once filled.
        currScore.SetActive(true);
    }
    /// <summary>
    /// Builds one card per other fixture at 0-0, named by its home club id.
    /// </summary>
    void DrawAllCurrentGamesPlayed()
    {
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");

        GameObject overviewMode = overlayCanvasMatch.transform.Find("OverviewMode").gameObject;
        GameObject statsPanel = overviewMode.transform.Find("statsPanel").gameObject;
        GameObject goalGame = statsPanel.transform.Find("AllGames").gameObject;
        GameObject goalPanel = goalGame.transform.Find("GamesContainer/ScrollView/GamesPanel").gameObject;
        GameObject goalDetails = goalPanel.transform.Find("DetailsHelper").gameObject;

        // One card per entry of seAllGames.
        for (int i = 0; i < seAllGames.Count; i++)
        {
            // Cloned from the DetailsHelper template.
            GameObject currScore = Instantiate(goalDetails, goalDetails.transform.parent, false);
            RectTransform testRect = currScore.GetComponent<RectTransform>();
            currScore.transform.SetParent(goalPanel.transform);
            testRect.localPosition = new Vector3(transform.position.x, transform.position.y, 0);
            currScore.transform.localScale = goalDetails.transform.localScale;

            int HomeID = seAllGames[i].homeClubID;
            int AwayID = seAllGames[i].awayClubID;

            // UpDateAllCurrentGamesPlayed finds the card by this name.
            currScore.name = "" + HomeID;
            currScore.transform.Find("HomeName").GetComponent<Text>().text = seAllGames[i].homeClubName;
            currScore.transform.Find("AwayName").GetComponent<Text>().text = seAllGames[i].awayClubName;
            // Every card starts at 0-0.
            currScore.transform.Find("HomeScore").GetComponent<Text>().text = "0";
            currScore.transform.Find("AwayScore").GetComponent<Text>().text = "0";
            currScore.transform.Find("Versus").GetComponent<Text>().text = Translation.GetText("Versus");
           
            currScore.SetActive(true);
        }
    }

    /// <summary>
    /// Builds one table row per live table entry, named by club name and drawn by drawLeagueRow.
    /// </summary>
    void DrawLeagueTablesTesting(bool continentalCup)
    {
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");

        GameObject overviewMode = overlayCanvasMatch.transform.Find("OverviewMode").gameObject;
        GameObject statsPanel = overviewMode.transform.Find("statsPanel").gameObject;
        GameObject goalGame = statsPanel.transform.Find("Table").gameObject;
        GameObject goalPanel = goalGame.transform.Find("ScoresContainer/ScrollView/ScoresPanel").gameObject;
        GameObject goalDetails = goalPanel.transform.Find("DetailsHelper").gameObject;

        // The managed club's id goes to drawLeagueRow for highlighting.
        int clubID = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
        int position = Club.GetLeaguePosition(clubID) - 1;
        int leagueDataId = Club.GetLeagueDataId((short)clubID);
        int division = Club.GetDivision((short)clubID);

        League league = Helpers.GetLeagueFromSeason(leagueDataId);

        // Rows follow the current order of seLiveTable.
        for (int i = 0; i < seLiveTable.Count; i++)
        {
            GameObject currRow = Instantiate(goalDetails, goalDetails.transform.parent, false);
            RectTransform testRect = currRow.GetComponent<RectTransform>();
            currRow.transform.SetParent(goalPanel.transform);
            testRect.localPosition = new Vector3(transform.position.x, transform.position.y, 0);
            // Cup groups add 235 top padding to the panel's layout; it is set again for each row.
            if (continentalCup)
            {
                VerticalLayoutGroup vg = goalPanel.GetComponent<VerticalLayoutGroup>();
                vg.padding = new RectOffset(vg.padding.left, vg.padding.right, 235, vg.padding.bottom);
            }
            currRow.transform.localScale = goalDetails.transform.localScale;

            // The shown position is one-based.
            int index = i + 1;
            int id = seLiveTable[i].clubID;

            // The name must equal seLiveTable's clubName, since UpdateLivetable finds rows by that
            // name.
            currRow.name = "" + Club.GetName(id);
            // Draws the row with the managed club id, list index and shown position.
            drawLeagueRow(currRow, clubID, i, index);
        }
    }
    /// <summary>
    /// Fills one row: starting goal difference, current points, position, games played and name.
    /// The managed club's row is tinted green.
    /// </summary>
    void drawLeagueRow(GameObject currRow, int ClubID, int index, int pos)
    {
        // The first draw shows the starting goal difference; later updates show the current one.
        currRow.transform.Find("GoalDiff").GetComponent<Text>().text = seLiveTable[index].StartingGD.ToString();
        currRow.transform.Find("Points").GetComponent<Text>().text = seLiveTable[index].currentPoints.ToString();
        currRow.transform.Find("Pos").GetComponent<Text>().text = pos.ToString();
        currRow.transform.Find("Played").GetComponent<Text>().text = seLiveTable[index].played.ToString();
        currRow.transform.Find("ClubName").GetComponent<Text>().text = seLiveTable[index].clubName;

        // Highlighting compares club names.
        if (seLiveTable[index].clubName == Club.GetName(ClubID))
        {
            
            currRow.transform.Find("ClubName").GetComponent<Text>().color = new Color(0, 255, 0);
            currRow.transform.Find("Played").GetComponent<Text>().color = new Color(0, 255, 0);
            currRow.transform.Find("GoalDiff").GetComponent<Text>().color = new Color(0, 255, 0);
            currRow.transform.Find("Pos").GetComponent<Text>().color = new Color(0, 255, 0);
            currRow.transform.Find("Points").GetComponent<Text>().color = new Color(0, 255, 0);
        }

        // With firstDraw false, the arrow compares currentPosition without adding 1.
        DrawleaguePositionChange(currRow, index, false);
        currRow.SetActive(true);
    }
    /// <summary>
    /// Copies the current live score event's result onto that fixture's card in the other-games
    /// list.
    /// </summary>
    void UpDateAllCurrentGamesPlayed(int minute, float time)
    {
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");
        GameObject overviewMode = overlayCanvasMatch.transform.Find("OverviewMode").gameObject;
        GameObject statsPanel = overviewMode.transform.Find("statsPanel").gameObject;
        GameObject goalGame = statsPanel.transform.Find("AllGames").gameObject;
        GameObject goalPanel = goalGame.transform.Find("GamesContainer/ScrollView/GamesPanel").gameObject;
        GameObject goalDetails = goalPanel.transform.Find("DetailsHelper").gameObject;
        
        cMatch match = sm.match;

        // Same 60-minute split as UpdateLiveScore.
        int secondHalfEvents = 60;
        // The outer loop only repeats the same update once per fixture.
        for (int i = 0; i < seAllGames.Count; i++)
        {
            // Only the entry at liveScoresCounter is acted on.
            for(int j = 0; j < seLiveScores.Count; j++)
            {
                // Other indexes are skipped.
                if(j == liveScoresCounter)
                {
                    // && binds tighter than ||: it matches the minute when time is below 3600, or
                    // 60 + minute when time is above 3600.
                    if(minute == seLiveScores[liveScoresCounter].eventTime && time < (secondHalfEvents * secondHalfEvents) || 
                        seLiveScores[liveScoresCounter].eventTime == (secondHalfEvents+minute) && time > (secondHalfEvents * secondHalfEvents))
                    {
                        // The card is found by the home club id given as its name.
                        GameObject currCard = goalPanel.transform.Find("" + seLiveScores[liveScoresCounter].homeClubID).gameObject;
                        int HomeID = seLiveScores[liveScoresCounter].homeClubID;
                        int AwayID = seLiveScores[liveScoresCounter].awayClubID;

                        // Both scores come from the live score entry.
                        currCard.transform.Find("HomeScore").GetComponent<Text>().text = seLiveScores[liveScoresCounter].homeScore.ToString();
                        currCard.transform.Find("AwayScore").GetComponent<Text>().text = seLiveScores[liveScoresCounter].awayScore.ToString();

                        // Stops the inner loop once the card is updated.
                        break;
                    }
                }                
            }
        }
    }

    /// <summary>
    /// Cup group table update: finds the two clubs' rows, writes their points and goal difference,
    /// re-sorts by points then goal difference, reorders the rows and renumbers the first group's
    /// worth of positions.
    /// </summary>
    void UpdateLivetable(int[] ClubID, int livesScoresIndex, bool continentalCup)
    {
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");

        GameObject overviewMode = overlayCanvasMatch.transform.Find("OverviewMode").gameObject;
        GameObject statsPanel = overviewMode.transform.Find("statsPanel").gameObject;
        GameObject goalGame = statsPanel.transform.Find("Table").gameObject;
        GameObject goalPanel = goalGame.transform.Find("ScoresContainer/ScrollView/ScoresPanel").gameObject;
        GameObject goalDetails = goalPanel.transform.Find("DetailsHelper").gameObject;

        // Both indexes default to 0.
        int[] ClubLeagueID = new int[2];

        // Other fixtures: rows are found by club name from the ids passed in.
        if (livesScoresIndex != -1)
        {
            // Scans every row for both names.
            for (int j = 0; j < seLiveTable.Count; j++)
            {
                if (seLiveTable[j].clubName == Club.GetName(ClubID[0]))
                {
                    ClubLeagueID[0] = j;
                }
                if (seLiveTable[j].clubName == Club.GetName(ClubID[1]))
                {
                    ClubLeagueID[1] = j;
                }
            }

            // If both indexes stay 0, nothing is updated.
            if(ClubLeagueID[0] == 0 && ClubLeagueID[1] ==0)
            {
                // Leaves the table unchanged.
                return;
            }
        }
        else
        {
            // This match: rows are found by the engine's fixture names.
            cMatch match = sm.match;

            //Get Indexs of home and away teams in live league table
            for (int j = 0; j < seLiveTable.Count; j++)
            {
                if (seLiveTable[j].clubName == match.fixtureInfo.home.name)
                {
                    ClubLeagueID[0] = j;
                }
                if (seLiveTable[j].clubName == match.fixtureInfo.away.name)
                {
                    ClubLeagueID[1] = j;
                }
            }
        }
            // Table rows are found by club name.
            GameObject currCardHome = goalPanel.transform.Find(seLiveTable[ClubLeagueID[0]].clubName).gameObject;
            GameObject currCardAway = goalPanel.transform.Find(seLiveTable[ClubLeagueID[1]].clubName).gameObject;

            // Only these two rows get new points and goal difference text.
            currCardHome.transform.Find("Points").GetComponent<Text>().text = seLiveTable[ClubLeagueID[0]].currentPoints.ToString();
            currCardHome.transform.Find("GoalDiff").GetComponent<Text>().text = seLiveTable[ClubLeagueID[0]].currentGoalDifference.ToString();
            currCardAway.transform.Find("Points").GetComponent<Text>().text = seLiveTable[ClubLeagueID[1]].currentPoints.ToString();
            currCardAway.transform.Find("GoalDiff").GetComponent<Text>().text = seLiveTable[ClubLeagueID[1]].currentGoalDifference.ToString();
            // Sorts by points, then goal difference; the list is replaced, so earlier indexes now
            // refer to the new order.
            seLiveTable = seLiveTable.OrderByDescending(value => value.currentPoints)
               .ThenByDescending(value => value.currentGoalDifference)
               .ToList();
        // draw is not read.
        bool draw = false;
            // Each row's sibling index follows its place in the sorted list.
            for (int i = 0; i < seLiveTable.Count; i++)
            {
                currCardHome = goalPanel.transform.Find(seLiveTable[i].clubName).gameObject;
                currCardHome.transform.SetSiblingIndex(i);                
            }
            // The number of positions comes from the competition's first group.
            int count = 0;
            // The competition is looked up by the next fixture's competition id.
            ContinentalComp comp = Game.instance.g_continentalCompetitions[Game.instance.g_matchday_nextfix.competitionid];
            count = comp.groups[0].numclubs;


            // Shown positions are one-based.
            int position = 1;
            // Only the first group-size rows are renumbered.
            for (int i = 0; i < count; i++)
            {
                currCardHome = goalPanel.transform.Find(seLiveTable[i].clubName).gameObject;
                currCardHome.transform.Find("Pos").GetComponent<Text>().text = position.ToString();

                // currentPosition is stored zero-based, so the arrow call adds 1 before comparing.
                seLiveTable[i].currentPosition = i;
                // firstDraw true adds 1 to the position.
                DrawleaguePositionChange(currCardHome, i, true);
                position++;
            }

            // Redraw flags are cleared for the two indexes found before sorting.
            seLiveTable[ClubLeagueID[0]].redraw = false;
            seLiveTable[ClubLeagueID[1]].redraw = false;        
    }
    /// <summary>
    /// League table update: same steps as the cup overload, but with club name descending as the
    /// last sort key and league.NumClubs as the number of positions.
    /// </summary>
    void UpdateLivetable(int[] ClubID, int livesScoresIndex)
    {
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");

        GameObject overviewMode = overlayCanvasMatch.transform.Find("OverviewMode").gameObject;
        GameObject statsPanel = overviewMode.transform.Find("statsPanel").gameObject;
        GameObject goalGame = statsPanel.transform.Find("Table").gameObject;
        GameObject goalPanel = goalGame.transform.Find("ScoresContainer/ScrollView/ScoresPanel").gameObject;
        GameObject goalDetails = goalPanel.transform.Find("DetailsHelper").gameObject;

        // Both indexes default to 0.
        int[] ClubLeagueID = new int[2];

        // Other fixtures: rows are found by club name, with a second check against the club ids.
        if (livesScoresIndex != -1)
        {
            for (int j = 0; j < seLiveTable.Count; j++)
            {
                if (seLiveTable[j].clubName == Club.GetName(ClubID[0]))
                {
                    ClubLeagueID[0] = j;
                }
                if (seLiveTable[j].clubName == Club.GetName(ClubID[1]))
                {
                    ClubLeagueID[1] = j;
                }
            }

            // When a found row's id differs, the club's currentPosition is used as its index; the
            // away search also writes index 0.
            if (seLiveTable[ClubLeagueID[0]].clubID != seLiveScores[livesScoresIndex].homeClubID)
            {
                for (int j = 0; j < seLiveTable.Count; j++)
                {
                    if (seLiveTable[j].clubID == seLiveScores[livesScoresIndex].homeClubID)
                    {
                        ClubLeagueID[0] = seLiveTable[j].currentPosition;
                    }
                }
            }
            if (seLiveTable[ClubLeagueID[1]].clubID != seLiveScores[livesScoresIndex].awayClubID)
            {
                for (int j = 0; j < seLiveTable.Count; j++)
                {
                    if (seLiveTable[j].clubID == seLiveScores[livesScoresIndex].awayClubID)
                    {
                        ClubLeagueID[0] = seLiveTable[j].currentPosition;
                    }
                }
            }
        }
        else
        {
            cMatch match = sm.match;

            //Get Indexs of home and away teams in live league table
            for (int j = 0; j < seLiveTable.Count; j++)
            {
                if (seLiveTable[j].clubName == match.fixtureInfo.home.name)
                {
                    ClubLeagueID[0] = j;
                }
                if (seLiveTable[j].clubName == match.fixtureInfo.away.name)
                {
                    ClubLeagueID[1] = j;
                }
            }
        }
        // Table rows are found by club name, as in the cup overload.
        GameObject currCardHome = goalPanel.transform.Find(seLiveTable[ClubLeagueID[0]].clubName).gameObject;
        GameObject currCardAway = goalPanel.transform.Find(seLiveTable[ClubLeagueID[1]].clubName).gameObject;

        currCardHome.transform.Find("Points").GetComponent<Text>().text = seLiveTable[ClubLeagueID[0]].currentPoints.ToString();
        currCardHome.transform.Find("GoalDiff").GetComponent<Text>().text = seLiveTable[ClubLeagueID[0]].currentGoalDifference.ToString();
        currCardAway.transform.Find("Points").GetComponent<Text>().text = seLiveTable[ClubLeagueID[1]].currentPoints.ToString();
        currCardAway.transform.Find("GoalDiff").GetComponent<Text>().text = seLiveTable[ClubLeagueID[1]].currentGoalDifference.ToString();
        // The name key makes the order fixed when points and goal difference are equal.
        seLiveTable = seLiveTable.OrderByDescending(value => value.currentPoints)
           .ThenByDescending(value => value.currentGoalDifference).ThenByDescending(value => value.clubName)
           .ToList();

        // Each row's sibling index follows its place in the sorted list.
        for (int i = 0; i < seLiveTable.Count; i++)
        {
            currCardHome = goalPanel.transform.Find(seLiveTable[i].clubName).gameObject;
            currCardHome.transform.SetSiblingIndex(i);
        }

        //Use LeagueRef to count the number of clubs in a league
        League league = Helpers.GetLeagueFromSeason(seLiveTable[0].leagueID);
        // Positions start at 1.
        int position = 1;

        // NumClubs rows are renumbered, so the league must not have more clubs than seLiveTable
        // rows.
        for (int i = 0; i < league.NumClubs; i++)
        {
            currCardHome = goalPanel.transform.Find(seLiveTable[i].clubName).gameObject;
            currCardHome.transform.Find("Pos").GetComponent<Text>().text = position.ToString();

            // Stored zero-based, as in the cup overload.
            seLiveTable[i].currentPosition = i;
            DrawleaguePositionChange(currCardHome, i, true);
            position++;
        }

        // Redraw flags are cleared for the two indexes found before sorting.
        seLiveTable[ClubLeagueID[0]].redraw = false;
        seLiveTable[ClubLeagueID[1]].redraw = false;
    }

    /// <summary>
    /// Sets the row's arrow by comparing currentPosition (plus 1 when firstDraw is true) with
    /// StartPosition. A bigger number gets the "very poor" sprite, a smaller one "very good", and
    /// equal gets "ok". currentPosition 2 with firstDraw and StartPosition 5 compares 3 with 5 and
    /// gets "very good".
    /// </summary>
    void DrawleaguePositionChange(GameObject currRow, int index, bool firstDraw)
    {
        // The offset is 0 unless firstDraw.
        int offset = 0;
        if (firstDraw)
        {
            offset = 1;
        }
        // A higher position number than at the start gets the "very poor" sprite.
        if (seLiveTable[index].currentPosition + offset > seLiveTable[index].StartPosition)
        {
            // Sprites are loaded from Resources on each call.
            currRow.transform.Find("ArrowImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("morale_05_very_poor");
        }
        else if (seLiveTable[index].currentPosition + offset < seLiveTable[index].StartPosition)
        {
            // A lower position number gets the "very good" sprite.
            currRow.transform.Find("ArrowImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("morale_01_very_good");
        }
        else
        {
            currRow.transform.Find("ArrowImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("morale_03_ok");
        }
    }
    /// <summary>
    /// Adds a scorer or card row for one player under their side, named "yellow", "red" or "goal"
    /// plus player number so UpdateMatchEvents can find it later.
    /// </summary>
    void CreateMatchEventUI(string team, int playerIx, int state, int goalType = 0)
    {
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");
        // Overwrites the shared statsPanel field with the goalscorers panel of the platform's
        // overview.
        if (Game.isDesktop)
        {
            statsPanel = overlayCanvasMatch.transform.Find("OverviewMode_Desktop/Goalscorers").gameObject;
        }
        else
        {
            statsPanel = overlayCanvasMatch.transform.Find("OverviewMode/Goalscorers").gameObject;
        }

        // Scorer1 is the row template for each side.
        GameObject homeGoalScorers = statsPanel.transform.Find("ScrollViewHome/HomeScorers/Scorer1").gameObject;
        GameObject awayGoalScorers = statsPanel.transform.Find("ScrollViewAway/AwayScorers/Scorer1").gameObject;

        GameObject currGoalscorer;

        // The minute is Hours * 60 + Minutes + 1, so 44:10 shows "45".
        System.TimeSpan t = System.TimeSpan.FromSeconds(sm.match.simTimeToMatchTime(time));
        // Minute text appended to the player name.
        string mTime = ((t.Hours * 60) + t.Minutes+1).ToString();

        // The side decides which template is cloned and which fixture players are read.
        if (team == "home")
        {
            // Cloned under the same parent as the template.
            currGoalscorer = Instantiate(homeGoalScorers, homeGoalScorers.transform.parent, false);
            currGoalscorer.transform.localScale = homeGoalScorers.transform.localScale;

            // Name from the fixture player id, then the minute.
            currGoalscorer.transform.Find("Player").GetComponent<Text>().text = Player.GetShortName(sm.match.fixtureInfo.home.players[playerIx].id);
            currGoalscorer.transform.Find("Player").GetComponent<Text>().text += " " + mTime;
        }
        else
        {
            currGoalscorer = Instantiate(awayGoalScorers, awayGoalScorers.transform.parent, false);
            currGoalscorer.transform.localScale = awayGoalScorers.transform.localScale;

            currGoalscorer.transform.Find("Player").GetComponent<Text>().text = Player.GetShortName(sm.match.fixtureInfo.away.players[playerIx].id);
            currGoalscorer.transform.Find("Player").GetComponent<Text>().text += " " + mTime;
        }

        // States 301, 302 and 2 set the name and icon; other states keep the cloned name.
        switch (state)
        {
            // Yellow rows use the yellow card sprite.
            case 301:
                currGoalscorer.name = "yellow" + playerIx;
                currGoalscorer.transform.Find("Image").GetComponent<Image>().sprite = yellowCard;
                break;
            case 302:
                currGoalscorer.name = "red" + playerIx;
                currGoalscorer.transform.Find("Image").GetComponent<Image>().sprite = redCard;
                // A red card also removes the player's night shadow on the pitch.
                if (team == "home")
                {
                    RemoveShadow(sm.match.fixtureInfo.home.players[playerIx].id);
                }
                else
                {
                    RemoveShadow(sm.match.fixtureInfo.away.players[playerIx].id);
                }
                break;
            // Goal rows add "(OG)" for goalType 300 or "(pen)" for goalType 2.
            case 2:
                if ((int)goalType == 300)
                { //goalType 300 is a own goal
                    currGoalscorer.transform.Find("Player").GetComponent<Text>().text += "(OG)";
                }
                else if (goalType == 2)
                { //goal Type 2 is a penalty
                    currGoalscorer.transform.Find("Player").GetComponent<Text>().text += "(pen)";
                }
                currGoalscorer.name = "goal" + playerIx;
                currGoalscorer.transform.Find("Image").GetComponent<Image>().sprite = goalIcon;
                break;
        }

        // The row is activated once filled.
        currGoalscorer.SetActive(true);
    }

    /// <summary>
    /// Appends the current minute to an existing row found by state plus player number; "yellow"
    /// also swaps in the second-yellow sprite, and goal types add OG or pen tags.
    /// </summary>
    void UpdateMatchEvents(string team, int playerIx, string state, int goalType = 0)
    {
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");
        if (Game.isDesktop)
        {
            statsPanel = overlayCanvasMatch.transform.Find("OverviewMode_Desktop/Goalscorers").gameObject;
        }
        else
        {
            statsPanel = overlayCanvasMatch.transform.Find("OverviewMode/Goalscorers").gameObject;
        }

        GameObject homeGoalScorers = statsPanel.transform.Find("ScrollViewHome/HomeScorers").gameObject;
        GameObject awayGoalScorers = statsPanel.transform.Find("ScrollViewAway/AwayScorers").gameObject;

        // The row must already exist, since the lookup by name has no fallback.
        GameObject currGoalscorer = team == "home" ? homeGoalScorers.transform.Find(state + playerIx).gameObject : awayGoalScorers.transform.Find(state + playerIx).gameObject;
        
        // Minute worked out as in CreateMatchEventUI.
        System.TimeSpan t = System.TimeSpan.FromSeconds(sm.match.simTimeToMatchTime(time));
        string mTime = ((t.Hours * 60) + t.Minutes + 1).ToString();

        Text player = currGoalscorer.transform.Find("Player").GetComponent<Text>();
        // Appended as ", minute".
        player.text += ", " + mTime;
        // A second yellow swaps to the second-yellow sprite.
        if (state == "yellow")
        {
            currGoalscorer.transform.Find("Image").GetComponent<Image>().sprite = secondYellow;
        }
        // Goal tags are added with a leading space here.
        if ((int)goalType == 300)
        { //goalType 300 is a own goal
            currGoalscorer.transform.Find("Player").GetComponent<Text>().text += " (OG)";
        }
        else if (goalType == 2)
        { //goal Type 2 is a penalty
            currGoalscorer.transform.Find("Player").GetComponent<Text>().text += " (pen)";
        }
    }

    /// <summary>
    /// Writes possession, shots, shots on target, corners and cards for both sides, and sizes each
    /// bar pair.
    /// </summary>
    private void updateMatchStats()
    {
        GameObject overlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");
        // Repoints the shared statsPanel field at the platform's stats block.
        if (Game.isDesktop)
        {
            statsPanel = overlayCanvasMatch.transform.Find("OverviewMode_Desktop/statsPanel/Stats").gameObject;
        }
        else
        {
            statsPanel = overlayCanvasMatch.transform.Find("OverviewMode/statsPanel/Stats").gameObject;
        }

        // Possession is a share of the total; a total of 0 shows 0% for both. 300 against 200
        // shows 60% and 40%.
        float totalPoss = sm.matchStats.teams["home"].poss + sm.matchStats.teams["away"].poss;
        // Guarded against a zero total.
        float homePoss = (totalPoss != 0) ? (sm.matchStats.teams["home"].poss / totalPoss) * 100 : 0;
        float awayPoss = (totalPoss != 0) ? (sm.matchStats.teams["away"].poss / totalPoss) * 100 : 0;
        // Whole percentages with "n0" formatting.
        statsPanel.transform.Find("Stat1/HomeText").GetComponent<Text>().text = homePoss.ToString("n0") + " % ";
        statsPanel.transform.Find("Stat1/AwayText").GetComponent<Text>().text = awayPoss.ToString("n0") + " % ";
        // Bars are sized from the same percentages.
        updateStatsBarWidth(statsPanel.transform.Find("Stat1/StatBars").gameObject, homePoss, awayPoss);

        statsPanel.transform.Find("Stat2/HomeText").GetComponent<Text>().text = sm.matchStats.teams["home"].shot.ToString();
        statsPanel.transform.Find("Stat2/AwayText").GetComponent<Text>().text = sm.matchStats.teams["away"].shot.ToString();
        updateStatsBarWidth(statsPanel.transform.Find("Stat2/StatBars").gameObject, sm.matchStats.teams["home"].shot, sm.matchStats.teams["away"].shot);

        statsPanel.transform.Find("Stat3/HomeText").GetComponent<Text>().text = sm.matchStats.teams["home"].shotot.ToString();
        statsPanel.transform.Find("Stat3/AwayText").GetComponent<Text>().text = sm.matchStats.teams["away"].shotot.ToString();
        updateStatsBarWidth(statsPanel.transform.Find("Stat3/StatBars").gameObject, sm.matchStats.teams["home"].shotot, sm.matchStats.teams["away"].shotot);

        statsPanel.transform.Find("Stat4/HomeText").GetComponent<Text>().text = sm.matchStats.teams["home"].corner.ToString();
        statsPanel.transform.Find("Stat4/AwayText").GetComponent<Text>().text = sm.matchStats.teams["away"].corner.ToString();
        updateStatsBarWidth(statsPanel.transform.Find("Stat4/StatBars").gameObject, sm.matchStats.teams["home"].corner, sm.matchStats.teams["away"].corner);

        statsPanel.transform.Find("Stat5/HomeText").GetComponent<Text>().text = sm.matchStats.teams["home"].yc.ToString();
        statsPanel.transform.Find("Stat5/AwayText").GetComponent<Text>().text = sm.matchStats.teams["away"].yc.ToString();
        updateStatsBarWidth(statsPanel.transform.Find("Stat5/StatBars").gameObject, sm.matchStats.teams["home"].yc, sm.matchStats.teams["away"].yc);

        statsPanel.transform.Find("Stat6/HomeText").GetComponent<Text>().text = sm.matchStats.teams["home"].rc.ToString();
        statsPanel.transform.Find("Stat6/AwayText").GetComponent<Text>().text = sm.matchStats.teams["away"].rc.ToString();
        updateStatsBarWidth(statsPanel.transform.Find("Stat6/StatBars").gameObject, sm.matchStats.teams["home"].rc, sm.matchStats.teams["away"].rc);
    }

    /// <summary>
    /// Sets the game camera's orthographic size from the screen aspect and clears narrowScreen on
    /// wide screens.
    /// </summary>
    private void UpdateCameraZoom()
    {
        // Aspect here is width/height.
        float screenAspect = (float)Screen.width / (float)Screen.height;
        float minAspect = 16 / 9f; // 1.77777...
        float maxAspect = 4 / 3f; // 1.33333...
        // 16:9 gives 0 and 4:3 gives 1; wider screens go negative.
        float screenRatio = (screenAspect - minAspect) / (maxAspect - minAspect);
        // Size runs from 4.4 at 16:9 to 5.4 at 4:3. At 19.5:9 (2.167) the ratio is -0.875, the
        // size 3.525, and 0.389 above 16:9 clears narrowScreen.
        float cameraSize = 4.4f + (screenRatio * 1f);

        // The 0.3 margin over 16:9 decides narrowScreen.
        if (screenAspect - minAspect > 0.3f)
        {
            // change view to accommodate a widescreen
            narrowScreen = false;
        }
        // The game camera is found by path.
        Camera c = GameObject.Find("SceneManager/CameraAnchor/GameCamera").GetComponent<Camera>();
        c.orthographicSize = cameraSize;
    }
    
    /// <summary>
    /// Sizes the two bars in proportion to the values, each 5 px short of its share.
    /// </summary>
    private void updateStatsBarWidth(GameObject statBar, float homeValue, float awayValue)
    {
        RectTransform barHome = statBar.transform.Find("StatBarHome").GetComponent<RectTransform>();
        RectTransform barAway = statBar.transform.Find("StatBarAway").GetComponent<RectTransform>();
        // The full width of the bar container.
        float maxWidth = statBar.GetComponent<RectTransform>().rect.width;

        // With width 400 and values 6 and 2, the bars get 300 - 5 = 295 and 100 - 5 = 95.
        if (homeValue != 0 && awayValue != 0)
        {
            // Each bar gets its share of the width, less 5.
            barHome.sizeDelta = new Vector2(maxWidth * (homeValue / (homeValue + awayValue)) - 5, barHome.sizeDelta.y);
            barAway.sizeDelta = new Vector2(maxWidth * (awayValue / (homeValue + awayValue)) - 5, barAway.sizeDelta.y);
        }
        else if (homeValue == 0 && awayValue == 0)
        {
            // Both zero gives an even split.
            barHome.sizeDelta = new Vector2((maxWidth / 2) - 5, barHome.sizeDelta.y);
            barAway.sizeDelta = new Vector2((maxWidth / 2) - 5, barAway.sizeDelta.y);
        }
        else if (homeValue == 0)
        {
            // A zero on one side gives a 10/90 split, so the zero side still shows a sliver.
            barHome.sizeDelta = new Vector2((maxWidth * 0.1f) - 5, barHome.sizeDelta.y);
            barAway.sizeDelta = new Vector2((maxWidth * 0.9f) - 5, barAway.sizeDelta.y);
        }
        else if (awayValue == 0)
        {
            barHome.sizeDelta = new Vector2((maxWidth * 0.9f) - 5, barHome.sizeDelta.y);
            barAway.sizeDelta = new Vector2((maxWidth * 0.1f) - 5, barAway.sizeDelta.y);
        }
    }
    /// <summary>
    /// Moves to the next camera (wrapping), updates fog, saves the choice, enables it and returns
    /// to the pitch view.
    /// </summary>
    void NextCamera()
    {
        currentCam += 1;
        // Wraps back to the game camera after the last.
        if (currentCam >= cameras.Length)
        {
            currentCam = 0;
        }
        // Fog depends on the camera, so it is reset before drawing.
        SetFogDensity();
        // Saved so the next match starts with this camera.
        PlayerPrefs.SetInt("MatchCameraAngle", currentCam);
        DrawCurrentCam();
        // Changing camera always goes back to the pitch view.
        ChangeView(MatchView.Pitch);
    }
    /// <summary>
    /// Turns fog off when fogDensity is 0; otherwise camera 0 gets half the density and every other
    /// camera gets it in full.
    /// </summary>
    void SetFogDensity()
    {
        // Zero density disables fog entirely.
        if (fogDensity == 0)
        {
            RenderSettings.fog = false;
        }
        else
        {
            RenderSettings.fog = true;
            // The game camera gets half the density.
            if (currentCam == 0)
            {
                RenderSettings.fogDensity = fogDensity / 2;
            }
            else
            {
                 RenderSettings.fogDensity = fogDensity;
            }
        }
    }
    /// <summary>
    /// Enables only the game camera and points the overlay canvas at it, while the button label
    /// still shows currentCam.
    /// </summary>
    void ShowTopCam()
    {
        // Only camera 0 stays enabled.
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].enabled = (i == 0);
        }
        GameObject topPanel_ = topPanel;
        // The label still shows the chosen camera.
        topPanel_.transform.Find("CameraButton/Text").GetComponent<Text>().text = (currentCam + 1).ToString();
        // The canvas renders through the enabled camera.
        GameObject.Find("OverlayCanvasMatch").GetComponent<Canvas>().worldCamera = cameras[0];
    }
    /// <summary>
    /// Enables only currentCam, labels the button with its one-based number and points the overlay
    /// canvas at it.
    /// </summary>
    void DrawCurrentCam()
    {
        // Only the current camera stays enabled.
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].enabled = (i == currentCam);
        }
        GameObject topPanel_ = topPanel;
        topPanel_.transform.Find("CameraButton/Text").GetComponent<Text>().text = (currentCam + 1).ToString();
        GameObject.Find("OverlayCanvasMatch").GetComponent<Canvas>().worldCamera = cameras[currentCam];
    }

    /// <summary>
    /// Fills cameras from every active camera in the scene except IntroCamera: GameCamera goes in
    /// slot 0, and others go in the slot given by the last character of their name.
    /// </summary>
    void SetupMatchCameras()
    {
        // FindObjectsOfType returns active cameras only.
        Camera[] c = FindObjectsOfType<Camera>();
        // One slot fewer than the camera count leaves IntroCamera out, so exactly one IntroCamera
        // must be active.
        cameras = new Camera[c.Length - 1];

        int TOTAL_NUM_CAMERAS = 1;
        for (int i = 0; i < c.Length; i++)
        {
            // GameCamera is always slot 0.
            if (c[i].name == "GameCamera")
            {
                cameras[0] = c[i];
            }
            else if (c[i].name != "IntroCamera")
            {
                // "CinemaCamera2" goes to slot 2. Each other camera's name must end in a digit
                // below the array length, or int.Parse or the index throws.
                string num = c[i].name[c[i].name.Length - 1].ToString();
                // The digit from the name decides the slot.
                cameras[int.Parse(num)] = c[i];
                TOTAL_NUM_CAMERAS++;
            }
        }
    }
    /// <summary>
    /// Halves the last-5 possession bars to half the box width each, once layout has run.
    /// </summary>
    IEnumerator AdjustLast5PossesionForDesktop()
    {
        // Waits for the end of the frame so the box's rect width has been computed by layout.
        yield return new WaitForEndOfFrame();
        // Box width after layout.
        float boxWidth = GameObject.Find("OverlayCanvasMatch/MatchOverlay/Last5Possesion").GetComponent<RectTransform>().rect.width;
        RectTransform HomeRect = GameObject.Find("OverlayCanvasMatch/MatchOverlay/Last5Possesion/Home").GetComponent<RectTransform>();
        // Each bar gets half the box width.
        HomeRect.sizeDelta = new Vector2(boxWidth / 2f, HomeRect.sizeDelta.y);
        RectTransform AwayRect = GameObject.Find("OverlayCanvasMatch/MatchOverlay/Last5Possesion/Away").GetComponent<RectTransform>();
        AwayRect.sizeDelta = new Vector2(boxWidth / 2f, AwayRect.sizeDelta.y);
    }
}
