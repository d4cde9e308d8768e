/*
 * Tests for the GUI layer covering three things: choosing a font by requested scale, sizing
 * three-slice tiles, and what a rendered panel actually draws. The font and panel tests need a
 * graphics device, so they run inside Gfx.Run after GuiSetup.Init. The tile test builds its tiles
 * without any texture. The panel test draws into an off-screen target and reads the pixels back.
 * It then checks where the clipped image and the centred text ended up.
 */
using BF_Graphic;
using BF_GUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests.Gui
{
    public class GuiRenderTests
    {
        [Fact]
        public void FontPoolLoadsTheFontRegisteredForTheScale_ScaledTextUsesIt()
        {
            Gfx.Run(() =>
            {
                GuiSetup.Init();
                // Assert.Same below requires the pool to return these exact objects, not equal
                // copies loaded separately.
                SpriteFont cl12 = Gfx.Font("fonts/FreeSans012"), cl18 = Gfx.Font("fonts/FreeSans018"), cl24 = Gfx.Font("fonts/FreeSans024");
                // Scales are registered out of order (2.0, 1.0, 1.5), so the lookup cannot rely on
                // insertion order.
                FontPool.AddFont(new FontID(901, 2.0f), "fonts/FreeSans024");
                FontPool.AddFont(new FontID(901, 1.0f), "fonts/FreeSans012");
                FontPool.AddFont(new FontID(901, 1.5f), "fonts/FreeSans018");

                // the smallest font made for at least the scale asked for, else the biggest
                Assert.Same(cl12, FontPool.Load(new FontID(901, 0.5f)));
                Assert.Same(cl12, FontPool.Load(new FontID(901, 1.0f)));
                // 1.2 lies between the registered 1.0 and 1.5, and the smallest scale that still
                // reaches 1.2 is 1.5, hence the 18 font.
                Assert.Same(cl18, FontPool.Load(new FontID(901, 1.2f)));
                Assert.Same(cl24, FontPool.Load(new FontID(901, 1.8f)));
                // 3.0 is above every registered scale, so the lookup falls back to the biggest
                // one, 2.0.
                Assert.Same(cl24, FontPool.Load(new FontID(901, 3.0f)));
                // Id 902 has no fonts at all, so the result is null instead of a font borrowed
                // from another id.
                Assert.Null(FontPool.Load(new FontID(902, 1.0f)));
                Assert.Equal(cl18.LineSpacing, FontPool.GetLineSpacing(new FontID(901, 1.5f)));

                // a text box scaled to a twice as big screen measures with the font for scale 2
                TextBox clText = new TextBox();
                clText.Init("Hello", GuiSetup.Font, Color.Black, Color.Transparent, 0, 0, 0, 0,
                    ETextAlignmentV.ALIGN_TOP, ETextAlignmentH.ALIGN_LEFT);
                // A factor of 2 makes the text box ask the pool for scale 2.0, which resolves to
                // the 24 font.
                clText.ApplyScaleFactors(2.0f, 2.0f);
                clText.FitSizeToContents();
                Assert.Equal(cl24.MeasureString("Hello"), clText.MeasureString("Hello"));
                // FitSizeToContents sets Height to the measured text height truncated to an int.
                Assert.Equal((int)cl24.MeasureString("Hello").Y, clText.Height);
            });
        }

        [Fact]
        public void ThreeSliceTileMeasuresItsSlicesAlongItsDirection()
        {
            // No texture is passed, so the width and height can only come from the source
            // rectangle, in either direction.
            TileTexture clVertical = TileTexture.CreateTile3(null, new Rectangle(0, 0, 8, 30), 2, true);
            Assert.Equal(new Point(8, 30), new Point(clVertical.Width, clVertical.Height));
            TileTexture clHorizontal = TileTexture.CreateTile3(null, new Rectangle(0, 47, 8, 81), 2, false);
            Assert.Equal(new Point(8, 81), new Point(clHorizontal.Width, clHorizontal.Height));
        }

        [Fact]
        public void PanelDrawsItsControls_ClipRectClips_TextIsCentered()
        {
            Gfx.Run(() =>
            {
                GuiSetup.Init();
                Image clRed = new Image();
                TextBox clText = new TextBox();
                // The panel gets its controls through this callback, and Create gives it a 200x100
                // area.
                TestPanel clPanel = new TestPanel(null, p =>
                {
                    ClipRect clClip = new ClipRect();
                    clClip.Rect = new Rectangle(10, 10, 50, 50);
                    clRed.Rect = new Rectangle(0, 0, 200, 100);
                    clRed.Color = Color.Red;
                    clClip.AddChild(clRed);
                    p.Add(clClip);

                    clText.Init("Hi", GuiSetup.Font, Color.White, Color.Transparent, 0, 0, 0, 0,
                        ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
                    // The text box covers the panel's right half, so centred text should sit near
                    // x 150, y 50.
                    clText.Rect = new Rectangle(100, 0, 100, 100);
                    p.Add(clText);
                });
                clPanel.Create(new Rectangle(0, 0, 200, 100));
                clPanel.Update(0.0f);

                // The target matches the panel size, so pixel index i maps to x = i % 200 and y =
                // i / 200.
                RenderTarget2D clTarget = new RenderTarget2D(Gfx.Device, 200, 100);
                SpriteBatch clSpriteBatch = new SpriteBatch(Gfx.Device);
                Gfx.Device.SetRenderTarget(clTarget);
                for (int i = 0; i < 2; i++)     // a text shows from its second frame on
                {
                    Gfx.Device.Clear(Color.Transparent);
                    clPanel.Render(clSpriteBatch);
                }
                Gfx.Device.SetRenderTarget(null);
                Color[] asPixels = new Color[200 * 100];
                clTarget.GetData(asPixels);

                Rectangle sRed = Rectangle.Empty, sInk = Rectangle.Empty;
                for (int i = 0; i < asPixels.Length; i++)
                {
                    Rectangle sPixel = new Rectangle(i % 200, i / 200, 1, 1);
                    // The bounding box of all pure red pixels is the visible part of the 200x100
                    // image, which the clip cuts down to its own rectangle.
                    if (asPixels[i] == Color.Red) sRed = sRed.IsEmpty ? sPixel : Rectangle.Union(sRed, sPixel);
                    else if (asPixels[i].A > 128) sInk = sInk.IsEmpty ? sPixel : Rectangle.Union(sInk, sPixel);
                }

                Assert.Equal(new Rectangle(10, 10, 50, 50), sRed);
                Assert.False(sInk.IsEmpty);
                // A few pixels of tolerance are allowed, because glyph ink is never exactly
                // symmetric around the box centre.
                Assert.InRange(sInk.Center.X, 148, 152);
                Assert.InRange(sInk.Center.Y, 47, 53);
                // Rendering must switch scissoring off again, or the clip would carry over into
                // later drawing.
                Assert.False(Graphic.ScissorRectEnabled);
            });
        }
    }
}
