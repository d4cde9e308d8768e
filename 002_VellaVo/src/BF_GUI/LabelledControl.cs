/*
 * Pairs a label, either a text box or an image, with another control inside one horizontal
 * LinearLayout that is added as a child of this control. Each Init overload builds that layout,
 * adds it as a child and then fits this control's rect to it. ApplyScaleFactors and
 * FitSizeToContents read the layout without a null check, so they expect Init to have run first.
 * Setting Rect or Location forwards the value to the layout, and scaling scales both this rect and
 * the layout. Rendering hands sprite batch begin and end to the parent and draws the children in
 * order.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using BF_Graphic;
using BF_GameEngine;
using BF_Sound;

namespace BF_GUI
{
    class LabelledControl : Control
    {
        /// <summary>
        /// Created by Init and null until then, which is why the Rect and Location setters check it
        /// before forwarding.
        /// </summary>
        LinearLayout m_clLytMain;
        /// <summary>
        /// The label part, kept so SetImage and SetImageColor can reach it. It is a TextBox after
        /// the string overload, an Image after the texture overload, and the caller's control after
        /// the other two.
        /// </summary>
        Control m_clLabel;

        public override Rectangle Rect
        {
            get
            {
                return base.Rect;
            }
            set
            {
                // This control and the layout get the same rectangle, so the two stay in step.
                base.Rect = value;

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

        public Control LabelControl
        {
            get { return m_clLabel; }
        }

        /// <summary>
        /// Unlike the other overloads, this one passes iSpacingX into the label TextBox's Init and
        /// sets no cell border. The label is right aligned and fitted to its text before it goes
        /// into the layout.
        /// </summary>
        public void Init(string strLabel, FontID sFontID, Color sTextColor, Control clControl, int iSpacingX)
        {
            m_clLytMain = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);

            TextBox clTbLabel = new TextBox();
            clTbLabel.Init(strLabel, sFontID, sTextColor, Color.Transparent, 0, 10, iSpacingX, 10, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_RIGHT, false);
            clTbLabel.FitSizeToContents();
            m_clLabel = clTbLabel;

            m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(clTbLabel));
            m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(clControl));

            AddChild(m_clLytMain);

            this.FitSizeToContents();
        }

        public enum ELabelPosition { LEFT, RIGHT }

        /// <summary>
        /// When sImageDestRect is null, the image takes the size of the texture's first rect. With
        /// LEFT, the image cell comes first and iSpacingX is its right border; with RIGHT, the
        /// control comes first and iSpacingX is the image's left border. For example,
        /// BuildingSelectionScreen passes RIGHT and 5, which gives the value text, a gap of 5, then
        /// the icon.
        /// </summary>
        public void Init(TileTexture clImageTexture, Rectangle? sImageDestRect, Control clControl, int iSpacingX, ELabelPosition eLabelPosition = ELabelPosition.LEFT)
        {
            m_clLytMain = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);

            Image clImageControl = new Image();
            clImageControl.SetTexture(clImageTexture);

            if (!sImageDestRect.HasValue)
            {
                clImageControl.Rect = new Rectangle(0, 0, clImageTexture.m_sRects[0].Width, clImageTexture.m_sRects[0].Height);
            }
            else
            {
                clImageControl.Rect = sImageDestRect.Value;
            }
            m_clLabel = clImageControl;

            LinearLayout.SCell tCell = LinearLayout.CreateDefaultCell(clImageControl);

            if (eLabelPosition == ELabelPosition.LEFT)
            {
                tCell.m_iBorderRight = iSpacingX;
                m_clLytMain.AddCell(tCell);
                m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(clControl));
            }
            else if (eLabelPosition == ELabelPosition.RIGHT)
            {
                m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(clControl));
                tCell.m_iBorderLeft = iSpacingX;
                m_clLytMain.AddCell(tCell);
            }

            AddChild(m_clLytMain);
            this.FitSizeToContents();
        }

        /// <summary>
        /// Takes a ready-made Image as the label, so SetImage and SetImageColor work on it. The
        /// label always goes left, with iSpacingX as the right border of its cell.
        /// </summary>
        public void Init(Image clImgImage, Control clControl, int iSpacingX)
        {
            m_clLytMain = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);
            m_clLabel = clImgImage;

            LinearLayout.SCell tCell = LinearLayout.CreateDefaultCell(clImgImage);
            tCell.m_iBorderRight = iSpacingX;
            m_clLytMain.AddCell(tCell);
            m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(clControl));

            AddChild(m_clLytMain);
            this.FitSizeToContents();
        }

        /// <summary>
        /// Same layout as the Image overload, but for any control. SetImage and SetImageColor do
        /// nothing unless this control is an Image.
        /// </summary>
        public void Init(Control clLabel, Control clControl, int iSpacingX)
        {
            m_clLytMain = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);
            m_clLabel = clLabel;

            LinearLayout.SCell tCell = LinearLayout.CreateDefaultCell(clLabel);
            tCell.m_iBorderRight = iSpacingX;
            m_clLytMain.AddCell(tCell);
            m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(clControl));

            AddChild(m_clLytMain);
            this.FitSizeToContents();
        }

        /// <summary>
        /// Acts only when the label is an Image. Without sImageDestRect the image keeps its current
        /// rect rather than taking the new texture's size. The layout is not refitted here, so call
        /// FitSizeToContents if the size changes.
        /// </summary>
        public void SetImage(TileTexture clTileTexture, Rectangle? sImageDestRect = null)
        {
            Image clImage = m_clLabel as Image;

            if (clImage != null)
            {
                clImage.SetTexture(clTileTexture);
                if (sImageDestRect.HasValue)
                {
                    clImage.Rect = sImageDestRect.Value;
                }
            }
        }

        public void SetImageColor(Color sColor)
        {
            Image clImage = m_clLabel as Image;

            if (clImage != null)
            {
                clImage.Color = sColor;
            }
        }

        /// <summary>
        /// The parent begins and ends the sprite batch, so this control draws inside the parent's
        /// batch; with no parent, nothing is begun or ended.
        /// </summary>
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

        /// <summary>
        /// Writes through base.Rect so that the override setter does not copy the scaled rect onto
        /// the layout before the layout scales itself. Rounding is half away from zero: an X of 15
        /// at scale 1.5 gives 22.5, which becomes 23.
        /// </summary>
        public override void ApplyScaleFactors(float fScaleX, float fScaleY)
        {
            Rectangle r = base.Rect;

            r.X = (int)Math.Round(r.X * fScaleX, MidpointRounding.AwayFromZero);
            r.Y = (int)Math.Round(r.Y * fScaleY, MidpointRounding.AwayFromZero);
            r.Width = (int)Math.Round(r.Width * fScaleX, MidpointRounding.AwayFromZero);
            r.Height = (int)Math.Round(r.Height * fScaleY, MidpointRounding.AwayFromZero);
            base.Rect = r;

            m_clLytMain.ApplyScaleFactors(fScaleX, fScaleY);
        }

        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);

            // Children are drawn only when this control is visible, in list order, so later
            // children draw over earlier ones.
            if (m_bVisible)
            {
                for (int i = 0; i < m_children.Count; ++i)
                {
                    m_children[i].Render(clSpriteBatch, sBlendColor);
                }
            }
        }

        /// <summary>
        /// Shrinks the layout to its cells and recomputes cell positions. The layout's rect then
        /// goes through this control's Rect setter, which stores it here and writes it back to the
        /// layout.
        /// </summary>
        public void FitSizeToContents(int iWidthGuard = 0, int iHeightGuard = 0)
        {
            m_clLytMain.FitSizeToContents();
            m_clLytMain.RecalcLayout();
            Rect = m_clLytMain.Rect;
        }
    }
}
