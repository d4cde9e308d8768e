/*
 * A button whose face is the screen background texture, tinted to 75% when inactive, that holds a
 * vertical layout with a title text box above a description text box. Give the button a Rect
 * before calling Init, because Init takes the layout size and the text widths from it. Set,
 * ApplyScaleFactors and FitSizeToContents use the layout or the text boxes, so they must come
 * after Init. Set refits each text box, but the button itself resizes only when FitSizeToContents
 * runs.
 */
namespace VellaVo
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input.Touch;
    using System;
    using BF_GUI;

    internal class OverviewInfoButton : Button
    {
        private LinearLayout m_clLytMain        = null;
        private TextBox      m_clTbTitle        = null;
        private TextBox      m_clTbDescription  = null;

        public OverviewInfoButton()
        {
            SetTexture(EVisualStates.VsInactive, TextureManager.GetScreenBackground());
            SetTexture(EVisualStates.VsActive,   TextureManager.GetScreenBackground());
            SetTexture(EVisualStates.VsDisabled, TextureManager.GetScreenBackground());

            // Multiplying white by 0.75 scales every channel, alpha included, which gives a
            // dimmer, partly transparent tint.
            SetColor(EVisualStates.VsInactive, Color.White * 0.75f);
            SetColor(EVisualStates.VsActive, Color.White);
            SetColor(EVisualStates.VsDisabled, Color.White);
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
                // Rect can be set before Init creates the layout, so the layout is updated only
                // once it exists.
                if (m_clLytMain != null)
                {
                    m_clLytMain.Rect = value;
                }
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
                if (m_clLytMain != null)
                {
                    m_clLytMain.Location = value;
                }
            }
        }

        public override void ApplyScaleFactors(float fScaleX, float fScaleY)
        {
            Rectangle sRect = base.Rect;
            sRect.X = (int)Math.Round(sRect.X * fScaleX, MidpointRounding.AwayFromZero);
            sRect.Y = (int)Math.Round(sRect.Y * fScaleY, MidpointRounding.AwayFromZero);
            sRect.Width = (int)Math.Round(sRect.Width * fScaleX, MidpointRounding.AwayFromZero);
            sRect.Height = (int)Math.Round(sRect.Height * fScaleY, MidpointRounding.AwayFromZero);
            base.Rect = sRect;
            m_clLytMain.ApplyScaleFactors(fScaleX, fScaleY);
        }

        public void Init()
        {
            BF_Graphic.FontID sTitleFont = new BF_Graphic.FontID(Font.GAME_10_BOLD, 1f);
            BF_Graphic.FontID sDescriptionFont = new BF_Graphic.FontID(Font.GAME_10, 1f);
            m_clLytMain = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, Rect.Width, Rect.Height);
            // The layout and both text boxes are made unhitable so that touches land on the button
            // itself.
            m_clLytMain.Hitable = false;

            // TitleText
            m_clTbTitle = new TextBox();
            m_clTbTitle.Init("", sTitleFont, Color.Black, Color.Transparent, 10, 10, 10, 2,
                BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_CENTERED, true);
            // The text is still empty here; Set fills in and refits both boxes later.
            m_clTbTitle.FitHeightToContents(Rect.Width);
            m_clTbTitle.Hitable = false;
            m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(m_clTbTitle));

            // DescriptionText
            m_clTbDescription = new TextBox();
            m_clTbDescription.Init("", sDescriptionFont, Color.Black, Color.Transparent, 10, 0, 10, 10,
                BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_CENTERED, true);
            m_clTbDescription.FitHeightToContents(Rect.Width);
            m_clTbDescription.Hitable = false;
            m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(m_clTbDescription));

            AddChild(m_clLytMain);
            FitSizeToContents();
        }

        public void Set(string strTitle, string strDescription)
        {
            Rectangle sTitleTextBoxRect = m_clTbTitle.Rect;
            // The fit width is 480 units scaled to the screen: at ScaleX 1.5 this gives 720. The
            // height is set to the full scaled screen, so the fit that follows is limited only by
            // width.
            sTitleTextBoxRect.Width = (int)(480f * BF_GUI.GUI.ScaleX);
            sTitleTextBoxRect.Height = (int)(BF_GUI.GUI.NATIVE_RESOLUTION_Y * BF_GUI.GUI.ScaleY);
            m_clTbTitle.Rect = sTitleTextBoxRect;
            m_clTbTitle.Text = strTitle;
            m_clTbTitle.FitSizeToContents();

            Rectangle sDescriptionTextBoxRect = m_clTbDescription.Rect;
            sDescriptionTextBoxRect.Width = (int)(480f * BF_GUI.GUI.ScaleX);
            sDescriptionTextBoxRect.Height = (int)(BF_GUI.GUI.NATIVE_RESOLUTION_Y * BF_GUI.GUI.ScaleY);
            m_clTbDescription.Rect = sDescriptionTextBoxRect;
            m_clTbDescription.Text = strDescription;
            m_clTbDescription.FitSizeToContents();
        }

        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);

            if (m_bVisible == true)
            {
                // Children are drawn after the base button face, so the texts appear on top of the
                // background.
                for (int i = 0; i < m_children.Count; ++i)
                {
                    m_children[i].Render(clSpriteBatch, sBlendColor);
                }
            }
        }

        public override void FitSizeToContents()
        {
            // The Rect setter pushes the fitted rect back into the layout.
            m_clLytMain.FitSizeToContents();
            m_clLytMain.RecalcLayout();
            Rect = m_clLytMain.Rect;
        }
    }
}
