/*
 * Plays a realm login on the world selection screen. A wrong password brings up a message box and
 * stores nothing. The right password, with the check box ticked, logs the player in and requests
 * the world loading state. It also stores the server, realm, e-mail and password hash that a later
 * quick start logs in with, and the test checks that such a login succeeds.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using BF_GUI;
using Microsoft.Xna.Framework;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests.Screens
{
	[Collection("RPC")]
	public class WorldSelectionScreenTests
	{
		[Fact]
		public void ChoosingARealmAndLoggingInStoresTheQuickStartAndLoadsTheWorld()
		{
			Gfx.Run(() =>
			{
				GameServer.Player clPlayer = ScreensSetup.Init();
				// Starts logged out and never logged in, so a successful login counts as the first
				// mobile login.
				clPlayer.LoggedIn = clPlayer.EverLoggedIn = false;
				// The player's stored hash is the lowercase hex SHA-1 of "secret".
				clPlayer.PasswordHash = Convert.ToHexStringLower(SHA1.HashData(Encoding.ASCII.GetBytes("secret")));
				// Keeps the test server's address and then clears RPC's address. A working login
				// must therefore get the address from the chosen realm.
				string strServer = ServerCall.RPC.ServerAddress;
				ScreensSetup.LoadRealms("DE");
				ServerCall.RPC.ServerAddress = "";
				GameSettings.SetServerRegionISO3166("DE");
				GameSettings.SetLoginEMailAddress(clPlayer.Email);

				Gui.TestPanel clTitle = new Gui.TestPanel(null, p => { });
				clTitle.Create(new Rectangle(0, 0, 480, 320));
				WorldSelectionScreen clScreen = new WorldSelectionScreen(Gfx.Content, clTitle);
				clScreen.Create(new Rectangle(10, 10, 460, 300));
				ScreensSetup.Open(clScreen);

				// the realms of the region: the stand-in's one
				RealmButton clRealm = Assert.Single(ScreensSetup.Find<RealmButton>(clScreen));
				// The realm button carries the address of the realm it stands for.
				Assert.Equal(strServer, clRealm.ServerAddress);
				// The first edit box is the e-mail field and the second is the password field.
				EditBox clEMail = ScreensSetup.Find<EditBox>(clScreen)[0], clPassword = ScreensSetup.Find<EditBox>(clScreen)[1];

				// choosing it asks for e-mail (the last one is offered) and password
				ScreensSetup.Tap(clScreen, clRealm);
				Assert.Equal(clPlayer.Email, clEMail.Text);
				ScreensSetup.Tap(clScreen, clPassword);
				// Tapping the password field opened an input dialog, and Type fills it in and
				// confirms it.
				ScreensSetup.Type("wrong");
				TextButton clLogin = Assert.Single(ScreensSetup.Find<TextButton>(clScreen));
				ScreensSetup.Tap(clScreen, clLogin);
				Panel clWrongPasswordBox = clScreen.GetTopMostSubPanel();
				Assert.IsType<MessageBox>(clWrongPasswordBox);
				// A failed login leaves the stored server address empty.
				Assert.Equal("", GameSettings.GetServerAddress());
				clWrongPasswordBox.Close(ControlPanel.ECloseCode.CLOSE_CODE_OK);
				ScreensSetup.Open(clScreen);
				Assert.Null(clScreen.GetTopMostSubPanel());

				ScreensSetup.Tap(clScreen, clPassword);
				ScreensSetup.Type("secret");
				// Ticks the screen's only check box before the second attempt.
				ScreensSetup.Tap(clScreen, Assert.Single(ScreensSetup.Find<CheckBox>(clScreen)));
				ScreensSetup.Tap(clScreen, clLogin);

				Assert.True(clPlayer.LoggedIn);
				Assert.True(CUser.Instance.IsLoggedIn && CUser.Instance.IsFirstMobileLogin());
				// The requested state is private and static, so it is read by reflection.
				Assert.Equal(GameStates.States.LOADING_WORLD, (GameStates.States)typeof(GameStates.StateManager)
					.GetField("m_iRequestedState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null));
				// Sets the requested state to -1 so no load request is left pending after this
				// test.
				GameStates.StateManager.RequestState((GameStates.States)(-1));

				// what the title screen's quick start reads and logs in with
				Assert.Equal(strServer, GameSettings.GetServerAddress());
				Assert.Equal("local", GameSettings.GetServerID());
				Assert.Equal("Local", GameSettings.GetServerName());
				Assert.Equal(1, GameSettings.GetServerNumber());
				Assert.Equal(clPlayer.Email, GameSettings.GetLoginEMailAddress());
				Assert.False(GameSettings.IsFacebookQuickstart());
				clPlayer.LoggedIn = false;
				// Logs in again with only what the settings hold. Success shows the remembered
				// hash is the one the server accepts.
				ServerCall.UserInterface.login clQuickStart = new ServerCall.UserInterface.login(GameSettings.GetLoginEMailAddress(), GameSettings.GetRememberedPasswordHash());
				Assert.True(clQuickStart.result.IsValidDBCall());
			});
		}
	}
}
