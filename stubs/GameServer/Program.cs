// Stand-in for the game's server (the game's own backend cannot be had): starts it on http://127.0.0.1:PORT/
// (default 80; `dotnet run --project stubs/GameServer -- 8080`), also answering the game's fixed host names
// that /etc/hosts points at this machine. Options set the player's starting state: `--level N` (the XP that level
// needs), `--holiday DAYS` (days of holiday left), `--version V` (the server's current version).
using System;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            Server server = new Server(args.Length > 0 && !args[0].StartsWith("--") ? int.Parse(args[0]) : 80, Server.HostNames) { Log = Console.Out };
            for (int i = 0; i + 1 < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--level": server.Player.Resources[Player.XP] = Player.Threshold(int.Parse(args[i + 1])); break;
                    case "--holiday": server.Player.HolidayUntil = DateTime.UtcNow.AddDays(int.Parse(args[i + 1])); break;
                    case "--version": server.Player.Version = args[i + 1]; break;
                }
            }
            server.Start();
            Console.WriteLine("GameServer listening on {0}/", server.BaseAddress);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
