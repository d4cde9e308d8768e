/*
 * Button whose content is an icon followed by a text box in a horizontal linear layout. Init fills
 * the layout, then FitSizeToContents sizes the layout and copies that size into the button. The
 * overridden Rect and Location setters keep the layout on the button's rectangle. Layout, icon and
 * text box are not hit-testable, so a touch over them can only hit the button.
 */
using BF_Graphic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BF_GUI
{
    // Button showing an icon left of its text
    class ImageTextButton : Button
    {
        /// <summary>
        /// BORDER_X is the left margin of the icon cell; both values are also passed as margins to
        /// the text box's Init.
        /// </summary>
        private const int BORDER_X = 20;
        private const int BORDER_Y = 10;

        LinearLayout m_clLytMain;
        Image m_clImgIcon;
        TextBox m_clTbText;

        public ImageTextButton()
        {
            m_clLytMain = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);
            // Not hitable, so hit testing on these inner controls never picks them instead of the
            // button.
            m_clLytMain.Hitable = false;
            m_clImgIcon = new Image();
            m_clImgIcon.Hitable = false;
            m_clTbText = new TextBox();
            m_clTbText.Hitable = false;
            AddChild(m_clLytMain);
        }

        public void Init(TileTexture clIcon, FontID sFont, string strText, Color sTextColor, int iSpacing, float fIconScale)
        {
            m_clImgIcon.SetTexture(clIcon);
            // The icon size is the first tile rectangle times fIconScale, truncated; e.g. a 64x48
            // tile at scale 0.5 gives 32x24.
            m_clImgIcon.Rect = new Rectangle(0, 0, (int)(clIcon.m_sRects[0].Width * fIconScale), (int)(clIcon.m_sRects[0].Height * fIconScale));
            LinearLayout.SCell sCell = LinearLayout.CreateDefaultCell(m_clImgIcon);
            sCell.m_iBorderLeft = BORDER_X;
            m_clLytMain.AddCell(sCell);

            m_clTbText.Init(strText, sFont, sTextColor, Color.Transparent, iSpacing, BORDER_Y, BORDER_X, BORDER_Y, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_LEFT, false);
            // The text box is sized to its text before it is put into the layout, so the layout
            // can measure it.
            m_clTbText.SetTextAndFitSizeToContents(strText);
            m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(m_clTbText));

            // Each Init call appends two more cells to the layout.
            FitSizeToContents();
        }

        public string Text
        {
            get { return m_clTbText.Text; }
            set
            {
                m_clTbText.SetTextAndFitSizeToContents(value);
                FitSizeToContents();
            }
        }

        public override void FitSizeToContents()
        {
            m_clLytMain.FitSizeToContents();

            // Only width and height come from the layout; the button keeps its position.
            Rectangle r = m_sRect;
            r.Width = m_clLytMain.Width;
            r.Height = m_clLytMain.Height;
            Rect = r;
        }

        public override Rectangle Rect
        {
            get { return base.Rect; }
            set
            {
                base.Rect = value;
                // The layout shares the button's rectangle, so moving or resizing the button moves
                // its content along.
                m_clLytMain.Rect = value;
            }
        }

        public override Point Location
        {
            get { return base.Location; }
            set
            {
                base.Location = value;
                m_clLytMain.Location = value;
            }
        }

        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);

            if (Visible)
            {
                // The layout is drawn after the base rendering, so icon and text appear over it;
                // nothing is drawn when hidden.
                m_clLytMain.Render(clSpriteBatch, sBlendColor);
            }
        }
    }
}
