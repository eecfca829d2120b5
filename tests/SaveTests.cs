/*
 * Drives the game through GameBoot's text commands to test saving and loading careers: slot files
 * in the persistent data folder, the save/load modal, the start menu's Continue and Load buttons,
 * cloud copies on GameBoot.Server, failure reporting, and the round trip of the game state. Every
 * test starts a career with Career, which leaves an autosave in slot 0. OpenModal then reaches the
 * modal through the settings, and Click presses its rows and returns the overlay and toast text so
 * the messages can be asserted. Restart keeps the data folder, so anything read after it comes
 * from disk. The assertions check both the shown UI text and the Save, Game and PlayerPrefs state
 * behind it.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using ServerStandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SaveTests
    {
        /// <summary>
        /// Path of the save/load modal's instance under the overlay; rows such as
        /// Slots/Slot1/ActionBtn or CloudSlots/Slot0/GetBtn are appended to it.
        /// </summary>
        const string Modal = "OverlayCanvas/ModalController/SaveLoadModal(Clone)";
        const string StartMenu = "GameCanvas/StartScreen/BackPanel", Settings = "OverlayCanvas/ModalController/SettingsModal(Clone)";

        /// <summary>
        /// Local slot N is the file SM2018_save_N in the persistent data folder, e.g. slot 0 is
        /// SM2018_save_0; tests read its bytes to check that an action changed it or left it as it
        /// was.
        /// </summary>
        static string SlotFile(int slot) { return Path.Combine(Application.persistentDataPath, "SM2018_save_" + slot); }
        /// <summary>
        /// Returns the printed UI tree under a path, which the tests search for quoted texts,
        /// button tags and [inactive] marks.
        /// </summary>
        static string Show(string path) { return GameBoot.Run("show " + path); }
        static string ClubName { get { return Club.GetName(Game.GetCurrentUserClubID()); } }
        /// <summary>
        /// The user's club balance as a whole number, the form compared with the modal's Cash text
        /// and with the slot metadata.
        /// </summary>
        static int Balance { get { return (int)Game.instance.ManagedClub[Game.instance.g_currUser].Balance; } }
        /// <summary>
        /// The date line printed by the slot rows: two-digit day, then month, then four-digit year.
        /// </summary>
        static string Date(DateTime date) { return "Game date: " + date.ToString("dd/MM/yyyy"); }

        /// <summary>
        /// True once any league has a club with a game played, so fixtures and tables hold results.
        /// </summary>
        static bool LeagueGamesPlayed { get { return Game.instance.g_season.Leagues.Any(l => l.GamesPld.Any(n => n > 0)); } }

        // A new career (autosaved to slot 0), then a few Continues (the user's matches played through),
        // ending on the overview rather than a draw screen.
        static void Career(int continues = 0)
        {
            GameBoot.Start();
            GameBoot.Run(NewCareerTests.NewCareer);
            GameBoot.Continue(continues);
            GameBoot.Run("click GameCanvas/CupDrawScreen/CloseBtn", "wait");
        }

        // The save modal of a career, or the load modal, from the settings that the side bar opens.
        static void OpenModal(bool loading = false)
        {
            // The save and load modals both open from the settings modal: SaveBtn gives the saving
            // one, LoadBtn the loading one, and in both a row's ActionBtn performs the action.
            GameBoot.Run("click OverlayCanvas/SideBar/Menu/Settings", "wait", "click " + Settings + (loading ? "/LoadBtn" : "/SaveBtn"), "wait");
        }
        /// <summary>
        /// Presses a row of the modal and returns the whole overlay plus the toast, so the caller
        /// can assert on the message shown, e.g. "Game saved".
        /// </summary>
        static string Click(string row) { return GameBoot.Run("click " + Modal + "/" + row, "wait", "show OverlayCanvas", "show GameCanvas/Toast"); }

        // The program quits and starts again on the same data folder.
        static void Restart() { GameBoot.Run("quit"); GameBoot.Start(keepData: true); GameBoot.Run("wait"); }

        [Fact]
        public void CareerIsSavedByTheNewCareerTheModalAndContinue()
        {
            Career(1);
            // After one Continue, slot 0 still holds the start date, so a plain Continue does not
            // rewrite the autosave.
            Assert.Equal(0, Save.currentSlot);
            Assert.Equal(Game.instance.StartDate, Save.LoadMetaData(0).GameDate);

            // Saving into slot 1 makes it the current slot, and its metadata takes the current
            // date.
            OpenModal();
            Assert.Contains("\"Game saved\"", Click("Slots/Slot1/ActionBtn"));
            Assert.Equal(1, Save.currentSlot);
            Assert.Equal(Game.instance.CurrentDate, Save.LoadMetaData(1).GameDate);

            // With this flag set, the next Continue saves into the current slot, slot 1, so its
            // date follows the new current date.
            Game.SaveNextContinue = true;
            GameBoot.Run("click OverlayCanvas/TopBar/ContinueBtn", "wait");
            Assert.Equal(Game.instance.CurrentDate, Save.LoadMetaData(1).GameDate);
        }

        [Fact]
        public void ModalListsTheSlotsWithTheirMetadata()
        {
            Career();
            OpenModal();
            string used = Show(Modal + "/Slots/Slot0"), empty = Show(Modal + "/Slots/Slot1");

            // A used row shows the club name, the date, the league position, the cash, and Delete
            // and Cloud buttons; an empty row shows "Empty slot" and no Delete button.
            Assert.All(new[] { "Name \"" + ClubName, Date(Game.instance.CurrentDate), "Position: " + Club.GetLeaguePosition(Game.GetCurrentUserClubID()),
                "Cash: " + Helpers.GetValueText(Balance, true), "DeleteBtn [Button]", "CloudBtn [Button]" }, text => Assert.Contains(text, used));
            Assert.Contains("\"Empty slot\"", empty);
            Assert.DoesNotContain("DeleteBtn", empty);
        }

        [Fact]
        public void ContinuePanelLoadsTheLatestSaveAfterARestart()
        {
            Career(3);
            // Makes a youth tech-tree purchase before saving, so the values captured below are
            // taken after it.
            GameBoot.Run("click OverlayCanvas/SideBar/Menu/Panel/Facilities", "wait", "click OverlayCanvas/SideBar/FacilitiesTabs/Youth", "wait", "click GameCanvas/YouthScreen/TechTreeBtn", "click GameCanvas/YouthScreen/TechTreePanel/Branches/Branch0/Unlockables/Unlockable38/BuyBtn");
            OpenModal();
            Click("Slots/Slot1/ActionBtn");
            // Slot, date, club, balance and club points captured after the save into slot 1, in
            // the order they are compared after the reload.
            object[] saved = { Save.currentSlot, Game.instance.CurrentDate, ClubName, Balance, Game.instance.ClubPoints };
            DateTime date = Game.instance.CurrentDate;

            Restart();
            // After the restart, the start menu's Continue panel names the club and the date of
            // the latest save, read from disk.
            string panel = Show(StartMenu + "/ContinuePanel");
            Assert.Contains("\"" + saved[2] + "\"", panel);
            Assert.Contains(Date(date), panel);

            GameBoot.Run("click " + StartMenu + "/ContinuePanel/ContinueGameButton", "wait");
            // Continue loads slot 1 back: the slot number and every captured value match.
            Assert.Equal(saved, new object[] { Save.currentSlot, Game.instance.CurrentDate, ClubName, Balance, Game.instance.ClubPoints });
            Assert.Contains(date.ToString("ddd dd MMM yyyy"), Show("OverlayCanvas/TopBar"));

            // The loaded career still advances: a Continue moves the date past the saved one.
            GameBoot.Run("click OverlayCanvas/TopBar/ContinueBtn", "wait");
            Assert.True(Game.instance.CurrentDate > date);
        }

        [Fact]
        public void LoadInsideACareerGoesBackToTheSlot()
        {
            Career(3);
            SaveMetadata autosave = Save.LoadMetaData(0);
            // Three Continues move the current date away from the autosave's date, so restoring it
            // can be seen.
            Assert.NotEqual(autosave.GameDate, Game.instance.CurrentDate);

            OpenModal(loading: true);
            // Loading slot 0 inside the career replaces the running game with that save's date and
            // balance, and the top bar shows its date.
            GameBoot.Run("click " + Modal + "/Slots/Slot0/ActionBtn", "wait");

            Assert.Equal(autosave.GameDate, Game.instance.CurrentDate);
            Assert.Equal(autosave.Balance, Balance);
            Assert.Contains(autosave.GameDate.ToString("ddd dd MMM yyyy"), Show("OverlayCanvas/TopBar"));
        }

        [Fact]
        public void LoadingASaveKeepsTheDevicesCredits()
        {
            Career();
            OpenModal();
            // Slot 1 is saved and then slot 0 is loaded, so slot 0 is current when the credits are
            // earned.
            Click("Slots/Slot1/ActionBtn");
            Click("CloseBtn");
            OpenModal(loading: true);
            Click("Slots/Slot0/ActionBtn");
            // a rewarded video's 100 credits, earned after slot 1 was saved (the grant saves slot 0)
            int credits = Game.instance.SMCredits;
            // Opens the credits shop, presses the video product and feeds the ad callback a
            // result, which grants the credits.
            GameBoot.Run("click OverlayCanvas/SideBar/Menu/Panel/Shop", "wait", "click OverlayCanvas/SideBar/ShopTabs/Credits",
                "click GameCanvas/ShopScreen/Products/Video/BuyBtn", "wait", "call AdVedioCallBack AdVedioCallBack handleResult 1,10,video");

            OpenModal(loading: true);
            Click("Slots/Slot1/ActionBtn");
            // Loading slot 1, saved before the grant, still gives credits + 100, and the top bar
            // shows the same figure.
            Assert.Equal(credits + 100, Game.instance.SMCredits);
            Assert.Contains("CoinAmount \"" + (credits + 100) + "\"", Show("OverlayCanvas/TopBar/CurrencyBar/SMCredits"));
        }

        [Fact]
        public void DeleteOnTheStartMenuEmptiesTheSlotAndHidesContinue()
        {
            Career();
            Restart();
            // Only slot 0 exists, the new career's autosave, so deleting it leaves no save and the
            // Continue panel goes inactive.
            GameBoot.Run("click " + StartMenu + "/LoadGameButton", "wait");
            Click("Slots/Slot0/DeleteBtn");

            Assert.False(File.Exists(SlotFile(0)));
            Assert.Contains("\"Empty slot\"", Show(Modal + "/Slots/Slot0"));
            Assert.Contains("ContinuePanel [inactive]", Show(StartMenu + "/ContinuePanel"));
        }

        [Fact]
        public void CloudCopyListGetAndDelete()
        {
            Career();
            // Bytes of the autosave, compared after a round trip through the cloud.
            byte[] saved = File.ReadAllBytes(SlotFile(0));
            OpenModal();

            Assert.Contains("\"Upload complete\"", Click("Slots/Slot0/CloudBtn"));
            string cloud = Show(Modal + "/CloudSlots/Slot0");
            Assert.Contains("Name \"" + ClubName + "\"", cloud);
            Assert.Contains(Date(Game.instance.CurrentDate), cloud);

            // Deleting the local slot and getting it back from the cloud restores the file byte
            // for byte.
            Click("Slots/Slot0/DeleteBtn");
            Click("CloudSlots/Slot0/GetBtn");
            Assert.Equal(saved, File.ReadAllBytes(SlotFile(0)));
            Assert.Contains("Name \"" + ClubName + "\"", Show(Modal + "/Slots/Slot0"));

            // with the server out of reach a get leaves the slot as it was, and a copy says it failed
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            Assert.Contains("\"The saved game could not be loaded.\"", Click("CloudSlots/Slot0/GetBtn"));
            Assert.Equal(saved, File.ReadAllBytes(SlotFile(0)));
            Assert.Contains("\"Upload failed\"", Click("Slots/Slot0/CloudBtn"));
            // The server address is set back before the cloud delete below, and the modal is
            // closed and reopened.
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameBoot.Server.BaseUrl);
            Click("CloseBtn");
            OpenModal();

            Click("CloudSlots/Slot0/DeleteBtn");
            Click("CloseBtn");
            OpenModal();
            // After the cloud delete and a reopen of the modal, cloud slot 0 reads "Empty slot".
            Assert.Contains("\"Empty slot\"", Show(Modal + "/CloudSlots/Slot0"));
        }

        [Fact]
        public void TwoSlotsAreCopiedToTheCloudOneAfterTheOther()
        {
            Career();
            OpenModal();
            Click("Slots/Slot1/ActionBtn");
            Click("Slots/Slot0/CloudBtn");
            // The overlay printed after pressing slot 1's Cloud button, right after slot 0's, has
            // no button marked "not interactable", and slot 1 then appears in the cloud list.
            Assert.DoesNotContain("not interactable", Click("Slots/Slot1/CloudBtn"));
            Assert.Contains("Name \"" + ClubName + "\"", Show(Modal + "/CloudSlots/Slot1"));
        }

        [Fact]
        public void TheChosenPackAndTheCloudSavesOutliveTheServersRestart()
        {
            Career();
            // the server's rating "4.5" is four and a half stars also where numbers take a decimal comma
            const string Pack = "OverlayCanvas/ModalController/DataPackModal(Clone)/BottomPanel/ScrollView/Content/11";
            // The data pack modal is built under a German culture, and the previous culture is
            // restored right after so that later steps format numbers as before.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            GameBoot.Run("click OverlayCanvas/SideBar/Menu/Settings", "wait", "click " + Settings + "/DataPackBtn", "wait");
            CultureInfo.CurrentCulture = culture;
            // Pack 11's fifth star uses the half-star sprite.
            Assert.Equal(UI.GetInstance().StarHalf, GameObject.Find(Pack + "/Star5").GetComponent<UnityEngine.UI.Image>().sprite);
            GameBoot.Run("click " + Pack, "wait");
            OpenModal();
            Click("Slots/Slot0/CloudBtn");
            string date = Date(Game.instance.CurrentDate);

            // Quits the game, starts it again on the same data and starts a fresh server; the
            // finally block stops that server even when an assertion fails.
            GameBoot.Run("quit");
            GameBoot.Start(keepData: true);
            GameServer restarted = Boot.StartServer();
            try
            {
                GameBoot.Run("wait", "click " + StartMenu + "/LoadGameButton", "wait");
                // The chosen pack id survives in PlayerPrefs, and the cloud slot uploaded before
                // both restarts is still listed with its date.
                Assert.Equal(11, PlayerPrefs.GetInt("selectednamepackid"));
                Assert.Contains(date, Show(Modal + "/CloudSlots/Slot0"));
            }
            finally
            {
                restarted.Stop();
            }
        }

        [Fact]
        public void TicketUploadSendsTheSlotFile()
        {
            Career();
            // Uploads the slot 0 file through the ticket upload path; the server then serves what
            // it received by filename.
            Game.instance.upload.StartTicketFileUpload("SM2018_save_0", 0, 77);
            GameBoot.Run("wait");

            // Fetches what the server holds under that filename and compares it with the slot file
            // on disk.
            byte[] held = new HttpClient().GetByteArrayAsync(GameBoot.Server.BaseUrl + "/sp-ajax.php?filename=SM2018_save_0").Result;
            Assert.Equal(File.ReadAllBytes(SlotFile(0)), held);
        }

        // A save whose TEMP file cannot be written fails and leaves the slot as it was;
        // UI.PollForSaveError reports it only when the client runs the latest version.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FailedSaveIsReportedOnlyWhenTheVersionMatches(bool latest)
        {
            Career();
            // latest decides whether Game.latestVersion equals the running version or differs from
            // it.
            Game.latestVersion = latest ? Application.version : "0.9";
            byte[] before = File.ReadAllBytes(SlotFile(0));
            // Count of reports already on the server, skipped when collecting the new ones.
            int reports = GameBoot.Server.ErrorReports.Count;
            // A directory at the TEMP file's path makes writing that file fail with an
            // IOException.
            Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "SM2018_save_TEMP"));

            OpenModal();
            Click("Slots/Slot0/ActionBtn");
            Assert.Contains("\"The game could not be saved.\"", GameBoot.Run("wait 70", "wait", "show OverlayCanvas/SaveToast"));

            // The slot file is unchanged; latest gives exactly one report and a differing version
            // none, each starting with the player's server id and the IOException from
            // Save::SaveGame().
            Assert.Equal(before, File.ReadAllBytes(SlotFile(0)));
            string[] sent = GameBoot.Server.ErrorReports.Skip(reports).ToArray();
            Assert.Equal(latest ? 1 : 0, sent.Length);
            Assert.All(sent, r => Assert.StartsWith(PlayerPrefs.GetString("prefservercid") + ": Save::SaveGame() - System.IO.IOException", r));
        }

        // Date, club, balance, squad, league fixtures, tables and inbox (subjects: the bodies
        // re-roll their wording when rebuilt).
        static string GameState()
        {
            Game g = Game.instance;
            int club = Game.GetCurrentUserClubID();
            // Serialized to JSON so the whole state compares as one string; players are sorted by
            // id and fixtures are limited to league ones.
            return JsonConvert.SerializeObject(new object[]
            {
                g.CurrentDate, club, Balance, Club.GetPlayers(club).OrderBy(p => p),
                g.g_season.Schedule.schedule.Sets.SelectMany(s => s.Fixtures).Where(Fixture.IsLeague), g.g_season.Leagues,
                g.ManagedClub[g.g_currUser].messages.Select(m => new object[] { m.Date, m.Type, m.Params, m.Text }),
            });
        }

        [Fact]
        public void SaveAndLoadKeepTheGameState()
        {
            Career();
            // Continues at most 20 times until a league game has been played, so results and
            // tables are part of the compared state.
            for (int i = 0; i < 20 && !LeagueGamesPlayed; i++)
            {
                GameBoot.Continue();
            }
            Assert.True(LeagueGamesPlayed);
            OpenModal();
            Click("Slots/Slot1/ActionBtn");
            // State captured after saving slot 1, compared with the state after a restart and a
            // load of that slot.
            string saved = GameState();

            Restart();
            GameBoot.Run("click " + StartMenu + "/LoadGameButton", "wait", "click " + Modal + "/Slots/Slot1/ActionBtn", "wait");

            Assert.Equal(saved, GameState());
        }

        [Fact]
        public void SettingsSaveAndLoadOnlyInsideACareer()
        {
            GameBoot.Start();
            // Settings opened from the start menu, before any career exists.
            string menu = GameBoot.Run("wait", "click " + StartMenu + "/SettingsBtn", "wait", "show " + Settings);
            Career();
            string career = GameBoot.Run("click OverlayCanvas/SideBar/Menu/Settings", "wait", "show " + Settings);

            // Outside a career the modal has the bug report button but neither Save nor Load;
            // inside one, both appear as buttons with their label on the next, indented line.
            Assert.True(menu.Contains("BugReportBtn") && !menu.Contains("SaveBtn") && !menu.Contains("LoadBtn"));
            Assert.Contains("SaveBtn [Button]\n    Text \"Save Game\"", career);
            Assert.Contains("LoadBtn [Button]\n    Text \"Load Game\"", career);
        }

        [Fact]
        public void SlotMetadataDescribesTheSave()
        {
            // Nine Continues, then a save into slot 2, so slots 0 and 2 exist.
            Career(9);
            OpenModal();
            Click("Slots/Slot2/ActionBtn");
            SaveMetadata md = Save.LoadMetaData(2);
            int club = Game.GetCurrentUserClubID();

            // The metadata repeats the club id, name, game date, balance and league position of
            // the game at the moment of the save.
            Assert.Equal(new object[] { club, ClubName, Game.instance.CurrentDate, Balance, Club.GetLeaguePosition(club) },
                new object[] { md.clubId, md.Name, md.GameDate, md.Balance, md.LeaguePosition });
            Assert.InRange(md.LeaguePosition, 1, 8);
            // SaveDate is wall-clock time, within the last minute.
            Assert.InRange(md.SaveDate, DateTime.Now.AddMinutes(-1), DateTime.Now);
            // The slots are listed as 0 and 2 in that order, and the most recent save is slot 2,
            // not the autosave.
            Assert.Equal(new[] { 0, 2 }, Save.GetSaveGameSlotMetadata().Keys);
            Assert.Equal(2, Save.GetMostRecentSaveID());
        }

        [Fact]
        public void SaveWritesTempThenReplacesTheSlot()
        {
            Career(1);
            OpenModal();
            Click("Slots/Slot0/ActionBtn");

            // After the save only the slot file matches SM2018_save_*, so no TEMP file remains,
            // and the slot file holds the game tag and the new date.
            Assert.Equal(new[] { "SM2018_save_0" }, Directory.GetFiles(Application.persistentDataPath, "SM2018_save_*").Select(Path.GetFileName));
            Assert.True(ES2.Exists("SM2018_save_0?tag=game"));
            Assert.Equal(Game.instance.CurrentDate, Save.LoadMetaData(0).GameDate);
        }

        [Fact]
        public void LoadingAnEmptySlotStaysOnTheStartMenu()
        {
            Career();
            Restart();
            // Slot 4 was never saved, and loading it from the start menu shows the failure toast.
            string screen = GameBoot.Run("click " + StartMenu + "/LoadGameButton", "wait", "click " + Modal + "/Slots/Slot4/ActionBtn", "wait",
                "show GameCanvas/Toast", "show GameCanvas/StartScreen");

            Assert.Contains("\"The saved game could not be loaded.\"", screen);
            Assert.Contains("StartScreen\n", screen);
            // The start screen stays current (screen 0) and no slot becomes current (-1).
            Assert.Equal(0, UI.GetInstance().g_currentscreen);
            Assert.Equal(-1, Save.currentSlot);

            // Runs LoadData for the empty slot directly, draining the enumerator in one loop, and
            // it sets LoadGameFailure.
            IEnumerator load = Save.LoadData(4);
            while (load.MoveNext()) { }
            Assert.True(Save.LoadGameFailure);
        }
    }
}
