// The host's part of the start (Unity's player loading the first scene): creates ServerSelectionSceneLogic and runs the engine stand-in's frame loop until the program quits.
using System;
using System.Threading;
using CasualPoker.View.SceneViews.ServerSelection;
using NorleTia.Network;
using UnityEngine;

namespace Launcher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The server is always the one the setting names; the address written in ServerUrl is never called here.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(ServerURLInitializer.SERVER_URL_VARIABLE)))
            {
                Console.Error.WriteLine("Set " + ServerURLInitializer.SERVER_URL_VARIABLE +
                    " to the game server's address, e.g. ws://127.0.0.1:8765/ws-game-api (start.sh does this).");
                return 2;
            }
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                EngineHost.Post(Application.Quit);
            };
            var input = new Thread(ReadQuit) { IsBackground = true, Name = "stdin" };
            input.Start();

            CreateFirstScene();
            EngineHost.Run();
            Console.WriteLine("[Launcher] quit");
            return 0;
        }

        /// <summary>
        /// What the first scene holds in Unity: the scene's object with ServerSelectionSceneLogic, its serialized
        /// fields set to blank placeholders before it wakes, and the permanent view the start uses.
        /// </summary>
        public static ServerSelectionSceneLogic CreateFirstScene()
        {
            Placeholders.CreatePermanentView();
            var go = new GameObject("ServerSelection");
            go.SetActive(false);
            var logic = go.AddComponent<ServerSelectionSceneLogic>();
            Placeholders.Fill(logic);
            go.SetActive(true);
            return logic;
        }

        /// <summary>A line "quit" on standard input asks the frame loop to quit.</summary>
        private static void ReadQuit()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                {
                    EngineHost.Post(Application.Quit);
                    return;
                }
            }
        }
    }
}
