/*
 * Checks how LinearLayout and TableLayout place plain Image boxes. Cells made by CreateDefaultCell
 * are given borders, weights, a fill flag and alignments, and RecalcLayout, FitSizeToContents,
 * Location and ApplyScaleFactors then size and move the controls. Each expected rectangle is
 * worked out from the box sizes and cell settings, so any change to the layout arithmetic shows up
 * as a changed rectangle.
 */
using BF_Graphic;
using BF_GUI;
using Microsoft.Xna.Framework;
using Xunit;

namespace VellaVo.Tests.Gui
{
    public class GuiLayoutTests
    {
        /// <summary>
        /// Only the size matters here; the layouts set the position.
        /// </summary>
        static Image Box(int iWidth, int iHeight)
        {
            Image clImage = new Image();
            clImage.Rect = new Rectangle(0, 0, iWidth, iHeight);
            return clImage;
        }

        [Fact]
        public void HorizontalLayoutPlacesFixedCellsAndGivesTheRestToWeightedOnes()
        {
            Image clA = Box(40, 20), clB = Box(10, 10), clC = Box(30, 30);
            LinearLayout clLayout = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 300, 50);

            LinearLayout.SCell sCell = LinearLayout.CreateDefaultCell(clA);
            sCell.m_iBorderLeft = 5;
            clLayout.AddCell(sCell);

            sCell = LinearLayout.CreateDefaultCell(clB);
            // As the only weighted cell it takes all the width the fixed cells leave, and
            // m_bControlFillCell stretches the image over that cell in place of its 10x10 size.
            sCell.m_fWeight = 1.0f;
            sCell.m_bControlFillCell = true;
            clLayout.AddCell(sCell);

            sCell = LinearLayout.CreateDefaultCell(clC);
            sCell.m_iBorderRight = 5;
            sCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_TOP;
            clLayout.AddCell(sCell);

            clLayout.Rect = new Rectangle(10, 20, 300, 50);
            clLayout.RecalcLayout();

            // A: x = 10 + 5 = 15, y = 20 + (50 - 20) / 2 = 35. B starts at 15 + 40 = 55. C ends at
            // 310 - 5 = 305, so it starts at 275.
            Assert.Equal(new Rectangle(15, 35, 40, 20), clA.Rect);      // centered vertically
            Assert.Equal(new Rectangle(55, 20, 220, 50), clB.Rect);     // 300 - (5 + 40) - (30 + 5) fills its cell
            Assert.Equal(new Rectangle(275, 20, 30, 30), clC.Rect);     // top aligned

            // the scale factors of the screen scale the controls and the borders
            clLayout.ApplyScaleFactors(2.0f, 2.0f);
            // Scaling by 2 doubles the layout's position and size: (10, 20, 300, 50) becomes (20,
            // 40, 600, 100).
            Assert.Equal(new Rectangle(20, 40, 600, 100), clLayout.Rect);
            // A's border doubles to 10, so A starts at 20 + 10 = 30 and stays centered: 40 + (100
            // - 40) / 2 = 70.
            Assert.Equal(new Rectangle(30, 70, 80, 40), clA.Rect);
            // C: 20 + 600 - 10 - 60 = 550, top aligned at 40.
            Assert.Equal(new Rectangle(550, 40, 60, 60), clC.Rect);
        }

        [Fact]
        public void VerticalLayoutFitsItsContentsAndAlignsEachCell()
        {
            Image clA = Box(40, 20), clB = Box(30, 10);
            // No size is given; FitSizeToContents sizes the layout from its cells.
            LinearLayout clLayout = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL);

            LinearLayout.SCell sCell = LinearLayout.CreateDefaultCell(clA);
            sCell.m_iBorderTop = 3;
            clLayout.AddCell(sCell);

            sCell = LinearLayout.CreateDefaultCell(clB);
            sCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;
            clLayout.AddCell(sCell);

            clLayout.FitSizeToContents();
            clLayout.Location = new Point(100, 200);

            // Width is that of the widest box, 40; height is 3 + 20 + 10 = 33. B is right aligned
            // at 100 + 40 - 30 = 110 and sits below A at 203 + 20 = 223.
            Assert.Equal(new Rectangle(100, 200, 40, 33), clLayout.Rect);
            Assert.Equal(new Rectangle(100, 203, 40, 20), clA.Rect);
            Assert.Equal(new Rectangle(110, 223, 30, 10), clB.Rect);

            // a hidden cell takes no room
            clLayout.MakeCellVisible(clA, false);
            clLayout.FitSizeToContents();
            clLayout.RecalcLayout();
            // With A hidden, its border goes too: the layout shrinks to B alone and B moves up to
            // the layout's corner.
            Assert.Equal(new Rectangle(100, 200, 30, 10), clLayout.Rect);
            Assert.Equal(new Rectangle(100, 200, 30, 10), clB.Rect);
        }

        [Fact]
        public void TablePlacesCellsRowByRowAndMovesThemWithIt()
        {
            Image clA = Box(20, 10), clB = Box(30, 10), clC = Box(25, 15);
            TableLayout clTable = new TableLayout();
            clTable.AddRow(0, 0);
            clTable.AddRow(0, 0);
            clTable.AddCell(0, LinearLayout.CreateDefaultCell(clA));
            clTable.AddCell(0, LinearLayout.CreateDefaultCell(clB));
            clTable.AddCell(1, LinearLayout.CreateDefaultCell(clC));
            // Each row is fitted to its cells before the table fits to its rows: row 0 is 20 + 30
            // = 50 wide and 10 high, row 1 is 25 wide and 15 high.
            for (int i = 0; i < clTable.GetNumRows(); i++)
            {
                clTable.FitRowWidthToContents(i);
                clTable.FitRowHeightToContents(i);
            }
            clTable.FitSizeToContents();

            // The table is as wide as its widest row, 50, and 10 + 15 = 25 high.
            Assert.Equal(new Rectangle(0, 0, 50, 25), clTable.Rect);
            Assert.Equal(new Rectangle(0, 0, 20, 10), clA.Rect);
            Assert.Equal(new Rectangle(20, 0, 30, 10), clB.Rect);
            // C's x: (50 - 25) / 2 = 12.5, cut to 12.
            Assert.Equal(new Rectangle(12, 10, 25, 15), clC.Rect);     // the shorter row is centered

            // Moving the table moves every cell by the same offset (100, 50).
            clTable.Location = new Point(100, 50);
            Assert.Equal(new Rectangle(120, 50, 30, 10), clB.Rect);
            Assert.Equal(new Rectangle(112, 60, 25, 15), clC.Rect);

            int iRow, iColumn;
            clTable.GetRowColumnOfControl(clB, out iRow, out iColumn);
            // Row and column are both counted from zero.
            Assert.Equal((0, 1), (iRow, iColumn));
        }
    }
}
