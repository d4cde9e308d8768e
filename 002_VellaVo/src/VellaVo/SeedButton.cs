/*
 * Builds a fixed-size 116 by 120 button for one seed type, layering a seed icon, a black divider
 * line, a zone icon and the user's count for that seed over three state textures. The constructor
 * runs Init, which adds these overlays as children. Render draws them after the button itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using BF_GUI;

using BF_Graphic;

using static VellaVo.Enums;

namespace VellaVo
{
    class SeedButton : Button
    {
        #region METHODS

        public SeedButton(ResourceTypes eSeedType)
        {
            Init(eSeedType);
        }

        public void Init(ResourceTypes eSeedType)
        {
            m_eSeedType = eSeedType;

            SetTexture(EVisualStates.VsInactive, TextureManager.GetTexture(TileTextureID.BUTTON_SEEDS, 0));
            SetTexture(EVisualStates.VsActive, TextureManager.GetTexture(TileTextureID.BUTTON_SEEDS, 1));
            SetTexture(EVisualStates.VsDisabled, TextureManager.GetTexture(TileTextureID.BUTTON_SEEDS, 2));
            Rect = new Rectangle(0, 0, 116, 120);

            // The 90-pixel icon at x 13 and the 100-pixel line at x 8 are both centred in the
            // 116-pixel width, since 116 minus 90 is 26 and 116 minus 100 is 16.
            m_clImageSeed = new BF_GUI.Image(TextureManager.GetSeedButtonIconTexture(eSeedType), new Rectangle(0, 0, 90, 90));
            m_clImageSeed.Location = new Point(13, 0);
            // Each overlay here is marked not hitable, leaving the button as the control that
            // takes input.
            m_clImageSeed.Hitable = false;
            AddChild(m_clImageSeed);

            BF_GUI.Image clImage = new BF_GUI.Image(BF_GUI.Image.ColorTexture, new Rectangle(8, 90, 100, 2));
            clImage.Hitable = false;
            clImage.Color = Color.Black;
            AddChild(clImage);

            #region REGION DISPLAY
            int iRegion = CUser.Instance.PlantConstants[(int)eSeedType].zone_type_id;
            // Zone ids 1 to 4 pick an entry from this table. A zone id of 0, a negative id or a
            // larger id leaves the texture null and the zone image hidden, though the image is
            // still added as a child.
            TileTextureID[] regionIDs = { TileTextureID.ZONE_COOL, TileTextureID.ZONE_COOL, TileTextureID.ZONE_SUNNY, TileTextureID.ZONE_SHADY, TileTextureID.ZONE_ISLAND };

            TileTexture texRegion = null;
            if (iRegion > 0 && iRegion < regionIDs.Length)
            {
                texRegion = TextureManager.GetTexture(regionIDs[iRegion], 0);
            }

            Image clImageRegion = new Image(texRegion, new Rectangle(86, 93, 25, 25));
            clImageRegion.Visible = (texRegion != null);
            clImageRegion.Hitable = false;
            AddChild(clImageRegion);
            #endregion

            // The count uses the translation culture's group separators with no decimals.
            m_clSeedCount = new BF_GUI.TextBox(CUser.Instance[eSeedType].ToString("n0", Translations.Culture),
                new FontID(Fonts.EFont.FONT_KIMBERLEY_BOLD_WHITE, 1.0f), Color.Black, Color.Transparent,
                false, BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_CENTERED,
                0, 0, 0, 0);
            m_clSeedCount.Rect = new Rectangle(0, 93, 116, 25);
            m_clSeedCount.Hitable = false;
            AddChild(m_clSeedCount);
        }

        public override Rectangle Rect { get { return base.Rect; } }
        public ResourceTypes Seed { get { return m_eSeedType; } }

        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);

            // Children are skipped when the button is outside the scissor rectangle or not
            // visible.
            if (IsOutsideScissorRect())
                return;

            if (m_bVisible)
            {
                for (int i = 0; i < m_children.Count; ++i)
                {
                    m_children[i].Render(clSpriteBatch, sBlendColor);
                }
            }
        }

        #endregion
        #region VARIABLES
        ResourceTypes m_eSeedType;
        BF_GUI.Image  m_clImageSeed;
        TextBox       m_clSeedCount;
        #endregion
    }
}
