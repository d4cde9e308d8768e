using BF_Graphic;
using BF_GUI;
using Microsoft.Xna.Framework;
using VellaVo.Tests.Gui;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests
{
	// The seed picker OverlayWorkMode opens after "sow": it offers the player's seeds (from the stand-in server) starting at the
	// selected one; tapping an enabled seed sets CUser.SelectedSeed, which the sow spell and the spell button read.
	[Collection("RPC")]
	public class GardenSeedsScreenTests
	{
		static ControlPanel.ECloseCode? Choose(Enums.ResourceTypes eSelected)
		{
			CUser.Instance.SelectedSeed = eSelected;
			ControlPanel.ECloseCode? eClose = null;
			SeedsScreen clScreen = new SeedsScreen(Gfx.Content, null);
			clScreen.OnClose += (s, c) => eClose = c;
			clScreen.Create(new Rectangle(10, 10, 460, 300));
			clScreen.Update(1.0f);                    // open animation
			GuiSetup.Tap(clScreen, 240, 175);         // the seed in the middle
			clScreen.Update(1.0f);                    // close animation
			clScreen.Update(0.1f);
			return eClose;
		}

		[Fact]
		public void TappingTheMiddleSeedSelectsIt_UnownedPremiumIsNotOffered_EmptySeedIsDisabled()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			clPlayer.Resources[(int)Enums.ResourceTypes.LION_MOUTH] = 0;
			clPlayer.Resources[(int)Enums.ResourceTypes.PLANT_PREMIUM] = 0;
			Assert.True(CUser.Instance.UpdateCommonDataFromServer() && CUser.Instance.UpdateConstValuesFromServer() && CUser.Instance.UpdateResourcesFromServer());

			Gfx.Run(() =>
			{
				GuiSetup.Init();
				TextureManager.Init(Gfx.Content);
				FontPool.AddFont(new FontID(2, 1.0f), "fonts/FreeSans012");
				FontPool.AddFont(new FontID(10, 1.0f), "fonts/FreeSans018Bold");
				FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 1.0f), "fonts/FreeSans012Bold");

				// the screen starts at the selected seed; one the player has none of cannot be chosen
				Assert.Null(Choose(Enums.ResourceTypes.LION_MOUTH));
				Assert.Equal(Enums.ResourceTypes.LION_MOUTH, CUser.Instance.SelectedSeed);

				// an unowned premium seed is not offered: the screen starts at the first seed, the carrot
				Assert.Equal(ControlPanel.ECloseCode.CLOSE_CODE_OK, Choose(Enums.ResourceTypes.PLANT_PREMIUM));
				Assert.Equal(Enums.ResourceTypes.CARROT, CUser.Instance.SelectedSeed);
			});
		}
	}
}
