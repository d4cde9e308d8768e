/*
 * Checks how the GUI text controls lay out text: a TextBox wraps text into rows and fits its
 * height or its whole size to them, and a TextRect places its text's top-left inside its borders
 * according to the alignment. Every test runs inside Gfx.Run and calls GuiSetup.Init first.
 * Expected sizes come from the FreeSans012 font's own LineSpacing and MeasureString, not from
 * fixed pixel counts.
 */
using BF_Graphic;
using BF_GUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests.Gui
{
    public class GuiTextTests
    {
        /// <summary>
        /// Long enough that wrapping it at 150 pixels in the test font needs at least three rows.
        /// </summary>
        const string LONG_TEXT = "The quick brown fox jumps over the lazy dog and runs far away";

        [Fact]
        public void TextWrapsIntoRowsThatFitTheWidth_NewLinesStartRows_SingleLineKeepsOneRow()
        {
            Gfx.Run(() =>
            {
                GuiSetup.Init();
                // Heights below are a whole number of rows of this spacing plus the top and bottom
                // borders, 4 + 4 = 8.
                int iRowHeight = Gfx.Font("fonts/FreeSans012").LineSpacing;

                TextBox clMulti = new TextBox();
                // The four numbers are the left, top, right and bottom borders, in the same order
                // the alignment test below works out. The final true turns wrapping on; the
                // single-line box below passes false.
                clMulti.Init(LONG_TEXT, GuiSetup.Font, Color.Black, Color.Transparent, 5, 4, 5, 4,
                    ETextAlignmentV.ALIGN_TOP, ETextAlignmentH.ALIGN_LEFT, true);
                // Keeps the width at 150 and sets the height to hold all wrapped rows.
                clMulti.FitHeightToContents(150);

                // Row count is recovered from the height by removing the 8 border pixels. The next
                // checks require the height to be exactly whole rows plus borders.
                int iRows = (clMulti.Height - 8) / iRowHeight;
                Assert.Equal(150, clMulti.Width);
                Assert.True(iRows >= 3, "rows: " + iRows);
                Assert.Equal(iRows * iRowHeight + 8, clMulti.Height);
                // The upper bound 140 is the width 150 less the 5 + 5 side borders.
                Assert.InRange(clMulti.GetMaxRowWidth(), 100, 140);

                // The explicit newline starts a second row, and each word fits on its own row, so
                // the height is exactly two rows.
                clMulti.Text = "first\nsecond";
                clMulti.FitHeightToContents(150);
                Assert.Equal(2 * iRowHeight + 8, clMulti.Height);

                // This constructor takes the wrap flag before the alignments and the borders last.
                TextBox clSingle = new TextBox(LONG_TEXT, GuiSetup.Font, Color.Black, Color.Transparent, false,
                    ETextAlignmentV.ALIGN_TOP, ETextAlignmentH.ALIGN_LEFT, 5, 4, 5, 4);
                clSingle.FitHeightToContents(150);
                // Without wrapping the long text stays on one row.
                Assert.Equal(iRowHeight + 8, clSingle.Height);
                Assert.InRange(clSingle.GetMaxRowWidth(), 100, 140);
            });
        }

        [Fact]
        public void RowsAreAlignedInsideTheBorders()
        {
            Gfx.Run(() =>
            {
                GuiSetup.Init();
                // Sizes are truncated to int, as the positions are whole pixels.
                Vector2 sSize = Gfx.Font("fonts/FreeSans012").MeasureString("Hello");
                int iW = (int)sSize.X;
                int iH = (int)sSize.Y;

                // usable area: x 15..203 (188 wide), y 26..112 (86 high)
                TextRect clText = new TextRect();
                clText.Init("Hello", GuiSetup.Font, Color.Black, 5, 6, 7, 8, ETextAlignmentV.ALIGN_TOP, ETextAlignmentH.ALIGN_LEFT, false);
                // The rectangle is set after Init, and GetTextTopLeft follows it.
                clText.Rect = new Rectangle(10, 20, 200, 100);
                Assert.Equal(new Point(15, 26), clText.GetTextTopLeft());

                // Init again reuses the rectangle set above.
                clText.Init("Hello", GuiSetup.Font, Color.Black, 5, 6, 7, 8, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
                // Centering adds half the spare space, rounded down. If "Hello" were 30 wide, x
                // would be 15 + 158 / 2 = 94.
                Assert.Equal(new Point(15 + (188 - iW) / 2, 26 + (86 - iH) / 2), clText.GetTextTopLeft());

                clText.Init("Hello", GuiSetup.Font, Color.Black, 5, 6, 7, 8, ETextAlignmentV.ALIGN_BOTTOM, ETextAlignmentH.ALIGN_RIGHT, false);
                // Bottom-right alignment puts the text's far corner on the area's far corner, 203
                // and 112.
                Assert.Equal(new Point(203 - iW, 112 - iH), clText.GetTextTopLeft());

                // moving keeps the alignment
                clText.Location = new Point(0, 0);
                // Moving to the origin keeps the size, so the area's far corner shifts by (10, 20)
                // to 193 and 92.
                Assert.Equal(new Point(193 - iW, 92 - iH), clText.GetTextTopLeft());
            });
        }

        [Fact]
        public void FitSizeToContentsWrapsTheTextAndItsBorders()
        {
            Gfx.Run(() =>
            {
                GuiSetup.Init();
                SpriteFont clFont = Gfx.Font("fonts/FreeSans012");

                TextBox clText = new TextBox();
                // Borders are 10 on each side and 3 at the top and bottom. FitSizeToContents
                // therefore adds 20 to the text width and 6 to one row's height.
                clText.Init("Hello", GuiSetup.Font, Color.Black, Color.Transparent, 10, 3, 10, 3,
                    ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
                clText.FitSizeToContents();
                Assert.Equal((int)clFont.MeasureString("Hello").X + 20, clText.Width);
                Assert.Equal(clFont.LineSpacing + 6, clText.Height);

                // a longer text grows the box, which stays where it is
                clText.Location = new Point(50, 60);
                // Replacing the text resizes the box for the new text and leaves Location at (50,
                // 60).
                clText.SetTextAndFitSizeToContents("Hello world, a longer text");
                Assert.Equal(new Rectangle(50, 60, (int)clFont.MeasureString("Hello world, a longer text").X + 20, clFont.LineSpacing + 6), clText.Rect);
                Assert.Equal("Hello world, a longer text", clText.Text);
            });
        }
    }
}
