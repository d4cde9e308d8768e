/*
 * Builds the options panel: an info row with image and text, two checkboxes for sound effects and
 * build-number display, and a bottom row of logout, credits and language buttons. InitPanel
 * assembles nested LinearLayouts under the inherited main layout. OnButtonClick opens the logout
 * confirmation or a child screen, and OnClosePanel handles their closing by matching the sender
 * against the stored references. Checkbox changes take effect at once, and the sound choice is
 * also saved to GameSettings. A confirmed logout calls the server with a shorter timeout and, on
 * success, returns to the title screen and closes this panel, while TranslateControls reloads
 * texts and re-runs the layouts.
 */
using GameStates;
using Xna = Microsoft.Xna.Framework;
//using MonoDroid.MonoGame;
using Microsoft.Xna.Framework.Input;
//using Enums = BF_Library.Constants.Enums;
using BF_Graphic;
//using BF_SoundEngine;
using BF_GUI;
using Microsoft.Xna.Framework.Content;

namespace VellaVo
{
    /// <summary>
    /// Screen for the Miramagia options
    /// </summary>
    class OptionsScreen : MainMenuPanel
    {
        #region ATTRIBUTES

        /// <summary>
        /// Font shared by both checkboxes and all three buttons; it is set in InitPanel before any
        /// of them are created.
        /// </summary>
        private FontID m_sButtonFont;
        // layout constants
        const int INFO_BORDER_H = 13;
        /// <summary>
        /// Gap between the info image and its text; it is also subtracted from the width given to
        /// the text box.
        /// </summary>
        const int INFO_IMAGE_TEXT_SPACING = 10;
        /// <summary>
        /// Space kept below the button row at the bottom of the content layout.
        /// </summary>
        const int BUTTONS_BOTTOM_OFFSET = 10;
        /// <summary>
        /// Gap to the right of the logout and credits buttons and above the build-number checkbox.
        /// </summary>
        const int BUTTON_SPACING = 5;
        // info layout
        Image m_clImgOptions;
        /// <summary>
        /// Kept as a field so TranslateControls can replace and refit its text.
        /// </summary>
        TextBox m_clTbContentText;
        // buttons layout
        TextButton m_clBtCredits, m_clBtLogout, m_clBtSelectLanguage;
        // options
        CheckBox m_clCbSoundEffects, m_clCbDisplayBuildNumber;
        // layouts
        LinearLayout m_clLytContent, m_clLytInfo, m_clLytButtons;
        // other screens
        CreditsScreen m_clCreditsScreen;
        /// <summary>
        /// These child-screen fields are non-null only while that screen is open: OnButtonClick
        /// creates one only when its field is null, and OnClosePanel resets it.
        /// </summary>
        SelectLanguageScreen m_clSelectLanguageScreen;
        /// <summary>
        /// The open logout confirmation box, kept so OnClosePanel can tell its close apart from the
        /// others; null when none is shown.
        /// </summary>
        MessageBox m_clLogoutMsgBox;

        #endregion

        /// <summary>
        /// Options screen
        /// </summary>
        /// <param name="clContent">ContentManager for the engine</param>
        /// <param name="clParent">Base Panel</param>
        public OptionsScreen(ContentManager clContent, Panel clParent)
            : base(clContent, clParent, Translations.GetString("IDS_OPTIONS"))
        {
        }

