/*
 * Runs the game's title screen. It lays out a background and two buttons, asks for a language on
 * first start, checks the app version against a server chosen by language, and then lets the
 * player either log in at once with saved credentials or pick a server region and world. Every
 * child panel and message box created here reports its closing to OnClosePanel, and that is what
 * moves the flow on, for example from language selection to the version check. The
 * saved-credential login runs LoginThread on a worker task and passes its outcome through flag
 * fields that LoginThreadFinished reads on the UI context afterwards. The region and world dialogs
 * are built on background tasks behind a wait overlay, which is then closed through the activity's
 * UI thread.
 */
using System;
using System.Globalization;
using System.Text;
using Android.Views;
using Android.Util;
using Android.Views.InputMethods;
using BF_Graphic;
//using BF_Input;
using BF_GUI;
//using BF_Framework;
//using BF_GameObjects;
//using BF_AI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
//using Microsoft.Devices.Sensors;

using RPC = global::ServerCall.RPC;
using RealmInterface = global::ServerCall.RealmInterface;
using UserInterface = global::ServerCall.UserInterface;

namespace VellaVo
{
    // ***********************************************************
    class TitleScreen : FullScreenPanel
    {
        /// <summary>
        /// Full-screen background, sized to the master transform; its texture depends on the active
        /// language and is reloaded in TranslateControls.
        /// </summary>
        private Image m_clImgBackground;

        /// <summary>
        /// Starts the saved-credential login and is only enabled when IsFastLoginAvailable returns
        /// true. The fast-login info button does the same thing.
        /// </summary>
        private TextButton m_clBtContinue;
        private TextButton m_clWorldSelection;
        LinearLayout m_clLayoutButtons;
        /// <summary>
        /// Holds the open world selection dialog and is set back to null in OnClosePanel, so a
        /// non-null value means the dialog is open.
        /// </summary>
        private WorldSelectionScreen m_clWorldSelectionScreen;

        /// <summary>
        /// Wait overlay, or null when none is shown. OnKeyPress checks it to hold back the exit
        /// prompt while work is running.
        /// </summary>
        OverlayPleaseWait   m_clOverlayPleaseWait;
        SelectLanguageScreen m_clSelectLanguageScreen;
        SelectServerRegionScreen m_clSelectServerRegion;
 
        /// <summary>
        /// The three result flags are written by LoginThread on a worker task and read by
        /// LoginThreadFinished only after that task has completed.
        /// </summary>
        private bool m_bSuccessfulLogin;
        private bool m_bConnectionFailed;
        private bool m_bInvalidVersion;
        private MessageBox m_clInvalidVersionMsgBox;
        private MessageBox m_clConnectionFailedMsgBox;
        private MessageBox m_clLoginFailedMsgBox;
        private MessageBox m_clExitAppMsgBox;
        private MessageBox m_clAppUpdateMsgBox;

        /// <summary>
        /// Only created when a remembered password hash or the Facebook quickstart flag exists, so
        /// it may stay null.
        /// </summary>
        private FastLoginInfoButton m_clBtFastLoginInfo;
        /// <summary>
        /// Kept as a field so that LoginThreadFinished can read the login call's ErrorCode after
        /// the worker task ends.
        /// </summary>
        private UserInterface.login m_clLogin;

        // ***********************************************
        public TitleScreen(Microsoft.Xna.Framework.Content.ContentManager clContent, Panel clParent)
            : base(clContent, clParent)
        {
            // All login outcome flags start cleared until a login attempt sets them.
            m_bSuccessfulLogin      = false;
            m_bConnectionFailed     = false;
            m_bInvalidVersion       = false;
        }

        // ***********************************************
        public override void OnCreationFinished()
        {
            // Base initialisation runs first, so the controls from InitPanel exist before any
            // dialog is stacked on top.
            base.OnCreationFinished();

            // check if user must select a language       
            if (GameSettings.GetLanguage() == Translations.ELanguage.NUM_LANGUAGES)
            {
                // NUM_LANGUAGES serves as the "no language chosen yet" value. In that case the
                // version check waits until this dialog closes, because the language-selection
                // branch of OnClosePanel calls CheckVersion.
                m_clSelectLanguageScreen = new SelectLanguageScreen(GameStates.StateManager.m_clContent, this);
                m_clSelectLanguageScreen.OnClose += OnClosePanel;

                Rectangle clRect = new Rectangle(10, 10, 460, 300);
                m_clSelectLanguageScreen.Create(clRect);
            }
            else
                CheckVersion();
        }



