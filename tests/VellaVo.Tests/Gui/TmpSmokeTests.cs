using BF_Graphic;
using BF_GUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests.Gui
{
    public class GuiTmpSmokeTests
    {
        [Fact]
        public void MessageBoxOpensRendersAndCloses()
        {
            Gfx.Run(() =>
            {
                GuiSetup.Init();
                foreach (int id in new[] { 0, 1, 2, 3, 7, 8, 10, 15 }) FontPool.AddFont(new FontID(id, 1.0f), "fonts/FreeSans012");
                VellaVo.TextureManager.Init(Gfx.Content);
                try { VellaVo.SoundManager.Init(Gfx.Content); } catch (System.Exception e) { System.Console.WriteLine("snd " + e.Message); }
                try { VellaVo.SoundManager.RegisterSound("screen_open", "sounds/gui/screen_open"); VellaVo.SoundManager.RegisterSound("screen_close", "sounds/gui/screen_close"); } catch (System.Exception e) { System.Console.WriteLine("snd " + e.Message); }
                TestPanel clDesktop = new TestPanel(null, p => { });
                clDesktop.Create(new Rectangle(0, 0, 480, 320));
                ControlPanel.ECloseCode? eCode = null;
                VellaVo.MessageBox clBox = VellaVo.MessageBox.ShowMsgBox(clDesktop, "Some long text that should wrap over a few lines in the message box of the game.", "Caption", VellaVo.MessageBox.EType.TYPE_INFO, VellaVo.MessageBox.EButtons.BUTTONS_YES_NO, (s, c) => eCode = c);
                SpriteBatch sb = new SpriteBatch(Gfx.Device);
                RenderTarget2D rt = new RenderTarget2D(Gfx.Device, 480, 320);
                for (int i = 0; i < 40; i++) { clDesktop.Update(0.05f); Gfx.Device.SetRenderTarget(rt); Gfx.Device.Clear(Color.CornflowerBlue); clDesktop.Render(sb); Gfx.Device.SetRenderTarget(null); }
                using (var f = System.IO.File.Create("/tmp/gui_msgbox.png")) rt.SaveAsPng(f, 480, 320);
                System.Console.WriteLine("topmost " + clDesktop.GetTopMostSubPanel());
                // find the YES button: tap around bottom area
                for (int y = 150; y < 320 && eCode == null; y += 4) for (int x = 100; x < 250 && eCode == null; x += 8) { GuiSetup.Tap(clDesktop, x, y); }
                for (int i = 0; i < 40; i++) { clDesktop.Update(0.05f); clDesktop.Render(sb); }
                System.Console.WriteLine("closed with " + eCode + " topmost " + clDesktop.GetTopMostSubPanel());
                Assert.NotNull(eCode);
            });
        }
    }
}
