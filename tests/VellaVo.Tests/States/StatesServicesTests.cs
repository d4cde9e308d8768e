using System;
using System.Collections.Generic;
using System.Text.Json;
using Android.App;
using GameBilling3;
using GooglePlay.Billing;
using Microsoft.Xna.Framework;
using ServerCall;
using Xunit;

namespace VellaVo.Tests
{
	// The services behind the start: community-server events, Google Play billing, analytics.
	[Collection("RPC")]
	public class StatesServicesTests
	{
		[Fact]
		public void GardenAndTreeChangesReachTheServerAndWaitWhileItIsOutOfReach()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			string strServer = RPC.ServerAddress;

			// out of reach: the sending fails and the change is kept
			bool bCallFailed = false;
			RPC.OnCallInterfaceFailedEvent delFailed = () => bCallFailed = true;
			RPC.OnCallInterfaceFailed += delFailed;
			RPC.ServerAddress = "http://127.0.0.1:1";
			// The same yard is requested twice, yet only one garden_update arrives below, so
			// repeated requests for one yard become one.
			CommServerBridge.RequestGardenUpdate(7, true);
			CommServerBridge.RequestGardenUpdate(7, true);
			// Each step advances the bridge by one second of game time until the failed sending is
			// reported.
			StatesSetup.WaitUntil(() => bCallFailed, () => CommServerBridge.Update(1.0f));
			RPC.OnCallInterfaceFailed -= delFailed;

			// back: the kept change (once) and the next one arrive, in their order
			RPC.ServerAddress = strServer;
			CommServerBridge.RequestTreeUpdate(new[] { new ServerCall.VillageTreeInterface.water_tree.SInhabitant { id = 3, xp = 20, lumerium = 1 } }, 4);
			List<JsonElement> lstEvents = new List<JsonElement>();
			StatesSetup.WaitUntil(() => clPlayer.Events.Count >= 2, () => CommServerBridge.Update(1.0f));
			clPlayer.Events.ForEach(e => lstEvents.Add(JsonDocument.Parse(e).RootElement));
			List<JsonElement> lstGarden = lstEvents.FindAll(e => e.GetProperty("type").GetString() == "garden_update" && e.GetProperty("yard_id").GetInt32() == 7);
			int iTree = lstEvents.FindIndex(e => e.GetProperty("type").GetString() == "tree_update");
			Assert.Single(lstGarden);
			// The change kept through the failure still arrives before the tree update that was
			// requested after it.
			Assert.True(lstEvents.IndexOf(lstGarden[0]) < iTree);
			Assert.Equal(4, lstEvents[iTree].GetProperty("tree_level").GetInt32());
			Assert.Equal(20, lstEvents[iTree].GetProperty("inhabitants")[0].GetProperty("xp").GetInt32());
		}

		[Fact]
		public void BillingIsSupportedOwnsNothingAndABuyEndsUnpaidUntilATestPays()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			Assert.True(CUser.Instance.UpdateCommonDataFromServer());
			GameActivity clActivity = new GameActivity();
			Game.Activity = clActivity;
			FacebookManager.Instance.Init(clActivity);
			int iRubies = clPlayer.Res(GameServer.Player.RUBIES);

			// the service connection arrives on the UI thread
			int iConnected = 0;
			BillingManager.ServiceConnectedHandler delConnected = () => iConnected++;
			BillingManager.ServiceConnected += delConnected;
			BillingManager.Initialize(clActivity);
			// The connection callback is posted to the UI queue and only runs here, exactly once.
			Activity.RunPendingUiActions();
			BillingManager.ServiceConnected -= delConnected;
			Assert.Equal(1, iConnected);
			Assert.True(BillingManager.IsBillingSupported());
			Assert.Empty(BillingManager.GetSkuDetails(new[] { "1001" }));

			// a buy: the store's purchase screen is left without paying, so nothing is owned or delivered
			Assert.True(BillingManager.BuyProductInApp("1001"));
			Activity.RunPendingUiActions();
			BillingManager.ProcessAllPendingPurchases();
			Assert.Empty(clPlayer.HandledOrders);

			// paid by the test: the next delivery books it on the server once and consumes it
			string strToken = InAppBillingService.MarkPurchasePaid("1001", RPC.ServerID + ":" + CUser.Instance.UserID);
			clPlayer.PaidOrders.Add(strToken);
			// Processed twice, yet booked once, and the rubies grow by exactly one package of
			// 1001.
			BillingManager.ProcessAllPendingPurchases();
			BillingManager.ProcessAllPendingPurchases();
			Assert.Single(clPlayer.HandledOrders);
			Assert.Equal(iRubies + clPlayer.Packages[1001], clPlayer.Res(GameServer.Player.RUBIES));
			// BillingManager is static, so it is shut down for the tests that follow.
			BillingManager.Shutdown();
		}

		/// <summary>
		/// Passes as long as no call throws.
		/// </summary>
		[Fact]
		public void AnalyticsEventsGoThroughTheRenvarioBinding()
		{
			RenvarioManager.Init(new GameActivity(), true);
			RenvarioManager.StartSession();
			RenvarioManager.CustomEvent("Android", "Monetization", "Village", "WateredTree", "10");
			RenvarioManager.CustomEvent("AppLaunchWiFi", "Mobile", "Launch", "", "");
			RenvarioManager.StopSession();
		}
	}
}
