/*
 * Shows a menu panel listing one button per language in a slide selection, starting at the active
 * language. A click on any language button applies the selection's current entry as the active
 * language if it differs from the current one. The click also records whether the language
 * changed, for HasLanguageChanged, and closes the panel with an OK code.
 */
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using BF_GUI;

namespace VellaVo
{
    class SelectLanguageScreen : MainMenuPanel
    {
        #region METHODS
        public bool HasLanguageChanged { get { return m_bLanguageChanged; } }

        public SelectLanguageScreen(ContentManager clContent, Panel clParent)
            : base(clContent, clParent, Translations.GetString("IDS_SELECT_LANGUAGE"))
        {
            m_bLanguageChanged = false;
        }

        protected override void InitPanel()
        {
            base.InitPanel();

            m_sButtonFont = new BF_Graphic.FontID(BF_Graphic.Fonts.EFont.FONT_KIMBERLEY_REGULAR_WHITE, 1.0f);

            m_clSrLanguages = CreateLanguagesRegion();
            LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(m_clSrLanguages);
            // The region keeps a bottom gap of half the caption layout's height, gets weight 1 and
            // is not stretched to fill its cell.
            clCell.m_iBorderBottom = m_clLytCaption.Height / 2;
            clCell.m_fWeight = 1.0f;
            clCell.m_bControlFillCell = false;
            m_clLytMain.AddCell(clCell);

            m_clLytMain.RecalcLayout();
        }

        private SlideSelection CreateLanguagesRegion()
        {
            // The region is 90 percent of the master width, truncated, and its full height; an
            // 800-pixel width gives 720.
            Rectangle sRect = new Rectangle(0, 0, (int)(0.9f * m_clMasterTransform.Rect.Width), m_clMasterTransform.Rect.Height);
            SlideSelection clSr = new SlideSelection();
            clSr.Init(sRect, 128.0f, 0.6f, 128.0f, 0.6f, 5);

            m_arBtLanguages = new LanguageButton[(int)Translations.ELanguage.NUM_LANGUAGES];
            // Buttons are created in enum order, so an index in the selection equals a language
            // value; the click handler and the initial Entry rely on this.
            for (int i = 0; i < (int)Translations.ELanguage.NUM_LANGUAGES; ++i)
            {
                m_arBtLanguages[i] = new LanguageButton();
                m_arBtLanguages[i].Init((Translations.ELanguage)i);
                m_arBtLanguages[i].OnClick += new Button.OnClickEvent(OnButtonClick);
                clSr.AddChild(m_arBtLanguages[i]);
            }

            clSr.Entry = (int)Translations.ActiveLanguage;

            return clSr;
        }

        private void OnButtonClick(Button clSender)
        {
            // The sender lookup only checks that the click came from one of the language buttons;
            // the language applied is the selection's current entry.
            int iSender = -1;
            for (int i = 0; i < (int)Translations.ELanguage.NUM_LANGUAGES; ++i)
            {
                if (m_arBtLanguages[i] == clSender)
                {
                    iSender = i;
                    break;
                }
            }

            if (iSender != -1)
            {
                Translations.ELanguage eLanguage = (Translations.ELanguage)m_clSrLanguages.Entry;
                m_bLanguageChanged = (eLanguage != Translations.ActiveLanguage);
                if (m_bLanguageChanged)
                    Translations.ActiveLanguage = eLanguage;

                Close(ECloseCode.CLOSE_CODE_OK);
            }
        }

        #endregion
        #region VARIABLES
        private BF_Graphic.FontID m_sButtonFont;
        private SlideSelection m_clSrLanguages;

        private LanguageButton[] m_arBtLanguages;

        private bool m_bLanguageChanged;
        #endregion
    }
}
