/*
 * Drives the screens reached from the village overview against the test game server that
 * ScreensSetup.Init prepares. The tests cover the first-login bonus followed by the welcome
 * screen, buying a rubies packet, and the credits under the options. ScreensSetup.Open runs a
 * panel's animations to the end and Find collects controls by type. Tap touches a control where it
 * is actually visible, so a control must be scrolled into view before it is tapped. The RPC
 * collection keeps these tests from running in parallel with others that change the static RPC
 * settings.
 */
using System;
using BF_GUI;
using GameBilling3;
using Microsoft.Xna.Framework;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests.Screens
{
	// The screens the village overview opens.
	[Collection("RPC")]
	public class OverviewScreensTests
	{
		// what COverviewModeState.LoadData builds once the world is loaded
		static OverlayOverviewMode OpenOverview()
		{
			// The common data has to come from the server before the overview is built. The assert
			// stops the test here if that call fails.
			Assert.True(CUser.Instance.UpdateCommonDataFromServer());
			OverlayOverviewMode clOverview = new OverlayOverviewMode(Gfx.Content, null);
			clOverview.Create(new Rectangle(0, 0, 480, 320));
			ScreensSetup.Open(clOverview);
			return clOverview;
		}

		[Fact]
		public void TheFirstLoginWithTheAppShowsItsBonusOnce_ThenTheWelcome()
		{
			Gfx.Run(() =>
			{
				GameServer.Player clPlayer = ScreensSetup.Init();
				// The player counts as never logged in, and the login call below reads the
				// answer's mobile_first_login part.
				clPlayer.EverLoggedIn = false;
				ServerCall.UserInterface.login clLogin = new ServerCall.UserInterface.login(clPlayer.Email, clPlayer.PasswordHash);
				// Copies the bonus amount and front-garden item from that answer into CUser, which
				// decides whether the bonus screen appears.
				CUser.Instance.FirstMobileLoginData = new CUser.SFirstMobileLoginData
				{
					m_iPaymentAmount = clLogin.mobile_first_login.payment_amount,
					m_iFrontGardenItemTypeID = clLogin.mobile_first_login.frontgarden_item_type_id
				};
				// The welcome screen is wanted too, yet the bonus must be the topmost sub panel
				// first.
				CUser.Instance.DisplayWelcomeScreen = true;

				OverlayOverviewMode clOverview = OpenOverview();
				FirstLoginBonusScreen clBonus = Assert.IsType<FirstLoginBonusScreen>(clOverview.GetTopMostSubPanel());
				// The expected text is the translated format string filled in with the server's
				// payment amount.
				string strText = string.Format(Translations.GetString("IDS_FIRST_LOGIN_BONUS_TEXT"), clLogin.mobile_first_login.payment_amount);
				Assert.Contains(ScreensSetup.Find<TextBox>(clBonus), t => t.Text == strText);

				// The bonus screen's only button closes it, and Open runs the closing animation.
				// After that the first-login state is gone and the welcome screen is on top.
				ScreensSetup.Tap(clBonus, Assert.Single(ScreensSetup.Find<TextButton>(clBonus)));
				ScreensSetup.Open(clOverview);
				Assert.False(CUser.Instance.IsFirstMobileLogin());
				Assert.IsType<WelcomeScreen>(clOverview.GetTopMostSubPanel());
			});
		}

		[Fact]
		public void ChoosingARubiesPacketStartsItsPurchaseInTheStore()
		{
			Gfx.Run(() =>
			{
				GameServer.Player clPlayer = ScreensSetup.Init();
				// Sets up assets, the product list, the login helper and billing.
				// RunPendingUiActions then runs the UI work these queued.
				Utilities.Init(Game.Activity.Assets);
				ProductManager.Init();
				FacebookManager.Instance.Init((GameActivity)Game.Activity);
				BillingManager.Initialize(Game.Activity);
				Android.App.Activity.RunPendingUiActions();
				// The welcome screen is off while the overview opens and is switched back on
				// afterwards.
				CUser.Instance.DisplayWelcomeScreen = false;
				OverlayOverviewMode clOverview = OpenOverview();
				CUser.Instance.DisplayWelcomeScreen = true;

				SlideSelection clButtons = ScreensSetup.Find<SlideSelection>(clOverview)[0];
				// The slide selection is scrolled to the index the payment button has in the found
				// list. Open then finishes the scroll so the button is visible for Tap.
				clButtons.Entry = ScreensSetup.Find<OverviewButton>(clOverview).FindIndex(b => b.Type == Enums.Buttons.OVERVIEW_PAYMENT);
				ScreensSetup.Open(clOverview);
				ScreensSetup.Tap(clOverview, ScreensSetup.Find<OverviewButton>(clOverview)[clButtons.Entry]);
				PaymentScreen clPayment = Assert.IsType<PaymentScreen>(clOverview.GetTopMostSubPanel());
				ScreensSetup.Open(clOverview);

				// one button for each rubies packet of the shop
				ImageTextButton[] arPackets = ScreensSetup.Find<ImageTextButton>(clPayment).ToArray();
				// There is one button for each product of the shop.
				Assert.Equal(ProductManager.GetProducts().Length, arPackets.Length);

				ControlPanel.ECloseCode? eClosed = null;
				clPayment.OnClose += (s, e) => eClosed = e;
				// The rubies before the purchase, to compare once the store is left.
				int iRubies = clPlayer.Resources[GameServer.Player.RUBIES];
				SlideSelection clPackets = Assert.Single(ScreensSetup.Find<SlideSelection>(clPayment));
				// Taps the packet currently shown. Choosing a packet closes the payment screen
				// with CLOSE_CODE_OK.
				ScreensSetup.Tap(clOverview, arPackets[clPackets.Entry]);
				ScreensSetup.Open(clOverview);
				Assert.Equal(ControlPanel.ECloseCode.CLOSE_CODE_OK, eClosed);

				// the store's purchase screen is left without paying
				Android.App.Activity.RunPendingUiActions();
				Assert.Equal(iRubies, clPlayer.Resources[GameServer.Player.RUBIES]);
			});
		}
	
		[Fact]
		public void TheOptionsShowTheCredits()
		{
			Gfx.Run(() =>
			{
				ScreensSetup.Init();
				// A bare test panel stands in as the parent, with a no-op callback. The credits
				// screen opens as its sub panel, above the options.
				Gui.TestPanel clOverview = new Gui.TestPanel(null, p => { });
				clOverview.Create(new Rectangle(0, 0, 480, 320));
				OptionsScreen clOptions = new OptionsScreen(Gfx.Content, clOverview);
				clOptions.Create(new Rectangle(10, 10, 460, 300));
				ScreensSetup.Open(clOptions);
				// The credits button is found by its translated caption.
				ScreensSetup.Tap(clOptions, ScreensSetup.Find<TextButton>(clOptions).Find(b => b.Text == Translations.GetString("IDS_CREDITS")));
				CreditsScreen clCredits = Assert.IsType<CreditsScreen>(clOverview.GetTopMostSubPanel());
				Assert.Contains(ScreensSetup.Find<TextBox>(clCredits), t => t.Text == Translations.GetString("IDS_CREDITS_TEXT"));

				ScreensSetup.Open(clCredits);
				// The credits screen's only button closes it, which leaves the options on top
				// again.
				ScreensSetup.Tap(clCredits, Assert.Single(ScreensSetup.Find<TextButton>(clCredits)));
				ScreensSetup.Open(clOverview);
				Assert.IsType<OptionsScreen>(clOverview.GetTopMostSubPanel());
			});
		}
	}
}
