/*
 * Gives the player 12 rubies and opens the buy-scratch-cards screen. Packets of 1, 3 and 5 cards
 * cost 5, 12 and 15 rubies, so only the first two can be traded in. Trading in the 3-card packet
 * takes all 12 rubies on both the server and the client.
 */
using BF_GUI;
using Microsoft.Xna.Framework;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests.Screens
{
	[Collection("RPC")]
	public class ScratchCardButtonTests
	{
		[Fact]
		public void PacketsTheRubiesPayForCanBeTradedIn()
		{
			Gfx.Run(() =>
			{
				GameServer.Player clPlayer = ScreensSetup.Init();
				clPlayer.Resources[GameServer.Player.RUBIES] = 12;
				// Copies the 12 rubies into CUser, which the screen reads to enable its buttons.
				CUser.Instance.UpdateResourcesFromServer();

				Gui.TestPanel clLottery = new Gui.TestPanel(null, p => { });
				clLottery.Create(new Rectangle(0, 0, 480, 320));
				BuyScratchCardsScreen clScreen = new BuyScratchCardsScreen(Gfx.Content, clLottery);
				clScreen.Create(new Rectangle(10, 10, 460, 300));
				ScreensSetup.Open(clScreen);

				// 1 card for 5, 3 for 12, 5 for 15 rubies; the middle one is offered first
				ScratchCardButton[] arButtons = ScreensSetup.Find<ScratchCardButton>(clScreen).ToArray();
				Assert.Equal(new[] { 1, 3, 5 }, System.Array.ConvertAll(arButtons, b => b.ScratchCardCount));
				Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(arButtons, b => b.BtTradeIn.Enabled));

				int iCards = clPlayer.PaidCards + clPlayer.FreeCards;
				ScreensSetup.Tap(clScreen, arButtons[1].BtTradeIn);
				// 12 - 12 = 0 on the server and in CUser alike.
				Assert.Equal(0, clPlayer.Resources[GameServer.Player.RUBIES]);
				Assert.Equal(0, CUser.Instance.Rubies);
				// The screen counts paid and free cards together, so it shows the earlier total
				// plus 3.
				Assert.Equal(iCards + 3, clScreen.ScratchCardCount);
			});
		}
	}
}
