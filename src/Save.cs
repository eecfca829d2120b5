/*
 * Writes, reads and lists local save slots through ES2, and lists, uploads, downloads and deletes
 * slots on a server. A save builds a SaveMetadata and writes it and the Game instance under the
 * "metadata" and "game" tags of one temporary file. Only then does it rename that file over the
 * slot's file "SM2018_save_N". Static flags let one save run at a time, with at most one more
 * request queued behind it. Loading reads the metadata, restores the game object, then rebuilds
 * caches and UI in fillMissingData. Failures fill the static error fields that SendErrorToDatabase
 * later posts.
 */
using SimpleJSON;

using UnityEngine;
using UnityEngine.UI;

using System.IO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Summary of one slot, shown in slot lists and used to choose the most recent save. Local saves
/// fill every field. Cloud listings fill only clubId, dates, league position and balance.
/// </summary>
public class SaveMetadata {
  public string Name;
  public string ClubBadge;
  public DateTime GameDate;
  public DateTime SaveDate;
  public string BuildVersion;
  public string DataFileName;
  public int Balance;
  public int LeaguePosition;
  public int clubId;
}

public class Save : MonoBehaviour {
  public static int saveVersion = 7;
  public static string buildVersion;
  public static string saveDataPack;

  /// <summary>
  /// -1 until a game has been loaded. LoadData uses this to tell a load over a running game from a
  /// first load.
  /// </summary>
  public static int currentSlot = -1;
  private static int slotToSaveIn = 0;
  private static bool showSaveAnimation;

  private static float saveStartTime = 0;
  public static bool saveInProgress = false;
  private static bool saveQueued = false;
  private static int queuedSlot;
  private static bool queuedAnimation;
  static string saveFileName = "";

  static string errorMethod = "";
  static string errorMessage = "";
  static string errorStackTrace = "";

  private static int tryCount = 0;

  public static bool LoadGameFailure = false;

  public static void AttemptToSave() {
    AttemptToSave(false);
  }

  public static void AttemptToSave(bool showResult) {
    Helpers.NotImplemented();
  }

  public static void GetSaveGameData() {
    Helpers.NotImplemented();
  }

  public static void SaveData(int slotNumber, bool showAnimation = true) {
    Game.instance.StartCoroutine(SaveGame(slotNumber, showAnimation));
  }

  /// <summary>
  /// StartCoroutine runs this synchronously up to its first yield, so the whole save finishes
  /// before SaveData returns.
  /// </summary>
  public static IEnumerator SaveGame(int slotNumber, bool showAnimation = true) {
    tryCount = 0;

    // A flag still set after more than 5 seconds of real time is treated as stale and cleared, so
    // a save that never reached SaveSuccess cannot block saving forever.
    if (saveInProgress && Time.realtimeSinceStartup - saveStartTime > 5) {
      saveInProgress = false;
    }

    // Only one request is queued, and a later one overwrites it. Requests for slot 1 and then slot
    // 2 during a save leave only slot 2 to run afterwards.
    if (saveInProgress) {
      saveQueued = true;
      queuedSlot = slotNumber;
      queuedAnimation = showAnimation;

      yield return null;
    } else {
      saveInProgress = true;
      saveStartTime = Time.realtimeSinceStartup;

      int clubId = Game.GetCurrentUserClubID();
      int userId = Game.instance.g_currUser;

      SaveMetadata saveMD = new SaveMetadata {
        Balance = (int)Game.instance.ManagedClub[userId].Balance,
        BuildVersion = Save.buildVersion,
        ClubBadge = Game.instance.g_ClubData[clubId].LogoFilename != null ? Game.instance.g_ClubData[clubId].LogoFilename : string.Empty,
        DataFileName = Save.saveDataPack,
        GameDate = Game.instance.CurrentDate,
        LeaguePosition = Club.GetLeaguePosition(clubId),
        Name = Club.GetName(clubId),
        SaveDate = System.DateTime.Now,
        clubId = clubId
      };

      // set the save filename based off metadata //
      string saveFilename = "SM2018_save_" + slotNumber;

      slotToSaveIn = slotNumber;
      showSaveAnimation = showAnimation;

      saveFileName = saveFilename;

      if (showSaveAnimation) {
        Helpers.ShowSaveToast();
      }

      // Stores the live Transfers object on Game so it is written with the "game" tag.
      // fillMissingData puts it back into Transfers.instance after a load.
      Game.instance.transferInstance = Transfers.GetInstance();

      try {
        string metaDataFilename = string.Empty;
        metaDataFilename = "SM2018_save_TEMP?tag=metadata";
        metaDataFilename = metaDataFilename.Replace("&#34;", string.Empty);
        // Both tags go into the same temporary file, and SaveSuccess renames it only after both
        // writes returned. The slot's existing file is never touched by a half-finished save.
        ES2.Save(saveMD, metaDataFilename);

        if (SaveInBackgroundThread()) {
          SaveSuccess();
        } else {
          Helpers.ShowSaveToastFailed();
        }
      } catch (System.IO.IOException ex) {
        // A full disk is recognised only by its message text. It sets the out-of-memory flag
        // instead of saveError, and SendErrorToDatabase also skips messages containing this text.
        if (ex.Message.IndexOf("Disk full") != -1) {
          Game.isOutOfMemoryError = true;
        } else {
          Game.saveError = true;
          errorMessage = ex.GetType() + " - " + ex.Message;
          errorStackTrace = ex.StackTrace;
          errorMethod = "Save::SaveGame()";
        }
      } catch (Exception ex) {
        saveInProgress = false;
        Game.saveError = true;
        errorMessage = ex.GetType() + " - " + ex.Message;
        errorStackTrace = ex.StackTrace;
        errorMethod = "Save::SaveGame()";
        Helpers.ShowSaveToastFailed();
        // Removes the partial temporary file so that no later SaveSuccess can rename it into a
        // slot.
        ES2.Delete("SM2018_save_TEMP");

        yield break;
      }

        yield return null;
    }
  }