        /// <summary>
        /// Handle OnClose event of other screens
        /// </summary>
        /// <param name="clSender"></param>
        /// <param name="eCloseCode"></param>
        public void OnClosePanel(ControlPanel clSender, ControlPanel.ECloseCode eCloseCode)
        {
            // The sender is compared by reference with each stored child, so a panel that matches
            // none of them is ignored.
            if (m_clCreditsScreen == clSender)
                m_clCreditsScreen = null;
            else if (m_clSelectLanguageScreen == clSender)
            {
                // The flag is read before the reference is dropped, since the screen object is no
                // longer reachable afterwards.
                bool bLangChanged = m_clSelectLanguageScreen.HasLanguageChanged;
                m_clSelectLanguageScreen = null;
                // The active language is saved every time the language screen closes, even when it
                // did not change.
                GameSettings.SetLanguage(Translations.ActiveLanguage);
                if (bLangChanged)
                {
                    // This panel, the loading screen and the cached product names are translated
                    // again only after a real change.
                    ControlPanel.TranslateControls(this);
                    LoadingScreen.Instance.TranslateControls();
                    ProductManager.TranslateProductNames();
                }
            }
            else if (clSender == m_clLogoutMsgBox)
            {
                // The reference is cleared before the answer is checked, so any close ends its
                // tracking, including a NO answer.
                m_clLogoutMsgBox = null;
                if (eCloseCode == ControlPanel.ECloseCode.CLOSE_CODE_YES)
                {
                    // call the loggoff, we need a different timeout
                    ServerCall.RPC.ConnectionTimeoutMs = 2000;

                    ServerCall.UserInterface.logout clLogout = new ServerCall.UserInterface.logout();

                    // The timeout is restored right after the logout object is constructed and
                    // before its flags are checked, so later calls use the default again.
                    ServerCall.RPC.ConnectionTimeoutMs = ServerCall.RPC.DEFAULT_CONNECTION_TIMEOUT_MS;

                    //There should not be a server error, but if there is one do nothing    
                    if (clLogout.ConnectionTimeOut)
                    {
                        // A timeout and a failed call each show their own message box and leave
                        // the user logged in on this panel.
                        StateManager.DisplayConnectionTimeoutMsgBox(false);
                    }
                    else if (clLogout.CallFailed)
                    {
                        StateManager.DisplayServerCallErrorMsgBox(false);
                    }
                    else
                    {
                        // On success the title screen is requested, the user is marked logged out
                        // with the welcome screen pending, and then this panel closes with OK.
                        StateManager.RequestState(States.TITLE_SCREEN);
                        // save that the user is not logged in
                        CUser.Instance.IsLoggedIn = false;
                        CUser.Instance.DisplayWelcomeScreen = true;
                        //close the options screen
                        Close(ControlPanel.ECloseCode.CLOSE_CODE_OK);
                    }
                }
            }
        }

        /// <summary>
        /// Initialize the controls
        /// </summary>
        protected override void InitPanel()
        {
            // Base setup comes first; the code below reads the inherited m_clLytMain, m_sTextFont
            // and button textures.
            base.InitPanel();

            // This is created before any checkbox or button, since all of them take this font.
            m_sButtonFont = new FontID(Font.GAME_12_BOLD, 1f);

            // create main layout
            m_clLytContent = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, m_clLytMain.Width);
            // The content layout fills its cell with weight 1, so it takes the main layout's
            // remaining space.
            LinearLayout.SCell sCellContentLayout = LinearLayout.CreateDefaultCell(m_clLytContent);
            sCellContentLayout.m_bControlFillCell = true;
            sCellContentLayout.m_fWeight = 1;
            m_clLytMain.AddCell(sCellContentLayout);

            // create info layout
            m_clLytInfo = CreateInfoLayout();
            // CreateInfoLayout reads m_clLytContent.Width, so it must run after the content layout
            // exists; these 13-pixel side borders match the 2 * INFO_BORDER_H it subtracts from
            // that width.
            LinearLayout.SCell sCellInfo = LinearLayout.CreateDefaultCell(m_clLytInfo);
            sCellInfo.m_iBorderLeft = INFO_BORDER_H;
            sCellInfo.m_iBorderRight = INFO_BORDER_H;
            m_clLytContent.AddCell(sCellInfo);

            // sound effects checkbox
            m_clCbSoundEffects = new CheckBox(m_sButtonFont, Translations.GetString("IDS_PLAY_SOUND_EFFECTS"), 0.75f);
            // Four textures cover the checked and unchecked looks in both the inactive and active
            // visual state.
            m_clCbSoundEffects.SetCheckedTexture(Button.EVisualStates.VsInactive, TextureManager.GetCheckBoxTexture(true, Button.EVisualStates.VsInactive));
            m_clCbSoundEffects.SetCheckedTexture(Button.EVisualStates.VsActive, TextureManager.GetCheckBoxTexture(true, Button.EVisualStates.VsActive));
            m_clCbSoundEffects.SetUncheckedTexture(Button.EVisualStates.VsInactive, TextureManager.GetCheckBoxTexture(false, Button.EVisualStates.VsInactive));
            m_clCbSoundEffects.SetUncheckedTexture(Button.EVisualStates.VsActive, TextureManager.GetCheckBoxTexture(false, Button.EVisualStates.VsActive));
            m_clCbSoundEffects.FitSizeToContents();
            // The initial state is set before the handler is attached, so even if the setter
            // raises the event it cannot reach OnCheckedStatusChanged and save the setting again.
            m_clCbSoundEffects.IsChecked = SoundManager.SoundEffectsEnabled;
            m_clCbSoundEffects.OnCheckedStatusChanged += OnCheckedStatusChanged;

