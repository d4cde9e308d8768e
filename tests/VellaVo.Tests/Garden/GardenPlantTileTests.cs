using System;
using Microsoft.Xna.Framework;
using ServerCall.AcademyInterface;
using Xunit;

namespace VellaVo.Tests
{
	// PlantTile's rules on the tiles Garden syncs from get_garden (stand-in game server), counted on by Garden.Update as in work mode.
	[Collection("RPC")]
	public class GardenPlantTileTests
	{
		static PlantTile Plant(int iX, int iY)
		{
			return Garden.Instance.GetTileContainer(iX, iY).GardenTile as PlantTile;
		}

		static void Tick(int iSeconds)
		{
			TimeSpan sElapsed = TimeSpan.FromSeconds(iSeconds);
			Garden.Instance.Update(new GameTime(sElapsed, sElapsed));
		}

		[Fact]
		public void PlantRipensOnItsGrowthTime_WithersOnlyUnderTheAuraAfterTimeToWither()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			new cast_spell("6", "[[0,0],[1,0]]", "101");
			clPlayer.TileAt(0, 0).RipeAt = DateTime.UtcNow.AddSeconds(3);
			Garden.Instance.Initialize();

			Assert.True(Plant(0, 0).IsGrowing() && !Plant(0, 0).IsRipe() && !Plant(0, 0).IsWithered());
			Assert.Equal(2, Garden.Instance.GetNumberOfGrowingPlants());
			Assert.InRange(Garden.Instance.GetNextHarvestTime(), 1, 3000);

			// an update past the growth time ripens it; only that update reports it (OverlayWorkMode's "plant grown" sound)
			Tick(5);
			Assert.True(Plant(0, 0).IsRipe() && !Plant(0, 0).IsGrowing());
			Assert.True(Garden.Instance.PlantFinishedLastUpdate);
			Garden.Instance.PlantFinishedLastUpdate = false;
			Tick(1);
			Assert.False(Garden.Instance.PlantFinishedLastUpdate);
			Assert.Equal(0, Garden.Instance.GetNextHarvestTime());

			// without the withering aura a ripe plant does not wither
			Tick(Garden.Instance.TimeToWither + 10);
			Assert.False(Plant(0, 0).IsWithered());

			// under the aura it withers once it has been ripe longer than time_to_wither
			new cast_spell("65", "[[0,0]]", "-1");
			clPlayer.TileAt(0, 0).RipeAt = DateTime.UtcNow.AddSeconds(5 - Garden.Instance.TimeToWither);
			Garden.Instance.UpdateFieldFromServer(false);
			Assert.True(Plant(0, 0).CanWither() && Plant(0, 0).IsRipe() && !Plant(0, 0).IsWithered());
			Tick(10);
			Assert.True(Plant(0, 0).IsWithered());
			Assert.Equal(1, Garden.Instance.GetNumberOfWitheredPlants());
			Assert.False(Plant(1, 0).IsWithered());
		}
	}
}
