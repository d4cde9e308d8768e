/*
 * Lets the player pick a realm of the stored server region and log in to it by e-mail. InitPanel
 * adds a sliding selection of realm buttons with a hidden login form, or a message when no realm
 * button could be built. Clicking a realm records it and its number and swaps the selection for
 * the form, and a tap on either edit box opens text input. The login button points RPC at the
 * realm and calls login. On success the realm and login details go to GameSettings, the
 * first-login bonus goes to CUser and the world loading state is requested; failures show message
 * boxes.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;

using BF_GUI;
using BF_Graphic;

namespace VellaVo
{
    class WorldSelectionScreen : MainMenuPanel
    {
        #region METHODS

        public WorldSelectionScreen(ContentManager clContent, Panel clParent)
            : base(clContent, clParent, Translations.GetString("IDS_WORLD_SELECTION"))
        {
        }

        protected override void InitPanel()
        {
            base.InitPanel();

            m_sButtonFont = new FontID(Font.GAME_12_BOLD, 1.0f);

            m_clSrRealms = CreateRealmSelection();
            // Null both when the stored region has no realms and when no realm button could be
            // initialized; then only the "no servers" message is shown.
            if (m_clSrRealms != null)
            {
                LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(m_clSrRealms);
                clCell.m_iBorderBottom = m_clLytCaption.Height / 2;
                clCell.m_fWeight = 1.0f;
                clCell.m_bControlFillCell = false;
                m_clLytMain.AddCell(clCell);

                m_clLytLogin = CreateLoginLayout();
                m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(m_clLytLogin));
                // The login form is part of the layout from the start but stays hidden until a
                // realm is clicked.
                m_clLytMain.MakeCellVisible(m_clLytLogin, false);
            }
            else
            {
                TextBox clTbNoServersFound = new TextBox();
                clTbNoServersFound.Init(Translations.GetString("IDS_NO_SERVERS_FOUND"), m_sButtonFont, Color.White, Color.Transparent, BUTTONS_BOTTOM_OFFSET, BUTTONS_BOTTOM_OFFSET, BUTTONS_BOTTOM_OFFSET, BUTTONS_BOTTOM_OFFSET, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
                clTbNoServersFound.SetTexture(TextureManager.GetBackground());
                clTbNoServersFound.Color = Color.Black;
                // The message wraps to fit three quarters of the panel's width.
                clTbNoServersFound.FitHeightToContents((int)((float)m_clMasterTransform.Width * 0.75f));
                LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(clTbNoServersFound);
                clCell.m_fWeight = 1.0f;
                m_clLytMain.AddCell(clCell);
            }

            m_clLytMain.RecalcLayout();
        }

        public override void UpdateInput(TouchCollection clCurTouchState, ref Control clHitCtrl)
        {
            base.UpdateInput(clCurTouchState, ref clHitCtrl);

            // a tap on an edit box starts the text input for it
            if (clCurTouchState.Count > 0 && clCurTouchState[0].State == TouchLocationState.Released &&
                (clHitCtrl == m_clEbEMail || clHitCtrl == m_clEbPassword))
            {
                ShowSoftInputPreview((EditBox)clHitCtrl);
            }
        }

        private SlideSelection CreateRealmSelection()
        {
            ServerCall.RealmInterface.get_all_realms.realm_info[] arRealms = CUser.Instance.GetRealms(GameSettings.GetServerRegionISO3166());
            if (arRealms == null)
                return null;

            List<RealmButton> lstButtons = new List<RealmButton>();
            List<int> lstNumbers = new List<int>();
            for (int i = 0; i < arRealms.Length; ++i)
            {
                RealmButton clBtn = new RealmButton();
                // The realm number is the realm's position in the server list plus one, and it
                // stays so when other realms fail: with three realms and the second failing, the
                // buttons carry 1 and 3.
                if (clBtn.Init(arRealms[i].url, i + 1))
                {
                    clBtn.OnClick += OnRealmButtonClick;
                    lstButtons.Add(clBtn);
                    lstNumbers.Add(i + 1);
                }
            }

            if (lstButtons.Count == 0)
                return null;

            // Stored in button order, so a selection entry index also indexes this array.
            m_arRealmNumbers = lstNumbers.ToArray();

            SlideSelection clSr = new SlideSelection();
            clSr.Init(new Rectangle(0, 0, (int)(0.9f * m_clMasterTransform.Rect.Width), m_clMasterTransform.Rect.Height), 128.0f, 0.6f, 128.0f, 0.6f, 5);
            for (int i = 0; i < lstButtons.Count; ++i)
            {
                clSr.AddChild(lstButtons[i]);

                // preselect the realm of the last login
                if (lstButtons[i].ServerAddress == GameSettings.GetServerAddress())
                    clSr.Entry = i;
            }

            return clSr;
        }

        private LinearLayout CreateLoginLayout()
        {
            LinearLayout clLyt = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, (int)(0.9f * m_clMasterTransform.Rect.Width), 0);

            m_clEbEMail = CreateEditBox(clLyt, Translations.GetString("IDS_EMAIL"), GameSettings.GetLoginEMailAddress());
            // The password box always starts empty; this screen stores only the password's hash.
            m_clEbPassword = CreateEditBox(clLyt, Translations.GetString("IDS_PASSWORD"), "");

            m_clCbRememberPassword = new CheckBox(m_sButtonFont, Translations.GetString("IDS_REMEMBER_PASSWORD"), 0.75f);
            m_clCbRememberPassword.SetCheckedTexture(Button.EVisualStates.VsInactive, TextureManager.GetCheckBoxTexture(true, Button.EVisualStates.VsInactive));
            m_clCbRememberPassword.SetCheckedTexture(Button.EVisualStates.VsActive, TextureManager.GetCheckBoxTexture(true, Button.EVisualStates.VsActive));
            m_clCbRememberPassword.SetUncheckedTexture(Button.EVisualStates.VsInactive, TextureManager.GetCheckBoxTexture(false, Button.EVisualStates.VsInactive));
            m_clCbRememberPassword.SetUncheckedTexture(Button.EVisualStates.VsActive, TextureManager.GetCheckBoxTexture(false, Button.EVisualStates.VsActive));
            m_clCbRememberPassword.FitSizeToContents();
            m_clCbRememberPassword.IsChecked = GameSettings.GetRememberPasswordEnabled();
            clLyt.AddCell(LinearLayout.CreateDefaultCell(m_clCbRememberPassword));

            TextButton clBtLogin = new TextButton();
            clBtLogin.Init(Translations.GetString("IDS_LOGIN"), m_sButtonFont, Color.White, m_clButtonColor, 20, BUTTONS_BOTTOM_OFFSET, 20, BUTTONS_BOTTOM_OFFSET, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
            clBtLogin.SetTexture(Button.EVisualStates.VsInactive, m_clButtonTextureInactive);
            clBtLogin.SetTexture(Button.EVisualStates.VsActive, m_clButtonTextureActive);
            clBtLogin.SetTexture(Button.EVisualStates.VsDisabled, m_clButtonTextureDisabled);
            clBtLogin.FitSizeToContents();
            clBtLogin.OnClick += OnLoginButtonClick;
            LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(clBtLogin);
            clCell.m_iBorderTop = BUTTON_SPACING;
            clCell.m_iBorderBottom = BUTTONS_BOTTOM_OFFSET;
            clLyt.AddCell(clCell);

            clLyt.FitHeightToContents();
            return clLyt;
        }

        private EditBox CreateEditBox(LinearLayout clLyt, string strLabel, string strText)
        {
            TextBox clTbLabel = new TextBox();
            clTbLabel.Init(strLabel, m_sTextFont, Color.Black, Color.Transparent, 0, BUTTON_SPACING, 0, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_LEFT, false);
            clTbLabel.FitSizeToContents();
            clLyt.AddCell(LinearLayout.CreateDefaultCell(clTbLabel));

            EditBox clEb = new EditBox();
            clEb.Init(strText, m_sTextFont, Color.Black, Color.White, BUTTON_SPACING, BUTTON_SPACING, BUTTON_SPACING, BUTTON_SPACING, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_LEFT, false);
            clEb.SetTexture(TextureManager.GetBackground());
            // Three quarters of the form's width, which is itself 90% of the panel's, and 30
            // pixels high.
            clEb.Rect = new Rectangle(0, 0, clLyt.Width * 3 / 4, 30);
            LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(clEb);
            clCell.m_bControlFillCell = false;
            clLyt.AddCell(clCell);

            return clEb;
        }

        private void OnRealmButtonClick(Button clSender)
        {
            // The realm comes from the selection's current entry rather than from the sender, and
            // the same index gives its number.
            m_clSelectedRealm = m_clSrRealms.GetEntryCtrl(m_clSrRealms.Entry) as RealmButton;
            if (m_clSelectedRealm == null)
                return;

            m_iSelectedRealmNumber = m_arRealmNumbers[m_clSrRealms.Entry];

            // ask for e-mail and password
            m_clLytMain.MakeCellVisible(m_clSrRealms, false);
            m_clLytMain.MakeCellVisible(m_clLytLogin, true);
            // Both layouts are recalculated because the visible cells changed.
            m_clLytMain.RecalcLayout();
            m_clLytLogin.RecalcLayout();
        }

        private void OnLoginButtonClick(Button clSender)
        {
            // The e-mail is trimmed, but the password is hashed exactly as typed.
            string strEMail = m_clEbEMail.Text.Trim();
            string strPasswordHash = Utilities.HashSHA1(m_clEbPassword.Text);

            // The RPC target must point at the chosen realm before the login call, and it is left
            // set when the login fails.
            ServerCall.RPC.ServerAddress = m_clSelectedRealm.ServerAddress;
            ServerCall.RPC.ServerID = m_clSelectedRealm.ServerID;

            ServerCall.UserInterface.login clLogin = new ServerCall.UserInterface.login(strEMail, strPasswordHash);
            if (clLogin.ConnectionTimeOut)
            {
                GameStates.StateManager.DisplayConnectionTimeoutMsgBox(false);
                return;
            }
            // A call also counts as failed when it returns no result or a result whose
            // IsValidDBCall is false. The error code then chooses between wrong password, unknown
            // user and a generic server error.
            if (clLogin.CallFailed || clLogin.result == null || !clLogin.result.IsValidDBCall())
            {
                if (clLogin.ErrorCode == (int)Enums.ErrorCodes.ERROR_CODE_LOGIN_WRONG_PASSWORD)
                    MessageBox.ShowMsgBox(this, Translations.GetString("IDS_WRONG_PASSWORD_MSG_BOX_TEXT"), Translations.GetString("IDS_WRONG_PASSWORD_MSG_BOX_CAPTION"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK);
                else if (clLogin.ErrorCode == (int)Enums.ErrorCodes.ERROR_CODE_LOGIN_NO_SUCH_USER)
                    MessageBox.ShowMsgBox(this, Translations.GetString("IDS_NO_SUCH_USER_MSG_BOX_TEXT"), Translations.GetString("IDS_LOGIN_ERROR"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK);
                else
                    GameStates.StateManager.DisplayServerCallErrorMsgBox(false);
                // Each error leaves the login form open for another try.
                return;
            }

            // remember the login for the quick start of the title screen
            bool bRememberPassword = m_clCbRememberPassword.IsChecked;
            GameSettings.SetServerAddress(m_clSelectedRealm.ServerAddress);
            GameSettings.SetServerID(m_clSelectedRealm.ServerID);
            GameSettings.SetServerName(m_clSelectedRealm.ServerName);
            GameSettings.SetServerNumber(m_iSelectedRealmNumber);
            GameSettings.SetLoginEMailAddress(strEMail);
            GameSettings.SetRememberPasswordEnabled(bRememberPassword);
            // Without the check box an empty hash is stored, which is what FacebookManager later
            // passes to facebook_connect.
            GameSettings.SetRememberedPasswordHash(bRememberPassword ? strPasswordHash : "");
            // Resets the Facebook quick start flag that FacebookManager sets after a Facebook
            // login.
            GameSettings.SetFacebookQuickstart(false);

            CUser.SFirstMobileLoginData sMobileLoginData;
            // The first-login bonus from the server is kept on CUser; FirstLoginBonusScreen shows
            // its payment amount and clears it when closed.
            sMobileLoginData.m_iPaymentAmount = clLogin.mobile_first_login.payment_amount;
            sMobileLoginData.m_iFrontGardenItemTypeID = clLogin.mobile_first_login.frontgarden_item_type_id;
            CUser.Instance.FirstMobileLoginData = sMobileLoginData;

            // Set only after a successful login, just before the world starts loading.
            ServerCall.RPC.ServerName = m_clSelectedRealm.ServerName;
            CUser.Instance.IsLoggedIn = true;
            GameStates.StateManager.RequestState(GameStates.States.LOADING_WORLD);
        }

        #endregion
        #region VARIABLES
        /// <summary>
        /// Used both as gaps and as paddings of the buttons, labels and edit boxes.
        /// </summary>
        private const int BUTTON_SPACING = 5;
        private const int BUTTONS_BOTTOM_OFFSET = 10;

        private FontID m_sButtonFont;
        private SlideSelection m_clSrRealms;
        /// <summary>
        /// Realm number of each entry of m_clSrRealms, by entry index.
        /// </summary>
        private int[] m_arRealmNumbers;

        private LinearLayout m_clLytLogin;
        private EditBox m_clEbEMail;
        private EditBox m_clEbPassword;
        private CheckBox m_clCbRememberPassword;

        /// <summary>
        /// Null until a realm button is clicked; the login button that uses it is only visible
        /// after that click.
        /// </summary>
        private RealmButton m_clSelectedRealm;
        private int m_iSelectedRealmNumber;
        #endregion
    }
}
