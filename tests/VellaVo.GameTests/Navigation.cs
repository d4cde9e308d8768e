using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Widget;
using BF_GUI;
using BF_Graphic;
using GameStates;
using AndroidHost;
using Microsoft.Xna.Framework.Input;
using Xunit.Sdk;

namespace VellaVo.GameTests
{
    // Ways through the game a test starts from: to the title screen and into the village overview, as a player goes.
    static partial class GameRun
    {
        public const string EMAIL = "player@vellavo.example", PASSWORD = "vellavo";

        // From any state to the title screen with no dialog open: boxes closed, the garden left, logged out in the options.
        public static void ToTitle()
        {
            // Each pass handles one step (a dialog, the garden, the overview). Eight passes is
            // enough for any of these chains, and the limit stops an unknown state from looping
            // forever.
            for (int i = 0; i < 8; i++)
            {
                // The state is read only once no switch is pending, so the switch below never acts
                // on a state that is about to be left.
                Settled();
                // An open dialog takes the touches, so it is closed first and the state is read
                // again on the next pass.
                if (CloseDialog())
                    continue;
                switch (StateManager.CurrentState)
                {
                    case States.TITLE_SCREEN:
                        return;
                    case States.WORK_MODE:
                        Key(Keys.Escape);
                        break;
                    case States.OVERVIEW_MODE:
                        // The overview is left only by logging out, which lands on the title
                        // screen.
                        LogOut();
                        break;
                }
            }
            throw new XunitException("the title screen was not reached");
        }

        // From any state into the village overview, top-most, its first popups closed: from the title with the quick start
        // when settings are stored, else through the server region, the realm and the e-mail/password login.
        public static void ToOverview()
        {
            for (int i = 0; i < 8; i++)
            {
                Settled();
                // With true, the holiday box is answered with "Finish holiday", which stays logged
                // in. Any other answer would lead back to the title.
                if (CloseDialog(true))
                    continue;
                switch (StateManager.CurrentState)
                {
                    case States.OVERVIEW_MODE:
                        return;
                    case States.WORK_MODE:
                        Key(Keys.Escape);
                        break;
                    case States.TITLE_SCREEN:
                        TitleScreen clTitle = (TitleScreen)OnGame(() => StateManager.GetDesktopPanel());
                        TextButton clBtStart = Field<TextButton>(clTitle, "m_clBtContinue");
                        // An enabled quick-start button means stored settings; without them the
                        // full login is played.
                        if (OnGame(() => clBtStart.Enabled))
                            Tap(clBtStart);
                        else
                            LogIn(EMAIL, PASSWORD);
                        // Either a state change or a box over the title ends the wait. A box while
                        // still on the title counts as a failed login, and its text is reported.
                        WaitFor(() => StateManager.CurrentState != States.TITLE_SCREEN || StateManager.GetTopMostPanel() is MessageBox, "the login");
                        if (OnGame(() => StateManager.GetTopMostPanel()) is MessageBox clBox && StateManager.CurrentState == States.TITLE_SCREEN)
                            throw new XunitException("the login failed: " + Field<string>(clBox, "m_strText"));
                        break;
                }
            }
            throw new XunitException("the overview was not reached");
        }

        // The overview's options: log out (Yes), and wait for the new title screen (its version check done).
        public static void LogOut()
        {
            OverlayOverviewMode clOverview = (OverlayOverviewMode)OnGame(() => StateManager.GetDesktopPanel());
            OptionsScreen clOptions = null;
            // The first two tries wait 5 seconds and swallow the timeout to retry. From the third
            // try on, the wait is 30 seconds and its timeout fails the test.
            for (int i = 0; clOptions == null; i++)
            {
                // a box that opened late (a notification) takes the tap: close it and tap again
                CloseDialog(true);
                TapEntry(Field<SlideSelection>(clOverview, "m_clSlideSelection"), Field<Control>(clOverview, "m_clBtOptions"));
                try
                {
                    clOptions = WaitForPanel<OptionsScreen>(i < 2 ? 5 : 30);
                }
                catch (XunitException) when (i < 2)
                {
                }
            }
            Tap(Field<TextButton>(clOptions, "m_clBtLogout"));
            // Logging out asks for confirmation first.
            Tap(Field<TextButton>(WaitForPanel<MessageBox>(), "m_clBtYes"));
            WaitForState(States.TITLE_SCREEN);
            // The new title screen must also finish loading before the caller taps on it.
            Settled();
        }

        // "World selection" on the title: the server region shown first (the stored or the OS one), its first realm, then the
        // e-mail and password typed, "Remember password" set and "Login" tapped. Leaves the game where the login took it.
        public static void LogIn(string strEMail, string strPassword, bool bRememberPassword = true)
        {
            TitleScreen clTitle = (TitleScreen)OnGame(() => StateManager.GetDesktopPanel());
            Tap(Field<TextButton>(clTitle, "m_clWorldSelection"));
            SelectServerRegionScreen clRegions = WaitForPanel<SelectServerRegionScreen>();
            SlideSelection clSrRegions = Field<SlideSelection>(clRegions, "m_clRegions");
            // Taps the entry that is centred, which is the region shown first.
            Tap(OnGame(() => clSrRegions.GetEntryCtrl(clSrRegions.Entry)));
            WorldSelectionScreen clWorlds = WaitForPanel<WorldSelectionScreen>();
            SlideSelection clSrRealms = Field<SlideSelection>(clWorlds, "m_clSrRealms");
            Tap(OnGame(() => clSrRealms.GetEntryCtrl(clSrRealms.Entry)));
            Settle();
            TypeText(Field<EditBox>(clWorlds, "m_clEbEMail"), strEMail);
            TypeText(Field<EditBox>(clWorlds, "m_clEbPassword"), strPassword);
            CheckBox clCbRemember = Field<CheckBox>(clWorlds, "m_clCbRememberPassword");
            // A tap toggles the box, so it is tapped only when its state differs from the one
            // wanted.
            if (OnGame(() => clCbRemember.IsChecked) != bRememberPassword)
                Tap(clCbRemember);
            string strLogin = OnGame(() => Translations.GetString("IDS_LOGIN"));
            // The layout holds several text buttons. "Login" is found by its translated text, so
            // this works in either game language.
            Tap(Controls(Field<Control>(clWorlds, "m_clLytLogin")).OfType<TextButton>().First(b => b.Text == strLogin));
        }

