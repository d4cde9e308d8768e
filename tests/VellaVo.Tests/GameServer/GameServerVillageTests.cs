/*
 * Checks the village calls against the game server from GameServerSetup. Each test starts from
 * Fresh() and sets the player's Resources by number, putting the player just below or exactly at a
 * price, then checks that the call fails with 17 or goes through. Rubies() reads group 2, resource
 * 2 of get_resources(-1), the slot these tests set through Resources[2]; the assertions expect a
 * fresh player to hold 20 there. The last test loads the world into the CUser singleton through
 * its server update calls and compares the results with direct server calls.
 */
using System;
using System.Linq;
using ServerCall;
using Xunit;

namespace VellaVo.Tests
{
	// The village's calls (tree, scratch cards, mushrooms, wheel, fortune teller, buildings, assistant, resources)
	// against the stand-in game server.
	[Collection("RPC")]
	public class GameServerVillageTests
	{
		static int Rubies()
		{
			// -1 asks for all resource groups, while get_resources(2) below returns only group 2.
			return new ServerCall.ResourcesInterface.get_resources(-1).resource_groups[2].resources[2].amount;
		}

		[Fact]
		public void VillageTreeInterface_WaterOncePerPhase_PowerUpCostsRubies()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			Assert.Equal(0, new ServerCall.VillageTreeInterface.get_village_tree().watered_in_this_phase);

			ServerCall.VillageTreeInterface.water_tree clWater = new ServerCall.VillageTreeInterface.water_tree();
			// The first watering raises the tree to level 1 and gives the first inhabitant 10 XP.
			Assert.Equal(1, clWater.tree_level);
			Assert.Equal(10, clWater.inhabitant_list[0].xp);
			ServerCall.VillageTreeInterface.get_village_tree clTree = new ServerCall.VillageTreeInterface.get_village_tree();
			Assert.Equal(1, clTree.watered_in_this_phase);
			Assert.Equal(clPlayer.Name, clTree.last_water_username);
			// A second watering in the same phase fails.
			Assert.True(new ServerCall.VillageTreeInterface.water_tree().CallFailed);

			// 9 is one short of the power-up price and gives 17; 10 is enough.
			clPlayer.Resources[2] = 9;
			Assert.Equal(17, new ServerCall.VillageTreeInterface.apply_payment().ErrorCode);
			clPlayer.Resources[2] = 10;
			Assert.False(new ServerCall.VillageTreeInterface.apply_payment().CallFailed);
			Assert.True(new ServerCall.VillageTreeInterface.get_village_tree().water_power_up_until > 0);
		}

		[Fact]
		public void ScratchCardInterface_FreeCardFirst_BuyingNeedsRubies()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			// A fresh player has one free card.
			Assert.Equal(1, new ServerCall.ScratchCardInterface.get_card_balance().free_cards);

			ServerCall.ScratchCardInterface.scratch clScratch = new ServerCall.ScratchCardInterface.scratch();
			Assert.Equal((int)Enums.ScratchCardPrizeTypeIds.RESOURCE, clScratch.prize.prize_type_id);
			// Scratching uses up the free card, so the next scratch fails with 17.
			Assert.Equal(0, clScratch.card_balance.free_cards + clScratch.card_balance.paid_cards);
			Assert.Equal(17, new ServerCall.ScratchCardInterface.scratch().ErrorCode);