            LinearLayout.SCell sCellCbSoundEffects = LinearLayout.CreateDefaultCell(m_clCbSoundEffects);

            m_clLytContent.AddCell(sCellCbSoundEffects);

            // display build number checkbox
            m_clCbDisplayBuildNumber = new CheckBox(m_sButtonFont, "Build-Nummer anzeigen", 0.75f);
            m_clCbDisplayBuildNumber.SetCheckedTexture(Button.EVisualStates.VsInactive, TextureManager.GetCheckBoxTexture(true, Button.EVisualStates.VsInactive));
            m_clCbDisplayBuildNumber.SetCheckedTexture(Button.EVisualStates.VsActive, TextureManager.GetCheckBoxTexture(true, Button.EVisualStates.VsActive));
            m_clCbDisplayBuildNumber.SetUncheckedTexture(Button.EVisualStates.VsInactive, TextureManager.GetCheckBoxTexture(false, Button.EVisualStates.VsInactive));
            m_clCbDisplayBuildNumber.SetUncheckedTexture(Button.EVisualStates.VsActive, TextureManager.GetCheckBoxTexture(false, Button.EVisualStates.VsActive));
            m_clCbDisplayBuildNumber.FitSizeToContents();
            // The width is copied from the sound checkbox, fitted above, so both checkboxes are
            // equally wide; TranslateControls repeats this after refitting.
            Xna.Rectangle sRect = m_clCbDisplayBuildNumber.Rect;
            sRect.Width = m_clCbSoundEffects.Width;
			m_clCbDisplayBuildNumber.Rect = sRect;
            m_clCbDisplayBuildNumber.IsChecked = MiramagiaGame.Instance.DisplayBuildNumber;
            m_clCbDisplayBuildNumber.OnCheckedStatusChanged += OnCheckedStatusChanged;

            LinearLayout.SCell sCellCbDisplayBuildNumber = LinearLayout.CreateDefaultCell(m_clCbDisplayBuildNumber);
            // This spacing separates the two checkboxes vertically.
            sCellCbDisplayBuildNumber.m_iBorderTop = BUTTON_SPACING;
            m_clLytContent.AddCell(sCellCbDisplayBuildNumber);

            // create button layout
            m_clLytButtons = CreateButtonsLayout();
            // CreateButtonsLayout also reads m_clLytContent.Width. With weight 1, no fill and
            // bottom alignment, the row sits at the bottom of the leftover height, 10 pixels above
            // the edge.
            LinearLayout.SCell sCellButtonsLayout = LinearLayout.CreateDefaultCell(m_clLytButtons);
            sCellButtonsLayout.m_fWeight = 1;
            sCellButtonsLayout.m_iBorderBottom = BUTTONS_BOTTOM_OFFSET;
            sCellButtonsLayout.m_bControlFillCell = false;
            sCellButtonsLayout.m_eVAlignment = BF_Graphic.Graphic.EAlignmentV.ALIGN_BOTTOM;
            m_clLytContent.AddCell(sCellButtonsLayout);


            // A single layout pass, run after all cells are added, places the whole tree.
            m_clLytMain.RecalcLayout();
        }

        /// <summary>
        /// Create the info layout
        /// </summary>
        /// <returns></returns>
        private LinearLayout CreateInfoLayout()
        {
            // The row is narrower than the content by both side borders, e.g. content 480 wide
            // gives 480 - 26 = 454.
            LinearLayout clLytInfo = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, m_clLytContent.Width - 2 * INFO_BORDER_H);

            // create image
            TileTexture clTexOverview = TextureManager.GetOverviewMenuButtonTexture(Enums.Buttons.OVERVIEW_OPTIONS, Button.EVisualStates.VsInactive);
            m_clImgOptions = new Image(clTexOverview, new Microsoft.Xna.Framework.Rectangle(0, 0, 96, 96));

