/*
 * Drives the garden through cast_spell, which takes a spell id, a JSON list of [x,y] tiles and a
 * parameter, all as strings, and checks both the garden_map in the reply and later get_garden
 * calls. GameServerSetup.Tile reads a tile at index 1 + x * 9 + y of the reply's tile strings, for
 * a 9 by 9 garden. Ripe and wither times are changed by writing the player's tile state directly,
 * with Ago giving a past UTC time. Each test builds on the state its earlier casts left, so the
 * order of steps matters.
 */
using System;
using System.Linq;
using ServerCall;
using ServerCall.AcademyInterface;
using ServerCall.GardenInterface;
using Xunit;

namespace VellaVo.Tests
{
	// The garden's calls against the stand-in game server: spells cast through cast_spell change the garden that get_garden shows.
	[Collection("RPC")]
	public class GameServerGardenTests
	{
		[Fact]
		public void AcademyInterface_SowWaterHarvest_SpellsCostWhatTheyList()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			get_user_spells clSpells = new get_user_spells();
			// The spell list gives each spell's cost by resource; the clean-field spell costs 2
			// PAYMENT.
			Assert.Equal(2, clSpells.m_dictSpellData[(int)Enums.SpellTypes.SPELL_CLEAN_FIELD_MANA].cast_cost[(int)Enums.ResourceTypes.PAYMENT]);
			Assert.Equal(2, clSpells.m_dictSpellData[(int)Enums.SpellTypes.SPELL_DUNG_FIELD].cast_count);

			// Spell 6 sows seed 101 on both listed tiles.
			cast_spell clSow = new cast_spell("6", "[[0,0],[1,0]]", "101");
			Assert.Equal(101, GameServerSetup.Tile(clSow.garden_map.tiles, 1, 0).m_iResourceType);
			Assert.Equal(2, clSow.affected_tiles);
			// Sowing seed 102 on tile (2,0) fails with 17.
			Assert.Equal(17, new cast_spell("6", "[[2,0]]", "102").ErrorCode);

			long lGrowing = GameServerSetup.Tile(clSow.garden_map.tiles, 0, 0).m_iGrowthUntil;
			// Spell 2 with -1 sets the WATERED flag and moves the growth end earlier.
			get_garden.GardenTileData clWatered = GameServerSetup.Tile(new cast_spell("2", "[[0,0]]", "-1").garden_map.tiles, 0, 0);
			// The masked flag equals 1, so WATERED is the value 1.
			Assert.Equal(1, clWatered.m_iFlag & (int)Enums.PlantFlags.WATERED);
			Assert.True(clWatered.m_iGrowthUntil < lGrowing);

			// Only tile (0,0) is made ripe, one second ago; (1,0) is still growing.
			clPlayer.TileAt(0, 0).RipeAt = GameServerSetup.Ago(1);
			// Harvesting both tiles affects only the ripe one, yields 2 plants of 101 plus XP and
			// lumerium, and leaves it EMPTY_TILE.
			cast_spell clHarvest = new cast_spell("9", "[[0,0],[1,0]]", "-1");
			Assert.Equal(1, clHarvest.affected_tiles);
			Assert.Equal(2f, clHarvest.added_plants[101]);
			Assert.True(clHarvest.added_xp > 0 && clHarvest.add_resources[(int)Enums.ResourceTypes.LUMERIUM] > 0);
			Assert.Equal((int)Enums.ResourceTypes.EMPTY_TILE, GameServerSetup.Tile(clHarvest.garden_map.tiles, 0, 0).m_iResourceType);
			Assert.Equal(101, GameServerSetup.Tile(clHarvest.garden_map.tiles, 1, 0).m_iResourceType);
		}

		[Fact]
		public void GardenInterface_ShowsSownPlants_CleaningZonesFairiesAuraAndRevive()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			new cast_spell("6", "[[3,3]]", "101");
			get_garden clGarden = new get_garden();
			// 81 tiles make up the 9 by 9 garden.
			Assert.Equal(81, clGarden.m_cTileData.Length);
			get_garden.GardenTileData clPlant = clGarden.m_cTileData.Single(t => t.m_iX == 3 && t.m_iY == 3);
			Assert.True(clPlant.m_iResourceType == 101 && clPlant.m_iGrowthUntil > 0);
			// Tile (0,8) is a PAYMENT_TILE in a fresh garden.
			Assert.Equal((int)Enums.ResourceTypes.PAYMENT_TILE, clGarden.m_cTileData.Single(t => t.m_iX == 0 && t.m_iY == 8).m_iResourceType);

			// Spell 18 sets a clean-field time on (8,0); on (8,1) it fails with 7.
			Assert.True(GameServerSetup.Tile(new cast_spell("18", "[[8,0]]", "-1").garden_map.tiles, 8, 0).m_iCleanFieldUntil > 0);
			Assert.Equal(7, new cast_spell("18", "[[8,1]]", "-1").ErrorCode);
			// With no PAYMENT left, spell 19 fails with 17.
			clPlayer.Resources[(int)Enums.ResourceTypes.PAYMENT] = 0;
			Assert.Equal(17, new cast_spell("19", "[[8,0]]", "-1").ErrorCode);

