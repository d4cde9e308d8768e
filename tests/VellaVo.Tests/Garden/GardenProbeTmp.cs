using BF_Graphic;
using BF_GUI;
using Microsoft.Xna.Framework;
using VellaVo.Tests.Gui;
using VellaVo.Tests.Support;
using Xunit;
using Xunit.Abstractions;

namespace VellaVo.Tests
{
	[Collection("RPC")]
	public class GardenProbeTmp
	{
		ITestOutputHelper o; public GardenProbeTmp(ITestOutputHelper h) { o = h; }
		[Fact]
		public void Probe()
		{
			GameServer.Player clPlayer = GameServerSetup.Fresh();
			Assert.True(CUser.Instance.UpdateCommonDataFromServer() && CUser.Instance.UpdateConstValuesFromServer() && CUser.Instance.UpdateResourcesFromServer());
			o.WriteLine("level " + CUser.Instance.Level + " consts " + CUser.Instance.PlantConstants.Count + " carrots " + CUser.Instance[Enums.ResourceTypes.CARROT]);
			Gfx.Run(() =>
			{
				GuiSetup.Init();
				TextureManager.Init(Gfx.Content);
				FontPool.AddFont(new FontID(2, 1.0f), "fonts/FreeSans012");
				FontPool.AddFont(new FontID(10, 1.0f), "fonts/FreeSans018Bold");
				FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 1.0f), "fonts/FreeSans012Bold");
				for (int y = 20; y < 320; y += 10)
				for (int x = 20; x < 480; x += 20)
				{
					CUser.Instance.SelectedSeed = Enums.ResourceTypes.NONE;
					SeedsScreen s = new SeedsScreen(Gfx.Content, null);
					s.Create(new Rectangle(10, 10, 460, 300));
					s.Update(1.0f);
					GuiSetup.Tap(s, x, y);
					if (CUser.Instance.SelectedSeed != Enums.ResourceTypes.NONE) o.WriteLine($"{x},{y} -> {CUser.Instance.SelectedSeed}");
				}
			});
		}
	}
}
