using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ModalController : MonoBehaviour
{
    private static ModalController instance;

    public bool modalPanelActive = false;

    private List<GameObject> openModals = new List<GameObject>();

    /// <summary>
    /// The controller is the overlay element UI creates under OverlayCanvas.
    /// </summary>
    public static ModalController Instance()
    {
        if (instance == null)
        {
            UI.GetInstance().CheckForOverlayElement(Constants.OverlayElement.MODAL_CONTROLLER);
            instance = GameObject.Find("OverlayCanvas/ModalController").GetComponent<ModalController>();
        }
        return instance;
    }

    public bool IsSaveLoadModalActive()
    {
        return SaveLoadScreen.instance != null && SaveLoadScreen.instance.gameObject.activeInHierarchy;
    }

    public void CloseModal()
    {
        if (openModals.Count > 0)
        {
            GameObject modal = openModals[openModals.Count - 1];
            openModals.RemoveAt(openModals.Count - 1);
            if (modal != null)
            {
                Destroy(modal);
            }
        }
        modalPanelActive = openModals.Count > 0;
    }

    public void CloseAllModals()
    {
        while (openModals.Count > 0)
        {
            CloseModal();
        }
        modalPanelActive = false;
    }

    public void showUpdateModal()
    {
        throw new NotImplementedException();
    }

    public void ShowDataPackModal(bool fromSettings)
    {
        throw new NotImplementedException();
    }

    public void ShowPlayOfflineModal()
    {
        throw new NotImplementedException();
    }

    public void showSendErrorReportModal()
    {
        throw new NotImplementedException();
    }

    public void ShowSaveLoadModal(bool isLoading, bool showYesNoButtons)
    {
        throw new NotImplementedException();
    }

    public void ShowSettingsModal()
    {
        throw new NotImplementedException();
    }

    public void showSackedJobOffersModal()
    {
        throw new NotImplementedException();
    }

    public void showLimitedTimeOffer(DateTime offerDate)
    {
        throw new NotImplementedException();
    }

    public void ShowPlayerProfileModal(int playerID)
    {
        throw new NotImplementedException();
    }

    public void ShowPlayerProfileModalCard(int playerID)
    {
        throw new NotImplementedException();
    }

    public void ShowConfirmModal(string title, string text, UnityAction onConfirm, string confirmText)
    {
        throw new NotImplementedException();
    }

    public void showXPToast(string reason, int managerPoints)
    {
        throw new NotImplementedException();
    }

    public void ShowPlayerPosModal()
    {
        throw new NotImplementedException();
    }

    public void ShowPlayerRolesModal()
    {
        throw new NotImplementedException();
    }

    public void ShowPlayerNatModal()
    {
        throw new NotImplementedException();
    }

    public void ShowCountryModal()
    {
        throw new NotImplementedException();
    }

    public void ShowLeaguesModal(Dictionary<int, LeagueData> leagues)
    {
        throw new NotImplementedException();
    }

    public void ShowClubsModal(Dictionary<int, Club> clubs)
    {
        throw new NotImplementedException();
    }

    public void ShowPlayerRatingModal(int minRating, int maxRating)
    {
        throw new NotImplementedException();
    }

    public void ShowPlayerAgeModal(int minAge, int maxAge)
    {
        throw new NotImplementedException();
    }

    public void ShowTransferStatusModal()
    {
        throw new NotImplementedException();
    }

    public void ShowPlayerValueModal(int minValue, int maxValue)
    {
        throw new NotImplementedException();
    }

    public void ShowLevelUpModal(int managerLevel)
    {
        throw new NotImplementedException();
    }

    public void ShowRateAppModal()
    {
        throw new NotImplementedException();
    }

    public void ShowUsernameChangeModal(bool firstTime)
    {
        throw new NotImplementedException();
    }
}