            // create textbox
            m_clTbContentText = new TextBox();
            m_clTbContentText.Init(Translations.GetString("IDS_OPTIONS_SCREEN_INFO"), m_sTextFont, Microsoft.Xna.Framework.Color.Black,
                Microsoft.Xna.Framework.Color.Transparent, 0, 0, 0, 0, BF_Graphic.ETextAlignmentV.ALIGN_TOP,
                BF_Graphic.ETextAlignmentH.ALIGN_LEFT, true);
            // The text wraps to the width left beside the image, e.g. 454 - 96 - 10 = 348 for a
            // 96-wide image, and its height follows from that width.
            m_clTbContentText.FitHeightToContents(clLytInfo.Width - m_clImgOptions.Width - INFO_IMAGE_TEXT_SPACING);

            // add cells to layout
            LinearLayout.SCell sCellImage = LinearLayout.CreateDefaultCell(m_clImgOptions);
            sCellImage.m_iBorderRight = INFO_IMAGE_TEXT_SPACING;
            clLytInfo.AddCell(sCellImage);

            LinearLayout.SCell sCellText = LinearLayout.CreateDefaultCell(m_clTbContentText);
            clLytInfo.AddCell(sCellText);

            // The row's height is fitted to the two cells just added.
            clLytInfo.FitHeightToContents();

