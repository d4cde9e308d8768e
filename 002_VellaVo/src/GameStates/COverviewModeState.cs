/*
 * Overview mode state. Start shows the loading screen and queues LoadData, which refreshes the
 * common user data from the server and then builds the overview overlay. After success the overlay
 * is updated, takes touches and is drawn each frame; after failure the state stays in loading mode
 * and shows a no-connection message box over the loading screen, and closing it requests the title
 * screen. Notifications are processed only after loading, and not in frames where a control of the
 * overlay was hit.
 */
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

using BF_GUI;

namespace GameStates
{
    internal class COverviewModeState : CBaseState
    {
        private VellaVo.LoadingScreen          m_clLoadingScreen;
        private VellaVo.OverlayOverviewMode    m_clOverlay;

        private bool                           m_bLoadingOverviewFailed;
        private VellaVo.MessageBox             m_clLoadingOverviewFailedMsgBox;

        public override void Start()
        {
            // All per-run fields are reset, so a state that is entered again starts without the
            // box or overlay of an earlier run.
            m_bLoadingOverviewFailed = false;
            m_clLoadingOverviewFailedMsgBox = null;
            m_clOverlay = null;

            m_clLoadingScreen   = VellaVo.LoadingScreen.Instance;

            m_bLoadingData      = true;
            // The flag is set before queueing, so the first frames draw and update the loading
            // screen.
            ThreadPool.QueueUserWorkItem( s => LoadData() );
        }

        public override void End()
        {
            // a later Start builds a new overlay: the old one must not be taken for it meanwhile
            m_clOverlay = null;
        }

        public override void Update(GameTime clGameTime)
        {
            if (!m_bLoadingData)
            {
                if (null != m_clOverlay)
                {
                    // This uses ElapsedRealTime.TotalSeconds, while the loading screen and
                    // notifications use the millisecond part of ElapsedGameTime.
                    m_clOverlay.Update((float)clGameTime.ElapsedRealTime.TotalSeconds);

                    TouchCollection sTouchColl = TouchPanel.GetState();
                    if (sTouchColl.Count > 0)
                    {
                        Control clObj = null;
                        m_clOverlay.UpdateInput(sTouchColl, ref clObj);

                        // A hit control ends the frame here, so notifications wait for a frame
                        // without a hit.
                        if (null != clObj)
                        {
                            return;
                        }
                    }
                }

                VellaVo.NotificationManager.ProcessNotifications(clGameTime.ElapsedGameTime.Milliseconds / 1000.0f);
            }
            else
            {
                // The null check opens the box only once; OnClosePanel clears it again when it
                // closes.
                if (m_bLoadingOverviewFailed && null == m_clLoadingOverviewFailedMsgBox)
                {
                    m_clLoadingOverviewFailedMsgBox = VellaVo.MessageBox.ShowMsgBox(m_clLoadingScreen,
                        VellaVo.Translations.GetString("IDS_NO_CONNECTION_MSG_BOX_TEXT"),
                        VellaVo.Translations.GetString("IDS_NO_CONNECTION_MSG_BOX_CAPTION"),
                        VellaVo.MessageBox.EType.TYPE_INFO,
                        VellaVo.MessageBox.EButtons.BUTTONS_OK,
                        OnClosePanel);
                }

                // The loading screen keeps animating behind the message box.
                m_clLoadingScreen.Update(clGameTime.ElapsedGameTime.Milliseconds / 1000.0f);

                TouchCollection sTouchColl = TouchPanel.GetState();
                // While loading, only the message box takes touches; the hit control is not used
                // further.
                if (sTouchColl.Count > 0 && null != m_clLoadingOverviewFailedMsgBox)
                {
                    Control clObj = null;
                    m_clLoadingOverviewFailedMsgBox.UpdateInput(sTouchColl, ref clObj);
                }
            }
        }

        public override void DrawLoadingScreen(GameTime clGameTime)
        {
            m_clLoadingScreen.Render(StateManager.m_clSpriteBatch);
        }

        public override void DrawState(GameTime clGameTime)
        {
            // With no overlay yet, the loading screen is drawn instead.
            if (null != m_clOverlay)
            {
                m_clOverlay.Render(StateManager.m_clSpriteBatch);
            }
            else
            {
                // the loading-world thread makes this the current state before its Start has run (StateManager.GoToState)
                if (null != m_clLoadingScreen)
                {
                    m_clLoadingScreen.Render(StateManager.m_clSpriteBatch);
                }
            }
        }

        public override void LoadData()
        {
            m_bLoadingData = true;
            VellaVo.Translations.UpdateThreadCultureInfo();

            // When this returns false, m_bLoadingData stays true, so Update keeps taking the
            // failure path.
            if (VellaVo.CUser.Instance.UpdateCommonDataFromServer())
            {
                // the overlay is the desktop panel while it is built: the boxes of its first server calls
                // (StateManager.Display...MsgBox) open over it; Update draws and moves it only once it is built
                m_clOverlay = new VellaVo.OverlayOverviewMode(StateManager.m_clContent, null);
                // The overlay is laid out at the native resolution.
                m_clOverlay.Create(new Rectangle(0, 0, GUI.NATIVE_RESOLUTION_X, GUI.NATIVE_RESOLUTION_Y));

                m_bLoadingData = false;

                VellaVo.SoundManager.PlaySound("screen_open");
            }
            else
            {
                // Read by Update on the game thread, which then opens the message box.
                m_bLoadingOverviewFailed = true;
            }
        }

        /// <summary>
        /// Header and footer are updated only once the overlay exists; before that Refresh does
        /// nothing.
        /// </summary>
        public override void Refresh()
        {
            if (null != m_clOverlay)
            {
                m_clOverlay.UpdateHeader();
                m_clOverlay.UpdateFooter();
            }
        }

        public override Panel GetDesktopPanel()
        {
            return m_clOverlay;
        }

        private void OnClosePanel(ControlPanel clSender, ControlPanel.ECloseCode eCloseCode)
        {
            // Only the close of the failure box is handled here, and it leaves this state for the
            // title screen.
            if (clSender == m_clLoadingOverviewFailedMsgBox)
            {
                m_clLoadingOverviewFailedMsgBox = null;

                StateManager.RequestState(States.TITLE_SCREEN);
            }
        }
    }
}
