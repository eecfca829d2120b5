/*
 * Steps through a fixed table of stages, using the stage index stored in PlayerPrefs as the single
 * source of progress. Each stage shows its text and may light one highlight, hide Next until
 * CompleteAction, or hold the tutorial until the next match. Callers query IsWaitingForAction,
 * showPreMatchTutorial and isMatchDayTutorial, then call GotoNextStage or DrawCurrentStage.
 * FinishTutorial moves the stage past the end and clears the show flag, so getEnableTutorial stays
 * false afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The new-career tutorial: a panel of stages on the overlay canvas (and one in the match scene).
/// The stage reached is kept in the prefs, so the game's and the match scene's objects share it.
/// </summary>
public class Tutorial : MonoBehaviour
{
    private const string TUTORIAL_STAGE_KEY = "tutorialstage";

    /// <summary>
    /// waitForAction hides Next so that only CompleteAction advances, waitForMatch hides the panel
    /// until the next match, and matchDay marks the stage drawn during the match.
    /// </summary>
    private class Stage
    {
        public string text;
        public string highlight;
        public bool waitForAction;
        public bool waitForMatch;
        public bool matchDay;
    }

    /// <summary>
    /// Array order is stage order. isMatchDayTutorial looks one entry ahead, so the pre-match stage
    /// must sit directly before the match-day stage.
    /// </summary>
    private static readonly Stage[] stages =
    {
        new Stage { text = "tutorial-welcome" },
        new Stage { text = "tutorial-top-bar", highlight = "TopBar" },
        new Stage { text = "tutorial-side-bar", highlight = "SideBar" },
        new Stage { text = "tutorial-tactics", waitForAction = true },
        new Stage { text = "tutorial-continue", highlight = "ContinueBtn" },
        new Stage { text = "tutorial-pre-match", waitForMatch = true },
        new Stage { text = "tutorial-match-day", matchDay = true }
    };

    /// <summary>
    /// Set when a waitForMatch stage is reached or resumed; cleared when Next is pressed on the
    /// stage before the match-day stage.
    /// </summary>
    public bool showTutorialOnNextContinue;

    /// <summary>
    /// While true, showPreMatchTutorial returns false even if a stage is waiting for the match.
    /// </summary>
    private bool skipMatch;

    public static void ResetStage()
    {
        PlayerPrefs.SetInt(TUTORIAL_STAGE_KEY, 0);
    }

    private static int CurrentStage
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts at the first
        // stage.
        get { return PlayerPrefs.GetInt(TUTORIAL_STAGE_KEY); }
        set { PlayerPrefs.SetInt(TUTORIAL_STAGE_KEY, value); }
    }

    public void InitTutorial()
    {
        // The whole object is active only while the tutorial is enabled; the panel stays hidden
        // until DrawCurrentStage.
        gameObject.SetActive(getEnableTutorial());
        transform.Find("Panel").gameObject.SetActive(false);
        // A game resumed at the pre-match stage waits for the next Continue instead of drawing a
        // panel now.
        showTutorialOnNextContinue = getEnableTutorial() && getWaitForMatch();
    }

    public bool getEnableTutorial()
    {
        // The tutorial needs both the show flag set to 1 and a stage index still inside the table.
        return PlayerPrefs.GetInt(Constants.SHOW_TUTORIAL_KEY) == 1 && CurrentStage < stages.Length;
    }

    public bool IsTutorialActive()
    {
        return getEnableTutorial() && gameObject.activeSelf;
    }

    public void setSkipMatch(bool skip)
    {
        skipMatch = skip;
    }

    public bool IsWaitingForAction()
    {
        // The stage index is read only after IsTutorialActive has confirmed it is in range.
        return IsTutorialActive() && stages[CurrentStage].waitForAction && transform.Find("Panel").gameObject.activeSelf;
    }

    public void CompleteAction()
    {
        if (IsWaitingForAction())
        {
            GotoNextStage();
        }
    }

    /// <summary>
    /// True when the match about to be played is the one the tutorial's match-day stage explains.
    /// </summary>
    public bool isMatchDayTutorial()
    {
        // At the pre-match stage (index 5), next is 6, which is the match-day stage, so this
        // returns true; at the last stage, next equals the table length and this returns false.
        int next = CurrentStage + 1;
        return next < stages.Length && stages[next].matchDay;
    }

    public void GotoNextStage()
    {
        // Leaving the match-day stage clears the match scene's tutorialShown flag, if a match
        // scene object exists.
        if (stages[CurrentStage].matchDay)
        {
            SeController match = FindObjectOfType<SeController>();
            if (match != null)
            {
                match.tutorialShown = false;
            }
        }

        // The setter writes the new index to PlayerPrefs straight away, so the match scene's
        // objects see it.
        CurrentStage++;
        if (CurrentStage >= stages.Length)
        {
            FinishTutorial();
            return;
        }

        // A stage that waits for the match gets no panel now; it is drawn later, when
        // showTutorialOnNextContinue is acted on.
        if (getWaitForMatch())
        {
            transform.Find("Panel").gameObject.SetActive(false);
            showTutorialOnNextContinue = true;
        }
        else
        {
            DrawCurrentStage();
        }
    }

    public bool getWaitForMatch()
    {
        return CurrentStage < stages.Length && stages[CurrentStage].waitForMatch;
    }

    public bool showPreMatchTutorial()
    {
        return showTutorialOnNextContinue && !skipMatch;
    }

    public void DrawCurrentStage()
    {
        // When the tutorial is finished or switched off, drawing only deactivates the object.
        if (!getEnableTutorial())
        {
            gameObject.SetActive(false);
            return;
        }

        Stage stage = stages[CurrentStage];
        gameObject.SetActive(true);

        GameObject panel = transform.Find("Panel").gameObject;
        panel.SetActive(true);
        // Shows the 1-based stage number; for example, stage index 3 shows "4 / 7".
        panel.transform.Find("Stage").GetComponent<Text>().text = (CurrentStage + 1) + " / " + stages.Length;
        panel.transform.Find("Text").GetComponent<Text>().text = Translation.GetText(stage.text);

        Button nextBtn = panel.transform.Find("NextBtn").GetComponent<Button>();
        // On stages that wait for an action Next is hidden, so only CompleteAction can advance
        // them.
        nextBtn.gameObject.SetActive(!stage.waitForAction);
        nextBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("next");
        // Listeners are replaced rather than added, so redrawing a stage never stacks handlers.
        nextBtn.onClick.RemoveAllListeners();
        nextBtn.onClick.AddListener(OnNextClicked);

        Button skipBtn = panel.transform.Find("SkipBtn").GetComponent<Button>();
        skipBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("skip-tutorial");
        skipBtn.onClick.RemoveAllListeners();
        skipBtn.onClick.AddListener(FinishTutorial);

        // Every highlight is turned off first, so only the current stage's highlight (if it has
        // one) ends up on.
        DisableActiveHighlightImages();
        if (stage.highlight != null)
        {
            transform.Find("Highlights/" + stage.highlight).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// A stage's highlight stays on after its panel is closed (Continue keeps glowing while the
    /// tutorial waits for the match) until a day passes without the next stage being drawn.
    /// </summary>
    public bool shouldHideHighlights()
    {
        // Returns true only while a waitForMatch stage is current and at least one highlight child
        // is still active.
        if (!getWaitForMatch())
        {
            return false;
        }
        foreach (Transform highlight in transform.Find("Highlights"))
        {
            if (highlight.gameObject.activeSelf)
            {
                return true;
            }
        }
        return false;
    }

    public void DisableActiveHighlightImages()
    {
        foreach (Transform highlight in transform.Find("Highlights"))
        {
            highlight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The stage before the match-day one only closes its panel: the match scene moves on to the
    /// match-day stage when the match starts.
    /// </summary>
    private void OnNextClicked()
    {
        // Closing the panel this way does not change the stored stage; clearing
        // showTutorialOnNextContinue makes showPreMatchTutorial return false.
        if (isMatchDayTutorial())
        {
            transform.Find("Panel").gameObject.SetActive(false);
            showTutorialOnNextContinue = false;
            return;
        }
        GotoNextStage();
    }

    private void FinishTutorial()
    {
        // Moving the stage past the end keeps getEnableTutorial false even if the show flag is set
        // again, until ResetStage.
        CurrentStage = stages.Length;
        PlayerPrefs.SetInt(Constants.SHOW_TUTORIAL_KEY, 0);
        // Records in the prefs that the tutorial was completed, whether it ended by the last Next
        // or by Skip.
        PlayerPrefs.SetInt(Constants.PREFS_ANALYTICS_TUTORIAL_COMPLETE, 1);

        SeController match = FindObjectOfType<SeController>();
        if (match != null)
        {
            match.tutorialShown = false;
        }

        DisableActiveHighlightImages();
        gameObject.SetActive(false);
    }
}
