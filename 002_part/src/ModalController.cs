using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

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
            CloseModal(openModals[openModals.Count - 1]);
        }
    }

    private void CloseModal(GameObject modal)
    {
        openModals.Remove(modal);
        if (modal != null)
        {
            Destroy(modal);
        }
        modalPanelActive = openModals.Count > 0;
    }

    /// <summary>
    /// Instantiates Modals/name on top of the open modals, with its title and text translated.
    /// </summary>
    private GameObject OpenModal(string name, string titleKey, string textKey)
    {
        GameObject modal = Instantiate(Resources.Load<GameObject>("Modals/" + name), transform, false);
        openModals.Add(modal);
        modalPanelActive = true;

        modal.transform.Find("Title").GetComponent<Text>().text = Translation.GetText(titleKey);
        modal.transform.Find("Text").GetComponent<Text>().text = Translation.GetText(textKey);
        return modal;
    }

    private void SetModalButton(GameObject modal, string path, string textKey, UnityAction onClick)
    {
        Button button = modal.transform.Find(path).GetComponent<Button>();
        button.gameObject.SetActive(true);
        button.transform.Find("Text").GetComponent<Text>().text = Translation.GetText(textKey);
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(onClick);
    }

    public void CloseAllModals()
    {
        while (openModals.Count > 0)
        {
            CloseModal();
        }
        modalPanelActive = false;
    }

    /// <summary>
    /// The running version is older than the server requires: the only way on is the store page.
    /// </summary>
    public void showUpdateModal()
    {
        GameObject modal = OpenModal("UpdateModal", "update-required", "update-required-text");
        SetModalButton(modal, "UpdateBtn", "update", () =>
        {
            Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer
                ? Constants.APPLE_STORE_LINK
                : Constants.GOOGLE_PLAY_LINK_PREFIX + Application.identifier);
        });
    }

    /// <summary>
    /// Lists the server's name packs: Game.GetNamePackList fills BottomPanel from its reply, and a
    /// pick goes to Game.ChangeNamePack. From the settings, or offline (no list comes), the modal
    /// can be closed without a pick.
    /// </summary>
    public void ShowDataPackModal(bool fromSettings)
    {
        GameObject modal = OpenModal("DataPackModal", "datapack", "data-pack-choose");
        modal.transform.Find("BottomPanel/ScrollView/Content/Btn").gameObject.SetActive(false);
        modal.transform.Find("BottomPanel/NoDataPack").gameObject.SetActive(false);
        modal.transform.Find("BottomPanel/RandomPack").gameObject.SetActive(false);
        GameObject pleaseWait = modal.transform.Find("BottomPanel/PleaseWaitText").gameObject;
        pleaseWait.GetComponent<Text>().text = Translation.GetText("loading-please-wait");
        pleaseWait.SetActive(true);

        bool canClose = fromSettings || Game.ShowOffineText;
        modal.transform.Find("CloseBtn").gameObject.SetActive(canClose);
        if (canClose)
        {
            SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
        }

        Game.instance.GetNamePackList();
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

    /// <summary>
    /// The first time (no username stored) the modal can only be left with a valid name.
    /// </summary>
    public void ShowUsernameChangeModal(bool firstTime)
    {
        GameObject modal = OpenModal("UsernameModal", "choose-username", "username-rules");
        InputField input = modal.transform.Find("InputField").GetComponent<InputField>();
        input.text = firstTime ? string.Empty : PlayerPrefs.GetString(Constants.PLAYER_USERNAME_KEY);
        GameObject error = modal.transform.Find("ErrorText").gameObject;
        error.SetActive(false);

        SetModalButton(modal, "OkBtn", "ok", () =>
        {
            string username = input.text.Trim();
            if (username.Length < 3 || username.Length > 20)
            {
                error.GetComponent<Text>().text = Translation.GetText("username-invalid");
                error.SetActive(true);
                return;
            }
            UsernameChange.ChangeUsername(username, true);
            CloseModal(modal);
        });

        modal.transform.Find("CloseBtn").gameObject.SetActive(!firstTime);
        if (!firstTime)
        {
            SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
        }
    }
}