  /// <summary>
  /// Returns true only when the game object was written without an exception. An
  /// OutOfMemoryException just sets the flag and returns false.
  /// </summary>
  private static bool SaveInBackgroundThread() {
    bool success = false;

    try {
      string tempSaveFile = "SM2018_save_TEMP";
      ES2.Save(Game.instance, tempSaveFile + "?tag=game");
      success = true;
    } catch (System.OutOfMemoryException) {
      Game.isOutOfMemoryError = true;
    } catch (Exception ex) {
      saveInProgress = false;
      Game.saveError = true;
      errorMessage = ex.GetType() + " - ClubID = " + Game.GetCurrentUserClubID() + " - " + ex.Message;
      errorStackTrace = ex.StackTrace;
      errorMethod = "Save::SaveInBackgroundThread()";
      Helpers.ShowSaveToastFailed();
      ES2.Delete("SM2018_save_TEMP");
      success = false;
    }

    return success;
  }

  private static void SaveSuccess() {
    string saveFilename = "SM2018_save_TEMP?tag=metadata";

    // The metadata tag in the temporary file shows that the write reached SaveGame's first step.
    // Without it, the old slot file is left in place and an error is recorded.
    if (ES2.Exists(saveFilename)) {
      // save file is okay //
      if (ES2.Exists(Save.saveFileName)) {
        // The old slot file is deleted first so the rename can take its name.
        ES2.Delete(Save.saveFileName);
      }
      ES2.Rename("SM2018_save_TEMP", Save.saveFileName);

      saveInProgress = false;

      // saveInProgress and saveQueued are cleared first so the queued save starts fresh and runs
      // once instead of queuing itself again.
      if (saveQueued) {
        saveQueued = false;
        Save.SaveData(queuedSlot, queuedAnimation);
      }

      // The queued SaveGame runs to its first yield inside the call above. So at this point
      // showSaveAnimation already holds the queued request's value.
      if (showSaveAnimation) {
        Helpers.ShowSaveToastDone();
      }
    } else {
      Helpers.ShowSaveToastFailed();
      Game.saveError = true;
      errorMessage = " No Meta data found after Save - ClubID = " + Game.GetCurrentUserClubID();
      errorStackTrace = string.Empty;
      errorMethod = "Save::SaveSuccess()";
    }
  }

