using System;
using System.Collections.Generic;
using System.Linq;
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

    /// <summary>
    /// Sign-in failed: the game goes on offline, as a guest.
    /// </summary>
    public void ShowPlayOfflineModal()
    {
        Game.ShowOffineText = true;
        GameObject modal = OpenModal("PlayOfflineModal", "play-offline", "play-offline-text");
        SetModalButton(modal, "OkBtn", "ok", () => CloseModal(modal));
    }

    /// <summary>
    /// The season processing found a fault (Game.processEndOfSeasonErrorLogMessage): the user may
    /// send it to the server as an error report, as failed saves are reported, or close the modal.
    /// </summary>
    public void showSendErrorReportModal()
    {
        GameObject modal = OpenModal("ErrorReportModal", "error-report", "error-report-text");
        SetModalButton(modal, "SendBtn", "send-report", () =>
        {
            CloseModal(modal);
            Dictionary<string, string> form = new Dictionary<string, string>
            {
                { "action", "reportSaveError" },
                { "custid", PlayerPrefs.GetString(Constants.PREFS_SERVER_CID) },
                { "errormsg", Game.instance.processEndOfSeasonErrorLogMessage }
            };
            new AjaxRequest().Post(form, www => Helpers.ShowToast(Translation.GetText(Helpers.WebRequestSuccessful(www) ? "error-report-sent" : "dialog-error")));
        });
        SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
    }

    /// <summary>
    /// The save slots to load from (start menu) or save to (in a career); the cloud slots are added
    /// when the server's list comes.
    /// </summary>
    public void ShowSaveLoadModal(bool isLoading, bool showYesNoButtons)
    {
        GameObject modal = OpenModal("SaveLoadModal", isLoading ? "load-game" : "save-game", "save-load-text");
        SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
        modal.transform.Find("CloudSlots").gameObject.SetActive(false);
        modal.transform.Find("ConfirmPanel").gameObject.SetActive(false);

        SaveLoadScreen screen = modal.GetComponent<SaveLoadScreen>();
        screen.isLoading = isLoading;
        screen.showYesNoButtons = showYesNoButtons;
        screen.drawSaveSlots();

        if (!Game.ShowOffineText)
        {
            Save.GetAndDrawCloudSaveSlotMetadata();
        }
    }

    /// <summary>
    /// The username and the data pack (names of clubs and players); inside a career also saving to
    /// a slot and loading one.
    /// </summary>
    public void ShowSettingsModal()
    {
        GameObject modal = OpenModal("SettingsModal", "settings", "settings-text");
        bool inCareer = Game.GetCurrentUserClubID() != 0;
        SetModalButton(modal, "SaveBtn", "save-game", () => ShowSaveLoadModal(false, false));
        SetModalButton(modal, "LoadBtn", "load-game", () => ShowSaveLoadModal(true, false));
        modal.transform.Find("SaveBtn").gameObject.SetActive(inCareer);
        modal.transform.Find("LoadBtn").gameObject.SetActive(inCareer);
        SetModalButton(modal, "UsernameBtn", "change-username", () => ShowUsernameChangeModal(false));
        SetModalButton(modal, "DataPackBtn", "datapack", () => ShowDataPackModal(true));
        SetModalButton(modal, "BugReportBtn", "report-bug", ShowBugReportModal);
        SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
    }

    /// <summary>
    /// The user describes a fault; it goes to the help address, and the ticket id the server answers
    /// is sent with the current slot's save so that the fault can be looked at in that game.
    /// </summary>
    public void ShowBugReportModal()
    {
        GameObject modal = OpenModal("BugReportModal", "bug-report", "bug-report-text");
        InputField input = modal.transform.Find("InputField").GetComponent<InputField>();
        input.text = string.Empty;

        System.Collections.IEnumerator Send(string report)
        {
            WWWForm form = new WWWForm();
            form.AddField("action", "newticket");
            form.AddField("custid", PlayerPrefs.GetString(Constants.PREFS_SERVER_CID));
            form.AddField("version", Application.version);
            form.AddField("message", report);
            WWW www = new WWW(new Uri(Constants.SP_URL).GetLeftPart(UriPartial.Authority) + "/" + Constants.HELP_AJAX_URL, form);
            yield return www;
            if (!Helpers.WebRequestSuccessful(www))
            {
                Helpers.ShowToast(Translation.GetText("dialog-error"));
                yield break;
            }
            string filename = "SM2018_save_" + Save.currentSlot;
            if (ES2.Exists(filename))
            {
                Game.instance.upload.StartTicketFileUpload(filename, Save.currentSlot, SimpleJSON.JSON.Parse(www.text)["ticketid"].AsInt);
            }
            Helpers.ShowToast(Translation.GetText("bug-report-sent"));
        }

        SetModalButton(modal, "SendBtn", "send-report", () =>
        {
            string report = input.text.Trim();
            if (report.Length < Constants.MIN_BUG_REPORT_LENGTH)
            {
                Helpers.ShowToast(Translation.GetText("bug-report-too-short"));
                return;
            }
            CloseModal(modal);
            Game.instance.StartCoroutine(Send(report));
        });
        SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
    }

    /// <summary>
    /// After a sacking: three clubs of the played countries that the manager has not managed offer
    /// a job, clubs of no more than the old club's reputation while there are three such. Taking
    /// one moves the manager there (and the club's own manager out, as a new career does).
    /// </summary>
    public void showSackedJobOffersModal()
    {
        int oldClubID = Game.instance.ManagedProfile.CareerHistory.Where(c => c.Value.EndDate == DateTime.MinValue)
            .Select(c => c.Key).DefaultIfEmpty(0).Last();
        int reputation = Club.Exists(oldClubID) ? Club.GetReputation(oldClubID) : 100;

        List<int> candidates = Game.instance.g_ClubData.Keys
            .Where(c => !Game.instance.ManagedProfile.CareerHistory.ContainsKey(c) && Game.instance.ChosenCountries.Contains(Club.GetAssociationID(c)))
            .OrderBy(c => c).ToList();
        if (candidates.Count(c => Club.GetReputation(c) <= reputation) >= 3)
        {
            candidates = candidates.Where(c => Club.GetReputation(c) <= reputation).ToList();
        }
        List<int> offers = new List<int>();
        while (offers.Count < 3 && candidates.Count > 0)
        {
            int pick = Game.instance.Random.GetRand(candidates.Count - 1);
            offers.Add(candidates[pick]);
            candidates.RemoveAt(pick);
        }

        GameObject modal = OpenModal("JobOffersModal", "job-offers", "job-offers-text");
        Transform list = modal.transform.Find("List");
        UIRows.HideRows(list);
        for (int i = 0; i < offers.Count; i++)
        {
            int id = offers[i];
            Transform row = UIRows.ShowRow(list, "Offer" + i);
            UIRows.SetText(row, "League", LeagueData.GetName(Club.GetLeagueDataId(id)));
            UIRows.SetButton(row, Club.GetName(id), () =>
            {
                int existingManagerID = Club.GetManagerID(id);
                Game.instance.g_ManagerData[0].ClubID = id;
                if (existingManagerID > 0)
                {
                    Game.MoveManager(existingManagerID, 0);
                }
                Game.instance.TakeJobOffer(id, oldClubID);
            });
        }
    }

    /// <summary>
    /// The offer product with what it gives, its store price and when the offer ends (a day after
    /// the server's offer date); Buy pays for it through the store, and the modal closes.
    /// </summary>
    public void showLimitedTimeOffer(DateTime offerDate)
    {
        GameObject modal = OpenModal("LimitedOfferModal", "limited-time-offer", "limited-time-offer-text");
        string price = Shop.GetProductPrice(Constants.PRODUCT_ID_BUNDLE_1_0);
        modal.transform.Find("Product").GetComponent<Text>().text = ShopScreen.GetProductText(Constants.PRODUCT_ID_BUNDLE_1_0);
        modal.transform.Find("Price").GetComponent<Text>().text = price != string.Empty ? price : Translation.GetText("price-unavailable");
        modal.transform.Find("Ends").GetComponent<Text>().text = Translation.GetText("offer-ends") + " " + offerDate.AddDays(1).ToString("ddd dd MMM HH:mm");
        SetModalButton(modal, "BuyBtn", "buy", () =>
        {
            CloseModal(modal);
            Shop.BuyProduct(Constants.PRODUCT_ID_BUNDLE_1_0, null);
        });
        SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
    }

    public void ShowPlayerProfileModal(int playerID)
    {
        ShowPlayerProfile("PlayerProfileModal", false, playerID);
    }

    /// <summary>
    /// The profile modal or card of the player, drawn by its PlayerProfileScreen for the user's
    /// club; it closes with its Close button.
    /// </summary>
    private void ShowPlayerProfile(string name, bool isCard, int playerID)
    {
        GameObject modal = Instantiate(Resources.Load<GameObject>("Modals/" + name), transform, false);
        openModals.Add(modal);
        modalPanelActive = true;
        modal.GetComponent<PlayerProfileScreen>().InitPlayerProfileScreenCard(isCard, playerID, Game.GetCurrentUserClubID());
        SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
        if (!isCard)
        {
            SetModalButton(modal, "CompareBtn", "compare", () =>
            {
                CloseModal(modal);
                PlayerCompareScreen.ChoosePlayer(playerID);
            });
        }
    }

    public void ShowPlayerProfileModalCard(int playerID)
    {
        ShowPlayerProfile("PlayerProfileModalCard", true, playerID);
    }

    /// <summary>
    /// The fee of the user's transfer bid for the player, in whole pounds (his value to begin
    /// with); OK sends the bid and runs onSent.
    /// </summary>
    public void ShowTransferBidModal(int playerID, UnityAction onSent)
    {
        GameObject modal = OpenModal("TransferBidModal", "make-bid", "bid-fee-text");
        modal.transform.Find("Text").GetComponent<Text>().text = Player.GetName(playerID) + " (" + Helpers.GetValueText(Player.GetValue(playerID), true) + "): " + Translation.GetText("bid-fee-text");
        InputField input = modal.transform.Find("InputField").GetComponent<InputField>();
        input.text = Player.GetValue(playerID).ToString();
        GameObject error = modal.transform.Find("ErrorText").gameObject;
        error.SetActive(false);
        SetModalButton(modal, "OkBtn", "make-bid", () =>
        {
            long fee;
            if (!long.TryParse(input.text.Trim().Replace(",", string.Empty), out fee) || fee <= 0)
            {
                error.GetComponent<Text>().text = Translation.GetText("bid-invalid");
                error.SetActive(true);
                return;
            }
            CloseModal(modal);
            if (Transfers.MakeBid(playerID, fee))
            {
                Helpers.ShowToast(Translation.GetText("bid-sent"));
                onSent();
            }
        });
        SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
    }

    /// <summary>
    /// A question with the confirming button (which runs onConfirm) and Cancel, which closes it.
    /// </summary>
    public void ShowConfirmModal(string title, string text, UnityAction onConfirm, string confirmText)
    {
        GameObject modal = OpenModal("ConfirmModal", title, text);
        SetModalButton(modal, "ConfirmBtn", confirmText, onConfirm);
        SetModalButton(modal, "CancelBtn", "cancel", () => CloseModal(modal));
    }

    /// <summary>
    /// A short notice of the manager points just earned and why; it goes by itself.
    /// </summary>
    public void showXPToast(string reason, int managerPoints)
    {
        GameObject toast = Instantiate(Resources.Load<GameObject>("Modals/XPToast"), transform, false);
        toast.transform.Find("Text").GetComponent<Text>().text = reason + "+" + managerPoints + " " + Translation.GetText("xp");
        Destroy(toast, 3f);
    }

    public void ShowPlayerPosModal()
    {
        GameObject modal = OpenListModal("PlayerPosModal", "position");
        AddListOption(modal, "Any", Translation.GetText("any"), () => ClubSearchScreen.SetPositionToSearch(0, Translation.GetText("any")));
        foreach (int position in Constants.GetAllPlayerPositions())
        {
            int pos = position;
            string name = Helpers.GetPlayerPositionString(pos);
            AddListOption(modal, name, name, () => ClubSearchScreen.SetPositionToSearch(pos, name));
        }
    }

    /// <summary>
    /// A modal whose List holds one button per choice; a choice closes it before its action runs.
    /// </summary>
    private GameObject OpenListModal(string name, string titleKey)
    {
        GameObject modal = OpenModal(name, titleKey, "choose-one");
        UIRows.HideRows(modal.transform.Find("List"));
        SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
        return modal;
    }

    private void AddListOption(GameObject modal, string rowName, string label, UnityAction onPick)
    {
        UIRows.SetButton(UIRows.ShowRow(modal.transform.Find("List"), rowName), label, () =>
        {
            CloseModal(modal);
            onPick();
        });
    }

    /// <summary>
    /// A role is a group of positions; its id is their position mask.
    /// </summary>
    public void ShowPlayerRolesModal()
    {
        GameObject modal = OpenListModal("PlayerRolesModal", "role");
        AddListOption(modal, "Any", Translation.GetText("any"), () => ClubSearchScreen.SetRoleToSearch(0, Translation.GetText("any")));
        foreach (KeyValuePair<string, int> role in playerRoles)
        {
            KeyValuePair<string, int> r = role;
            AddListOption(modal, r.Key, Translation.GetText(r.Key), () => ClubSearchScreen.SetRoleToSearch(r.Value, Translation.GetText(r.Key)));
        }
    }

    private static readonly Dictionary<string, int> playerRoles = new Dictionary<string, int>
    {
        { "goalkeeper", 0x1 },
        { "defender", 0xE },
        { "defensive-midfielder", 0x70 },
        { "midfielder", 0x380 },
        { "attacking-midfielder", 0x1C00 },
        { "forward", 0xE000 }
    };

    /// <summary>
    /// The nationalities of the players in the game, by name.
    /// </summary>
    public void ShowPlayerNatModal()
    {
        GameObject modal = OpenListModal("PlayerNatModal", "nationality");
        AddListOption(modal, "Any", Translation.GetText("any"), () => ClubSearchScreen.SetNatToSearch(0, Translation.GetText("any")));
        HashSet<int> nationalities = new HashSet<int>(Game.instance.g_PlayerData.Values.Select(p => p.CountryDataID));
        foreach (int countryID in nationalities.Where(c => Game.instance.g_CountryData.ContainsKey(c)).OrderBy(c => CountryData.GetName(c)))
        {
            int id = countryID;
            AddListOption(modal, "Country" + id, CountryData.GetName(id), () => ClubSearchScreen.SetNatToSearch(id, CountryData.GetName(id)));
        }
    }

    /// <summary>
    /// The countries whose clubs are played (the ones with leagues), by name.
    /// </summary>
    public void ShowCountryModal()
    {
        GameObject modal = OpenListModal("CountryModal", "country");
        foreach (int countryID in Game.instance.g_LeagueData.Values.Select(l => (int)l.AssociationID).Distinct().OrderBy(c => CountryData.GetName(c)))
        {
            int id = countryID;
            AddListOption(modal, "Country" + id, CountryData.GetName(id), () => ClubSearchScreen.SetCountryToSearch(id, CountryData.GetName(id)));
        }
    }

    /// <summary>
    /// A league also becomes the one whose clubs the clubs modal lists.
    /// </summary>
    public void ShowLeaguesModal(Dictionary<int, LeagueData> leagues)
    {
        GameObject modal = OpenListModal("LeaguesModal", "league");
        foreach (LeagueData league in leagues.Values.ToList())
        {
            LeagueData l = league;
            AddListOption(modal, "League" + l.LeagueID, l.Name, () =>
            {
                ClubSearchScreen.SetLeagueIdToSearch(l.LeagueID, l.Name);
                ClubSearchScreen.PopulateClubs(l);
                ClubSearchScreen.clubID = 0;
            });
        }
    }

    public void ShowClubsModal(Dictionary<int, Club> clubs)
    {
        GameObject modal = OpenListModal("ClubsModal", "club");
        AddListOption(modal, "Any", Translation.GetText("any"), () => ClubSearchScreen.SetClubIdToSearch(0, Translation.GetText("any")));
        foreach (int clubID in clubs.Keys.OrderBy(c => Club.GetName(c)).ToList())
        {
            int id = clubID;
            AddListOption(modal, "Club" + id, Club.GetName(id), () => ClubSearchScreen.SetClubIdToSearch(id, Club.GetName(id)));
        }
    }

    public void ShowPlayerRatingModal(int minRating, int maxRating)
    {
        ShowRangeModal("PlayerRatingModal", "rating", new[] { 60, 65, 70, 75, 80, 85, 90, 95, 99 }, minRating, maxRating,
            v => v.ToString(), ClubSearchScreen.SetRatingToSearch);
    }

    /// <summary>
    /// A minimum and a maximum picked from values (Min/Value{v} and Max/Value{v}, the chosen ones
    /// marked Selected); a maximum below the minimum moves up to it. OK hands both on.
    /// </summary>
    private void ShowRangeModal(string name, string titleKey, int[] values, int min, int max, Func<int, string> label, Action<int, int> onOk)
    {
        GameObject modal = OpenModal(name, titleKey, "choose-range");
        int[] range = { Closest(values, min), Closest(values, max) };
        Action refresh = null;
        refresh = () =>
        {
            for (int side = 0; side < 2; side++)
            {
                Transform list = modal.transform.Find(side == 0 ? "Min" : "Max");
                UIRows.SetText(list, "Label", Translation.GetText(side == 0 ? "minimum" : "maximum"));
                foreach (int value in values)
                {
                    int v = value;
                    int s = side;
                    Transform button = list.Find("Value" + v);
                    UIRows.SetButton(button, label(v), () =>
                    {
                        range[s] = v;
                        if (range[1] < range[0])
                        {
                            range[1 - s] = v;
                        }
                        refresh();
                    });
                    button.Find("Selected").gameObject.SetActive(range[side] == v);
                }
            }
        };
        refresh();
        SetModalButton(modal, "OkBtn", "ok", () =>
        {
            CloseModal(modal);
            onOk(range[0], range[1]);
        });
        SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
    }

    private static int Closest(int[] values, int value)
    {
        return values.OrderBy(v => Math.Abs((long)v - value)).First();
    }

    public void ShowPlayerAgeModal(int minAge, int maxAge)
    {
        ShowRangeModal("PlayerAgeModal", "Squad-Age", new[] { 15, 18, 21, 24, 27, 30, 33, 35 }, minAge, maxAge,
            v => v == 35 ? "35+" : v.ToString(), ClubSearchScreen.SetAgeToSearch);
    }

    public void ShowTransferStatusModal()
    {
        GameObject modal = OpenListModal("TransferStatusModal", "transfer-status");
        string[] statuses = { "any", "not-listed", "transfer-listed", "loan-listed", "free-agent" };
        for (int i = 0; i < statuses.Length; i++)
        {
            int status = i;
            AddListOption(modal, "Status" + i, Translation.GetText(statuses[i]), () => ClubSearchScreen.SetTransferStatusToSearch(status));
        }
    }

    /// <summary>
    /// The search keeps values in thousands (its open top is 99999); the modal deals in money.
    /// </summary>
    public void ShowPlayerValueModal(int minValue, int maxValue)
    {
        ShowRangeModal("PlayerValueModal", "Squad-Value", new[] { 0, 100000, 250000, 500000, 1000000, 2500000, 5000000, 10000000, 25000000, 50000000, 99999000 },
            minValue * 1000, maxValue * 1000, v => v == 99999000 ? Translation.GetText("any") : Helpers.GetValueText(v, true), ClubSearchScreen.SetValueToSearch);
    }

    /// <summary>
    /// The new manager level and its reward (club points, and cash where the level gives it);
    /// the club points can be spent from here on the facilities.
    /// </summary>
    public void ShowLevelUpModal(int managerLevel)
    {
        GameObject modal = OpenModal("LevelUpModal", "level-up", "level-up-text");
        modal.transform.Find("Level").GetComponent<Text>().text = Translation.GetText("level") + " " + managerLevel;
        ManagerLevelReward reward;
        string rewardText = string.Empty;
        if (Constants.CONST_MANAGER_LEVEL_REWARDS.TryGetValue(managerLevel, out reward))
        {
            rewardText = "+" + reward.ClubPoints + " " + Translation.GetText("club-points");
            int cash = Helpers.GetManagerLevelCashReward(managerLevel, Club.GetClubsLeagueReputation(Game.GetCurrentUserClubID()));
            if (cash > 0)
            {
                rewardText += ", +" + Helpers.GetValueText(cash, true);
            }
        }
        modal.transform.Find("Reward").GetComponent<Text>().text = rewardText;
        SetModalButton(modal, "SpendBtn", "spend-club-points", () =>
        {
            CloseModal(modal);
            UI.GetInstance().ChangeScreen(UIScreens.FacilitiesMenu);
        });
        SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
    }

    /// <summary>
    /// An inbox message in full: its headline, date and body.
    /// </summary>
    public void ShowInboxMessageModal(Message message)
    {
        GameObject modal = OpenModal("InboxMessageModal", "inbox", string.Empty);
        modal.transform.Find("Title").GetComponent<Text>().text = Helpers.RemoveLinkText(message.Text);
        modal.transform.Find("Date").GetComponent<Text>().text = message.Date.ToString("ddd dd MMM yyyy HH:mm");
        modal.transform.Find("Text").GetComponent<Text>().text = Helpers.RemoveLinkText(message.FullText);
        for (int i = 0; message.questions != null && i < message.questions.Count; i++)
        {
            QuestionDetails answer = message.questions[i];
            UIRows.SetButton(modal.transform.Find("Answers/Answer" + i), answer.text, () =>
            {
                CloseModal(modal);
                InboxScreen.Answer(message, answer);
            });
        }
        InboxScreen.DrawInfoBox(modal.transform.Find("InfoBox"), message);
        SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
    }

    /// <summary>
    /// The star panel of RateAppManager (Stars/Star{n}/White and Gold, n from 1), unless the
    /// player has rated or asked not to be asked again. Its own Start wires the buttons.
    /// </summary>
    public void ShowRateAppModal()
    {
        if (PlayerPrefs.GetInt(Constants.RATE_DONT_SHOW_STATUS_KEY) == 1)
        {
            return;
        }
        GameObject modal = Instantiate(Resources.Load<GameObject>("Modals/RateAppModal"), transform, false);
        openModals.Add(modal);
        modalPanelActive = true;
        RateAppManager rateApp = modal.GetComponent<RateAppManager>();
        rateApp.whiteStars = new GameObject[5];
        rateApp.goldStars = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            rateApp.whiteStars[i] = modal.transform.Find("Stars/Star" + (i + 1) + "/White").gameObject;
            rateApp.goldStars[i] = modal.transform.Find("Stars/Star" + (i + 1) + "/Gold").gameObject;
        }
    }

    /// <summary>
    /// Sends the scout on a country report: the countries his network reaches, the positions, what
    /// the players are for, and attributes once the network allows them; the duration follows the
    /// choice. Start begins the report (which closes the modal) or tells what is not allowed.
    /// </summary>
    public void ShowAssignScoutModal(int scoutId)
    {
        GameObject modal = OpenModal("AssignScoutModal", "scout-assign-title", "scout-assign-text");
        modal.transform.Find("Text").GetComponent<Text>().text = Game.instance.g_Scouts[scoutId].GetName() + ": " + Translation.GetText("scout-assign-text");
        List<int> countries = new List<int>();
        List<int> positions = new List<int>();
        List<int> attributes = new List<int>();
        bool[] scoutFor = new bool[3];
        Text duration = modal.transform.Find("Duration").GetComponent<Text>();
        UnityAction updateDuration = () =>
        {
            float days = Scout.GetTotalAssignmentDuration(scoutId, countries, ScoutAssignmentTypes.Country);
            duration.text = Translation.GetText("duration") + ": " + Mathf.CeilToInt(days) + " " + Translation.GetText("days");
        };
        Action<string, string, string, UnityAction<bool>> addToggle = (group, rowName, label, onChange) =>
        {
            Transform row = UIRows.ShowRow(modal.transform.Find(group), rowName);
            UIRows.SetText(row, "Label", label);
            Toggle toggle = row.GetComponent<Toggle>();
            toggle.onValueChanged.RemoveAllListeners();
            toggle.isOn = false;
            toggle.onValueChanged.AddListener(onChange);
            toggle.onValueChanged.AddListener(on => updateDuration());
        };

        foreach (int countryId in Scout.GetAvailableSearchCountries())
        {
            int id = countryId;
            addToggle("Countries", "Country" + id, CountryData.GetName(id), on => { if (on) countries.Add(id); else countries.Remove(id); });
        }
        for (int position = 0; position < 16; position++)
        {
            int pos = position;
            addToggle("Positions", "Pos" + pos, Helpers.GetPlayerPositionString(1 << pos), on => { if (on) positions.Add(pos); else positions.Remove(pos); });
        }
        string[] scoutForKeys = { "scout-for-starting-lineup", "scout-for-squad", "scout-for-youth-team" };
        for (int i = 0; i < scoutForKeys.Length; i++)
        {
            int what = i;
            addToggle("ScoutFor", "For" + what, Translation.GetText(scoutForKeys[what]), on => scoutFor[what] = on);
        }
        modal.transform.Find("Attributes").gameObject.SetActive(Scout.GetMaxAttributes() > 0);
        if (Scout.GetMaxAttributes() > 0)
        {
            foreach (Player.ATTRIBUTE_NAMES attribute in new[] { Player.ATTRIBUTE_NAMES.DEFENCE, Player.ATTRIBUTE_NAMES.ATTACK })
            {
                int a = (int)attribute;
                addToggle("Attributes", "Attr" + a, Translation.GetText(attribute.ToString().ToLower()), on => { if (on) attributes.Add(a); else attributes.Remove(a); });
            }
        }
        updateDuration();

        SetModalButton(modal, "StartBtn", "scout-start", () =>
        {
            if (!Scouting.CreateScoutCountryReport(scoutId, countries, scoutFor, positions, attributes))
            {
                Helpers.ShowToast(Translation.TemplateReplace(Translation.GetText("scout-assignment-invalid"), new Dictionary<string, string> {
                    { "Positions", Scout.GetMaxPositions().ToString() }, { "Attributes", Scout.GetMaxAttributes().ToString() } }));
            }
        });
        SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
    }

    /// <summary>
    /// A completed country report: what it covered, and the players found with the rating and
    /// potential the scout judged them at; a row opens the player's profile.
    /// </summary>
    public void ShowScoutReportModal(string searchId)
    {
        ScoutSearch ss = Scouting.GetScoutSearchById(searchId);
        GameObject modal = OpenModal("ScoutAssignmentsModal", "scout-report", "scout-report");
        string scout = Game.instance.g_Scouts.ContainsKey(ss.staffid) ? Game.instance.g_Scouts[ss.staffid].GetName() + ", " : string.Empty;
        modal.transform.Find("Text").GetComponent<Text>().text = ScoutScreen.GetReportTitle(ss) + " (" + scout + ss.dateend.ToString("dd MMM yyyy", System.Globalization.CultureInfo.InvariantCulture) + ")";

        Transform list = modal.transform.Find("Players");
        UIRows.HideRows(list);
        modal.transform.Find("NoPlayers").gameObject.SetActive(ss.results.Count == 0);
        if (ss.results.Count == 0)
        {
            UIRows.SetText(modal.transform, "NoPlayers", Translation.GetText("no-players"));
        }
        foreach (ScoutSearchPlayer ssp in ss.results)
        {
            int id = ssp.playerid;
            Transform row = UIRows.ShowRow(list, "Player" + id);
            UIRows.SetText(row, "Pos", Helpers.GetPlayerPositionString(Player.GetPosition(id, true)));
            UIRows.SetText(row, "Name", Player.GetName(id));
            UIRows.SetText(row, "Age", Player.GetAge(id).ToString());
            UIRows.SetText(row, "Club", Club.GetName(Player.GetClubID(id)));
            UIRows.SetText(row, "Rating", Translation.GetText("rating") + " " + ssp.rating);
            UIRows.SetText(row, "Potential", Translation.GetText("potential") + " " + ssp.potential);
            UIRows.SetButton(row, null, () => ShowPlayerProfileModal(id));
        }
        SetModalButton(modal, "CloseBtn", "close", () => CloseModal(modal));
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
