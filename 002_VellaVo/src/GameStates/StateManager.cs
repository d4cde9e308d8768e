/*
 * Owns one instance of each game state in an array indexed by the States enum, and forwards the
 * frame loop, key input, resize and device-reset events to whichever state is current. It also
 * holds the graphics device, content manager and sprite batch that states read through its public
 * fields, so Init must run before any state is used. States switch through GoToState directly, or
 * through RequestState, which defers the switch to the start of the next Update. It also shows at
 * most one connection-timeout box and one server-call error box at a time, and can return to the
 * title screen when one of them is closed.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using ServerCall;

namespace GameStates
{
    static class StateManager
    {
        /// <summary>
        /// One slot per enum value below NUM_STATES; Init fills six of them.
        /// </summary>
        private static CBaseState[]     m_arrStates = new CBaseState[(int)States.NUM_STATES];
        /// <summary>
        /// The splash screen is the starting state, and Init starts it.
        /// </summary>
        private static States           m_eCurrentState = States.SPLASH_SCREEN;
        
        private static VellaVo.MessageBox      m_clConnectionTimeoutMsgBox;
        /// <summary>
        /// Whether closing the connection box should request the title screen; the server-call flag
        /// below does the same for its box.
        /// </summary>
        private static bool                             m_bGoBackToTitleScreenAfterConnectionTimeOutMsgBox = false;
        private static VellaVo.MessageBox      m_clServerCallErrorMsgBox;
        private static bool                             m_bGoBackToTitleScreenAfterServerCallErrorMsgBox = false;
        
        /// <summary>
        /// -1 means no pending switch; otherwise it holds a States value cast to int.
        /// </summary>
        private static int              m_iRequestedState = -1;
        
        /// <summary>
        /// Shared with the states, which read these fields directly, e.g. for content loading and
        /// drawing.
        /// </summary>
        public static GraphicsDevice    m_clGraphicsDevice          = null;
        public static ContentManager    m_clContent                 = null;
        public static SpriteBatch       m_clSpriteBatch             = null;
        
        public static States CurrentState
        {
            get
            {
                return m_eCurrentState;
            }
        }
        
        public static void Init(GraphicsDevice clGraphicsDevice, ContentManager clContentManager)
        {
            m_clGraphicsDevice = clGraphicsDevice;
            m_clContent = clContentManager;
            // One SpriteBatch, created here and shared by all states.
            m_clSpriteBatch = new SpriteBatch(m_clGraphicsDevice);
            
            m_arrStates[(int)States.SPLASH_SCREEN]                  = new CSplashScreenState();
            m_arrStates[(int)States.TITLE_SCREEN]                   = new CTitleScreenState();
            m_arrStates[(int)States.LOGIN]                          = new CLoginState();
            m_arrStates[(int)States.LOADING_WORLD]                  = new CLoadingWorldState();
            m_arrStates[(int)States.OVERVIEW_MODE]                  = new COverviewModeState();
            m_arrStates[(int)States.WORK_MODE]                      = new CWorkModeState();
            
            // Only the starting state's Start runs here; the other states start when they are
            // switched to.
            m_arrStates[(int)m_eCurrentState].Start();
        }
        
        public static void GoToState(States eState)
        {
            // A switch to the current state is ignored, e.g. TITLE_SCREEN to TITLE_SCREEN does
            // nothing, except on the splash screen, where GoToState(SPLASH_SCREEN) still ends and
            // restarts it.
            if (eState != m_eCurrentState || m_eCurrentState == States.SPLASH_SCREEN)
            {
                m_arrStates[(int)m_eCurrentState].End();
                m_eCurrentState = eState;
                // Collects after the old state's End and before the new state's Start, so objects
                // the old state released can be reclaimed before the new one loads.
                GC.Collect();
                m_arrStates[(int)eState].Start();
            }
        }
        
        public static void RequestState(States eState)
        {
            // Each call overwrites the pending value, so only the last request before the next
            // Update takes effect.
            m_iRequestedState = (int)eState;
        }
        
        public static void Update(GameTime clGameTime)
        {
            // Uses only the millisecond part of the elapsed TimeSpan, e.g. 16.7 ms gives 0.016 s.
            float   fElapsedTime = (float)clGameTime.ElapsedGameTime.Milliseconds / 1000.0f;
            
            // if a state switch was requested
            if (m_iRequestedState != -1)
            {
                // go to the new state
                GoToState((States)m_iRequestedState);
                // Cleared after GoToState has already run the new state's Start.
                m_iRequestedState = -1;
            }
            
            // if current state is WORK_MODE or OVERVIEW_MODE
            if (m_eCurrentState == States.WORK_MODE || m_eCurrentState == States.OVERVIEW_MODE)
            {
                // The server bridge is ticked only in these two modes.
                VellaVo.CommServerBridge.Update(fElapsedTime);
            }
            
            // Runs after any switch above, so a newly started state gets its first Update in the
            // same frame.
            m_arrStates[(int)m_eCurrentState].Update(clGameTime);
        }
        
        public static void Draw(GameTime clGameTime)
        {
            m_arrStates[(int)m_eCurrentState].Draw(clGameTime);
        }
        
        public static void RefreshCurrentState()
        {
            m_arrStates[(int)m_eCurrentState].Refresh();
        }
        
        public static BF_GUI.Panel GetDesktopPanel()
        {
            return m_arrStates[(int)m_eCurrentState].GetDesktopPanel();
        }
        
        public static BF_GUI.Panel GetTopMostPanel()
        {
            // Returns the desktop panel's top sub-panel if it has one, otherwise the desktop panel
            // itself, or null when the state has no desktop panel.
            BF_GUI.Panel    clDesktopPanel = m_arrStates[(int)m_eCurrentState].GetDesktopPanel();
            
            if (clDesktopPanel == null)
            {
                return null;
            }
            else
            {
                BF_GUI.Panel    clTopSubPanel = clDesktopPanel.GetTopMostSubPanel();
                
                if (clTopSubPanel != null)
                {
                    return clTopSubPanel;
                }
                else
                {
                return clDesktopPanel;
                }
            }
        }
        
        public static void OnDecorViewSizeChanged(int iNewWidth, int iNewHeight)
        {
            CBaseState  clState = m_arrStates[(int)m_eCurrentState];
            
            if (clState != null)
            {
                clState.OnDecorViewSizeChanged(iNewWidth, iNewHeight);
            }
        }
        
        public static void OnKeyPress(object clSender, Android.Views.View.KeyEventArgs clArgs)
        {
            // Key presses reach only the topmost panel, e.g. an open sub-panel rather than the
            // desktop panel under it.
            BF_GUI.Panel    clPanel = GetTopMostPanel();
            
            if (clPanel != null)
            {
                clPanel.OnKeyPress(clSender, clArgs);
            }
        }
        
        public static void OnDeviceReset()
        {
            m_clSpriteBatch.OnDeviceReset();
        }
        
        public static void DisplayConnectionTimeoutMsgBox(bool bGoBackToTitleScreen = false)
        {
            // The flag is updated even when a box is already open, so the most recent call decides
            // whether closing it returns to the title screen.
            m_bGoBackToTitleScreenAfterConnectionTimeOutMsgBox = bGoBackToTitleScreen;
            
            // Repeat calls while the box is open do not stack a second box.
            if (m_clConnectionTimeoutMsgBox == null)
            {
                // The box opens over the topmost panel and reports its close to OnClosePanel,
                // which clears this field.
                m_clConnectionTimeoutMsgBox = VellaVo.MessageBox.ShowMsgBox(StateManager.GetTopMostPanel(), VellaVo.Translations.GetString("IDS_NO_CONNECTION_MSG_BOX_TEXT"), VellaVo.Translations.GetString("IDS_NO_CONNECTION_MSG_BOX_CAPTION"), VellaVo.MessageBox.EType.TYPE_INFO, VellaVo.MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
            }
        }
        
        public static void DisplayServerCallErrorMsgBox(bool bGoBackToTitleScreen = false)
        {
            // Set before the error code is checked, including for branches that show no
            // server-call box.
            m_bGoBackToTitleScreenAfterServerCallErrorMsgBox = bGoBackToTitleScreen;
            
            // A not-logged-in error adds a notification and shows no message box.
            if (MethodCall.LastErrorCode == (int)VellaVo.Enums.ErrorCodes.ERROR_CODE_USER_IS_NOT_LOGGED_IN)
            {
                VellaVo.NotificationManager.AddNotification(new VellaVo.NotLoggedInNotification());
            }
            else if (MethodCall.LastErrorCode == (int)VellaVo.Enums.ErrorCodes.ERROR_CODE_RESOURCE_CAPACITY_LIMIT_REACHED)
            {
                if (m_clServerCallErrorMsgBox == null)
                {
                    m_clServerCallErrorMsgBox = VellaVo.MessageBox.ShowMsgBox(StateManager.GetTopMostPanel(), VellaVo.Translations.GetString("IDS_RESOURCE_CAPACITY_LIMIT_REACHED_MSG_BOX_TEXT"), VellaVo.Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), VellaVo.MessageBox.EType.TYPE_INFO, VellaVo.MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
                }
            }
            else if (MethodCall.LastErrorCode == (int)VellaVo.Enums.ErrorCodes.ERROR_CODE_CLIENT_TOO_OLD)
            {
                // Client-too-old reuses the connection box and its return-to-title flag.
                m_bGoBackToTitleScreenAfterConnectionTimeOutMsgBox = bGoBackToTitleScreen;
                
                if (m_clConnectionTimeoutMsgBox == null)
                {
                    m_clConnectionTimeoutMsgBox = VellaVo.MessageBox.ShowMsgBox(StateManager.GetTopMostPanel(), VellaVo.Translations.GetString("IDS_NO_CONNECTION_MSG_BOX_TEXT"), VellaVo.Translations.GetString("IDS_NO_CONNECTION_MSG_BOX_CAPTION"), VellaVo.MessageBox.EType.TYPE_INFO, VellaVo.MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
                }
            }
            else if (MethodCall.LastErrorCode == (int)VellaVo.Enums.ErrorCodes.ERROR_CODE_NOT_ENOUGH_RESOURCES)
            {
                if (m_clServerCallErrorMsgBox == null)
                {
                    String  strResourceList = "";
                    
                    // show spell cost message
                    ServerCall.AcademyInterface.get_user_spells.SpellData   clSpellData = VellaVo.CUser.Instance[VellaVo.CUser.Instance.SelectedSpell];
                    
                    if (clSpellData != null)
                    {
                        // The break leaves only the first cost entry in the list, e.g. a cost of
                        // 1500 for item key k adds a newline, item k's name and ": 1,500".
                        foreach (KeyValuePair<Int32, Int32> clCost in clSpellData.cast_cost)
                        {
                            strResourceList += "\n" + VellaVo.Translations.GetString("IDS_ITEM_" + clCost.Key) + ": " + clCost.Value.ToString("n0", VellaVo.Translations.Culture);
                            break;
                        }
                    }
                    else if (VellaVo.CUser.Instance.SelectedSpell == VellaVo.Enums.SpellTypes.SPELL_DUNG_FIELD)
                    {
                        strResourceList = VellaVo.Translations.GetString("IDS_ITEM_76");
                    }
                    else if (VellaVo.CUser.Instance.SelectedSpell == VellaVo.Enums.SpellTypes.SPELL_DUNG_FIELD_XXL)
                    {
                        strResourceList = VellaVo.Translations.GetString("IDS_ITEM_77");
                    }
                    
                    m_clServerCallErrorMsgBox = VellaVo.MessageBox.ShowMsgBox(StateManager.GetTopMostPanel(), VellaVo.Translations.GetString("IDS_NOT_ENOUGH_RESOURCES_MSG_BOX_TEXT") + "\n" + strResourceList, VellaVo.Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), VellaVo.MessageBox.EType.TYPE_INFO, VellaVo.MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
                }
            }
            else if (MethodCall.LastErrorCode == (int)VellaVo.Enums.ErrorCodes.ERROR_CODE_NO_FREE_BUILDING_SLOTS)
            {
                if (m_clServerCallErrorMsgBox == null)
                {
                    m_clServerCallErrorMsgBox = VellaVo.MessageBox.ShowMsgBox(StateManager.GetTopMostPanel(), VellaVo.Translations.GetString("IDS_NO_FREE_BUILDING_SLOTS_ERROR_MSG_BOX_TEXT"), VellaVo.Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), VellaVo.MessageBox.EType.TYPE_INFO, VellaVo.MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
                }
            }
            else if (MethodCall.LastErrorCode == (int)VellaVo.Enums.ErrorCodes.ERROR_CODE_FB_LOGIN_NO_SUCH_USER)
            {
                if (m_clServerCallErrorMsgBox == null)
                {
                    m_clServerCallErrorMsgBox = VellaVo.MessageBox.ShowMsgBox(StateManager.GetTopMostPanel(), VellaVo.Translations.GetString("IDS_FB_LOGIN_NO_SUCH_USER_ERROR_MSG_BOX_TEXT"), VellaVo.Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), VellaVo.MessageBox.EType.TYPE_INFO, VellaVo.MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
                }
            }
            else
            {
                if (m_clServerCallErrorMsgBox == null)
                {
                    // Any other code shows the generic text with the code appended, e.g. code 42
                    // adds " (" + the IDS_ERROR text + ": 42)".
                    m_clServerCallErrorMsgBox = VellaVo.MessageBox.ShowMsgBox(StateManager.GetTopMostPanel(), VellaVo.Translations.GetString("IDS_SERVER_CALL_ERROR_MSG_BOX_TEXT") + String.Format(" ({0}: {1})", VellaVo.Translations.GetString("IDS_ERROR"), MethodCall.LastErrorCode), VellaVo.Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), VellaVo.MessageBox.EType.TYPE_INFO, VellaVo.MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
                }
            }
        }
        
        public static void OnClosePanel(BF_GUI.ControlPanel clSender, BF_GUI.ControlPanel.ECloseCode eCloseCode)
        {
            // Compares by reference to tell which box closed; clearing the field lets a new box of
            // that kind open later.
            if ((object)m_clConnectionTimeoutMsgBox == (object)clSender)
            {
                m_clConnectionTimeoutMsgBox = null;
                
                if (m_bGoBackToTitleScreenAfterConnectionTimeOutMsgBox)
                {
                    m_bGoBackToTitleScreenAfterConnectionTimeOutMsgBox = false;
                    // Requested rather than switched here, so the switch happens at the next
                    // Update instead of inside the close callback.
                    RequestState(States.TITLE_SCREEN);
                }
            }
            else if ((object)m_clServerCallErrorMsgBox == (object)clSender)
            {
                m_clServerCallErrorMsgBox = null;
                
                if (m_bGoBackToTitleScreenAfterServerCallErrorMsgBox)
                {
                    m_bGoBackToTitleScreenAfterServerCallErrorMsgBox = false;
                    RequestState(States.TITLE_SCREEN);
                }
            }
        }
    }
}