        // A tap on the edit box opens Android's input dialog: its text is deleted, the new one typed, and Enter is OK.
        public static void TypeText(EditBox clEditBox, string strText)
        {
            // The dialog shown before the tap is kept, so the wait sees a new dialog and not an
            // older one.
            AlertDialog clBefore = AlertDialog.LastShown;
            Tap(clEditBox);
            WaitFor(() => AlertDialog.LastShown != clBefore, "the input dialog");
            // Back and the characters are sent on the game thread, in the order a keyboard would
            // give them.
            OnGame(() =>
            {
                while (((EditText)((Android.Widget.LinearLayout)AlertDialog.LastShown.View).Children[0]).Text.Length > 0)
                    Host.OnKeyDown(MiramagiaGame.Instance.Window, Keys.Back);
                foreach (char c in strText)
                    Host.OnTextInput(MiramagiaGame.Instance.Window, c);
                Host.OnKeyDown(MiramagiaGame.Instance.Window, Keys.Enter);
            });
        }

        // Slides the entry into the middle of the carousel and taps it.
        public static void TapEntry(SlideSelection clSlide, Control clEntry)
        {
            // First throws when the control is not one of the carousel's entries.
            OnGame(() => clSlide.Entry = Enumerable.Range(0, clSlide.GetEntryCount()).First(i => clSlide.GetEntryCtrl(i) == clEntry));
            Settle();
            Tap(clEntry);
        }

        // Waits until a panel of type T is top-most and has finished opening (it takes touches only then).
        public static T WaitForPanel<T>(int iSeconds = 30) where T : Panel
        {
            T clPanel = null;
            // Only main-menu panels have an open animation to wait for. Any other panel counts as
            // soon as it is top-most.
            WaitFor(() => (clPanel = TopPanel() as T) != null && (!(clPanel is MainMenuPanel) || Field<bool>(clPanel, "m_bAnimOpenScreenFinished")), typeof(T).Name, iSeconds);
            return clPanel;
        }

        // The panel that takes the touches: the state's top-most one, or a box over the loading screen.
        public static Panel TopPanel()
        {
            // With no top-most panel in the state (while it loads), only a MessageBox on the
            // loading screen counts. Any other sub panel gives null.
            return StateManager.GetTopMostPanel() ?? LoadingScreen.Instance.GetTopMostSubPanel() as MessageBox;
        }

        // Waits until the current state has loaded (or shows a box over its loading screen) and no state switch is pending.
        public static void Settled()
        {
            // A requested state of -1 means no switch is pending. The splash screen never counts
            // as settled. The limit is 60 seconds.
            WaitFor(() => (int)typeof(StateManager).GetField("m_iRequestedState", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) == -1
                && StateManager.CurrentState != States.SPLASH_SCREEN
                && ((!Field<bool>(CurrentState(), "m_bLoadingData") && StateManager.GetDesktopPanel() != null && !Closing(StateManager.GetDesktopPanel()))
                    || LoadingScreen.Instance.GetTopMostSubPanel() is MessageBox),
                "the state " + StateManager.CurrentState + " to load", 60);
        }

        // A panel below is still closing (it takes the touches until it is gone).
        static bool Closing(Panel clPanel)
        {
            // Recurses through the whole sub-panel tree, so a closing panel at any depth counts.
            return Field<System.Collections.Generic.List<ControlPanel>>(clPanel, "m_lSubPanels").Any(p => p.IsClosing || Closing((Panel)p));
        }

        /// <summary>
        /// The current state's object, taken from the private state array at the index of the
        /// current States value.
        /// </summary>
        static object CurrentState()
        {
            return ((Array)typeof(StateManager).GetField("m_arrStates", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).GetValue((int)StateManager.CurrentState);
        }

        // Closes the top-most dialog as a player does (Back; OK on a box over the loading screen; "Finish holiday" on the
        // holiday box when bStay, which keeps the player logged in). False when no dialog is open.
        static bool CloseDialog(bool bStay = false)
        {
            Panel clTop = OnGame(TopPanel);
            // The desktop panel is the state's own screen, not a dialog.
            if (clTop == null || clTop == OnGame(() => StateManager.GetDesktopPanel()))
                return false;
            if (clTop is OverlayPleaseWait)
            {
                // The please-wait overlay cannot be dismissed, so it is waited out. The caller's
                // next pass then sees what follows it.
                WaitFor(() => TopPanel() != clTop, "the please-wait overlay to close", 60);
                return true;
            }
            // The dialog takes touches only once it has finished opening.
            WaitForPanel<Panel>();
            if (clTop is HolidayActiveMsgBox && bStay)
                Tap(Field<TextButton>(clTop, "m_clBtYes"));
            else if (OnGame(() => StateManager.GetTopMostPanel()) == null)
                Tap(Field<TextButton>(clTop, "m_clBtOk"));
            else
                Key(Keys.Escape);
            // The dialog must also have finished closing, since it takes the touches until then.
            WaitFor(() => TopPanel() != clTop && !clTop.IsClosing, "the dialog " + clTop.GetType().Name + " to close");
            return true;
        }
    }
}
