using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using ServerStandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Boots the game in this process the way the start does: the same scene registry and the same
    // command interpreter, with fresh statics, a fresh data folder and (unless offline) the server
    // stand-in.
    public static class GameBoot
    {
        static GameServer server;

        public static GameServer Server { get { return server; } }

        // keepData: the data folder of the last start is kept (saves, settings), as when the
        // program is started again.
        public static void Start(bool online = true, bool keepData = false)
        {
            NewWorld(online, keepData);
            Boot.Register();
            EngineHost.LoadScene(Boot.FIRST_SCENE);
        }

        // A fresh world with nothing loaded, for tests that set up game objects themselves.
        public static void NewWorld(bool online = true, bool keepData = false)
        {
            EngineHost.Reset();
            ResetStatics(typeof(Game).Assembly);
            if (!keepData)
            {
                string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(data);
                Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
            }
            if (online)
            {
                if (server == null)
                {
                    server = Boot.StartServer();
                }
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
            }
            else
            {
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            }
        }

        public static string Run(params string[] commands)
        {
            return string.Concat(commands.Select(EngineHost.Execute));
        }

        const string MatchPanel = "OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel";

        /// <summary>
        /// Advances the calendar as a user would: presses Continue `times` times (the top bar's, or
        /// the cup draw screen's while that screen shows, which goes on with the game), each press
        /// followed by `wait`. On the user's match day the presses walk the fixtures screen, the
        /// preview and the tactics screen; when a press kicks off and the match scene ("Match") is
        /// loaded, PlayMatch plays it to the end before the next press, so a career can be run on
        /// past its fixtures. Like a user's, the last press may leave a draw screen or a matchday
        /// screen showing. Every loop is bounded.
        /// </summary>
        public static void Continue(int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                Run(ContinueButton, "wait");
                if (InMatch)
                {
                    PlayMatch();
                }
            }
        }

        // The Continue of the screen shown: the cup draw's, the preview's Play, else the top bar's.
        static string ContinueButton
        {
            get
            {
                int screen = UI.GetInstance().g_currentscreen;
                return "click " + (screen == Constants.SCREEN_ID_CUP_DRAW ? "GameCanvas/CupDrawScreen/ContinueBtn"
                    : screen == Constants.SCREEN_ID_MATCH_PREVIEW ? "GameCanvas/MatchPreviewScreen/TopPanel/PlayMatch" : "OverlayCanvas/TopBar/ContinueBtn");
            }
        }

        static bool InMatch { get { return SceneManager.GetActiveScene().name == Matchday.MATCH_SCENE; } }

        // The user's club's played fixtures that it won.
        public static int UserWins()
        {
            int club = Game.GetCurrentUserClubID();
            return Game.instance.g_season.Schedule.schedule.Sets.SelectMany(s => s.Fixtures).Count(f => f.possession[0] != 0 && Fixture.IsFixtureForClub(f, club)
                && f.score[f.clubid[0] == club ? 0 : 1] > f.score[f.clubid[0] == club ? 1 : 0]);
        }

        // The loaded match played in short highlights, each pause (half time, injury, red card)
        // confirmed; once the outro shows the score, its
        // Continue back to the match report, then the report's Continue once that is enabled.
        public static void PlayMatch()
        {
            Run("click " + MatchPanel + "/2dMode/Short");
            for (int i = 0; i < 300 && InMatch; i++)
            {
                Run("wait 100", "click " + MatchPanel + "/TacticsControls/ConfirmBtn");
                if (Run("show OverlayCanvasMatch/MatchOverlay/OutroScores").Contains("HomeScore"))
                {
                    Run("click OverlayCanvasMatch/MatchOverlay/OutroScores/ContinueBtn", "wait");
                }
            }
            for (int i = 0; i < 20 && !Run("wait 30", "click GameCanvas/MatchReportScreen/TopPanel/ContinueBtn").Contains("clicked"); i++)
            {
            }
            Run("wait");
        }

        // Every static field of the game's classes back to its initial value, as in a new process.
        static void ResetStatics(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                    {
                        field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                    }
                }
                if (type.TypeInitializer != null)
                {
                    // Invoking a type initializer through reflection runs it only once per
                    // process, so its code is called directly.
                    RuntimeMethodHandle handle = type.TypeInitializer.MethodHandle;
                    RuntimeHelpers.PrepareMethod(handle);
                    unsafe
                    {
                        ((delegate*<void>)handle.GetFunctionPointer())();
                    }
                }
            }
        }
    }
}
