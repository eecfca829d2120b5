/*
 * Fills the save/load modal from two sources: local slot metadata, read from Save on each draw,
 * and cloud metadata, passed in by the caller and kept in cloudSlots. The slot count for both
 * lists comes from a player preference. Every row's buttons are rebound on each draw, and each
 * action goes through Confirm before it calls Save. After a change the matching list is redrawn.
 * While an upload runs, disableCloudSlotButtons turns the cloud controls off, and the next
 * drawCloudSaveSlots turns them back on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The body of the save/load modal: a row per local slot (load or save, delete, copy to the cloud)
/// and a row per cloud slot (get, delete). Local slot n is copied to cloud slot n, and cloud slot n
/// is got back into local slot n. With the yes/no buttons every slot action asks first.
/// </summary>
public class SaveLoadScreen : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the static disableCloudSlotButtons can reach the live screen; it stays null
    /// until one has woken.
    /// </summary>
    public static SaveLoadScreen instance;

    public bool isLoading;
    public bool showYesNoButtons;

    /// <summary>
    /// The last cloud metadata drawn; a cloud delete edits this cache and redraws from it without
    /// fetching again.
    /// </summary>
    private Dictionary<int, SaveMetadata> cloudSlots = new Dictionary<int, SaveMetadata>();

    void Awake()
    {
        instance = this;
    }

    public void drawSaveSlots()
    {
        Dictionary<int, SaveMetadata> saves = Save.GetSaveGameSlotMetadata();
        for (int i = 0; i < GetNumSlots(); i++)
        {
            // The lambdas below capture this per-iteration copy, so each row's buttons act on
            // their own slot.
            int slot = i;
            SaveMetadata md;
            saves.TryGetValue(slot, out md);
            Transform row = transform.Find("Slots/Slot" + slot);
            // Local rows show the name stored in the save's metadata.
            DrawSlotInfo(row, md, md != null ? md.Name : null);
            SetButton(row, "ActionBtn", isLoading ? "load" : "save", true, () => Confirm(() => SlotAction(slot)));
            SetButton(row, "DeleteBtn", "delete", md != null, () => Confirm(() =>
            {
                Save.DeleteSaveGame(slot);
                drawSaveSlots();
            }));
            // Shown only for a filled slot when the game isn't in offline mode; the local slot is
            // copied to the cloud slot with the same index.
            SetButton(row, "CloudBtn", "copy-to-cloud", md != null && !Game.ShowOffineText, () => Confirm(() => Save.CopySaveToCloud(slot, slot)));
        }
    }

    public void drawCloudSaveSlots(Dictionary<int, SaveMetadata> cloudData)
    {
        cloudSlots = cloudData;
        transform.Find("CloudSlots").gameObject.SetActive(true);
        transform.Find("CloudSlots/Title").GetComponent<Text>().text = Translation.GetText("cloud-saves");
        for (int i = 0; i < GetNumSlots(); i++)
        {
            int slot = i;
            SaveMetadata md;
            cloudData.TryGetValue(slot, out md);
            Transform row = transform.Find("CloudSlots/Slot" + slot);
            // Turns the local copy-to-cloud buttons back on after disableCloudSlotButtons; their
            // visibility is still set by drawSaveSlots.
            transform.Find("Slots/Slot" + slot + "/CloudBtn").GetComponent<Button>().interactable = true;
            // Cloud rows show the club's name from its clubId, or no name when that club isn't in
            // the loaded club data.
            DrawSlotInfo(row, md, md != null && Game.instance.g_ClubData.ContainsKey(md.clubId) ? Club.GetName(md.clubId) : null);
            SetButton(row, "GetBtn", "get-from-cloud", md != null, () => Confirm(() => Save.GetFileFromCloud(slot, slot)));
            SetButton(row, "DeleteBtn", "delete", md != null, () => Confirm(() =>
            {
                Save.DeleteFromCloud(slot);
                cloudSlots.Remove(slot);
                // Redraws from the cache with the slot removed, so the row shows as empty at once.
                drawCloudSaveSlots(cloudSlots);
            }));
        }
    }

    /// <summary>
    /// While an upload runs the cloud buttons are off; the redraw after the upload turns them on.
    /// </summary>
    public static void disableCloudSlotButtons()
    {
        // Returns quietly when no save/load screen has woken yet.
        if (instance == null)
        {
            return;
        }
        foreach (Button button in instance.transform.Find("CloudSlots").GetComponentsInChildren<Button>())
        {
            button.interactable = false;
        }
        for (int i = 0; i < GetNumSlots(); i++)
        {
            instance.transform.Find("Slots/Slot" + i + "/CloudBtn").GetComponent<Button>().interactable = false;
        }
    }

    private void SlotAction(int slot)
    {
        if (isLoading)
        {
            ModalController.Instance().CloseAllModals();
            Game.instance.StartCoroutine(UI.GetInstance().LoadSaveGameButtonClickHandler(slot));
        }
        else
        {
            // Saving makes this slot the current one, then redraws so the row shows the new
            // metadata.
            Save.currentSlot = slot;
            Save.SaveData(slot, true);
            drawSaveSlots();
        }
    }

    /// <summary>
    /// Runs the action at once when the yes/no buttons are off. Otherwise it shows ConfirmPanel and
    /// rebinds Yes to hide the panel and then run the action, and No to only hide the panel.
    /// </summary>
    private void Confirm(UnityAction action)
    {
        if (!showYesNoButtons)
        {
            action();
            return;
        }
        GameObject panel = transform.Find("ConfirmPanel").gameObject;
        panel.SetActive(true);
        panel.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("are-you-sure");
        SetButton(panel.transform, "YesBtn", "yes", true, () =>
        {
            panel.SetActive(false);
            action();
        });
        SetButton(panel.transform, "NoBtn", "no", true, () => panel.SetActive(false));
    }

    /// <summary>
    /// Always shows the row. An empty slot gets the empty-slot text and no Info block; a filled one
    /// shows its game date, league position, formatted balance and save date.
    /// </summary>
    private static void DrawSlotInfo(Transform row, SaveMetadata md, string name)
    {
        row.gameObject.SetActive(true);
        row.Find("Name").GetComponent<Text>().text = md == null ? Translation.GetText("empty-slot") : name;
        Transform info = row.Find("Info");
        info.gameObject.SetActive(md != null);
        if (md != null)
        {
            info.Find("GameDate").GetComponent<Text>().text = Translation.GetText("Game-Date") + ": " + md.GameDate.ToString("dd/MM/yyyy");
            info.Find("Position").GetComponent<Text>().text = Translation.GetText("position") + ": " + md.LeaguePosition;
            info.Find("Cash").GetComponent<Text>().text = Translation.GetText("cash") + ": " + Helpers.GetValueText(md.Balance, true);
            info.Find("SaveDate").GetComponent<Text>().text = Translation.GetText("saved-on") + ": " + md.SaveDate.ToString("dd/MM/yyyy");
        }
    }

    /// <summary>
    /// Clears the old listeners before adding the new one, so redraws don't stack handlers and one
    /// click can't run several actions. It also resets interactable to true.
    /// </summary>
    private static void SetButton(Transform row, string path, string textKey, bool active, UnityAction onClick)
    {
        Button button = row.Find(path).GetComponent<Button>();
        button.gameObject.SetActive(active);
        button.interactable = true;
        button.transform.Find("Text").GetComponent<Text>().text = Translation.GetText(textKey);
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(onClick);
    }

    /// <summary>
    /// Reads the slot count from the prefserversaveslots preference, falling back to 1 when it is
    /// unset or empty; any other value must parse as an int.
    /// </summary>
    private static int GetNumSlots()
    {
        string slots = PlayerPrefs.GetString("prefserversaveslots");
        return slots == string.Empty ? 1 : int.Parse(slots);
    }
}
