/*
 * Shows a splash image stretched over the full viewport for at least five seconds, while a
 * thread-pool worker preloads several textures into the shared ContentManager. Start loads the
 * image and queues the worker; each Update adds the frame time and moves to the title screen once
 * five seconds have passed and m_bLoadingData is false.
 */
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStates
{
    internal class CSplashScreenState : CBaseState
    {
        private Texture2D   m_clSplashScreenTexture;
        private Rectangle   m_sSplashScreenDstRect;
        private float       m_fTime;
        
        public override void Start()
        {
            m_fTime = 0.0f;
            m_clSplashScreenTexture = StateManager.m_clContent.Load<Texture2D>("backgrounds/splashscreen");
            // The destination is the whole viewport, so the image is stretched to the screen size.
            m_sSplashScreenDstRect = new Rectangle(0, 0, StateManager.m_clGraphicsDevice.Viewport.Width, StateManager.m_clGraphicsDevice.Viewport.Height);
            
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
            // Seconds since Start, which resets this to zero.
            m_fTime += (float)clGameTime.ElapsedGameTime.TotalSeconds;
            
            // Both conditions must hold: at 5.2 s with loading still running, the state keeps
            // waiting.
            if (m_fTime > 5.0f && !m_bLoadingData)
            {
                StateManager.GoToState(States.TITLE_SCREEN);
            }
        }
        
        public override void DrawLoadingScreen(GameTime clGameTime)
        {
            StateManager.m_clSpriteBatch.Begin();
            
            // Same drawing as DrawState, so the splash looks the same whichever draw path runs.
            StateManager.m_clSpriteBatch.Draw(m_clSplashScreenTexture, m_sSplashScreenDstRect, Color.White);
            
            StateManager.m_clSpriteBatch.End();
        }

        public override void DrawState(GameTime clGameTime)
        {
            StateManager.m_clSpriteBatch.Begin();
            
            StateManager.m_clSpriteBatch.Draw(m_clSplashScreenTexture, m_sSplashScreenDstRect, Color.White);

            StateManager.m_clSpriteBatch.End();
        }

        public override void LoadData()
        {
            // The loaded textures are not kept here; loading them through the shared
            // ContentManager caches them, so a later Load of the same asset name returns the
            // cached asset.
            m_bLoadingData = true;

            StateManager.m_clContent.Load<Texture2D>("screens/wheeloffortune");
            StateManager.m_clContent.Load<Texture2D>("screens/wheeloffortune_wheel");
            StateManager.m_clContent.Load<Texture2D>("icons/weekly_win");
            
            m_bLoadingData = false;
        }
    }
}
