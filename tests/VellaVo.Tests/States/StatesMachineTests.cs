using Android.Views;
using BF_GUI;
using GameStates;
using VellaVo.Tests.Screens;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests
{
	[Collection("RPC")]
	public class StatesMachineTests
	{
		static readonly View.KeyEventArgs BACK_KEY = new View.KeyEventArgs(false, Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back));

		[Fact]
		public void TheRequestedTitleScreenComesUpAndStaysUsableAfterACancelledFacebookLogin()
		{
			Gfx.Run(() =>
			{
				GameServer.Player clPlayer = StatesSetup.Init();
				clPlayer.LoggedIn = false;
				GameSettings.SetServerAddress(ServerCall.RPC.ServerAddress);
				GameSettings.SetServerID("local");
				GameSettings.SetFacebookQuickstart(true);

				// a requested state starts on the next update
				StateManager.RequestState(States.TITLE_SCREEN);
				// The requested state only starts on the next frame.
				Assert.Equal(States.SPLASH_SCREEN, StateManager.CurrentState);
				StatesSetup.Frame();
				Assert.Equal(States.TITLE_SCREEN, StateManager.CurrentState);

				// the title screen is built in the background; the version check's answer depends on the machine's update server
				StatesSetup.WaitUntilLoaded();
				TitleScreen clTitle = Assert.IsType<TitleScreen>(StateManager.GetDesktopPanel());
				// A version-check box may or may not appear. It is declined with NO so the title
				// screen is on top.
				if (StateManager.GetTopMostPanel() is MessageBox clVersionCheck)
				{
					StatesSetup.Close(clVersionCheck, ControlPanel.ECloseCode.CLOSE_CODE_NO);
				}
				Assert.Same(clTitle, StateManager.GetTopMostPanel());

				// quick start with Facebook: the login dialog is cancelled
				string strLoginError = null;
				SessionEvents.AuthFailEvent delAuthFail = s => strLoginError = s;
				SessionEvents.AuthFail += delAuthFail;
				TextButton clStart = ScreensSetup.Find<TextButton>(clTitle).Find(b => b.Text == Translations.GetString("IDS_START_GAME"));
				ScreensSetup.Tap(clTitle, clStart);
				StatesSetup.Frame();
				// Unsubscribed right after the frame because the event is static and outlives the
				// test.
				SessionEvents.AuthFail -= delAuthFail;
				Assert.Equal("Action Canceled", strLoginError);

				// nothing logged in, nothing left open over the title screen, which still takes input
				Assert.False(clPlayer.LoggedIn);
				Assert.True(GameSettings.IsFacebookQuickstart());
				Assert.Equal(States.TITLE_SCREEN, StateManager.CurrentState);
				Assert.Same(clTitle, StateManager.GetTopMostPanel());
				Assert.True(clStart.Enabled);
				// Back on the title screen opens the exit box, which proves the screen still takes
				// input. Closing it with NO keeps the game running.
				StateManager.OnKeyPress(null, BACK_KEY);
				MessageBox clExit = Assert.IsType<MessageBox>(StateManager.GetTopMostPanel());
				StatesSetup.Close(clExit, ControlPanel.ECloseCode.CLOSE_CODE_NO);
			});
		}

		[Fact]
		public void TheOverviewDrawnBeforeItsStart_AsTheLoadingWorldThreadSwitchesToIt_DrawsNothing()
		{
			// CLoadingWorldState.LoadData goes to the overview from its thread: a frame may draw it before its Start has run
			new COverviewModeState().Draw(new Microsoft.Xna.Framework.GameTime());
		}

		[Fact]
		public void TheOverviewIsBuiltOnEntryEndsOnLeavingAndSendsBackToTheTitleWhenItCannotLoad()
		{
			Gfx.Run(() =>
			{
				GameServer.Player clPlayer = StatesSetup.Init();
				Assert.True(new ServerCall.UserInterface.login(clPlayer.Email, clPlayer.PasswordHash).result.IsValidDBCall());
				// The login call alone sets neither flag. DisplayWelcomeScreen is what puts a box
				// over the overview checked below.
				CUser.Instance.IsLoggedIn = true;
				CUser.Instance.DisplayWelcomeScreen = true;

				// entering: the village overview, with the session's welcome (or first-login bonus) screen over it
				StateManager.GoToState(States.OVERVIEW_MODE);
				Assert.Equal(States.OVERVIEW_MODE, StateManager.CurrentState);
				StatesSetup.WaitUntilLoaded();
				OverlayOverviewMode clOverview = Assert.IsType<OverlayOverviewMode>(StateManager.GetDesktopPanel());
				Assert.NotSame(clOverview, StateManager.GetTopMostPanel());

				// leaving: the login state has no panel; coming back builds a new overview
				StateManager.GoToState(States.LOGIN);
				Assert.Null(StateManager.GetDesktopPanel());
				StateManager.GoToState(States.OVERVIEW_MODE);
				StatesSetup.WaitUntilLoaded();
				Assert.NotSame(clOverview, Assert.IsType<OverlayOverviewMode>(StateManager.GetDesktopPanel()));

				// the server out of reach: a box on the loading screen, and closing it goes back to the title screen
				StateManager.GoToState(States.LOGIN);
				// Nothing listens on loopback port 1, so every call of the next load is refused.
				ServerCall.RPC.ServerAddress = "http://127.0.0.1:1";
				StateManager.GoToState(States.OVERVIEW_MODE);
				MessageBox clFailed = StatesSetup.WaitFor(() => LoadingScreen.Instance.GetTopMostSubPanel() as MessageBox);
				Assert.Null(StateManager.GetDesktopPanel());
				StatesSetup.Close(clFailed, ControlPanel.ECloseCode.CLOSE_CODE_OK);
				// The switch to the title screen happens on the frame after the box has closed.
				StatesSetup.Frame();
				Assert.Equal(States.TITLE_SCREEN, StateManager.CurrentState);
				// Waits for the title screen's background load to finish before the test ends.
				StatesSetup.WaitUntilLoaded();
			});
		}
	}
}
