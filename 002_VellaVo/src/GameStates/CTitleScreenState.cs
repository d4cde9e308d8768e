/*
 * Runs the title screen. Start sets the loading flag and queues LoadData on a thread-pool worker,
 * which builds the title panel at the native GUI resolution and then clears the flag. Until then,
 * Update animates the shared loading screen and drawing falls back to it; afterwards, Update
 * drives the title panel with time and touch input. Size-change and key events are passed to the
 * title panel while it exists, and OnClosePanel drops it when it closes itself.
 */
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using GUI = BF_GUI.GUI;

using ServerCall;

namespace GameStates
{
    internal class CTitleScreenState : CBaseState
    {
        private VellaVo.LoadingScreen      m_clLoadingScreen;
        private VellaVo.TitleScreen        m_clTitleScreen;
        
        
        public override void Start()
        {
            m_clLoadingScreen = VellaVo.LoadingScreen.Instance;
            
            // Set before the worker is queued, so the first Update already sees loading in
            // progress and does not touch a half-built title screen.
            m_bLoadingData = true;
            ThreadPool.QueueUserWorkItem((o) =>
            {
                LoadData();
            });
        }

        public override void End()
        {
            
        }

        public override void Update(GameTime clGameTime)
        {
            if (!m_bLoadingData)
            {
                TouchCollection sTouchCollection = TouchPanel.GetState();
                
                if (m_clTitleScreen != null)
                {
                    // The title panel is timed with ElapsedRealTime, while the loading screen
                    // below uses ElapsedGameTime.
                    m_clTitleScreen.Update((float)clGameTime.ElapsedRealTime.TotalSeconds);
                    
                    // UpdateInput runs only when at least one touch is present.
                    if (sTouchCollection.Count > 0)
                    {
                        BF_GUI.Control clBlockingControl = null;
                        m_clTitleScreen.UpdateInput(sTouchCollection, ref clBlockingControl);
                        
                        if (clBlockingControl != null)
                        {
                            return;
                        }
                    }
                }
            }
            else
            {
                // Milliseconds is only the 0–999 millisecond part of the TimeSpan, so a 16.7 ms
                // frame gives 0.016 s.
                m_clLoadingScreen.Update((float)clGameTime.ElapsedGameTime.Milliseconds / 1000.0f);
            }
        }
        
        public override void DrawLoadingScreen(GameTime clGameTime)
        {
            m_clLoadingScreen.Render(StateManager.m_clSpriteBatch);
        }

        public override void DrawState(GameTime clGameTime)
        {
            // Falls back to the loading screen whenever the title screen is null, both during
            // loading and after it has closed.
            if (m_clTitleScreen != null)
            {
                m_clTitleScreen.Render(StateManager.m_clSpriteBatch);
            }
            else if (m_clLoadingScreen != null)
            {
                m_clLoadingScreen.Render(StateManager.m_clSpriteBatch);
            }
        }

        public override void LoadData()
        {
            m_bLoadingData = true;
            
            // create title screen
            m_clTitleScreen = new VellaVo.TitleScreen(StateManager.m_clContent, null);
            m_clTitleScreen.Create(new Rectangle(0, 0, GUI.NATIVE_RESOLUTION_X, GUI.NATIVE_RESOLUTION_Y));
            // Subscribing lets the panel's close release the reference held here.
            m_clTitleScreen.OnClose += OnClosePanel;
            
            m_bLoadingData = false;
        }
        
        public override void OnDecorViewSizeChanged(int iNewWidth, int iNewHeight)
        {
            if (m_clTitleScreen != null)
            {
                m_clTitleScreen.OnDecorViewSizeChanged(iNewWidth, iNewHeight);
            }
        }
        
        public override void OnKeyPress(object clSender, Android.Views.View.KeyEventArgs clArgs)
        {
            if (m_clTitleScreen != null)
            {
                m_clTitleScreen.OnKeyPress(clSender, clArgs);
            }
        }
        
        public void OnClosePanel(BF_GUI.ControlPanel clSender, BF_GUI.ControlPanel.ECloseCode eCloseCode)
        {
            // The object casts force a reference comparison, so only the panel created in LoadData
            // clears the field.
            if ((object)m_clTitleScreen == (object)clSender)
            {
                m_clTitleScreen = null;
            }
        }
        
        public override BF_GUI.Panel GetDesktopPanel()
        {
            // Null before loading finishes or after the title panel has closed.
            return m_clTitleScreen;
        }
    }
}