			// Three cards cost 12: 11 fails with ERROR_CODE_NOT_ENOUGH_RESOURCES, while 12 buys
			// them and leaves 0.
			clPlayer.Resources[2] = 11;
			ServerCall.ScratchCardInterface.buy_cards clPoor = new ServerCall.ScratchCardInterface.buy_cards(3);
			Assert.True(clPoor.CallFailed);
			Assert.Equal(Enums.ErrorCodes.ERROR_CODE_NOT_ENOUGH_RESOURCES, clPoor.result.error_code);
			clPlayer.Resources[2] = 12;
			Assert.Equal(3, new ServerCall.ScratchCardInterface.buy_cards(3).paid_cards);
			Assert.Equal(0, Rubies());
		}

		[Fact]
		public void GatherItemInterface_MushroomsGrowAndFirstHarvestIsFree()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			// Mushrooms started 2 * 1800 + 10 seconds ago give 2 mushrooms.
			clPlayer.MushroomsSince = GameServerSetup.Ago(2 * 1800 + 10);
			ServerCall.GatherItemInterface.get_mushroom_data clData = new ServerCall.GatherItemInterface.get_mushroom_data();
			Assert.Equal(2, clData.m_iGoldMushroomCount + clData.m_iXPMushroomCount);
			// The first harvest is free and empties the mushroom map.
			Assert.Equal(1, clData.harvest_data.harvest_all_for_free);

			ServerCall.GatherItemInterface.harvest_all_mushrooms clHarvest = new ServerCall.GatherItemInterface.harvest_all_mushrooms();
			Assert.Equal(2, clHarvest.resource_change.Values.Sum());
			Assert.Empty(new ServerCall.GatherItemInterface.get_mushroom_data().mushroom_map);

			// With 0 rubies the next harvest fails with 17; with 20 rubies but Resources[51] at
			// 202 it fails with 46 instead.
			clPlayer.Resources[2] = 0;
			Assert.Equal(17, new ServerCall.GatherItemInterface.harvest_all_mushrooms().ErrorCode);
			clPlayer.Resources[2] = 20;
			clPlayer.Resources[51] = 202;
			clPlayer.MushroomsSince = GameServerSetup.Ago(1800);
			Assert.Equal(46, new ServerCall.GatherItemInterface.harvest_all_mushrooms().ErrorCode);
		}

		[Fact]
		public void WheelOfFortuneInterface_FirstSpinFree_ThenCostsRubies()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			// Price 0, so the first spin is free.
			Assert.Equal(0, new ServerCall.WheelOfFortuneInterface.must_pay().price);

			ServerCall.WheelOfFortuneInterface.get_stop_point clStop = new ServerCall.WheelOfFortuneInterface.get_stop_point();
			// get_stop_point picks the reward and add books it, so gold in group 1, resource 1
			// rises from 1000 by the stop's amount.
			Assert.Equal((int)Enums.WheelOfFortuneRewardIds.GOLD, clStop.reward_id);
			Assert.Equal(1, new ServerCall.WheelOfFortuneInterface.add().number_of_attempts);
			Assert.Equal(1000 + clStop.amount, new ServerCall.ResourcesInterface.get_resources(-1).resource_groups[1].resources[1].amount);

			ServerCall.WheelOfFortuneInterface.must_pay clMustPay = new ServerCall.WheelOfFortuneInterface.must_pay();
			Assert.True(clMustPay.price > 0);
			// One below the now nonzero price makes the spin fail with 17.
			clPlayer.Resources[2] = clMustPay.price - 1;
			Assert.Equal(17, new ServerCall.WheelOfFortuneInterface.get_stop_point().ErrorCode);
		}

		[Fact]
		public void FortuneTellerInterface_FirstAskFree_AddBooksRewardAndPrice()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			Assert.Equal(0, new ServerCall.FortuneTellerInterface.must_pay().price);
			// The first ask is free; get_price picks the reward and add books it.
			Assert.Equal((int)Enums.FortuneTellerRewardIds.GOLD, new ServerCall.FortuneTellerInterface.get_price().reward_id);
			Assert.True(new ServerCall.FortuneTellerInterface.add().result.IsValidDBCall());

			ServerCall.FortuneTellerInterface.must_pay clMustPay = new ServerCall.FortuneTellerInterface.must_pay();
			// After one add, the attempt count is 1 and a price is due, which the second ask takes
			// from the 20 rubies.
			Assert.Equal(1, clMustPay.number_of_attempts);
			new ServerCall.FortuneTellerInterface.get_price();
			Assert.True(new ServerCall.FortuneTellerInterface.add().result.IsValidDBCall());
			Assert.Equal(20 - clMustPay.price, Rubies());
			// An add without a new get_price fails.
			Assert.True(new ServerCall.FortuneTellerInterface.add().CallFailed);

			// Resources[101] at 202 makes get_price fail with 46.
			clPlayer.Resources[101] = 202;
			Assert.Equal(46, new ServerCall.FortuneTellerInterface.get_price().ErrorCode);
		}

		[Fact]
		public void BuildingInterface_BuildOnAFreeSlot_UpgradeCancelSwap()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			// The unused buildings are types 2, 3 and 5.
			Assert.Equal(new[] { 2, 3, 5 }, new ServerCall.BuildingInterface.get_unused_buildings().m_clUnusedBuildingsData.Keys.OrderBy(i => i));
			// Position 0 is refused with 60; position 1 is accepted below.
			Assert.Equal(60, new ServerCall.BuildingInterface.build_or_upgrade(2, 0).ErrorCode);

			Assert.False(new ServerCall.BuildingInterface.build_or_upgrade(2, 1).CallFailed);
			ServerCall.BuildingInterface.get_building clBuilding = new ServerCall.BuildingInterface.get_building(1, 2);
			Assert.True(clBuilding.empty == 0 && clBuilding.building_position_id == 1 && clBuilding.construction_complete > 0);
			// instant_upgrade finishes the construction at level 1 for 5 rubies.
			Assert.False(new ServerCall.BuildingInterface.instant_upgrade(2).CallFailed);
			Assert.Equal(1, new ServerCall.BuildingInterface.get_building(1, 2).level);
			Assert.Equal(20 - 5, Rubies());

			// Building 3 goes to position 2; cancel_build then leaves it empty.
			Assert.False(new ServerCall.BuildingInterface.build_or_upgrade(3, 2).CallFailed);
			Assert.False(new ServerCall.BuildingInterface.cancel_build(3).CallFailed);
			Assert.Equal(1, new ServerCall.BuildingInterface.get_building(1, 3).empty);

			// After the swap, building 2 reports position 0.
			Assert.False(new ServerCall.BuildingInterface.swap_building_positions(2, 4).CallFailed);
			Assert.Equal(0, new ServerCall.BuildingInterface.get_building(1, 2).building_position_id);
			// With Resources[1] at 0, building 4 fails with 17.
			clPlayer.Resources[1] = 0;
			Assert.Equal(17, new ServerCall.BuildingInterface.build_or_upgrade(4, 1).ErrorCode);
		}

		[Fact]
		public void ProfileInterface_LevelFromXp_PremiumAccounts_AssistantWork()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			// Resource 8 at 150 puts the character at level 2 with current_level_xp 50.
			clPlayer.Resources[8] = 150;
			// The gold account runs one more day.
			clPlayer.Accounts[(int)Enums.PremiumAccountTypes.GOLD_ACCOUNT] = DateTime.UtcNow.AddDays(1);
			ServerCall.ProfileInterface.get_common_data clCommon = new ServerCall.ProfileInterface.get_common_data();
			Assert.Equal(2, clCommon.character_level);
			Assert.Equal(50, clCommon.current_level_xp);
			Assert.True(new ServerCall.ProfileInterface.get_plus_features().active_accounts[(int)Enums.PremiumAccountTypes.GOLD_ACCOUNT].until > 0);

			ServerCall.ProfileInterface.get_assistant_info clInfo = new ServerCall.ProfileInterface.get_assistant_info();
			// Work shorter than min_duration is refused; two hours is accepted.
			Assert.True(new ServerCall.ProfileInterface.start_assistant_work(clInfo.min_duration - 1).CallFailed);
			Assert.False(new ServerCall.ProfileInterface.start_assistant_work(2 * 3600).CallFailed);
			Assert.True(new ServerCall.ProfileInterface.get_assistant_info().assistant_until > 0);

			// Moving the start two hours back finishes the work: collecting pays 2 times
			// gold_per_hour and resets the duration to 0.
			clPlayer.AssistantStart = GameServerSetup.Ago(2 * 3600);
			Assert.Equal(1, new ServerCall.ProfileInterface.get_assistant_info().work_done);
			Assert.Equal(2 * clInfo.gold_per_hour, new ServerCall.ProfileInterface.collect_assistant_gold().gold_collected);
			Assert.Equal(0, new ServerCall.ProfileInterface.get_assistant_info().assistant_duration);

			new ServerCall.ProfileInterface.start_assistant_work(2 * 3600);
			// With 1 ruby the mana abort fails with 17, while the plain abort succeeds.
			clPlayer.Resources[2] = 1;
			Assert.Equal(17, new ServerCall.ProfileInterface.abort_assistant_work_mana().ErrorCode);
			Assert.False(new ServerCall.ProfileInterface.abort_assistant_work().CallFailed);
		}

		[Fact]
		public void ResourcesInterface_LoadingTheWorldFillsCUser()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			clPlayer.Resources[1] = 1234;
			clPlayer.Resources[120] = 7;
			Garden.Instance.YardID = clPlayer.YardId;

			CUser clUser = CUser.Instance;
			// The && chain stops at the first update that returns false, so a failure does not say
			// which update it was.
			Assert.True(clUser.UpdateResourcesFromServer(false) && clUser.UpdateConstValuesFromServer(false) && clUser.UpdateSpellsFromServer(false) &&
				clUser.UpdateClientPropertiesFromServer(false) && clUser.UpdateBuildingFromServer(Enums.BuildingTypes.DEPOT, false));
			Assert.Equal(1234, clUser.Gold);
			// Resource 120 set above shows through CUser's indexer as BOX_HALM.
			Assert.Equal(7, clUser[Enums.ResourceTypes.BOX_HALM]);
			// The depot capacity equals the current_bonus of building 4 in the player's yard.
			Assert.Equal(new ServerCall.BuildingInterface.get_building(clPlayer.YardId, 4).current_bonus, clUser.GetDepotCapacity());
			Assert.True(clUser.SpellAllowed(Enums.SpellTypes.SPELL_DUNG_FIELD));
			Assert.Equal(new[] { 2 }, new ServerCall.ResourcesInterface.get_resources(2).resource_groups.Keys);
		}
	}
}
