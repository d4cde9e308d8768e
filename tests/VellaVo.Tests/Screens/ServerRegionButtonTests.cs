/*
 * Checks the server-region screen. It offers one button for each region that has realms, in
 * ERegion order, and starts on the saved region. Tapping a region saves its ISO 3166 code and
 * closes the screen with CLOSE_CODE_OK.
 */
using System;
using System.Collections.Generic;
using BF_GUI;
using Microsoft.Xna.Framework;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests.Screens
{
	[Collection("RPC")]
	public class ServerRegionButtonTests
	{
		[Fact]
		public void RegionsWithRealmsAreOfferedTheSavedOneFirst_ChoosingOneSavesIt()
		{
			Gfx.Run(() =>
			{
				ScreensSetup.Init();
				// Keeps only the DE and FR realms of the realm list.
				ScreensSetup.LoadRealms("DE", "FR");
				GameSettings.SetServerRegionISO3166("FR");

				Gui.TestPanel clTitle = new Gui.TestPanel(null, p => { });
				clTitle.Create(new Rectangle(0, 0, 480, 320));
				SelectServerRegionScreen clScreen = new SelectServerRegionScreen(Gfx.Content, clTitle);
				clScreen.Create(new Rectangle(10, 10, 460, 300));
				ControlPanel.ECloseCode? eClosed = null;
				clScreen.OnClose += (s, e) => eClosed = e;
				ScreensSetup.Open(clScreen);

				// a button for each region the realm servers have realms in (the fixed realm hosts may answer too)
				List<ServerRegionButton> lstButtons = ScreensSetup.Find<ServerRegionButton>(clScreen);
				List<Translations.ERegion> lstOffered = new List<Translations.ERegion>();
				// The expected regions are those, among all below REGION_NUM_REALMS, for which
				// CUser has realms, in enum order. The buttons must follow that same order.
				for (Translations.ERegion e = 0; e < Translations.ERegion.REGION_NUM_REALMS; e++)
				{
					if (CUser.Instance.GetRealms(Translations.ToRegionISO3166(e)) != null) lstOffered.Add(e);
				}
				Assert.Equal(lstOffered, lstButtons.ConvertAll(b => b.Region));

				SlideSelection clRegions = Assert.Single(ScreensSetup.Find<SlideSelection>(clScreen));
				// The saved region FR is the entry shown first.
				Assert.Equal(Translations.ERegion.FR, lstButtons[clRegions.Entry].Region);

				// Scrolls to DE and lets the scroll finish, so the tap below hits that button.
				clRegions.Entry = lstButtons.FindIndex(b => b.Region == Translations.ERegion.DE);
				ScreensSetup.Open(clScreen);
				ScreensSetup.Tap(clScreen, lstButtons[clRegions.Entry]);
				Assert.Equal("DE", GameSettings.GetServerRegionISO3166());
				ScreensSetup.Open(clScreen);
				Assert.Equal(ControlPanel.ECloseCode.CLOSE_CODE_OK, eClosed);
			});
		}
	}
}
