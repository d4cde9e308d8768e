/*
 * A Button whose caption is drawn by a TextRect that it owns. Init sets up the text and uses the
 * rect colour as the button's Color. The Rect and Location setters and ApplyScaleFactors keep the
 * TextRect in step with the button. Sizing runs the other way: the fit methods let the TextRect
 * measure itself and copy its rect straight into m_sRect, bypassing the Rect setter. Render draws
 * the button, then the text when visible.
 */
using System;

using BF_Graphic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BF_GameEngine;
using BF_Sound;

namespace BF_GUI
{   
    class TextButton : Button
    {
        TextRect m_clTextRect;

        public TextButton()
        {
            m_clTextRect = new TextRect();
        }

        public void Init(string strText, FontID sFontID, Color textColor, Color rectColor, int iBorderLeft, int iBorderTop, int iBorderRight, int iBorderBottom, ETextAlignmentV eVAlignment, ETextAlignmentH eHAlignment, bool bMultiLine = false)
        {
            m_clTextRect.Init(strText, sFontID, textColor, iBorderLeft, iBorderTop, iBorderRight, iBorderBottom, eVAlignment, eHAlignment, bMultiLine);
            Color = rectColor;
        }

        public void SetTextAndFitSizeToContents(string strText)
        {
            // HACK we do this to recalc the correct height when we change the text on the button
            Rectangle r = Rect;
            // The rect is widened to the whole scaled native resolution before the text is set, so
            // the TextRect measures with the most room; the position is kept.
            r.Width = (int)(GUI.NATIVE_RESOLUTION_X * GUI.ScaleX);
            r.Height = (int)(GUI.NATIVE_RESOLUTION_Y * GUI.ScaleY);
            Rect = r;

            Text = strText;
            m_clTextRect.FitSizeToContents();
            // Writing m_sRect directly adopts the fitted size without pushing it back into the
            // TextRect through the Rect setter.
            m_sRect = m_clTextRect.Rect;
        }

        public override void FitSizeToContents()
        {
            m_clTextRect.FitSizeToContents();
            m_sRect = m_clTextRect.Rect;
        }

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
            get { return m_sRect.Location; }
            set
            {
                base.Location = value;
                m_clTextRect.Location = value;
            }
        }

        public FontID Font
        {
            get { return m_clTextRect.Font; }
            set { m_clTextRect.Font = value; }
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

        public override void ApplyScaleFactors(float fScaleX, float fScaleY)
        {
            // Uses base.Rect so the override setter does not hand the scaled rect to the TextRect.
            // The TextRect applies the same factors itself through Scale, with the same
            // half-away-from-zero rounding used here for the button.
            Rectangle r = base.Rect;

            r.X = (int)Math.Round(r.X * fScaleX, MidpointRounding.AwayFromZero);
            r.Y = (int)Math.Round(r.Y * fScaleY, MidpointRounding.AwayFromZero);
            r.Width = (int)Math.Round(r.Width * fScaleX, MidpointRounding.AwayFromZero);
            r.Height = (int)Math.Round(r.Height * fScaleY, MidpointRounding.AwayFromZero);
            base.Rect = r;

            m_clTextRect.Scale(fScaleX, fScaleY);
        }

        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);

            if (Visible)
            {
                m_clTextRect.Render(clSpriteBatch, sBlendColor);
            }
        }
    }
}
