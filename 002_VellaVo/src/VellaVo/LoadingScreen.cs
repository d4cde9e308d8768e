/*
 * Provides one shared loading panel that covers the native resolution with a background image and
 * centres a please-wait overlay on it. Instance builds and creates the panel on first access.
 * ResetInstance drops the cached panel so the next access builds a fresh one. The private
 * constructor leaves Instance as the only way to obtain it.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using BF_GUI;
using BF_Graphic;

namespace VellaVo
{
    class LoadingScreen : BF_GUI.Panel
    {
        static public LoadingScreen Instance
        {
            get
            {
                if (m_clLoadingScreen == null)
                {
                    m_clLoadingScreen = new LoadingScreen(GameStates.StateManager.m_clContent, null);
                    m_clLoadingScreen.Create(new Rectangle(0, 0, GUI.NATIVE_RESOLUTION_X, GUI.NATIVE_RESOLUTION_Y));
                }
                return m_clLoadingScreen;
            }
        }

        static public void ResetInstance()
        {
            m_clLoadingScreen = null;
        }

        private LoadingScreen(ContentManager clContent, Panel clParent) : base(clContent, clParent, true)
        {
        }

        protected override void InitPanel()
        {
            base.InitPanel();

            m_clImgBackground = new Image();
            // Only the 480 by 320 region at the texture's origin is used, stretched below to fill
            // the native resolution.
            m_clImgBackground.SetTexture(TileTexture.CreateTile1(m_clContent.Load<Texture2D>("backgrounds/overview_background"),
                new Rectangle(0, 0, 480, 320)));
            m_clImgBackground.Color = Color.White;
            m_clImgBackground.Rect = new Rectangle(0, 0, GUI.NATIVE_RESOLUTION_X, GUI.NATIVE_RESOLUTION_Y);
            AddControl(m_clImgBackground, false);

            m_clOverlayPleaseWait = new OverlayPleaseWait(GameStates.StateManager.m_clContent, this);
            Rectangle sRectOverlayPleaseWait = new Rectangle(0, 0, 120, 120);
            // The 120 by 120 overlay is centred within the master transform's rectangle before it
            // is created.
            Graphic.AlignInRect(ref sRectOverlayPleaseWait, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED, 0, 0);
            m_clOverlayPleaseWait.Create(sRectOverlayPleaseWait);
        }

        public override void TranslateControls()
        {
            base.TranslateControls();
            // The overlay text is taken from the translation table here, so it follows whichever
            // language is active when controls are translated.
            m_clOverlayPleaseWait.SetText(Translations.GetString("IDS_PLEASE_WAIT"));
        }

        #region VARIABLES
        Image m_clImgBackground;
        OverlayPleaseWait m_clOverlayPleaseWait;
        static LoadingScreen m_clLoadingScreen = null;
        #endregion
    }
}
