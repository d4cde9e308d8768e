/*
 * Lays out a row of text and image segments inside a bordered image. A horizontal LinearLayout
 * child holds the segments, and the four border widths keep it inset from the control's own
 * rectangle. Segments are added one at a time, and each one after the first gets a left gap.
 * FitSizeToContents then grows the outer rectangle around the laid-out row. Rect,
 * FitSizeToContents and ApplyScaleFactors keep the layout and the outer rectangle in step, and
 * rendering draws the background image before the children.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using BF_Graphic;

namespace BF_GUI
{
    class SegmentedControl : Image
    {
        #region METHODS

        public override Rectangle Rect
        {
            get
            {
                return base.Rect;
            }
            // Setting the outer rectangle also places the inner layout, shrunk by the borders. For
            // example, Rect (10, 20, 100, 40) with borders left 2, top 3, right 4 and bottom 5
            // gives the layout (12, 23, 94, 32).
            set
            {
                base.Rect = value;

                Rectangle sRect = value;
                sRect.X += m_iBorderLeft;
                sRect.Y += m_iBorderTop;
                sRect.Width -= (m_iBorderLeft + m_iBorderRight);
                sRect.Height -= (m_iBorderTop + m_iBorderBottom);
                m_clLytMain.Rect = sRect;
            }
        }

        public SegmentedControl(FontID sDefaultFont, Color sDefaultTextColor, int iBorderLeft, int iBorderTop, int iBorderRight, int iBorderBottom)
        {
            m_sDefaultFont = sDefaultFont;
            m_sDefaultTextColor = sDefaultTextColor;

            m_iBorderLeft = iBorderLeft;
            m_iBorderTop = iBorderTop;
            m_iBorderRight = iBorderRight;
            m_iBorderBottom = iBorderBottom;

            // The default gap between segments is the measured width of one space in the default
            // font, truncated to whole pixels.
            SpriteFont clTempFont = FontPool.Load(sDefaultFont);
            Vector2 sSpaceMetrics = clTempFont.MeasureString(" ");
            m_iDefaultSpacing = (int)sSpaceMetrics.X;

            m_clLytMain = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);
            AddChild(m_clLytMain);
        }

        public TextBox AddSegment(string strText)
        {
            TextBox clTextBox = new TextBox();
            clTextBox.Init(strText, m_sDefaultFont, m_sDefaultTextColor, Color.Transparent,
                0, 0, 0, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
            clTextBox.FitSizeToContents();
            LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(clTextBox);
            // Only segments after the first get a left border, so the row has no leading gap; an
            // empty layout means this is the first segment.
            if (m_clLytMain.ChildCount > 0)
                clCell.m_iBorderLeft = m_iDefaultSpacing;
            m_clLytMain.AddCell(clCell);
            return clTextBox;
        }

        public TextBox AddSegment(string strText, FontID? sFont, Color? sTextColor, int? iSpacing)
        {
            TextBox clTextBox = new TextBox();
            // A null font or colour falls back to the defaults given to the constructor, and a
            // null spacing uses the space-width gap.
            clTextBox.Init(strText, sFont == null ? m_sDefaultFont : (FontID)sFont, sTextColor == null ? m_sDefaultTextColor : (Color)sTextColor, Color.Transparent,
                0, 0, 0, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
            clTextBox.FitSizeToContents();
            LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(clTextBox);
            if (m_clLytMain.ChildCount > 0)
                clCell.m_iBorderLeft = iSpacing == null ? m_iDefaultSpacing : (int)iSpacing;
            m_clLytMain.AddCell(clCell);
            return clTextBox;
        }

        public Image AddSegment(TileTexture clTexture, float? fScale, int? iSpacing = null)
        {
            Image clImage = new Image();
            clImage.SetTexture(clTexture);
            
            // The segment's size comes from the texture's first rectangle. A scale truncates
            // toward zero, so a 45-pixel side at scale 0.5 becomes 22, and a null scale keeps the
            // native size.
            Rectangle sRect = new Rectangle(0, 0, clTexture.m_sRects[0].Width, clTexture.m_sRects[0].Height);
            if (fScale != null)
            {
                sRect.Width = (int)(sRect.Width * (float)fScale);
                sRect.Height = (int)(sRect.Height * (float)fScale);
            }
            clImage.Rect = sRect;

            LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(clImage);
            if (m_clLytMain.ChildCount > 0)
                clCell.m_iBorderLeft = iSpacing == null ? m_iDefaultSpacing : (int)iSpacing;
            m_clLytMain.AddCell(clCell); 
            return clImage;
        }

        public void MakeSegmentVisible(Control clControl, bool bVisible)
        {
            m_clLytMain.MakeCellVisible(clControl, bVisible);
        }

        public void FitSizeToContents()
        {
            // The row is sized to its segments first, then the outer rectangle is grown by the
            // borders around it. Assigning through Rect re-insets the layout to the rectangle it
            // already has.
            m_clLytMain.FitSizeToContents();

            Rectangle sRect = m_clLytMain.Rect;
            sRect.X -= m_iBorderLeft;
            sRect.Y -= m_iBorderTop;
            sRect.Width += (m_iBorderLeft + m_iBorderRight);
            sRect.Height += (m_iBorderTop + m_iBorderBottom);
            Rect = sRect;
        }

        public override void ApplyScaleFactors(float fScaleX, float fScaleY)
        {
            Rectangle sRect = Rect;
            sRect.X = (int)Math.Round(sRect.X * fScaleX, MidpointRounding.AwayFromZero);
            sRect.Y = (int)Math.Round(sRect.Y * fScaleY, MidpointRounding.AwayFromZero);
            sRect.Width = (int)Math.Round(sRect.Width * fScaleX, MidpointRounding.AwayFromZero);
            sRect.Height = (int)Math.Round(sRect.Height * fScaleY, MidpointRounding.AwayFromZero);
            // Writing base.Rect skips the overridden setter, so the layout is not re-inset from
            // the scaled rectangle and scales itself below instead. Rounding is away from zero, so
            // 15 at factor 1.5 becomes 23.
            base.Rect = sRect;

            m_clLytMain.ApplyScaleFactors(fScaleX, fScaleY);
        }

        public override void BeginRender(SpriteBatch clSpriteBatch)
        {
            // Begin and end rendering are passed to the parent rather than handled here; with no
            // parent they do nothing.
            if (m_parent != null)
                m_parent.BeginRender(clSpriteBatch);
        }

        public override void EndRender(SpriteBatch clSpriteBatch)
        {
            if (m_parent != null)
                m_parent.EndRender(clSpriteBatch);
        }

        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);

            if (m_bVisible)
            {
                // The children, including the segment layout, are drawn after the base image and
                // only while the control is visible.
                for (int i = 0; i < m_children.Count; ++i)
                {
                    m_children[i].Render(clSpriteBatch, sBlendColor);
                }
            }
        }

        #endregion
        #region VARIABLES
        private LinearLayout m_clLytMain;
        private FontID m_sDefaultFont;
        private Color m_sDefaultTextColor;

        private int m_iDefaultSpacing;

        private int m_iBorderLeft;
        private int m_iBorderTop;
        private int m_iBorderRight;
        private int m_iBorderBottom;
        #endregion
    }
}
