/*
 * Base of the game states. Derived states set m_bLoadingData while LoadData runs, and Draw picks
 * DrawLoadingScreen while the flag is set and DrawState otherwise. Refresh, GetDesktopPanel,
 * OnDecorViewSizeChanged and OnKeyPress are optional hooks that do nothing by default.
 */
using Microsoft.Xna.Framework;

namespace GameStates
{
    internal abstract class CBaseState
    {
        // written by LoadData on a ThreadPool thread, read by Update/Draw on the game thread
        protected volatile bool     m_bLoadingData = false;
        
        public abstract void Start();
        
        public abstract void End();
        
        public abstract void Update(GameTime clGameTime);
        
        public abstract void DrawLoadingScreen(GameTime clGameTime);
        
        public abstract void DrawState(GameTime clGameTime);
        
        public abstract void LoadData();
        
        /// <summary>
        /// The flag is read once per call, so a frame draws either the loading screen or the state,
        /// never both.
        /// </summary>
        public void Draw(GameTime clGameTime)
        {
            if (m_bLoadingData)
            {
                DrawLoadingScreen(clGameTime);
            }
            else
            {
                DrawState(clGameTime);
            }
        }
        
        public virtual void Refresh()
        {
            
        }
        
        /// <summary>
        /// Null means the state has no desktop panel; COverviewModeState returns its overlay.
        /// </summary>
        public virtual BF_GUI.Panel GetDesktopPanel()
        {
            return null;
        }
        
        public virtual void OnDecorViewSizeChanged(int iNewWidth, int iNewHeight)
        {
            
        }
        
        public virtual void OnKeyPress(object clSender, Android.Views.View.KeyEventArgs clArgs)
        {
            
        }
    }
}
