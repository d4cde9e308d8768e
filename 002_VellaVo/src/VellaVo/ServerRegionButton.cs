/*
 * Button for one server region, with the same background in every state and a light gray tint when
 * active.
 */
using Microsoft.Xna.Framework;
using BF_GUI;
using BF_Graphic;

namespace VellaVo
{
    class ServerRegionButton : ImageTextButton
    {
        private Translations.ERegion m_eRegion;

        public Translations.ERegion Region
        {
            get { return m_eRegion; }
        }

        public ServerRegionButton()
        {
            SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetBackground());
            SetTexture(Button.EVisualStates.VsActive, TextureManager.GetBackground());
            SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetBackground());
            SetColor(Button.EVisualStates.VsActive, Color.LightGray);
        }

        public bool Init(Translations.ERegion eRegion)
        {
            // only regions with realms can be chosen
            string strRegion = Translations.ToRegionISO3166(eRegion);
            // When CUser has no realms for the region, Init returns false and leaves the button
            // without picture or text.
            if (CUser.Instance.GetRealms(strRegion) == null)
                return false;

            m_eRegion = eRegion;
            // The label key comes from the region code, for example IDS_REGION_DE for ERegion.DE.
            Init(TextureManager.GetTexture(eRegion), new FontID(Font.GAME_12_BOLD, 1.0f), Translations.GetString("IDS_REGION_" + strRegion), Color.Black, 0, 1.0f);
            return true;
        }
    }
}
