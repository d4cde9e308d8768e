/*
 * Shows an icon next to a framed text box in a horizontal LinearLayout. For a resource type, the
 * text is the amount read from CUser, formatted into m_strFormat; for type NONE, the icon is the
 * caller's texture and m_strFormat is shown as literal text. For resource types, Update refreshes
 * the text about every quarter second, and SetText resizes the layout's width to fit new text.
 * Rect, Location and ApplyScaleFactors keep the control and its layout in step, and Render draws
 * the layout only while visible.
 */
using System;

using BF_GUI;
using BF_Graphic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VellaVo
{
    class ResourceDisplay : Control
    {
        /// <summary>
        /// Unscaled gap in pixels between icon and text; SetText scales it by GUI.ScaleX.
        /// </summary>
        private const int               ICON_TEXT_SPACING = 4;
        /// <summary>
        /// Unscaled text padding, also scaled by GUI.ScaleX in SetText.
        /// </summary>
        private const int               TEXT_BORDER_LEFT = 10;
        private const int               TEXT_BORDER_RIGHT = 10;
        
        LinearLayout                    m_clLayout = null;
        Image                           m_clImage = null;
        TextBox                         m_clText = null;
        string                          m_strFormat = null;
        Enums.ResourceTypes             m_eType;
        /// <summary>
        /// Seconds since the last text refresh.
        /// </summary>
        float                           m_fTime;
        
        public TextBox TextBox
        {
            get
            {
                return m_clText;
            }
        }
        
        public ResourceDisplay(Enums.ResourceTypes eType, Rectangle clRect, string strFormat, TileTexture clTexture = null)
        {
            FontID  clFontID = new FontID((int)Enums.FontType.ARIAL_10, 1.0f);
            m_strFormat = strFormat;
            m_fTime = 0.0f;
            m_eType = eType;
            
            // The layout is built from the current Rect, before clRect is applied; the Rect
            // assignment at the end of the constructor resizes it.
            m_clLayout = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, Rect.Width, Rect.Height);
            m_clLayout.Location = Rect.Location;
            
            m_clImage = new Image();
            
            // Type NONE uses the caller's texture; any other type takes its icon from the resource
            // type.
            if (m_eType == Enums.ResourceTypes.NONE)
            {
                m_clImage.SetTexture(clTexture);
            }
            else
            {
                m_clImage.SetTexture(TextureManager.GetResourceIconTexture(m_eType));
            }
            
            // The icon is a fixed 27x27 at the control's position.
            m_clImage.Rect = new Rectangle(Rect.X, Rect.Y, 27, 27);
            LinearLayout.SCell  sCell = LinearLayout.CreateDefaultCell(m_clImage);
            sCell.m_iBorderRight = ICON_TEXT_SPACING;
            m_clLayout.AddCell(sCell);
            
            m_clText = new TextBox();
            m_clText.Init(GetStringValue(), clFontID, Color.Black, Color.White, TEXT_BORDER_LEFT, 0, TEXT_BORDER_RIGHT, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
            m_clText.SetTexture(TextureManager.GetLoginDayFrame());
            sCell = LinearLayout.CreateDefaultCell(m_clText);
            // Weight 1 plus fill makes the text cell take the width left after the icon cell.
            sCell.m_fWeight = 1.0f;
            sCell.m_bControlFillCell = true;
            m_clLayout.AddCell(sCell);
            
            m_clLayout.RecalcLayout();
            
            AddChild(m_clLayout);
            
            // Assigned last because the overridden Rect setter writes m_clLayout.Rect, and the
            // layout only exists from this point.
            Rect = clRect;
        }

        public void Init(Enums.ResourceTypes eType, string strFormat, TileTexture clTexture = null)
        {
            m_eType = eType;
            m_strFormat = strFormat;
            
            if (m_eType == Enums.ResourceTypes.NONE)
            {
                m_clImage.SetTexture(clTexture);
            }
            else
            {
                m_clImage.SetTexture(TextureManager.GetResourceIconTexture(m_eType));
            }
            
            // SetText also resizes the layout when the new text differs.
            SetText(GetStringValue());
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
                m_clLayout.Rect = value;
            }
        }
        
        public override Point Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
                m_clLayout.Location = value;
            }
        }
        
        
        public override void ApplyScaleFactors(float fScaleX, float fScaleY)
        {
            // Scales base.Rect so the layout is not overwritten by the setter; the layout scales
            // itself afterwards. Example: X = 15 at scale 1.5 gives 22.5, which rounds away from
            // zero to 23.
            Rectangle sRect = base.Rect;
            
            sRect.X = (int)Math.Round((double)((float)sRect.X * fScaleX), MidpointRounding.AwayFromZero);
            sRect.Y = (int)Math.Round((double)((float)sRect.Y * fScaleY), MidpointRounding.AwayFromZero);
            sRect.Width = (int)Math.Round((double)((float)sRect.Width * fScaleX), MidpointRounding.AwayFromZero);
            sRect.Height = (int)Math.Round((double)((float)sRect.Height * fScaleY), MidpointRounding.AwayFromZero);
            base.Rect = sRect;
            
            m_clLayout.ApplyScaleFactors(fScaleX, fScaleY);
        }
        
        public override void Update(float fElapsedTime)
        {
            base.Update(fElapsedTime);
            
            if (m_eType != Enums.ResourceTypes.NONE)
            {
                // Refreshes on the frame after the total passes 0.25 s, without adding that
                // frame's time; at 60 fps, the total passes 0.25 after 16 frames, so roughly every
                // 17th frame refreshes.
                if (m_fTime > 0.25f)
                {
                    m_fTime = 0.0f;
                    SetText(GetStringValue());
                }
                else
                {
                    m_fTime += fElapsedTime;
                }
            }
        }

        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);
            
            if (Visible == true)
            {
                m_clLayout.Render(clSpriteBatch, sBlendColor);
            }
        }
        
        public static string FormatNumber(int iValue)
        {
            // divde by 1,000,000
            if (iValue >= 10000000)
            {
                // Values of 10,000,000 and above are cut to whole millions, e.g. 12,345,678 gives
                // "12M".
                return (iValue / 1000000).ToString("n0", Translations.Culture) + "M";
            }
            else if (iValue >= 10000)
            {
                // From 10,000 upward the value is cut to whole thousands, e.g. 54,321 gives "54K".
                return (iValue / 1000).ToString("n0", Translations.Culture) + "K";
            }
            else
            {
                // Below 10,000, including negative values, the full number is shown with group
                // separators of Translations.Culture, e.g. "9,999".
                return iValue.ToString("n0", Translations.Culture);
            }
        }

        private string GetStringValue()
        {
            if (m_eType == Enums.ResourceTypes.NONE)
            {
                return m_strFormat;
            }
            else
            {
                // With format "{0}" and an amount of 54,321, the text becomes "54K".
                return string.Format(m_strFormat, FormatNumber(CUser.Instance[m_eType]));
            }
        }
        
        private void SetText(string strText)
        {
            // Skips the work when the text is unchanged, so periodic refreshes do not resize the
            // layout.
            if (strText.CompareTo(m_clText.Text) != 0)
            {
                int     iTextBorderLeft = (int)Math.Round((double)((float)TEXT_BORDER_LEFT * GUI.ScaleX), MidpointRounding.AwayFromZero);
                int     iTextBorderRight = (int)Math.Round((double)((float)TEXT_BORDER_RIGHT * GUI.ScaleX), MidpointRounding.AwayFromZero);
                
                Microsoft.Xna.Framework.Vector2 clTextSize = m_clText.MeasureString(strText);
                
                Rectangle   sLayoutRect = m_clLayout.Rect;
                // Example: ScaleX 1.5, text 40 px wide and icon 27 px wide give 40 + 15 + 15 + 27
                // + 6 = 103; the borders are rounded and the spacing is truncated.
                sLayoutRect.Width = (int)clTextSize.X + iTextBorderLeft + iTextBorderRight + m_clImage.Rect.Width + (int)((float)ICON_TEXT_SPACING * GUI.ScaleX);
                m_clLayout.Rect = sLayoutRect;
                
                m_clText.Text = strText;
            }
        }
    }
}
