/*
 * Draws a value inside a min–max range as a background image, a bar image inside a clip rectangle,
 * and a centred "value / max" text box, all children of this control. Init creates those children,
 * so it must run before Rect, Value or SetRange, whose setters resize or refill them. Each change
 * of value, range or rect ends in UpdateBar, and value and range changes also run UpdateText, so
 * the clip width and the label follow the stored value.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BF_Graphic;

namespace BF_GUI
{
    class ProgressBar : Control
    {
        /// <summary>
        /// Inset in pixels on each side between the background edge and the bar, so the bar area is
        /// 6 px narrower and 6 px shorter than the background.
        /// </summary>
        private const int BAR_BORDER_SIZE = 3;

        /// <summary>
        /// The Value setter and SetRange keep this within [m_fMin, m_fMax]; Init stores fValue as
        /// given, without clamping.
        /// </summary>
        float   m_fValue;
        float   m_fMin;
        float   m_fMax;

        Image       m_clImgBackground;
        ClipRect    m_clCrClipRect;
        Image       m_clImgBar;
        TextBox     m_clTbValue;

        
        public ProgressBar()
        {
            // Both bounds stay zero until Init or SetRange sets a range.
            m_fValue = 0.0f;
            m_fMin = 0.0f;
            m_fMax = 0.0f;
        }
        
        public void Init(FontID sFontID, TileTexture clBackgroundTexture, TileTexture clBarTexture, float fValue, float fMin, float fMax)
        {
            m_fValue = fValue;
            m_fMin = fMin;
            m_fMax = fMax;
            
            // --- BACKGROUND ---
            m_clImgBackground = new Image();
            m_clImgBackground.SetTexture(clBackgroundTexture);
            m_clImgBackground.Color = Color.White;
            AddChild(m_clImgBackground);
            
            m_clCrClipRect = new ClipRect();
            m_clImgBar = new Image();
            m_clImgBar.SetTexture(clBarTexture);
            // The bar image sits inside the clip rect, so narrowing the clip hides the right part
            // of the bar instead of stretching its texture.
            m_clCrClipRect.AddChild(m_clImgBar);
            
            AddChild(m_clCrClipRect);
            
            
            // --- TEXT ---
            m_clTbValue = new TextBox();
            m_clTbValue.Init("", sFontID, Color.Black, Color.Transparent, 10, 0, 10, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
            m_clTbValue.Rect = m_clImgBackground.Rect;
            AddChild(m_clTbValue);
            // Fills the label now so it is correct before the first Value change.
            UpdateText();
        }

        public override Rectangle Rect
        {
            get
            {
                return base.Rect;
            }
            set
            {
                base.Rect = value;
                // The background follows the whole control rect first, because UpdateBar derives
                // the bar and clip rects from the background rect.
                m_clImgBackground.Rect = Rect;
                UpdateBar();
                UpdateTextRect();
            }
        }
        
        public float Value
        {
            get
            {
                return m_fValue;
            }
            set
            {
                // Clamps into the range: with range 0..100, setting 150 stores 100 and setting -5
                // stores 0.
                if (value > m_fMax)
                {
                    m_fValue = m_fMax;
                }
                else if (value < m_fMin)
                {
                    m_fValue = m_fMin;
                }
                else
                {
                    m_fValue = value;
                }
                
                UpdateText();
                UpdateBar();
            }
        }
        
        public void SetRange(float fMin, float fMax)
        {
            m_fMin = fMin;
            m_fMax = fMax;
            
            // Re-clamps the current value into the new range, e.g. value 80 followed by
            // SetRange(0, 50) leaves 50.
            if (m_fValue > m_fMax)
            {
                m_fValue = m_fMax;
            }
            else if (m_fValue < m_fMin)
            {
                m_fValue = m_fMin;
            }
            
            UpdateText();
            UpdateBar();
        }
        
        public override void BeginRender(SpriteBatch clSpriteBatch)
        {
            if (m_parent != null)
            {
                m_parent.BeginRender(clSpriteBatch);
            }
        }
        
        public override void EndRender(SpriteBatch clSpriteBatch)
        {
            if (m_parent != null)
            {
                m_parent.EndRender(clSpriteBatch);
            }
        }
        
        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);
            
            if (Visible)
            {
                
                // Children are drawn here in list index order, and only while Visible.
                for (int i = 0; i < m_children.Count; i++)
                {
                    m_children[i].Render(clSpriteBatch, sBlendColor);
                }
            }
        }
        
        private float CalcProgress()
        {
            // Fraction of the range covered: value 25 in range 0..100 gives 0.25.
            return (m_fValue - m_fMin) / (m_fMax - m_fMin);
        }
        
        private void UpdateBar()
        {
            Rectangle sImgRect = m_clImgBackground.Rect;
            float fProgress = CalcProgress();
            
            // Example: a 200x30 background at (10,10) becomes a 194x24 inner rect at (13,13),
            // which the full bar image fills.
            sImgRect.Inflate(-BAR_BORDER_SIZE, -BAR_BORDER_SIZE);
            m_clImgBar.Rect = sImgRect;
            Rectangle sRect = sImgRect;
            // Only the clip width scales with progress, truncated: progress 0.5 on the 194 px
            // inner width gives 97 px of visible bar.
            sRect.Width = (int)(sImgRect.Width * fProgress);
            m_clCrClipRect.Rect = sRect;
        }
        
        private void UpdateText()
        {
            // The int casts drop decimals and n0 adds the current culture's group separators, so
            // 1234.7 of 5000 reads "1,234 / 5,000" in an English culture.
            m_clTbValue.Text = String.Format("{0:n0} / {1:n0}", (int)m_fValue, (int)m_fMax);
        }
        
        private void UpdateTextRect()
        {
            Rectangle sTextRect = m_clTbValue.Rect;
            
            // Keeps the text box's current size and centres it inside m_sRect.
            Graphic.AlignInRect(ref sTextRect, m_sRect, Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED, 0, 0);
            m_clTbValue.Rect = sTextRect;
        }
    }
}
