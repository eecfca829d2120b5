using System;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public bool showTutorialOnNextContinue;

    private bool skipMatch;

    public void InitTutorial()
    {
        gameObject.SetActive(getEnableTutorial());
    }

    public bool getEnableTutorial()
    {
        return PlayerPrefs.GetInt(Constants.SHOW_TUTORIAL_KEY) == 1;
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
        if (!IsTutorialActive())
        {
            return false;
        }
        throw new NotImplementedException();
    }

    public void CompleteAction()
    {
        throw new NotImplementedException();
    }

    public bool isMatchDayTutorial()
    {
        throw new NotImplementedException();
    }

    public void GotoNextStage()
    {
        throw new NotImplementedException();
    }

    public bool getWaitForMatch()
    {
        throw new NotImplementedException();
    }

    public bool showPreMatchTutorial()
    {
        throw new NotImplementedException();
    }

    public void DrawCurrentStage()
    {
        throw new NotImplementedException();
    }

    public bool shouldHideHighlights()
    {
        throw new NotImplementedException();
    }

    public void DisableActiveHighlightImages()
    {
        throw new NotImplementedException();
    }
}