        // ***********************************************
        protected override void InitPanel()
        {
            // Builds the background, the two-button horizontal layout and, when a quickstart is
            // remembered, the info button above it.
            base.InitPanel();

            // Shared by both buttons, so they are measured with the same font when fitted to their
            // text.
            FontID clBigFontID = new FontID(FontManager.EType.UFST_ARIAL2_20px_12px, 1.0f);

            // background image
            m_clImgBackground = new Image();
            m_clImgBackground.SetTexture(TextureManager.GetTitleScreenBackground(Translations.ActiveLanguage));
            m_clImgBackground.Rect = m_clMasterTransform.Rect;
            AddControl(m_clImgBackground, false);
            
            // The layout starts at the full panel size and is shrunk to its cells by
            // FitSizeToContents further down.
            m_clLayoutButtons = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, m_clMasterTransform.Rect.Width, m_clMasterTransform.Rect.Height);

            // Start game button
            m_clBtContinue = new TextButton();
            m_clBtContinue.Init(Translations.GetString("IDS_START_GAME"), clBigFontID, Color.White, Color.White, 15, 15, 15, 15, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
            m_clBtContinue.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
            m_clBtContinue.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
            m_clBtContinue.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));
            m_clBtContinue.FitSizeToContents();
            m_clBtContinue.OnClick += OnClickButton;
            // The Start button is disabled when server address, server ID or credentials are
            // missing, so the player has to go through world selection instead.
            m_clBtContinue.Enabled = IsFastLoginAvailable();
            LinearLayout.SCell sCell = LinearLayout.CreateDefaultCell(m_clBtContinue);
            m_clLayoutButtons.AddCell(sCell);

