// Stand-in for the game's server (the game's own backend cannot be had): starts it on http://127.0.0.1:PORT/
// (default 80; `dotnet run --project stubs/GameServer -- 8080`), also answering the game's fixed host names
// that /etc/hosts points at this machine.
using System;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            Server server = new Server(args.Length > 0 ? int.Parse(args[0]) : 80, Server.HostNames) { Log = Console.Out };
            server.Start();
            Console.WriteLine("GameServer listening on {0}/", server.BaseAddress);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
