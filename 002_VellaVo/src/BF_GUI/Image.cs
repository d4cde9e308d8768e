/*
 * Draws a texture into the control's rectangle, tinted by its own color multiplied by the blend
 * color passed down from the parent. Without a texture of its own it falls back to the shared
 * ColorTexture. Render treats TILE_9 and TILE_3 textures as grids of pieces, whose outer rows and
 * columns keep their source size while the middle ones take up the remaining space.
 * ApplyScaleFactors lets Control scale position and size, then restores the width or height for
 * each axis marked as ignored.
 */
using System;
using BF_Graphic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace BF_GUI
{
    /// <summary>
    /// Control drawing a tile texture (or the plain color texture if it has none) into its rectangle.
    /// </summary>
    class Image : Control
    {
        /// <summary>
        /// Shared by every Image: Render uses it whenever m_clTexture is null, and an Image draws
        /// nothing while both are null.
        /// </summary>
        private static TileTexture s_clColorTexture;

        private TileTexture m_clTexture;
        private Color m_sColor;
        private bool m_bEnabled;
        private bool m_bFlipVertically;
        private bool m_bIgnoreScaleX;
        private bool m_bIgnoreScaleY;

        public Image()
        {
            m_clTexture = null;
            m_sColor = Color.White;
            m_bEnabled = true;
        }

        /// <summary>
        /// The rectangle goes straight into m_sRect, so an overridden Rect setter is not involved
        /// during construction.
        /// </summary>
        public Image(TileTexture clTexture, Rectangle sRect)
            : this()
        {
            m_clTexture = clTexture;
            m_sRect = sRect;
        }

        /// <summary>
        /// 1x1 white texture, drawn by images without a texture of their own.
        /// </summary>
        public static TileTexture ColorTexture
        {
            get { return s_clColorTexture; }
            set { s_clColorTexture = value; }
        }

        public virtual bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        public Color Color
        {
            get { return m_sColor; }
            set { m_sColor = value; }
        }

        public bool FlipVertically
        {
            get { return m_bFlipVertically; }
            set { m_bFlipVertically = value; }
        }

        public bool IgnoreScaleX
        {
            get { return m_bIgnoreScaleX; }
            set { m_bIgnoreScaleX = value; }
        }

        public bool IgnoreScaleY
        {
            get { return m_bIgnoreScaleY; }
            set { m_bIgnoreScaleY = value; }
        }

        public void SetTexture(TileTexture clTexture)
        {
            m_clTexture = clTexture;
        }

        public override void ApplyScaleFactors(float fScaleX, float fScaleY)
        {
            // The size before scaling is kept so that ignored axes can be restored, e.g. width 100
            // at scale 1.5 with IgnoreScaleX keeps width 100 while X is still scaled.
            Rectangle sOldRect = m_sRect;

            base.ApplyScaleFactors(fScaleX, fScaleY);

            if (m_bIgnoreScaleX || m_bIgnoreScaleY)
            {
                Rectangle sRect = m_sRect;
                if (m_bIgnoreScaleX)
                {
                    sRect.Width = sOldRect.Width;
                }
                if (m_bIgnoreScaleY)
                {
                    sRect.Height = sOldRect.Height;
                }
                // Written through Rect rather than m_sRect, so subclasses that override Rect see
                // the final size.
                Rect = sRect;
            }
        }

        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);

            TileTexture clTexture = (m_clTexture != null) ? m_clTexture : s_clColorTexture;
            if (m_bVisible == false || clTexture == null)
            {
                return;
            }

            // Multiplies the colors channel by channel, e.g. an own alpha of 0.5 under a blend
            // alpha of 0.5 draws at 0.25; white leaves the other color unchanged.
            Color sColor = new Color(m_sColor.ToVector4() * sBlendColor.ToVector4());
            SpriteEffects eEffects = m_bFlipVertically ? SpriteEffects.FlipVertically : SpriteEffects.None;

            // TILE_1 is one piece, TILE_9 a 3x3 grid, TILE_3 three pieces side by side or one above the other;
            // the outer pieces keep their size, the middle ones are stretched
            int iColumns = 1;
            int iRows = 1;
            if (clTexture.Type == TileTexture.EType.TILE_9)
            {
                iColumns = 3;
                iRows = 3;
            }
            else if (clTexture.Type == TileTexture.EType.TILE_3)
            {
                // A TILE_3 whose first two pieces start at different Y values is stacked
                // vertically, so it is laid out as three rows; otherwise it is three columns.
                if (clTexture.m_sRects[0].Y != clTexture.m_sRects[1].Y)
                {
                    iRows = 3;
                }
                else
                {
                    iColumns = 3;
                }
            }

            int iY = m_sRect.Y;
            for (int iRow = 0; iRow < iRows; iRow++)
            {
                // flipped: the source rows are drawn bottom up
                int iSrcRow = m_bFlipVertically ? iRows - 1 - iRow : iRow;
                int iHeight = m_sRect.Height;
                if (iRows > 1)
                {
                    // The middle row gets whatever the top and bottom pieces leave, clamped at 0,
                    // e.g. height 100 with pieces of 20 and 30 gives 50; index (iRows - 1) *
                    // iColumns is the first piece of the last row.
                    iHeight = (iRow == 1) ? Math.Max(0, m_sRect.Height - clTexture.m_sRects[0].Height - clTexture.m_sRects[(iRows - 1) * iColumns].Height)
                                          : clTexture.m_sRects[iSrcRow * iColumns].Height;
                }

                int iX = m_sRect.X;
                for (int iColumn = 0; iColumn < iColumns; iColumn++)
                {
                    // Pieces are stored row by row, so in a 3x3 grid row 2, column 1 is index 7.
                    int iIndex = iSrcRow * iColumns + iColumn;
                    int iWidth = m_sRect.Width;
                    if (iColumns > 1)
                    {
                        // Same split as for rows: the middle column gets the width left by the
                        // first and last pieces of the row.
                        iWidth = (iColumn == 1) ? Math.Max(0, m_sRect.Width - clTexture.m_sRects[0].Width - clTexture.m_sRects[iColumns - 1].Width)
                                                : clTexture.m_sRects[iIndex].Width;
                    }

                    // Every piece is also flipped by eEffects, so reversing the source row order
                    // together with the per-piece flip mirrors the whole image.
                    clSpriteBatch.Draw(clTexture.m_clTextures[iIndex], new Rectangle(iX, iY, iWidth, iHeight), clTexture.m_sRects[iIndex], sColor, 0.0f, Vector2.Zero, eEffects, 0.0f);
                    iX += iWidth;
                }
                iY += iHeight;
            }
        }
    }
}
