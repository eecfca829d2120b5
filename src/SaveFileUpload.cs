/*
 * Sends local save slots to a web endpoint and loads one back into the running game, each step run
 * as a coroutine on Game.instance because this plain class cannot start coroutines itself. Both
 * uploads read the local slot's metadata and append fields to the query string after the file
 * name. The ordinary upload then shows a toast and redraws the cloud slots, while the ticket
 * upload reports nothing. The download loads a Game from the response and hands it to Save before
 * the in-game UI is rebuilt.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SaveFileUpload {

  public void StartUpload(string filename, int CloudSlotNum, int LocalSlotNum) {
    Game.instance.StartCoroutine(UploadFile(filename, CloudSlotNum, LocalSlotNum));
  }

  /// <summary>
  /// LoadMetaData returns null for a missing slot, so the slot must hold a readable save before
  /// uploading.
  /// </summary>
  public IEnumerator UploadFile(string filename, int CloudSlotNum, int LocalSlotNum) {
    SaveMetadata data = Save.LoadMetaData(LocalSlotNum);
    // GameDate is sent as whole Unix seconds, e.g. 2 Jan 1970 00:00 gives 86400.
    int timestamp = (int)data.GameDate.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;

    // Each field starts with an ampersand because the query string is appended after the filename
    // parameter.
    string metaUrl = "&custid=" + PlayerPrefs.GetString("prefservercid");
    // Here slotnum is the cloud slot, whereas the ticket upload sends the local slot under the
    // same name.
    metaUrl += "&slotnum=" + CloudSlotNum;
    metaUrl += "&clubid=" + data.clubId;
    metaUrl += "&gamedate=" + timestamp;
    metaUrl += "&datafilename=" + data.DataFileName;
    metaUrl += "&version=" + data.BuildVersion;
    metaUrl += "&pos=" + data.LeaguePosition;
    metaUrl += "&balance=" + data.Balance;

    ES2Web web = new ES2Web("https://www.savegames.example/sp-ajax.php?filename=" + filename + metaUrl);
    // Waits for the upload to finish before the toast and the cloud slot refresh.
    yield return Game.instance.StartCoroutine(web.UploadFile(filename));
    Helpers.ShowToast(Translation.GetText(web.isError ? "upload-failed" : "upload-complete"));
    Save.GetAndDrawCloudSaveSlotMetadata();
  }

  public void StartTicketFileUpload(string filename, int LocalSlotNum, int TicketID) {
    Game.instance.StartCoroutine(UploadTicketFile(filename, LocalSlotNum, TicketID));
  }

  public IEnumerator UploadTicketFile(string filename, int LocalSlotNum, int TicketID) {
    SaveMetadata data = Save.LoadMetaData(LocalSlotNum);
    int timestamp = (int)data.GameDate.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;

    string metaUrl = "&custid=" + PlayerPrefs.GetString("prefservercid");
    metaUrl += "&slotnum=" + LocalSlotNum;
    metaUrl += "&bugticket=1";
    metaUrl += "&ticketid=" + TicketID;
    // saveversion is the running build's Save.buildVersion, not the BuildVersion stored in the
    // slot's metadata.
    metaUrl += "&saveversion=" + Save.buildVersion;

    ES2Web web = new ES2Web("https://www.savegames.example/sp-ajax.php?filename=" + filename + metaUrl);
    yield return Game.instance.StartCoroutine(web.UploadFile(filename));
  }

  public void DownloadForWeb(int slotNum) {
    Game.instance.StartCoroutine(DownloadForWebRoutine(slotNum));
  }

  /// <summary>
  /// Downloads a cloud slot, swaps it in as the running Game and draws the in-game UI.
  /// </summary>
  public IEnumerator DownloadForWebRoutine(int slotNum) {
    string customerID = PlayerPrefs.GetString("prefservercid");
    // The cloud file name joins the slot number and the same customer id that the uploads send as
    // custid.
    string URL = "https://www.savegames.example/sp-ajax.php?filename=SM2018_save_" + slotNum + "_" + customerID;

    ES2Web web = new ES2Web(URL);
    yield return Game.instance.StartCoroutine(web.Download());
    // A failed download stops here, before the current game is replaced.
    if (web.isError) {
      Helpers.ShowToast(Translation.GetText("load-game-failed"));
      yield break;
    }

    Game loadedGame = web.Load<Game>("game");
    Save.LoadDataForWeb(loadedGame, slotNum);
    Helpers.ShowToast(Translation.GetText("game-loaded") + ", " + Translation.GetText("starting-game"));
    UI.GetInstance().hideScreens();
    ModalController.Instance().CloseModal();
    // Manager traits are refilled after the game is swapped in and before the in-game UI is drawn.
    ManagerTraits.fillLevelManagerTraits();
    UI.GetInstance().DrawInGameUI();
  }
}
