// Test support: one game started as the console start starts it, over its own data folder and its own
// server stand-in; commands are typed as a player types them. A restart keeps the data folder and starts
// the program's statics afresh, as a new process does.
using System;
using System.IO;
using System.Reflection;
using Start;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public sealed class Game : IDisposable
    {
        public readonly string DataDir;
        public readonly StringWriter Log = new StringWriter();
        public readonly GameServer Server;
        public Session Session { get; private set; }

        public Game(string dataDir = null, GameServer server = null)
        {
            DataDir = dataDir ?? Directory.CreateTempSubdirectory("game").FullName;
            Server = server ?? new GameServer();
            if (server == null) Server.Start(0);
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url);
            Start();
        }

        void Start()
        {
            Application.persistentDataPath = DataDir;
            Application.QuitRequested = false;
            Debug.Output = Log;
            foreach (var name in new[] { "GameData", "AppData" })
                Scene.Class(name)?.GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, null);
            UnityEngine.Random.InitState(7);
            Session = new Session(Log);
            Session.Boot();
        }

        /// <summary>The player quits and starts the game again over the same saved data.</summary>
        public void Restart()
        {
            Session.Quit();
            Start();
        }

        public void Do(params string[] commands)
        {
            foreach (var c in commands) Session.Command(c);
        }

        public static T Get<T>(string path) where T : Component => GameObject.Find(path)?.GetComponent<T>();

        /// <summary>Whether the object at that path (or the dialog of that name under Canvas_UI) is on screen.</summary>
        public static bool Shown(string path) => GameObject.Find(path.Contains('/') ? path : "Canvas_UI/" + path) != null;

        public void Dispose()
        {
            Session.Quit();
            Server.Stop();
        }
    }
}
