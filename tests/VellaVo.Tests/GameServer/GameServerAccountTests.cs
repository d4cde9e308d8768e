/*
 * Runs the account, realm, welcome, payment and event calls against the game server from
 * GameServerSetup. Each test starts with Fresh(), which gives a new logged-in player, then sets
 * that player's fields directly to create the state a call should see. The call types send their
 * request in the constructor, so the result, ErrorCode and CallFailed can be read right after new.
 * All the tests share the RPC collection, so xUnit does not run them in parallel against the
 * static RPC settings.
 */
using System;
using ServerCall;
using ServerCall.UserInterface;
using ServerCall.RealmInterface;
using Xunit;

namespace VellaVo.Tests
{
	// The game's account, realm, payment and welcome calls against the stand-in game server.
	[Collection("RPC")]
	public class GameServerAccountTests
	{
		[Fact]
		public void UserInterface_LoginChecksUserAndPassword_HolidayAndLogout()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			// Logged out and never logged in, so the next successful login counts as the first.
			clPlayer.LoggedIn = clPlayer.EverLoggedIn = false;

			// An unknown address, a hash that is not the player's, and an unlinked Facebook id
			// each give their own error code.
			Assert.Equal(12, new login("nobody@example.com", clPlayer.PasswordHash).ErrorCode);
			login clWrong = new login(clPlayer.Email, "d41d8cd98f00b204e9800998ecf8427e");
			Assert.True(clWrong.CallFailed);
			Assert.Equal(13, clWrong.ErrorCode);
			Assert.Equal(110, new facebook_login("fb-1", "token").ErrorCode);

			// The upper-cased address still logs in, so address matching ignores case.
			login clLogin = new login(clPlayer.Email.ToUpper(), clPlayer.PasswordHash);
			Assert.True(!clLogin.CallFailed && clLogin.result.IsValidDBCall());
			// The first login pays 5; a second login right after it pays 0.
			Assert.Equal(5, clLogin.mobile_first_login.payment_amount);
			Assert.Equal(0, new login(clPlayer.Email, clPlayer.PasswordHash).mobile_first_login.payment_amount);

			// Linking the Facebook id makes the same facebook_login that failed above succeed.
			Assert.False(new facebook_connect(clPlayer.Email, clPlayer.PasswordHash, "fb-1").CallFailed);
			Assert.False(new facebook_login("fb-1", "token").CallFailed);
			Assert.Equal(clPlayer.UserId, new get_user_by_facebook_id("fb-1").result.value);

			// A holiday ending two days ahead reports 2 current holiday days.
			clPlayer.HolidayUntil = DateTime.UtcNow.AddDays(2);
			get_holiday_left clHoliday = new get_holiday_left();
			Assert.Equal(1, clHoliday.holiday_active);
			Assert.Equal(2, clHoliday.current_holiday_days);
			Assert.False(new stop_holiday().CallFailed);
			Assert.Equal(0, new get_holiday_left().holiday_active);

			Assert.False(new logout().CallFailed);
			// After logout a call that needs a session fails, and MethodCall.LastErrorCode keeps
			// its code 16.
			Assert.True(new get_holiday_left().CallFailed);
			Assert.Equal(16, MethodCall.LastErrorCode);
		}

		[Fact]
		public void RealmInterface_VersionAndRealmsOfThisServer_OldClientMustUpdate()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();

			// Fresh sets the client version to 1.0, which the server reports as current.
			Assert.Equal("1.0", new get_current_version().result.value);
			// The first DE realm points back at this server.
			Assert.Equal(RPC.ServerAddress, new get_all_realms().realms["DE"][0].url);
			Assert.Equal(1, new get_realm_info().users_online);

			// A minimum version above the client's 1.0 makes both realm and version calls fail
			// with 181.
			clPlayer.MinVersion = "1.5";
			Assert.Equal(181, new get_realm_info().ErrorCode);
			Assert.Equal(181, new get_current_version().ErrorCode);
		}

		[Fact]
		public void WelcomeInterface_LoginOnTheNextDayCountsOnAndPaysTheBonus()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			clPlayer.LoggedIn = false;
			// Last login yesterday with 6 logins, so the login below counts as the next day's and
			// makes 7.
			clPlayer.LastLoginDay = DateTime.UtcNow.Date.AddDays(-1);
			clPlayer.LoginCount = 6;

			new login(clPlayer.Email, clPlayer.PasswordHash);
			ServerCall.WelcomeInterface.get_login_bonus clBonus = new ServerCall.WelcomeInterface.get_login_bonus();

			Assert.Equal(7, clBonus.m_sData.login_count);
			// bonus_list is keyed by login count.
			Assert.Equal(1003, clBonus.m_sData.bonus_list[7].welcome_item_type_id);
			Assert.True(clBonus.m_sData.bonus_list.ContainsKey(10));
			Assert.Equal(4, clBonus.m_sData.milestones.Length);
			// The day-7 bonus amount is added to group 2, resource 2, which the assertion expects
			// to hold 20 for a fresh player.
			Assert.Equal(20 + clBonus.m_sData.bonus_list[7].amount, new ServerCall.ResourcesInterface.get_resources(-1).resource_groups[2].resources[2].amount);
		}

		[Fact]
		public void PaymentInterface_BuyProductOnlyAcceptsAPaidOrder_Once()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			// The purchase's token is paid only once it is added to PaidOrders below.
			string strPurchase = "{\"orderId\":\"GPA.1234\",\"productId\":\"1002\",\"purchaseState\":0,\"purchaseToken\":\"token-1\"}";

			// success is 0 while token-1 is not among the paid orders.
			Assert.Equal(0, new ServerCall.PaymentInterface.buy_product(strPurchase, "signature").arProductData[0].success);

			clPlayer.PaidOrders.Add("token-1");
			ServerCall.PaymentInterface.buy_product clPaid = new ServerCall.PaymentInterface.buy_product(strPurchase, "signature");
			Assert.Equal(1, clPaid.arProductData[0].success);
			Assert.Equal("GPA.1234", clPaid.arProductData[0].orderId);
			// Sending the same paid order again gives success 3, so the order is booked only once.
			Assert.Equal(3, new ServerCall.PaymentInterface.buy_product(strPurchase, "signature").arProductData[0].success);
			// The one booking adds 50 to the fresh 20.
			Assert.Equal(20 + 50, new ServerCall.ResourcesInterface.get_resources(-1).resource_groups[2].resources[2].amount);
		}

		[Fact]
		public void CommServerEventInterface_SendEventNeedsALogin()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();

			Assert.False(new ServerCall.CommServerEventInterface.send_event("{\"event\":\"garden\"}").CallFailed);
			// Logging out through the player's field makes send_event fail with 16, the same code
			// as after logout.
			clPlayer.LoggedIn = false;
			Assert.Equal(16, new ServerCall.CommServerEventInterface.send_event("{\"event\":\"garden\"}").ErrorCode);
		}
	}
}