  public static void GetFileFromCloud(int cloudSlotNum, int localSlotNum) {
    Helpers.NotImplemented();

    string cid = PlayerPrefs.GetString("prefservercid");
    string URL = "https://storage.googleapis.com/sm18saves/SM2018_save_" + cloudSlotNum + "_" + cid;

    if (Application.platform != RuntimePlatform.WebGLPlayer) {
      WWW www = new WWW(URL);
      Game.instance.StartCoroutine(SaveWhenDownloaded());

      // The local function captures www and localSlotNum. After a successful download it writes
      // the raw bytes as the local slot file and redraws the slot list.
      IEnumerator SaveWhenDownloaded() {
        yield return www;
        if (!Helpers.WebRequestSuccessful(www)) {
          Helpers.ShowToast(Translation.GetText("load-game-failed"));
          yield break;
        }

        byte[] response = www.bytes;

        ES2.SaveRaw(response, "SM2018_save_" + localSlotNum);
        SaveLoadScreen.instance.drawSaveSlots();
      }
    } else {
      // WebGL builds hand the download to the upload component instead of fetching it here.
      Game.instance.upload.DownloadForWeb(cloudSlotNum);
    }
  }

  public static Dictionary<int, SaveMetadata> GetSaveGameSlotMetadata() {
    Dictionary<int, SaveMetadata> slots = new Dictionary<int, SaveMetadata>();

    try {
      // The slot count comes from a PlayerPrefs string and defaults to 1. If it is not numeric,
      // Convert.ToInt32 throws, and the catch returns whatever slots were already gathered, here
      // none.
      int maxSlots = 1;

      if (PlayerPrefs.HasKey("prefserversaveslots") && PlayerPrefs.GetString("prefserversaveslots") != string.Empty) {
        maxSlots = Convert.ToInt32(PlayerPrefs.GetString("prefserversaveslots"));
      }

      for (int i = 0; i < maxSlots; i++) {
        SaveMetadata md = LoadMetaData(i);

        // Slots with no file, or with metadata that fails to load, are left out. With a count of
        // "3" and files for slots 0 and 2, the keys are {0, 2}.
        if (md != null) {
          slots.Add(i, md);
        }
      }
    } catch (Exception ex) {
      Debug.LogError("Save::GetSaveGameSlotMetadata() - exception " + ex.Message);

      Game.saveError = true;
      errorMessage = ex.GetType() + " - " + ex.Message;
      errorStackTrace = ex.StackTrace;
      errorMethod = "Save::GetSaveGameSlotMetadata()";
    }

    return slots;
  }

  /// <summary>
  /// Counts slot files that exist, using the same slot limit. This method has no catch, so a
  /// non-numeric count throws to the caller.
  /// </summary>
  public static int GetNumSaveSlots() {
    int usedSlots = 0;

    int maxSlots = 1;

    if (PlayerPrefs.HasKey("prefserversaveslots") && PlayerPrefs.GetString("prefserversaveslots") != string.Empty) {
      maxSlots = Convert.ToInt32(PlayerPrefs.GetString("prefserversaveslots"));
    }

    for (int i = 0; i < maxSlots; i++) {
      string saveFilename = "SM2018_save_" + i;
      if (ES2.Exists(saveFilename)) {
        usedSlots++;
      }
    }

    return usedSlots;
  }

  public static void GetAndDrawCloudSaveSlotMetadata() {
    AjaxRequest ar = new AjaxRequest();

    Dictionary<string, string> dict = new Dictionary<string, string>();
    dict.Add("action", "getcloudmeta");
    dict.Add("custid", PlayerPrefs.GetString("prefservercid"));

    ar.Post(dict, CloudMetaDataCallback);
  }

