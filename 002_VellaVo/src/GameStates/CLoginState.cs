/*
 * Login screen state that loads a background for the active language on a worker thread and then
 * draws it stretched over the whole viewport. Start sets the loading flag before queueing
 * LoadData, and LoadData clears it once the texture is in place, so DrawState only runs with a
 * loaded texture.
 */
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStates
{
    internal class CLoginState : CBaseState
    {
        private VellaVo.LoadingScreen      m_clLoadingScreen;
        private Texture2D                  m_clBackgroundTexture;
        private Rectangle                  m_sBackgroundDstRect;
        
        public override void Start()
        {
            m_clLoadingScreen = VellaVo.LoadingScreen.Instance;
            m_sBackgroundDstRect = new Rectangle(0, 0, StateManager.m_clGraphicsDevice.Viewport.Width, StateManager.m_clGraphicsDevice.Viewport.Height);
            
            // Set here as well as in LoadData, so Draw cannot reach DrawState with a null texture
            // before the worker has started.
            m_bLoadingData = true;
            ThreadPool.QueueUserWorkItem((o) =>
            {
                LoadData();
            });
        }

        public override void End()
        {
            m_clBackgroundTexture = null;
        }

        public override void Update(GameTime clGameTime)
        {
            if (m_bLoadingData)
            {
                // Milliseconds is only the millisecond part of the elapsed time, turned into
                // seconds; e.g. 16 ms gives 0.016.
                m_clLoadingScreen.Update((float)clGameTime.ElapsedGameTime.Milliseconds / 1000.0f);
            }
        }
        
        public override void DrawLoadingScreen(GameTime clGameTime)
        {
            m_clLoadingScreen.Render(StateManager.m_clSpriteBatch);
        }

        public override void DrawState(GameTime clGameTime)
        {
            StateManager.m_clSpriteBatch.Begin();
            
            // The texture is scaled to the destination rectangle set in Start, i.e. the viewport
            // size at that moment.
            StateManager.m_clSpriteBatch.Draw(m_clBackgroundTexture, m_sBackgroundDstRect, Color.White);
            
            StateManager.m_clSpriteBatch.End();
        }

        public override void LoadData()
        {
            m_bLoadingData = true;
            
            // Only the first texture of the background set is used.
            m_clBackgroundTexture = VellaVo.TextureManager.GetLoginScreenBackground(VellaVo.Translations.ActiveLanguage).m_clTextures[0];
            
            m_bLoadingData = false;
        }
    }
}
