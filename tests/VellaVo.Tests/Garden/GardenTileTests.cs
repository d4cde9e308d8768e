using System;
using System.Threading;
using Microsoft.Xna.Framework;
using ServerCall.AcademyInterface;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests
{
	// The tiles' rules on the tiles Garden syncs from get_garden (stand-in game server): growth counted on by Garden.Update
	// as in work mode, and the spells GardenView casts on a single tile.
	[Collection("RPC")]
	public class GardenTileTests
	{
		static PlantTile Plant(int iX, int iY)
		{
			// This is null when the tile holds no plant.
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
			// Ripe in 3 s, so GetNextHarvestTime, in milliseconds, lies between 1 and 3000.
			clPlayer.TileAt(0, 0).RipeAt = DateTime.UtcNow.AddSeconds(3);
			Garden.Instance.Initialize();

			Assert.True(Plant(0, 0).IsGrowing() && !Plant(0, 0).IsRipe() && !Plant(0, 0).IsWithered());
			Assert.Equal(2, Garden.Instance.GetNumberOfGrowingPlants());
			Assert.InRange(Garden.Instance.GetNextHarvestTime(), 1, 3000);

			// an update past the growth time ripens it; only that update reports it (OverlayWorkMode's "plant grown" sound)
			Tick(5);
			Assert.True(Plant(0, 0).IsRipe() && !Plant(0, 0).IsGrowing());
			Assert.True(Garden.Instance.PlantFinishedLastUpdate);
			// The flag is cleared by hand, so the next update can show that it does not raise it
			// again.
			Garden.Instance.PlantFinishedLastUpdate = false;
			Tick(1);
			Assert.False(Garden.Instance.PlantFinishedLastUpdate);
			Assert.Equal(0, Garden.Instance.GetNextHarvestTime());

			// without the withering aura a ripe plant does not wither
			Tick(Garden.Instance.TimeToWither + 10);
			Assert.False(Plant(0, 0).IsWithered());

			// under the aura it withers once it has been ripe longer than time_to_wither
			new cast_spell("65", "[[0,0]]", "-1");
			// The plant has been ripe for 5 s less than TimeToWither, so the 10 s tick below
			// carries it past.
			clPlayer.TileAt(0, 0).RipeAt = DateTime.UtcNow.AddSeconds(5 - Garden.Instance.TimeToWither);
			// The tiles are read again so that the aura and the new ripe time from the server take
			// effect.
			Garden.Instance.UpdateFieldFromServer(false);
			Assert.True(Plant(0, 0).CanWither() && Plant(0, 0).IsRipe() && !Plant(0, 0).IsWithered());
			Tick(10);
			Assert.True(Plant(0, 0).IsWithered());
			Assert.Equal(1, Garden.Instance.GetNumberOfWitheredPlants());
			// The plant on (1,0) is still growing, so the aura does not wither it.
			Assert.False(Plant(1, 0).IsWithered());
		}

		// casts a spell on one tile as GardenView does, and waits for the server's answer to replace the tile
		static GardenTile Cast(int iX, int iY, Enums.SpellTypes eSpell)
		{
			GardenTileContainer clContainer = Garden.Instance.GetTileContainer(iX, iY);
			Gfx.Run(() => clContainer.ApplyMagic(eSpell));
			// This waits up to 500 * 10 ms = 5 s for the server's answer.
			for (int i = 0; i < 500 && clContainer.SpellInProgress; i++)
			{
				Thread.Sleep(10);
			}
			Assert.False(clContainer.SpellInProgress);
			return clContainer.GardenTile;
		}

		[Fact]
		public void EmptyTileIsSownWithTheSelectedSeed_WitheredPlantCanOnlyBeRemoved()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			Gfx.Run(() => TextureManager.Init(Gfx.Content));
			Garden.Instance.Initialize();
			Assert.True(CUser.Instance.UpdateResourcesFromServer());

			CUser.Instance.SelectedSeed = Enums.ResourceTypes.CARROT;
			PlantTile clPlant = Assert.IsType<PlantTile>(Cast(2, 2, Enums.SpellTypes.SPELL_SEED));
			Assert.True(clPlant.Type == Enums.ResourceTypes.CARROT && clPlant.IsGrowing() && !clPlant.IsWatered());
			Assert.True(Assert.IsType<PlantTile>(Cast(2, 2, Enums.SpellTypes.SPELL_WATER)).IsWatered());

			new cast_spell("65", "[[0,0]]", "-1");
			clPlayer.TileAt(2, 2).RipeAt = DateTime.UtcNow.AddSeconds(-1 - Garden.Instance.TimeToWither);
			Garden.Instance.UpdateFieldFromServer(false);
			Assert.True(Plant(2, 2).IsWithered());
			// A withered plant is not harvested, and the tile stays the same object. Only
			// SPELL_CANCEL empties it.
			Assert.Same(Plant(2, 2), Cast(2, 2, Enums.SpellTypes.SPELL_HARVEST));
			Assert.IsType<EmptyTile>(Cast(2, 2, Enums.SpellTypes.SPELL_CANCEL));
		}
	}
}