  /// <summary>
  /// Builds slot metadata from the "Slots" array of the JSON reply. An unparseable date or a
  /// repeated SlotNum throws here. The slots are drawn only while the save/load modal is still
  /// open.
  /// </summary>
  private static void CloudMetaDataCallback(WWW response) {

    var json = JSON.Parse(response.text);
    var arraySlots = json["Slots"];
    int arrayLength = arraySlots.Count;
    Dictionary<int, SaveMetadata> cloudData = new Dictionary<int, SaveMetadata>();

    for (int i = 0; i < arrayLength; i++) {

      SaveMetadata md = new SaveMetadata();
      int SlotNum = arraySlots[i]["SlotNum"].AsInt;
      int Clubid = arraySlots[i]["ClubID"].AsInt;
      int LeaguePosition = arraySlots[i]["LeaguePos"].AsInt;
      int Balance = arraySlots[i]["Balance"].AsInt;
      string GameDate = arraySlots[i]["GameDate"].Value;
      string LastSaveDate = arraySlots[i]["SaveDate"].Value;

      md.clubId = Clubid;
      md.GameDate = System.DateTime.Parse(GameDate);
      md.SaveDate = System.DateTime.Parse(LastSaveDate);
      md.LeaguePosition = LeaguePosition;
      md.Balance = Balance;
      cloudData.Add(SlotNum, md);
    }

    if (ModalController.Instance().IsSaveLoadModalActive()) {
      SaveLoadScreen.instance.drawCloudSaveSlots(cloudData);
    }
  }

  public static bool isSaveSlotsEmpty() {
    int usedSlots = GetNumSaveSlots();

    return usedSlots == 0;
  }


  public static void CopySaveToCloud(int LocalSlotNumber, int cloudSlotNumber) {
    SaveLoadScreen.disableCloudSlotButtons();

    string cid = PlayerPrefs.GetString("prefservercid");
    string filename = "SM2018_save_" + LocalSlotNumber;

    // The upload starts only when the local slot file exists.
    if (ES2.Exists(filename)) {
      Game.instance.upload.StartUpload(filename, cloudSlotNumber, LocalSlotNumber);
    }
  }

  public static void LoadFromCloud(int cloudSlotNumber, int localSlotNumber) {
    Helpers.NotImplemented();
  }

  public static void DeleteFromCloud(int slotNumber) {
    AjaxRequest ar = new AjaxRequest();

    string cid = PlayerPrefs.GetString("prefservercid");

    Dictionary<string, string> dict = new Dictionary<string, string>();
    dict.Add("action", "deleteCloudSlot");
    dict.Add("custid", cid);
    dict.Add("slotnum", slotNumber.ToString());
    // The cloud file name joins slot number and customer id, the same pattern GetFileFromCloud
    // downloads from.
    dict.Add("filename", "SM2018_save_" + slotNumber + "_" + cid);

    ar.Post(dict, DeleteFromCloudCallback);
  }

  private static void DeleteFromCloudCallback(WWW response) {
    // do nothing //
  }

  public static void DeleteSaveGame(int slotNumber) {
    try {
      string cid = PlayerPrefs.GetString("prefservercid");

      string saveFilename = "SM2018_save_" + slotNumber;

      if (ES2.Exists(saveFilename)) {
        ES2.Delete(saveFilename);

        // The start screen is redrawn only when it is showing, so that it reflects the removed
        // slot.
        if (UI.GetInstance().g_currentscreen == Constants.SPLASH_SCREEN) {
          UI.GetInstance().DrawStartScreen();
        }
      }

    } catch (Exception ex) {
      Debug.LogError("Save::DeleteSaveGame() - failed to delete from slot " + slotNumber + " - " + ex.Message);

      Game.saveError = true;
      errorMessage = ex.GetType() + " - " + ex.Message;
      errorStackTrace = ex.StackTrace;
      errorMethod = "Save::DeleteSaveGame()";
    }
  }

  /// <summary>
  /// Returns null when the slot file is missing or its metadata fails to load. Callers treat null
  /// as an empty slot.
  /// </summary>
  public static SaveMetadata LoadMetaData(int slotNumber) {
    string cid = PlayerPrefs.GetString("prefservercid");

    string saveFilename = "SM2018_save_" + slotNumber;

    SaveMetadata meta = null;
    try {
      if (ES2.Exists(saveFilename)) {
        meta = ES2.Load<SaveMetadata>(saveFilename + "?tag=metadata");
      }
    } catch (Exception) {
      // do nothing //
    }

    return meta;
  }

