/*
 * Shows a frame-based texture animation as a GUI control by wrapping a TextureAnimation and
 * passing calls through to it. Setting the rect or location updates both the control and the
 * animation, and Init copies the animation's resulting rect back into the control. Each Render
 * multiplies the control's tint by the inherited blend color before drawing. When the wrapped
 * animation finishes, its notification is raised again as this control's own event.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BF_Graphic;

namespace BF_GUI
{
	class ImageAnimation : Control
	{
        public delegate void OnFinishedEvent(ImageAnimation clSender);
        /// <summary>
        /// Raised from OnFinishedCB with this control as the sender, not the wrapped
        /// TextureAnimation.
        /// </summary>
        public event OnFinishedEvent OnFinished;

        protected Color m_sColor;
        protected TextureAnimation m_clAnimation;

        #region Public Methods ///////////////////////////////////////////////////////////////

        public ImageAnimation()
        {
            // White leaves the inherited blend color unchanged when the two are multiplied in
            // Render.
            m_sColor = Color.White;
            m_clAnimation = new TextureAnimation();
            // Subscribing in the constructor ensures every finish of the wrapped animation reaches
            // OnFinished.
            m_clAnimation.OnFinished += OnFinishedCB;
        } 

        #endregion

        #region Public Properties ////////////////////////////////////////////////////////////

        public override Rectangle Rect
        {
            get
            {
                return base.Rect;
            }
            set
            {
                base.Rect = value;
                // Updating both keeps the control's bounds and the drawn frames together; setting
                // only the base would leave the animation drawing at the old rect.
                m_clAnimation.Rect = value;
            }
        }

        public override Point Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
                m_clAnimation.Location = value;
            }
        }

        public Color Color
        {
            get { return m_sColor; }
            set { m_sColor = value; }
        }

        public Point Origin
        {
            get { return m_clAnimation.Origin; }
            set { m_clAnimation.Origin = value; }
        }

        #endregion


        #region Public Methods ///////////////////////////////////////////////////////////////

        public void Init(Texture2D texture,
            Rectangle textureRect,
            int iFrameWidth, int iFrameHeight,
            int iFrameStart, int iFrameEnd,
            int iFPS,
            TextureAnimation.EType eType,
            float fDuration = -1)
        {
            m_clAnimation.Init(texture, textureRect, iFrameWidth, iFrameHeight,
                iFrameStart, iFrameEnd, iFPS, eType, fDuration);
            // Writes to base.Rect rather than Rect so the animation's own rect is not pushed back
            // into it.
            base.Rect = m_clAnimation.Rect;

        }

        public void Init(Rectangle sRect, Texture2D texture,
            Rectangle textureRect,
            int iFrameWidth, int iFrameHeight,
            int iFrameStart, int iFrameEnd,
            int iFPS,
            TextureAnimation.EType eType,
            float fDuration = -1)
        {
            m_clAnimation.Init(sRect, texture, textureRect, iFrameWidth, iFrameHeight,
                iFrameStart, iFrameEnd, iFPS, eType, fDuration);
            // The control takes the rect the animation holds after Init, not sRect directly.
            base.Rect = m_clAnimation.Rect;
        }

        public void OnFinishedCB(TextureAnimation clAnimation)
        {
            // If nothing has subscribed, the finish is ignored.
            if (OnFinished != null) OnFinished(this); 
        }

        public void Start()
        {
            m_clAnimation.Start();
        }

        public void Start(int iFrame)
        {
            m_clAnimation.Start(iFrame);
        }

        public void Start(int iFrameStart, int iFrameEnd)
        {
            m_clAnimation.Start(iFrameStart, iFrameEnd);
        }

        public void Stop()
        {
            m_clAnimation.Stop();
        }

        public void Resume()
        {
            m_clAnimation.Resume();
        }

        public override void Update(float fElapsedTime)
        {
            base.Update(fElapsedTime);
            m_clAnimation.Update(fElapsedTime);
        }

        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);

        	// base.Render has already run, so only the animation's own drawing is skipped.
        	if(IsOutsideScissorRect())
                return;

            if (Visible)
            {
                // Blend current color with color inherited
                Color sColor = new Color(m_sColor.ToVector4() * sBlendColor.ToVector4());
                // The color is set again on every frame, so changes to Color or to the parent's
                // blend take effect on the next Render.
                m_clAnimation.Color = sColor;

                m_clAnimation.Render(clSpriteBatch);
            }
        }

        #endregion
	}
}
