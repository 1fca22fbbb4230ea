// The start: one console program that does the engine's part and no more. It runs scene Loading, which loads
// scene Game5; Game5 is built from the game's classes (Game5.cs); then it runs the frame loop at 60 frames a
// simulated second and takes typed input, one command a line, as a player's finger (Session.cs).
using System;

namespace Start
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // the game's server stand-in on this machine, unless GAME_SERVER_URL points the game elsewhere
            var server = new StandIn.GameServer();
            if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null) server.Start(8765);
            var session = new Session(Console.Out);
            session.Boot();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!session.Command(line)) break;
            }
            session.Quit();
            server.Stop();
            return 0;
        }
    }
}