  /// <summary>
  /// Coroutine that loads slot slotNumber. The short waits between steps let the loading screen
  /// show each status, with progress from 0 to 0.9. A missing slot file only sets LoadGameFailure.
  /// </summary>
  public static IEnumerator LoadData(int slotNumber) {
    string saveFilename = "SM2018_save_" + slotNumber;

    if (ES2.Exists(saveFilename)) {
      Constants.isGameLoading = true;
      yield return CielaSpike.Ninja.JumpToUnity;

      GameObject gameContainer = GameObject.Find("GameContainer").gameObject;

      SaveMetadata data = ES2.Load<SaveMetadata>(saveFilename + "?tag=metadata");

      buildVersion = data.BuildVersion;
      saveDataPack = data.DataFileName;

      UI.SetLoadingScreenStatus(Translation.GetText("loading-save-game"), 0.00f);
      yield return new WaitForSeconds(0.05f);

      ES2.LoadObject(saveFilename + "?tag=game");
      UI.SetLoadingScreenStatus(Translation.GetText("loading-save-game"), 0.05f);
      yield return new WaitForSeconds(0.05f);

      ES2.LoadObject(saveFilename + "?tag=game");
      UI.SetLoadingScreenStatus(Translation.GetText("downloading-game-data"), 0.1f);
      yield return new WaitForSeconds(0.05f);

      ES2.LoadObject(saveFilename + "?tag=game");
      UI.SetLoadingScreenStatus(Translation.GetText("loading-images"), 0.2f);
      yield return new WaitForSeconds(0.05f);

      ES2.LoadObject(saveFilename + "?tag=game");
      UI.SetLoadingScreenStatus(Translation.GetText("loading-league"), 0.3f);
      yield return new WaitForSeconds(0.05f);

      ES2.LoadObject(saveFilename + "?tag=game");
      UI.SetLoadingScreenStatus(Translation.GetText("loading-schedule-data"), 0.4f);
      yield return new WaitForSeconds(0.05f);

      ES2.LoadObject(saveFilename + "?tag=game");
      UI.SetLoadingScreenStatus(Translation.GetText("loading-fixture-data"), 0.5f);
      yield return new WaitForSeconds(0.05f);

      ES2.LoadObject(saveFilename + "?tag=game");
      UI.SetLoadingScreenStatus(Translation.GetText("loading-squad-data"), 0.6f);
      yield return new WaitForSeconds(0.05f);

      ES2.LoadObject(saveFilename + "?tag=game");
      UI.SetLoadingScreenStatus(Translation.GetText("loading-transfer-data"), 0.7f);
      yield return new WaitForSeconds(0.05f);

      ES2.LoadObject(saveFilename + "?tag=game");
      UI.SetLoadingScreenStatus(Translation.GetText("loading-transfer-data"), 0.8f);
      yield return new WaitForSeconds(0.05f);

      ES2.LoadObject(saveFilename + "?tag=game");
      UI.SetLoadingScreenStatus(Translation.GetText("loading-please-wait"), 0.9f);
      yield return new WaitForSeconds(0.05f);

      yield return new WaitForEndOfFrame();

      Game.instance.GameStart();

      // Must be read before currentSlot is overwritten. It is true only when a slot was already
      // loaded, and only then does fillMissingData set up the top bar and tactics screen.
      bool loadingInGame = currentSlot != -1;
      currentSlot = slotNumber;

      fillMissingData(loadingInGame);

      // The grass-cut setting is kept in PlayerPrefs per slot number, not in the save file.
      Stadium.yourGrassCut = PlayerPrefs.GetInt("GrassCutType" + currentSlot);

      ManagerTraits.fillLevelManagerTraits();
      Messages.RefreshMessageContent();

      Game.CheckManagedClubPlayers();
      Game.CheckManagedRetiredPlayers();

      // Traced: a value of 2 becomes 4, 3 becomes 5, and 4 or higher is left unchanged.
      if (saveVersion < 3) {
        // fix for save game error 8002 //
        saveVersion = 4;
      } else if (saveVersion == 3) {
        saveVersion = 5;
      }

      yield return CielaSpike.Ninja.JumpBack;
      Constants.isGameLoading = false;
    } else {
      LoadGameFailure = true;
    }
  }