            // World select button
            m_clWorldSelection = new TextButton();
            m_clWorldSelection.Init(Translations.GetString("IDS_WORLD_SELECTION"), clBigFontID, Color.White, Color.White, 15, 15, 15, 15, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
            m_clWorldSelection.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
            m_clWorldSelection.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
            m_clWorldSelection.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));
            m_clWorldSelection.FitSizeToContents();
            m_clWorldSelection.OnClick += OnClickButton;
            sCell = LinearLayout.CreateDefaultCell(m_clWorldSelection);
            // Adds 10 pixels to the left of the second cell to separate the two buttons.
            sCell.m_iBorderLeft = 10;
            m_clLayoutButtons.AddCell(sCell);

            // The layout has to be fitted before it is aligned, because AlignInRect centres the
            // layout's current size.
            m_clLayoutButtons.FitSizeToContents();
            AddControl(m_clLayoutButtons, false);

            // position the buttons
            Rectangle clRect = m_clLayoutButtons.Rect;
            // Centres the button row in the panel with an offset argument of 106.
            // TranslateControls repeats this with the offset scaled by GUI.ScaleX.
            Graphic.AlignInRect(ref clRect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED, 106, 0);
            m_clLayoutButtons.Rect = clRect;

            // This condition does not check the saved server address or ID, unlike
            // IsFastLoginAvailable.
            if (GameSettings.GetRememberedPasswordHash().Length > 0 || GameSettings.IsFacebookQuickstart())
            {
                m_clBtFastLoginInfo = new FastLoginInfoButton();
                m_clBtFastLoginInfo.Init();
                // The second line of the info text shows the server name followed by either
                // "Facebook" or the remembered e-mail address.
                if (GameSettings.IsFacebookQuickstart())
                    m_clBtFastLoginInfo.Set(Translations.GetString("IDS_QUICKSTART"), GameSettings.GetServerName() + "\nFacebook");
                else
                    m_clBtFastLoginInfo.Set(Translations.GetString("IDS_QUICKSTART"), GameSettings.GetServerName() + "\n" + GameSettings.GetLoginEMailAddress());
                // Shares OnClickButton with the Start button, so a click on it also runs
                // FastLogin.
                m_clBtFastLoginInfo.OnClick += OnClickButton;
                m_clBtFastLoginInfo.FitSizeToContents();
                AddControl(m_clBtFastLoginInfo, false);

                Rectangle clInfoButtomRect = m_clBtFastLoginInfo.Rect;
                Graphic.AlignInRect(ref clInfoButtomRect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED, 0, 0);
                // Keeps the horizontal centring and places the info button 5 pixels above the top
                // edge of the Start button.
                clInfoButtomRect.Y = m_clBtContinue.Rect.Y - clInfoButtomRect.Height - 5;
                m_clBtFastLoginInfo.Rect = clInfoButtomRect;
            }
        }

        // ***********************************************
        public void OnClosePanel(ControlPanel clSender, ControlPanel.ECloseCode eCloseCode)
        {
            // Central close handler: it checks which child panel closed, clears that field and
            // continues the matching step of the flow.
            if (clSender == m_clWorldSelectionScreen)
            {
                // Cancelling world selection clears the shared server address so no half-chosen
                // server stays set.
                if (eCloseCode == ControlPanel.ECloseCode.CLOSE_CODE_CANCEL)
                    ServerCall.RPC.ServerAddress = "";
                m_clWorldSelectionScreen = null;
            }
            else if (clSender == m_clOverlayPleaseWait)
            {
                m_clOverlayPleaseWait = null;
            }
            else if (clSender == m_clSelectLanguageScreen)
            {
                // The change flag is read before the field is cleared, because the dialog is not
                // reachable through the field afterwards.
                bool bLanguageChanged = m_clSelectLanguageScreen.HasLanguageChanged;
                m_clSelectLanguageScreen = null;

                // must call SetLanguage, because in app settings are always overwritten (e.g. in quickstart with Facebook)
                GameSettings.SetLanguage(Translations.ActiveLanguage);

                // Only a changed language triggers retranslation of this panel, the loading screen
                // and the product names.
                if (bLanguageChanged)
                {
                    // if language has changed, the all texts in UI needs to be translated
                    ControlPanel.TranslateControls(this);
                    LoadingScreen.Instance.TranslateControls();

                    ProductManager.TranslateProductNames();
                }

                // after language selection we can check the version
                CheckVersion();
            }
            else if (clSender == m_clSelectServerRegion && eCloseCode == ControlPanel.ECloseCode.CLOSE_CODE_OK)
            {
                // The overlay is centred in the native resolution. The background task then builds
                // the world selection dialog, whose code closes the overlay again.
                m_clOverlayPleaseWait = new OverlayPleaseWait(GameStates.StateManager.m_clContent, this);
                m_clOverlayPleaseWait.OnClose += OnClosePanel;
                Rectangle clRect = new Rectangle(0, 0, 120, 120);
                Graphic.AlignInRect(ref clRect, new Rectangle(0, 0, GUI.NATIVE_RESOLUTION_X, GUI.NATIVE_RESOLUTION_Y), Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED, 0, 0);
                m_clOverlayPleaseWait.Create(clRect);
                // This branch only runs when the region dialog closed with OK. Any other close
                // code for it does nothing here.
                System.Threading.Tasks.Task.Factory.StartNew(CreateWorldSelectionScreen);
            }
            else if (m_clExitAppMsgBox == clSender)
            {
                // Cleared first so that OnKeyPress can open a new exit prompt later. Only YES
                // exits the app.
                m_clExitAppMsgBox = null;
                if (eCloseCode == ControlPanel.ECloseCode.CLOSE_CODE_YES)
                    MiramagiaGame.Instance.ExitApp();
            }
            else if (m_clAppUpdateMsgBox == clSender)
            {
                // Only YES opens the app's store entry. Otherwise the title screen stays usable.
                m_clAppUpdateMsgBox = null;
                if (eCloseCode == ControlPanel.ECloseCode.CLOSE_CODE_YES)
                    MiramagiaGame.Instance.OpenGooglePlayStoreAppEntry();
            }
        }

        // ***********************************************
        public override void OnKeyPress(object clSender, View.KeyEventArgs clArgs)
        {
            // Reacts only to the first Down event of the Back key. RepeatCount 0 means holding the
            // key does not raise further prompts.
            if (clArgs.Event.Action == KeyEventActions.Down && clArgs.Event.RepeatCount == 0 && clArgs.KeyCode == Keycode.Back)
            {
                // No exit prompt while a wait overlay is shown or while an exit prompt is already
                // open.
                if (m_clOverlayPleaseWait == null && m_clExitAppMsgBox == null)
                    m_clExitAppMsgBox = MessageBox.ShowMsgBox(this, Translations.GetString("IDS_EXIT_APP_MSG_BOX_TEXT"), Translations.GetString("IDS_EXIT_APP_MSG_BOX_CAPTION"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_YES_NO, OnClosePanel);
            }
        }
        
        // ***********************************************
        public override void TranslateControls()
        {
            // Each button's width is reset to 480 × GUI.ScaleX before FitSizeToContents runs on
            // the new text.
            base.TranslateControls();

            Rectangle clRect = m_clBtContinue.Rect;
            clRect.Width = (int)(480f * GUI.ScaleX);
            m_clBtContinue.Rect = clRect;
            m_clBtContinue.Text = Translations.GetString("IDS_START_GAME");
            m_clBtContinue.FitSizeToContents();

            clRect = m_clWorldSelection.Rect;
            clRect.Width = (int)(480f * GUI.ScaleX);
            m_clWorldSelection.Rect = clRect;
            m_clWorldSelection.Text = Translations.GetString("IDS_WORLD_SELECTION");
            m_clWorldSelection.FitSizeToContents();

            m_clLayoutButtons.FitSizeToContents();
            // Refits the row and recomputes cell positions, because the button widths can change
            // with the new language.
            m_clLayoutButtons.RecalcLayout();

            clRect = m_clLayoutButtons.Rect;
            // Scales the 106 offset and rounds it away from zero. For example, ScaleX 1.5 gives
            // 159 and ScaleX 1.25 gives 132.5, which rounds to 133.
            Graphic.AlignInRect(ref clRect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED, (int)Math.Round(106f * GUI.ScaleX, MidpointRounding.AwayFromZero), 0);
            m_clLayoutButtons.Rect = clRect;

            // The background texture depends on the language, so it is swapped here as well.
            m_clImgBackground.SetTexture(TextureManager.GetTitleScreenBackground(Translations.ActiveLanguage));

            LoadingScreen.Instance.TranslateControls();
        }

        // ***********************************************
        private bool IsFastLoginAvailable()
        {
            // E-mail quickstart needs all four saved values to be non-empty. For example, with
            // address, ID and e-mail saved but an empty hash, this is false.
            bool bEMailQuickstart = GameSettings.GetServerAddress() != "" && GameSettings.GetServerID() != "" && GameSettings.GetLoginEMailAddress() != "" && GameSettings.GetRememberedPasswordHash() != "";
            // Facebook quickstart needs only address and ID plus the saved flag; no e-mail or hash
            // is required.
            bool bFacebookQuickstart = GameSettings.GetServerAddress() != "" && GameSettings.GetServerID() != "" && GameSettings.IsFacebookQuickstart();

            return (bEMailQuickstart || bFacebookQuickstart);
        }
        
        // ***********************************************
        private void FastLogin()
        {
            // The Facebook path sets the server and hands the login to FacebookManager without a
            // wait overlay or worker task.
            if (GameSettings.IsFacebookQuickstart())
            {
                RPC.ServerAddress = GameSettings.GetServerAddress();
                RPC.ServerID = GameSettings.GetServerID();

                FacebookManager.Instance.Login(RPC.ServerAddress);
            }
            else
            {
                m_clOverlayPleaseWait = new OverlayPleaseWait(GameStates.StateManager.m_clContent, this);
                m_clOverlayPleaseWait.OnClose += OnClosePanel;
                // The overlay uses a fixed rectangle here rather than being centred with
                // AlignInRect as in the other places.
                m_clOverlayPleaseWait.Create(new Rectangle(180, 100, 120, 120));

                // LoginThread runs on a pool thread. LoginThreadFinished is scheduled on the
                // synchronization context captured here, so its UI work runs on the calling
                // thread.
                System.Threading.Tasks.Task.Factory.StartNew(LoginThread).ContinueWith(LoginThreadFinished, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        // ***********************************************
        private void LoginThread()
        {
            // Clears the version flag from any previous attempt. The server address and ID are set
            // before any request is built.
            m_bInvalidVersion = false;
            RPC.ServerAddress = GameSettings.GetServerAddress();
            RPC.ServerID = GameSettings.GetServerID();

            // The call's status fields are read immediately after construction, so building the
            // object performs the request.
            RealmInterface.get_realm_info clGetServerInfo = new RealmInterface.get_realm_info();
            if (clGetServerInfo.ConnectionTimeOut)
                m_bConnectionFailed = true;
            else if (clGetServerInfo.CallFailed)
            {
                // An update-required error stops the login with the version flag set. Any other
                // failure of this call counts as a connection failure.
                if (clGetServerInfo.ErrorCode == (int)Enums.ErrorCodes.ERROR_CODE_UPDATE_REQUIRED)
                {
                    m_bInvalidVersion = true;
                    return;
                }
                else
                {
                    m_bConnectionFailed = true;
                    return;
                }
            }

            // Logs in with the remembered e-mail and stored password hash, not a plain password.
            m_clLogin = new UserInterface.login(GameSettings.GetLoginEMailAddress(), GameSettings.GetRememberedPasswordHash());

            // A timeout on the login call overwrites the connection flag set by the realm-info
            // step.
            m_bConnectionFailed = m_clLogin.ConnectionTimeOut;

            if (!m_bConnectionFailed && !m_clLogin.CallFailed && m_clLogin.result != null)
            {
                // Success requires a returned result whose IsValidDBCall is true. Timeouts, failed
                // calls and null results leave the flag false.
                m_bSuccessfulLogin = m_clLogin.result.IsValidDBCall();
                if (m_bSuccessfulLogin)
                {
                    // Copies the payment amount and front-garden item type from the login reply
                    // into the user singleton's first-mobile-login data.
                    CUser.SFirstMobileLoginData sMobileLoginData;
                    sMobileLoginData.m_iPaymentAmount = m_clLogin.mobile_first_login.payment_amount;
                    sMobileLoginData.m_iFrontGardenItemTypeID = m_clLogin.mobile_first_login.frontgarden_item_type_id;
                    CUser.Instance.FirstMobileLoginData = sMobileLoginData;
                }
            }
            else
                m_bSuccessfulLogin = false;
        }

        // ***********************************************
        private void LoginThreadFinished(System.Threading.Tasks.Task clTask)
        {
            // Runs on the captured context after LoginThread. The overlay is closed and cleared
            // before any result message is shown.
            m_clOverlayPleaseWait.Close(ControlPanel.ECloseCode.CLOSE_CODE_OK);
            m_clOverlayPleaseWait = null;

            // Outcomes are checked in this order: invalid version, connection failure, success,
            // then the specific login error code.
            if (m_bInvalidVersion)
                m_clInvalidVersionMsgBox = MessageBox.ShowMsgBox(this, Translations.GetString("IDS_INVALID_VERSION_MSG_BOX_TEXT"), Translations.GetString("IDS_INVALID_VERSION_MSG_BOX_CAPTION"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
            else if (m_bConnectionFailed)
                m_clConnectionFailedMsgBox = MessageBox.ShowMsgBox(this, Translations.GetString("IDS_NO_CONNECTION_MSG_BOX_TEXT"), Translations.GetString("IDS_NO_CONNECTION_MSG_BOX_CAPTION"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
            else if (m_bSuccessfulLogin)
            {
                // On success, the saved server name is published, the user is marked as logged in,
                // and the game moves to the LOADING_WORLD state.
                RPC.ServerName = GameSettings.GetServerName();
                CUser.Instance.IsLoggedIn = true;
                GameStates.StateManager.GoToState(GameStates.States.LOADING_WORLD);
            }
            else
            {
                // Known login error codes each get their own message. Any other code falls through
                // to a generic message showing the last server-call error code.
                if (m_clLogin.ErrorCode == (int)Enums.ErrorCodes.ERROR_CODE_LOGIN_WRONG_PASSWORD)
                    m_clLoginFailedMsgBox = MessageBox.ShowMsgBox(this, Translations.GetString("IDS_WRONG_PASSWORD_MSG_BOX_TEXT"), Translations.GetString("IDS_WRONG_PASSWORD_MSG_BOX_CAPTION"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
                else if (m_clLogin.ErrorCode == (int)Enums.ErrorCodes.ERROR_CODE_LOGIN_NO_SUCH_USER)
                    m_clLoginFailedMsgBox = MessageBox.ShowMsgBox(this, Translations.GetString("IDS_NO_SUCH_USER_MSG_BOX_TEXT"), Translations.GetString("IDS_LOGIN_ERROR"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
                else if (m_clLogin.ErrorCode == (int)Enums.ErrorCodes.ERROR_CODE_LOGIN_ACCOUNT_IS_INACTIVE)
                    m_clLoginFailedMsgBox = MessageBox.ShowMsgBox(this, Translations.GetString("IDS_INACTIVE_ACCOUNT_MSG_BOX_TEXT"), Translations.GetString("IDS_INACTIVE_ACCOUNT_MSG_BOX_CAPTION"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
                else if (m_clLogin.ErrorCode == (int)Enums.ErrorCodes.ERROR_CODE_LOGIN_NO_AVATAR_YET)
                    m_clLoginFailedMsgBox = MessageBox.ShowMsgBox(this, Translations.GetString("IDS_NO_AVATAR_MSG_BOX_TEXT"), Translations.GetString("IDS_NO_AVATAR_MSG_BOX_CAPTION"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
                else
                    m_clLoginFailedMsgBox = MessageBox.ShowMsgBox(this, Translations.GetString("IDS_SERVER_CALL_ERROR_MSG_BOX_TEXT") + string.Format(" ({0}: {1})", Translations.GetString("IDS_ERROR"), ServerCall.MethodCall.LastErrorCode), Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
            }
        }

        // ***********************************************
        private void CreateSelectServerRegionDlg()
        {
            // Called on a background task from OnClickButton. Its close with OK leads on to world
            // selection in OnClosePanel.
            m_clSelectServerRegion = new SelectServerRegionScreen(GameStates.StateManager.m_clContent, this);
            m_clSelectServerRegion.OnClose += OnClosePanel;
            Rectangle clRect = new Rectangle(10, 10, 460, 300);
            m_clSelectServerRegion.Create(clRect);

            // Closes the overlay through the activity's UI thread, because this method runs on a
            // pool thread.
            Microsoft.Xna.Framework.Game.Activity.RunOnUiThread(() => m_clOverlayPleaseWait.Close(ControlPanel.ECloseCode.CLOSE_CODE_OK));
        }

        // ***********************************************
        private void OnClickButton(Button clSender)
        {
            // World selection first asks for a server region. The region dialog is built on a
            // background task behind a centred wait overlay.
            if (clSender == m_clWorldSelection)
            {
                m_clOverlayPleaseWait = new OverlayPleaseWait(GameStates.StateManager.m_clContent, this);
                m_clOverlayPleaseWait.OnClose += OnClosePanel;
                Rectangle clRect = new Rectangle(0, 0, 120, 120);
                Graphic.AlignInRect(ref clRect, new Rectangle(0, 0, GUI.NATIVE_RESOLUTION_X, GUI.NATIVE_RESOLUTION_Y), Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED, 0, 0);
                m_clOverlayPleaseWait.Create(clRect);
                System.Threading.Tasks.Task.Factory.StartNew(CreateSelectServerRegionDlg);
            }
            else if (clSender == m_clBtContinue || clSender == m_clBtFastLoginInfo)            
                FastLogin();            
        }

        // ***********************************************
        private void CreateWorldSelectionScreen()
        {
            // update translation for Regex culture, because user may change language in Settings tab 
            Translations.UpdateThreadCultureInfo();

            // Called on a background task after a region was confirmed in the region dialog.
            m_clWorldSelectionScreen = new WorldSelectionScreen(GameStates.StateManager.m_clContent, this);

            Rectangle clRect = new Rectangle(10, 10, 460, 300);
            m_clWorldSelectionScreen.Create(clRect);

            // The close handler is attached after Create, before the overlay is closed.
            m_clWorldSelectionScreen.OnClose += OnClosePanel;

            // As in CreateSelectServerRegionDlg, the overlay is closed from the UI thread.
            Microsoft.Xna.Framework.Game.Activity.RunOnUiThread(() => m_clOverlayPleaseWait.Close(ControlPanel.ECloseCode.CLOSE_CODE_OK));
        }

        // ***********************************************
        private void CheckVersion()
        {
            // Points the shared address at the version-check server for this one call and clears
            // it afterwards, so later calls set their own server.
            RPC.ServerAddress = GetVersionCheckServerURL();
            RealmInterface.get_current_version clGetServerInfo = new RealmInterface.get_current_version();
            RPC.ServerAddress = "";
            // A timeout shows the no-connection box. An update-required failure offers the store.
            // Other failures use the state manager's generic server error box.
            if (clGetServerInfo.ConnectionTimeOut)
                m_clConnectionFailedMsgBox = MessageBox.ShowMsgBox(this, Translations.GetString("IDS_NO_CONNECTION_MSG_BOX_TEXT"), Translations.GetString("IDS_NO_CONNECTION_MSG_BOX_CAPTION"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
            else if (clGetServerInfo.CallFailed)
            {
                if (clGetServerInfo.ErrorCode == (int)Enums.ErrorCodes.ERROR_CODE_UPDATE_REQUIRED)
                    m_clAppUpdateMsgBox = MessageBox.ShowMsgBox(this, Translations.GetString("IDS_UPDATE_NECESSARY_MSG_BOX_TEXT"), Translations.GetString("IDS_UPDATE_NECESSARY"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_YES_NO, OnClosePanel);
                else 
                    GameStates.StateManager.DisplayServerCallErrorMsgBox(false);
            }
            else
            {
                // Both versions are parsed with en-us number rules so a dot is always the decimal
                // separator. For example, server "1.21" and app "1.2" give 1.2 < 1.21, so an
                // update is offered.
                float fVersion = float.Parse(clGetServerInfo.result.value, CultureInfo.GetCultureInfo("en-us").NumberFormat);
                float fAppVersion = float.Parse(RPC.MobileVersion, CultureInfo.GetCultureInfo("en-us").NumberFormat);
                // A successful check with an app version that is not older shows nothing, and the
                // title screen stays as it is.
                if (fAppVersion < fVersion)                
                    m_clAppUpdateMsgBox = MessageBox.ShowMsgBox(this, Translations.GetString("IDS_UPDATE_AVAILABLE_MSG_BOX_TEXT"), Translations.GetString("IDS_UPDATE_AVAILABLE"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_YES_NO, OnClosePanel);
                
            }
        }

        // ***********************************************
        private string GetVersionCheckServerURL()
        {
            // Maps the active language to its version-check host. Languages not listed, including
            // NUM_LANGUAGES, fall back to the same host as GERMAN.
            switch (Translations.ActiveLanguage)            
            {
                case Translations.ELanguage.GERMAN:             return "http://s1.gameserver-de.example";
                case Translations.ELanguage.ENGLISH:            return "http://s1.gameserver-com.example";
                case Translations.ELanguage.FRENCH:             return "http://s1.gameserver-fr.example";
                case Translations.ELanguage.SPANISH:            return "http://s1.gameserver-es.example";
                case Translations.ELanguage.ITALIAN:            return "http://s1.gameserver-it.example";
                case Translations.ELanguage.DUTCH:              return "http://s1.gameserver-nl.example";
                case Translations.ELanguage.PORTUGESE:          return "http://s1.gameserver-pt.example";
                case Translations.ELanguage.BRAZILIAN_PORTUGESE:return "http://s1.gameserver-br.example";
                case Translations.ELanguage.RUSSIAN:            return "http://s1.gameserver-ru.example";
                case Translations.ELanguage.POLISH:             return "http://s1.gameserver-pl.example";
            }
            return "http://s1.gameserver-de.example";
        }
    }
}
