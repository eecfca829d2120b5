using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using ServerStandIn;
using UnityEngine;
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