            return clLytInfo;
        }

        /// <summary>
        /// Creates the buttons layout
        /// </summary>
        /// <returns></returns>
        private LinearLayout CreateButtonsLayout()
        {
            // logout button
            m_clBtLogout = new TextButton();
            m_clBtLogout.Init(Translations.GetString("IDS_LOGOUT"), m_sButtonFont, Microsoft.Xna.Framework.Color.White, m_clButtonColor , 20, 10, 20, 10,
                BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_CENTERED, true);
            m_clBtLogout.SetTexture(Button.EVisualStates.VsInactive, m_clButtonTextureInactive);
            m_clBtLogout.SetTexture(Button.EVisualStates.VsActive, m_clButtonTextureActive);
            m_clBtLogout.SetTexture(Button.EVisualStates.VsDisabled, m_clButtonTextureDisabled);
            // All three buttons share OnButtonClick, which tells them apart by reference.
            m_clBtLogout.OnClick += OnButtonClick;
            //make sure not to clip "Abmelden"
            m_clBtLogout.SetTextAndFitSizeToContents(Translations.GetString("IDS_LOGOUT"));

            // credits button
            m_clBtCredits = new TextButton();
            m_clBtCredits.Init(Translations.GetString("IDS_CREDITS"), m_sButtonFont, Microsoft.Xna.Framework.Color.White, m_clButtonColor, 20, 10, 20, 10,
                BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_CENTERED, true);
            m_clBtCredits.SetTexture(Button.EVisualStates.VsInactive, m_clButtonTextureInactive);
            m_clBtCredits.SetTexture(Button.EVisualStates.VsActive, m_clButtonTextureActive);
            m_clBtCredits.SetTexture(Button.EVisualStates.VsDisabled, m_clButtonTextureDisabled);
            m_clBtCredits.OnClick += OnButtonClick;
            m_clBtCredits.FitSizeToContents();

            // select language button
            m_clBtSelectLanguage = new TextButton();
            m_clBtSelectLanguage.Init(Translations.GetString("IDS_CHANGE_LANGUAGE"), m_sButtonFont, Microsoft.Xna.Framework.Color.White, m_clButtonColor, 20, 10, 20, 10,
                BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_CENTERED, true);
            m_clBtSelectLanguage.SetTexture(Button.EVisualStates.VsInactive, m_clButtonTextureInactive);
            m_clBtSelectLanguage.SetTexture(Button.EVisualStates.VsActive, m_clButtonTextureActive);
            m_clBtSelectLanguage.SetTexture(Button.EVisualStates.VsDisabled, m_clButtonTextureDisabled);
            m_clBtSelectLanguage.OnClick += OnButtonClick;
            m_clBtSelectLanguage.FitSizeToContents();

            // Cells are added left to right as logout, credits, language; only the first two get a
            // right border, so the last one has no trailing gap.
            LinearLayout clLytButtons = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, m_clLytContent.Width);
            LinearLayout.SCell sCellLogout = LinearLayout.CreateDefaultCell(m_clBtLogout);
            sCellLogout.m_iBorderRight = BUTTON_SPACING;
            clLytButtons.AddCell(sCellLogout);

            LinearLayout.SCell sCellCredits = LinearLayout.CreateDefaultCell(m_clBtCredits);
            sCellCredits.m_iBorderRight = BUTTON_SPACING;
            clLytButtons.AddCell(sCellCredits);

            LinearLayout.SCell sCellSelectLanguage = LinearLayout.CreateDefaultCell(m_clBtSelectLanguage);
            clLytButtons.AddCell(sCellSelectLanguage);

            // The size is fitted only after all three cells are in.
            clLytButtons.FitSizeToContents();

            return clLytButtons;
        }

        /// <summary>
        /// A button has been clicked
        /// </summary>
        /// <param name="clSender"></param>
        private void OnButtonClick(Button clSender)
        {
            if (clSender == m_clBtLogout)
            {
                // The returned box is stored so OnClosePanel recognises its close; with YES/NO
                // buttons, only a YES answer leads to the logout there.
                m_clLogoutMsgBox = MessageBox.ShowMsgBox(this, Translations.GetString("IDS_LOGOUT_MSG_BOX_TEXT"), Translations.GetString("IDS_LOGOUT"),
                    MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_YES_NO, OnClosePanel);
            }
            else if (clSender == m_clBtCredits)
            {
                // A second click while the credits screen is open does nothing.
                if (m_clCreditsScreen == null)
                {
                    m_clCreditsScreen = new CreditsScreen(m_clContent, this);
                    m_clCreditsScreen.Create(new Microsoft.Xna.Framework.Rectangle(10, 10, 460, 300));
                    m_clCreditsScreen.OnClose += OnClosePanel;
                }
            }
            else if (clSender == m_clBtSelectLanguage)
            {
                if (m_clSelectLanguageScreen == null)
                {
                    m_clSelectLanguageScreen = new SelectLanguageScreen(StateManager.m_clContent, this);
                    m_clSelectLanguageScreen.OnClose += OnClosePanel;
                    m_clSelectLanguageScreen.Create(new Microsoft.Xna.Framework.Rectangle(10, 10, 460, 300));
                }
            }
        }

        /// <summary>
        /// Translate the controls
        /// </summary>
        public override void TranslateControls()
        {
            // The base translation runs first; the lines below then refresh the texts this panel
            // owns.
            base.TranslateControls();

            m_clTbCaption.Text = Translations.GetString("IDS_OPTIONS");
            m_clTbContentText.SetTextAndFitSizeToContents(Translations.GetString("IDS_OPTIONS_SCREEN_INFO"));
            m_clCbSoundEffects.SetTextAndFitSizeToContents(Translations.GetString("IDS_PLAY_SOUND_EFFECTS"));
            // The sound checkbox may change width with its new text, so the build-number checkbox
            // is matched to it again.
            Xna.Rectangle sRect = m_clCbDisplayBuildNumber.Rect;
            sRect.Width = m_clCbSoundEffects.Width;
            m_clCbDisplayBuildNumber.Rect = sRect;
            m_clBtCredits.SetTextAndFitSizeToContents(Translations.GetString("IDS_CREDITS"));
            m_clBtLogout.SetTextAndFitSizeToContents(Translations.GetString("IDS_LOGOUT"));
            m_clBtSelectLanguage.SetTextAndFitSizeToContents(Translations.GetString("IDS_CHANGE_LANGUAGE"));
            // Sizes are refit and layouts recalculated from the innermost outward, so each outer
            // layout uses the new sizes of its children.
            m_clLytButtons.FitSizeToContents();
            m_clLytButtons.RecalcLayout();
            m_clLytContent.RecalcLayout();
            m_clLytMain.RecalcLayout();
        }

        /// <summary>
        /// Handle changes to the checkboxes
        /// </summary>
        /// <param name="clSender"></param>
        private void OnCheckedStatusChanged(CheckBox clSender)
        {
            if (clSender == m_clCbSoundEffects)
            {
                // The sound setting takes effect in SoundManager and is then saved through
                // GameSettings.
                SoundManager.SoundEffectsEnabled = m_clCbSoundEffects.IsChecked;
                GameSettings.SetSoundEffectsEnabled(SoundManager.SoundEffectsEnabled);
            }
            else if (clSender == m_clCbDisplayBuildNumber)
            {
                // The build-number flag is only set on the game instance; nothing here saves it.
                MiramagiaGame.Instance.DisplayBuildNumber = m_clCbDisplayBuildNumber.IsChecked;
            }
        }
    }
}
