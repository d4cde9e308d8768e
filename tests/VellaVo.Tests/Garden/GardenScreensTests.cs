using System.Linq;
using BF_GUI;
using Microsoft.Xna.Framework;
using VellaVo.Tests.Screens;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests
{
	// The work mode's screens: the seed picker OverlayWorkMode opens after "sow", the spell help SpellScreen opens.
	[Collection("RPC")]
	public class GardenScreensTests
	{
		/// <summary>
		/// SelectedSeed is set before the screen is built, because the screen starts at the
		/// selected seed.
		/// </summary>
		static SeedsScreen Open(Enums.ResourceTypes eSelected)
		{
			CUser.Instance.SelectedSeed = eSelected;
			SeedsScreen clScreen = new SeedsScreen(Gfx.Content, null);
			clScreen.Create(new Rectangle(10, 10, 460, 300));
			ScreensSetup.Open(clScreen);
			return clScreen;
		}

		// the seeds of the player's level (premium ones only while he has some), starting at the selected one; tapping one in
		// stock sets CUser.SelectedSeed, which the sow spell and the spell button read
		[Fact]
		public void SeedsScreen_OffersTheSeedsOfThePlayersLevel_TappingOneInStockSelectsItAndCloses()
		{
			Gfx.Run(() =>
			{
				GameServer.Player clPlayer = ScreensSetup.Init();
				clPlayer.Resources[(int)Enums.ResourceTypes.XP] = 5500;                 // level 11: seeds 101..122
				clPlayer.Resources[(int)Enums.ResourceTypes.LION_MOUTH] = 0;
				clPlayer.Resources[(int)Enums.ResourceTypes.PLANT_PREMIUM] = 0;
				Assert.True(CUser.Instance.UpdateCommonDataFromServer() && CUser.Instance.UpdateConstValuesFromServer() && CUser.Instance.UpdateResourcesFromServer());

				// no premium seed without stock, none above the level; one without stock cannot be chosen
				SeedsScreen clScreen = Open(Enums.ResourceTypes.LION_MOUTH);
				// 21 seeds counted from 101. The premium seeds are left out because their stock
				// was set to 0.
				Assert.Equal(Enumerable.Range(101, 21), ScreensSetup.Find<SeedButton>(clScreen).Select(b => (int)b.Seed).Order());
				// The second button is a seed without stock: the tap neither closes the screen nor
				// changes the selection.
				ScreensSetup.Tap(clScreen, ScreensSetup.Find<SeedButton>(clScreen)[1]);
				ScreensSetup.Open(clScreen);
				Assert.False(clScreen.IsClosing);
				Assert.Equal(Enums.ResourceTypes.LION_MOUTH, CUser.Instance.SelectedSeed);

				// a selected seed that is not offered: the screen starts at the first one
				ControlPanel.ECloseCode? eClose = null;
				clScreen = Open(Enums.ResourceTypes.PLANT_PREMIUM);
				clScreen.OnClose += (s, c) => eClose = c;
				ScreensSetup.Tap(clScreen, ScreensSetup.Find<SeedButton>(clScreen)[0]);
				ScreensSetup.Open(clScreen);
				Assert.Equal(ControlPanel.ECloseCode.CLOSE_CODE_OK, eClose);
				// The first seed offered is CARROT, and tapping it closes the screen with
				// CLOSE_CODE_OK.
				Assert.Equal(Enums.ResourceTypes.CARROT, CUser.Instance.SelectedSeed);
			});
		}

		[Fact]
		public void SpellHelpScreen_OpensFromTheSpellScreensInfoButton_WithThePlayersSpellValues()
		{
			Gfx.Run(() =>
			{
				GameServer.Player clPlayer = ScreensSetup.Init();
				// 37 is a value only this spell has, so the help text can be matched against it.
				clPlayer.Spells[(int)Enums.SpellTypes.SPELL_WATER] = new GameServer.Spell(1, 0, 0, 0, 37);
				Assert.True(CUser.Instance.UpdateSpellsFromServer());

				SpellScreen clSpellScreen = new SpellScreen(Gfx.Content, null);
				clSpellScreen.Create(new Rectangle(10, 10, 460, 300));
				ScreensSetup.Open(clSpellScreen);
				ScreensSetup.Tap(clSpellScreen, ScreensSetup.Find<Button>(clSpellScreen).Last());     // the info button, the last spell

				SpellHelpScreen clHelp = Assert.IsType<SpellHelpScreen>(clSpellScreen.GetTopMostSubPanel());
				// Only plain Image controls are counted; subclasses of Image are left out.
				Assert.Equal(19, ScreensSetup.Find<Image>(clHelp).Count(i => i.GetType() == typeof(Image)));
				Assert.Contains(ScreensSetup.Find<TextBox>(clHelp), t => t.Text.StartsWith(Translations.GetString("IDS_SPELL_2") + "\n") && t.Text.Contains("37"));
			});
		}
	}
}
