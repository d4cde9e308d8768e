using System;
using ServerCall;

namespace VellaVo.Tests
{
	// One stand-in game server (stubs/GameServer) for the GameServer tests, on a free loopback port;
	// every test starts with a fresh, logged-in player. The tests run in the "RPC" collection (RPC is static).
	static class GameServerSetup
	{
		static GameServer.Server s_clServer;

		public static GameServer.Player Fresh()
		{
			// The server is started once and reused by every test. Port 0 lets the system pick a
			// free port.
			if (s_clServer == null)
			{
				new I18N.West.CP437();
				s_clServer = new GameServer.Server(0);
				s_clServer.Start();
			}
			// RPC settings are static, so each test sets them again.
			RPC.ServerAddress = s_clServer.BaseAddress;
			RPC.MobileVersion = "1.0";
			RPC.ConnectionTimeoutMs = RPC.DEFAULT_CONNECTION_TIMEOUT_MS;
			s_clServer.Player = new GameServer.Player { LoggedIn = true, EverLoggedIn = true };
			return s_clServer.Player;
		}

		public static ServerCall.GardenInterface.get_garden.GardenTileData Tile(string[] arTiles, int iX, int iY)
		{
			// Entry 0 of the tile array is not a tile. Tile (x,y) sits at 1 + x*9 + y, so (1,0) is
			// entry 10.
			return new ServerCall.GardenInterface.get_garden.GardenTileData(arTiles[1 + iX * 9 + iY]);
		}

		public static DateTime Ago(int iSeconds)
		{
			return DateTime.UtcNow.AddSeconds(-iSeconds);
		}
	}
}