			// Spell 21 sets the TEMPUS_AUTUMNI zone; casting it again raises the zone to level 2.
			new cast_spell("21", "[[0,0]]", "-1");
			Assert.Equal((int)Enums.ZoneTypes.TEMPUS_AUTUMNI, new get_garden().zone.zone_type_id);
			Assert.Equal(2, new cast_spell("21", "[[0,0]]", "-1").zone_data.level);

			// PAYMENT and LUMERIUM are restocked before spell 25, which brings the fairy count to
			// 1.
			clPlayer.Resources[(int)Enums.ResourceTypes.PAYMENT] = 10;
			clPlayer.Resources[(int)Enums.ResourceTypes.LUMERIUM] = 20;
			new cast_spell("25", "[[0,0]]", "-1");
			Assert.Equal(1, new confirm_fairy_count(-1).current_fairies);

			// Spell 65 starts the withering aura: withering_until is set and the planted tile gets
			// WITHERING_ACTIVE, the value 2.
			new cast_spell("65", "[[0,0]]", "-1");
			clGarden = new get_garden();
			Assert.True(clGarden.withering_until > 0);
			Assert.Equal(2, clGarden.m_cTileData.Single(t => t.m_iX == 3 && t.m_iY == 3).m_iFlag & (int)Enums.PlantFlags.WITHERING_ACTIVE);

			// Sets the ripe time back further than time_to_wither, so spell 67 reports a revive
			// cost.
			clPlayer.TileAt(3, 3).RipeAt = GameServerSetup.Ago(clGarden.time_to_wither + 1);
			// Spell 67 with -1 only reports unwither_costs; passing that cost as the parameter
			// revives and leaves the costs at 0.
			int iCosts = new cast_spell("67", "null", "-1").unwither_costs;
			Assert.Equal(1, iCosts);
			cast_spell clRevive = new cast_spell("67", "null", iCosts.ToString());
			Assert.Equal(0, clRevive.unwither_costs);
			// The 5 is what spells 25 and 65 took from the 10 set above, and the revive took
			// iCosts.
			Assert.Equal(10 - 5 - iCosts, new ServerCall.ResourcesInterface.get_resources(-1).resource_groups[2].resources[2].amount);
		}

		[Fact]
		public void GameGlobalInterface_ConstantsMatchTheGarden()
		{
			GameServerSetup.Fresh();
			ServerCall.GameGlobalInterface.get_const_data clConst = new ServerCall.GameGlobalInterface.get_const_data();
			ServerCall.GameGlobalInterface.get_client_properties clProperties = new ServerCall.GameGlobalInterface.get_client_properties();

			Assert.Equal(54, clConst.plantConstants.Count);
			long lGrowing = GameServerSetup.Tile(new cast_spell("6", "[[0,0]]", "101").garden_map.tiles, 0, 0).m_iGrowthUntil;
			// m_iGrowthUntil holds the milliseconds left and growth_duration seconds; the 5000 ms
			// slack allows for time passing between the cast and the read.
			Assert.InRange(lGrowing, clConst.plantConstants[101].growth_duration * 1000L - 5000, clConst.plantConstants[101].growth_duration * 1000L);

			new cast_spell("65", "[[0,0]]", "-1");
			// withering_until is the seconds left, within 5 of the aura duration.
			Assert.InRange(new get_garden().withering_until, clProperties.plant_withering_aura_duration - 5, clProperties.plant_withering_aura_duration);
			// The aura bonus is a comma-separated list of 10 values.
			Assert.Equal(10, clProperties.plant_withering_aura_bonus.Split(',').Length);
		}

		[Fact]
		public void ProfileInterface_VideoSpeedsUpGrowingPlantsOncePerInterval()
		{
			GameServerSetup.Fresh();
			long lGrowing = GameServerSetup.Tile(new cast_spell("6", "[[0,0]]", "101").garden_map.tiles, 0, 0).m_iGrowthUntil;
			// next_pb of 0 means a video may play now.
			Assert.Equal(0, new ServerCall.ProfileInterface.get_time_to_next_ad_playback().next_pb);

			ServerCall.ProfileInterface.set_video_playback_complete clVideo = new ServerCall.ProfileInterface.set_video_playback_complete();
			get_garden.GardenTileData clTile = GameServerSetup.Tile(clVideo.garden_map.tiles, 0, 0);
			Assert.True(clTile.m_iGrowthUntil < lGrowing);
			// SPEED_GROWING_USED is the flag value 256.
			Assert.Equal(256, clTile.m_iFlag & (int)Enums.PlantFlags.SPEED_GROWING_USED);
			// time_to_next_ad_playback is 60 times interval, so interval is counted in minutes.
			Assert.Equal(clVideo.time_to_next_ad_playback, 60 * new ServerCall.ProfileInterface.get_time_to_next_ad_playback().interval);
			Assert.True(new ServerCall.ProfileInterface.get_time_to_next_ad_playback().next_pb > 0);
			// A second video inside the interval fails.
			Assert.True(new ServerCall.ProfileInterface.set_video_playback_complete().CallFailed);
		}
	}
}
