/*
 * Shows a text on top of an Image background, with a TextRect doing the layout and drawing of the
 * text. The Rect and Location overrides keep the TextRect's rectangle equal to the control's,
 * while Init and the fitting methods let the TextRect compute a rectangle and copy it back.
 * Scaling adjusts the rectangle and the text's own scale, and Render draws the background first so
 * the text lies over it.
 */
using System;
using BF_Graphic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace BF_GUI
{
    /// <summary>
    /// Image with a text laid out by a TextRect on top of it.
    /// </summary>
    class TextBox : Image
    {
        /// <summary>
        /// Lays out and draws the text; its rectangle follows this control's through the Rect and
        /// Location setters.
        /// </summary>
        protected TextRect m_clTextRect;

        public TextBox()
        {
            m_clTextRect = new TextRect();
        }

        /// <summary>
        /// Defaults: single line, centred both ways, no borders.
        /// </summary>
        public TextBox(string strText, FontID sFontID, Color sTextColor, Color sRectColor)
            : this(strText, sFontID, sTextColor, sRectColor, false, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, 0, 0, 0, 0)
        {
        }

        public TextBox(string strText, FontID sFontID, Color sTextColor, Color sRectColor, bool bMultiLine, ETextAlignmentV eVAlignment, ETextAlignmentH eHAlignment,
            int iBorderLeft, int iBorderTop, int iBorderRight, int iBorderBottom)
            : this()
        {
            Init(strText, sFontID, sTextColor, sRectColor, iBorderLeft, iBorderTop, iBorderRight, iBorderBottom, eVAlignment, eHAlignment, bMultiLine);
        }

        public void Init(string strText, FontID sFontID, Color sTextColor, Color sRectColor, int iBorderLeft, int iBorderTop, int iBorderRight, int iBorderBottom,
            ETextAlignmentV eVAlignment, ETextAlignmentH eHAlignment, bool bMultiLine = false)
        {
            // The TextRect computes the rectangle from the text and borders; it is copied into
            // m_sRect directly, so the TextRect is not given its own rectangle back.
            m_clTextRect.Init(strText, sFontID, sTextColor, iBorderLeft, iBorderTop, iBorderRight, iBorderBottom, eVAlignment, eHAlignment, bMultiLine);
            m_sRect = m_clTextRect.Rect;
            // The rectangle color becomes the Image tint, i.e. the color of the background.
            Color = sRectColor;
        }

        /// <summary>
        /// Setting Rect updates both rectangles, so the text is re-laid out inside the new bounds.
        /// </summary>
        public override Rectangle Rect
        {
            get { return base.Rect; }
            set
            {
                base.Rect = value;
                m_clTextRect.Rect = value;
            }
        }

        public override Point Location
        {
            get { return base.Location; }
            set
            {
                base.Location = value;
                m_clTextRect.Location = value;
            }
        }

        public string Text
        {
            get { return m_clTextRect.Text; }
            set { m_clTextRect.Text = value; }
        }

        public Color TextColor
        {
            get { return m_clTextRect.Color; }
            set { m_clTextRect.Color = value; }
        }

        public bool DrawShadow
        {
            get { return m_clTextRect.DrawShadow; }
            set { m_clTextRect.DrawShadow = value; }
        }

        public Color ShadowColor
        {
            get { return m_clTextRect.ShadowColor; }
            set { m_clTextRect.ShadowColor = value; }
        }

        public void FitSizeToContents()
        {
            m_clTextRect.FitSizeToContents();

            // re-align the text inside the fitted rectangle
            Rect = m_clTextRect.Rect;
        }

        public void FitHeightToContents(int iWidth)
        {
            m_clTextRect.FitHeightToContents(iWidth);
            // Assigns m_sRect directly, unlike FitSizeToContents, so the TextRect keeps the
            // rectangle it just computed.
            m_sRect = m_clTextRect.Rect;
        }

        public void SetTextAndFitSizeToContents(string strText)
        {
            // give the text the whole screen before fitting, so no row is cut off
            Rectangle r = Rect;
            // The rectangle is widened to the native resolution times the current scale, e.g. a
            // native width of 480 at ScaleX 1.5 gives 720.
            r.Width = (int)(GUI.NATIVE_RESOLUTION_X * GUI.ScaleX);
            r.Height = (int)(GUI.NATIVE_RESOLUTION_Y * GUI.ScaleY);
            Rect = r;

            Text = strText;
            FitSizeToContents();
        }

        public int GetMaxRowWidth()
        {
            return m_clTextRect.GetMaxRowWidth();
        }

        public Vector2 MeasureString(string strText)
        {
            return m_clTextRect.MeasureString(strText);
        }

        /// <summary>
        /// Scales only this control's rectangle and its text; unlike Control.ApplyScaleFactors it
        /// does not recurse into children, and ForceUniformScale and the IgnoreScale flags have no
        /// effect here.
        /// </summary>
        public override void ApplyScaleFactors(float fScaleX, float fScaleY)
        {
            Rectangle r = base.Rect;

            r.X = (int)Math.Round(r.X * fScaleX, MidpointRounding.AwayFromZero);
            r.Y = (int)Math.Round(r.Y * fScaleY, MidpointRounding.AwayFromZero);
            r.Width = (int)Math.Round(r.Width * fScaleX, MidpointRounding.AwayFromZero);
            r.Height = (int)Math.Round(r.Height * fScaleY, MidpointRounding.AwayFromZero);
            // base.Rect is used so the TextRect's rectangle is not overwritten; the TextRect
            // scales itself below.
            base.Rect = r;

            m_clTextRect.Scale(fScaleX, fScaleY);
        }

        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);

            // Image.Render returns early on its own when invisible, so the text needs its own
            // visibility check.
            if (Visible)
            {
                m_clTextRect.Render(clSpriteBatch, sBlendColor);
            }
        }
    }
}