  /// <summary>
  /// Swaps the Game component on GameContainer for one built from web data. Returns false if any
  /// step throws.
  /// </summary>
  public static bool LoadDataForWeb(Game newInstance, int slotNumber) {
    try {
      Constants.isGameLoading = true;
      GameObject gameContainer = GameObject.Find("GameContainer").gameObject;

      Game.instance = null;
      Destroy(gameContainer.GetComponent<Game>());

      Game.instance = newInstance;
      gameContainer.AddComponent<Game>();

      currentSlot = slotNumber;
      Constants.isGameLoading = false;
    } catch (Exception ex) {
      Debug.LogError("Failed to load byte array - " + ex.Message);

      return false;
    }

    return true;
  }

  /// <summary>
  /// Rebuilds state that the save file does not hold: rating cache, transfers, stadiums, images,
  /// cup and continental schedules, formation grid and manager data. Transfers is reset before the
  /// saved instance is put back and initialised with the loaded date.
  /// </summary>
  public static void fillMissingData(bool loadingInGame) {
    Game g = Game.instance;

    g.PopulatePlayerRatingCache();

    Transfers.ResetTransferData();
    Transfers.instance = g.transferInstance;
    Transfers.initialise(g.CurrentDate, Club.GetCountryDataID(Game.GetCurrentUserClubID()), true);
    g.LoadStadiumsFromNamePack();

    g.LoadImageCache();
    g.g_season.Schedule.RemoveUnplayedCupGames();
    Cup.RefreshScheduleAfterGameLoad();
    ContinentalComp.RefreshScheduleAfterGameLoad();
    FormationData.MakeGridPos();

    g.PopulateManagerDataAfterLoad();
    g.tutorial = UI.GetInstance().getTutorialObject();

    if (loadingInGame) {
      UI.GetInstance().topBar.SetActive(true);
      UI.GetInstance().topBar.GetComponent<TopBar>().Init();
      UI.GetInstance().CheckForAndCreateScreenIfNeeded(SCREEN.YOUR_TACTICS);
      UI.GetInstance().tacticsScreen.InitTacticsScreen();
    }
  }

  /// <summary>
  /// Returns the slot with the latest SaveDate, or -1 when there are none. The strict comparison
  /// keeps the first slot found among equal dates. For slot 0 saved on day 1 and slot 2 on day 3,
  /// the result is 2.
  /// </summary>
  public static int GetMostRecentSaveID(Dictionary<int, SaveMetadata> saves = null) {
    if (saves == null) {
      saves = GetSaveGameSlotMetadata();
    }

    int slotID = -1;
    if (saves.Count > 0) {
      slotID = saves.First().Key;

      foreach (int i in saves.Keys) {
        if (saves[slotID].SaveDate < saves[i].SaveDate) {
          slotID = i;
        }
      }
    }

    return slotID;
  }

  /// <summary>
  /// Same search as GetMostRecentSaveID, but returns that slot's data-pack file name, or null when
  /// no slot has metadata.
  /// </summary>
  public static string getMostRecentSavesDataPackFilename() {
    Dictionary<int, SaveMetadata> saves = GetSaveGameSlotMetadata();
    string result = null;

    if (saves.Count > 0) {
      int slotID = saves.First().Key;
      result = saves.First().Value.DataFileName;

      foreach (int i in saves.Keys) {
        if (saves[slotID].SaveDate < saves[i].SaveDate) {
          slotID = i;
          result = saves[i].DataFileName;
        }
      }
    }

    return result;
  }

  public static void SendErrorToDatabase() {
    // send a post to the server //
    AjaxRequest ar = new AjaxRequest();

    Dictionary<string, string> dict = new Dictionary<string, string>();
    dict.Add("action", "reportSaveError");
    dict.Add("custid", PlayerPrefs.GetString("prefservercid"));
    dict.Add("errormsg", errorMethod + " - " + errorMessage + " - " + errorStackTrace);

    // do not send the message for disk full errors //
    if (errorMessage.IndexOf("Disk full") == -1 && errorMessage.IndexOf("Too many open files") == -1) {
      string version = Application.platform == RuntimePlatform.IPhonePlayer ? "1.04.03" : UnityEngine.Application.version;
      if (Game.latestVersion == version) {
        ar.Post(dict, SendErrorCallback);
      }
    }
  }

  private static void SendErrorCallback(WWW response) {
    // do nothing //
  }
}
