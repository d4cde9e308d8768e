/*
 * Plays a range of sprite sheet frames over time and draws the current one. Init stores the sheet,
 * frame size, range, speed and type but leaves the animation stopped, so Start must be called
 * before Update advances anything. Update adds elapsed time, steps one frame per 1/FPS seconds and
 * calls Finish when a LINEAR range ends or the duration runs out, which raises OnFinished. Render
 * turns the current frame index into a source rectangle inside the texture rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BF_Graphic
{
    /// <summary>
    /// Plays the frames of a sprite sheet (frames of equal size, row by row inside a texture rectangle)
    /// once (LINEAR) or repeatedly (LOOP), forwards or backwards.
    /// </summary>
    class TextureAnimation
    {
        public enum EType
        {
            LINEAR,     // plays once and stops on the last frame
            LOOP        // repeats until the duration is over (endless without one)
        }

        public delegate void OnFinishedEvent(TextureAnimation clSender);
        /// <summary>
        /// Raised only from Finish, so Stop and Clear do not raise it.
        /// </summary>
        public event OnFinishedEvent OnFinished;

        private Texture2D m_clTexture;
        private Rectangle m_sTextureRect;
        private int m_iFrameWidth;
        private int m_iFrameHeight;
        private int m_iFrameStart;
        private int m_iFrameEnd;
        private int m_iFPS;
        private EType m_eType;
        /// <summary>
        /// In seconds; zero or less means no time limit, which is the default of -1.
        /// </summary>
        private float m_fDuration;

        private Rectangle m_sRect;
        private Point m_sOrigin;
        private Color m_sColor;

        private int m_iFrame;
        /// <summary>
        /// Time gathered towards the next frame step, while m_fTime counts all time since Start and
        /// is compared with the duration.
        /// </summary>
        private float m_fFrameTime;
        private float m_fTime;
        private bool m_bRunning;
        private bool m_bFinished;

        public TextureAnimation()
        {
            m_sColor = Color.White;
            // Finished before Init, so IsFinished is true for an animation that was never set up.
            m_bFinished = true;
        }

        #region Properties

        /// <summary>
        /// Destination rectangle, the frame size after Init.
        /// </summary>
        public Rectangle Rect
        {
            get { return m_sRect; }
            set { m_sRect = value; }
        }

        public Point Location
        {
            get { return m_sRect.Location; }
            set { m_sRect.Location = value; }
        }

        /// <summary>
        /// Offset (in destination pixels) subtracted from the location when drawing.
        /// </summary>
        public Point Origin
        {
            get { return m_sOrigin; }
            set { m_sOrigin = value; }
        }

        public Color Color
        {
            get { return m_sColor; }
            set { m_sColor = value; }
        }

        #endregion

        #region Methods

        public void Init(Texture2D texture, Rectangle textureRect, int iFrameWidth, int iFrameHeight, int iFrameStart, int iFrameEnd, int iFPS, EType eType, float fDuration = -1)
        {
            // The destination rectangle starts at 0,0 with the size of one frame.
            Init(new Rectangle(0, 0, iFrameWidth, iFrameHeight), texture, textureRect, iFrameWidth, iFrameHeight, iFrameStart, iFrameEnd, iFPS, eType, fDuration);
        }

        public void Init(Rectangle sRect, Texture2D texture, Rectangle textureRect, int iFrameWidth, int iFrameHeight, int iFrameStart, int iFrameEnd, int iFPS, EType eType, float fDuration)
        {
            m_sRect = sRect;
            m_clTexture = texture;
            m_sTextureRect = textureRect;
            m_iFrameWidth = iFrameWidth;
            m_iFrameHeight = iFrameHeight;
            m_iFrameStart = iFrameStart;
            m_iFrameEnd = iFrameEnd;
            m_iFPS = iFPS;
            m_eType = eType;
            m_fDuration = fDuration;
            m_sOrigin = Point.Zero;

            m_iFrame = iFrameStart;
            // Init does not start playback; Start sets the running flag.
            m_bRunning = false;
            m_bFinished = false;
        }

        public void Start()
        {
            Start(m_iFrameStart);
        }

        public void Start(int iFrame)
        {
            m_iFrame = iFrame;
            m_fFrameTime = 0;
            m_fTime = 0;
            m_bRunning = true;
            m_bFinished = false;
        }

        /// <summary>
        /// Plays the frames iFrameStart to iFrameEnd (backwards if iFrameStart is bigger).
        /// </summary>
        public void Start(int iFrameStart, int iFrameEnd)
        {
            // A reversed range steps backwards, e.g. Start(5, 2) plays 5, 4, 3, 2.
            m_iFrameStart = iFrameStart;
            m_iFrameEnd = iFrameEnd;
            Start(iFrameStart);
        }

        public void Stop()
        {
            m_bRunning = false;
        }

        public void Resume()
        {
            m_bRunning = true;
        }

        public void Clear()
        {
            m_clTexture = null;
            m_bRunning = false;
            m_bFinished = true;
        }

        public bool IsFinished()
        {
            return m_bFinished;
        }

        public void Update(float fElapsedTime)
        {
            // A speed of zero or less would make the frame interval infinite or negative, so such
            // an animation never advances.
            if (!m_bRunning || m_iFPS <= 0)
            {
                return;
            }

            m_fTime += fElapsedTime;
            m_fFrameTime += fElapsedTime;

            int iStep = (m_iFrameEnd >= m_iFrameStart) ? 1 : -1;
            // Catches up on several frames after a long update, e.g. at 10 FPS an elapsed 0.25 s
            // gives two steps and carries 0.05 s.
            while (m_bRunning && m_fFrameTime >= 1.0f / m_iFPS)
            {
                m_fFrameTime -= 1.0f / m_iFPS;

                // The last frame is shown for a full interval before the wrap or finish, e.g.
                // frames 0 to 3 at 10 FPS finish at 0.4 s.
                if (m_iFrame != m_iFrameEnd)
                {
                    m_iFrame += iStep;
                }
                else if (m_eType == EType.LOOP)
                {
                    m_iFrame = m_iFrameStart;
                }
                else
                {
                    Finish();
                }
            }

            // Checked after stepping, so a frame step and the duration end can both happen in the
            // same update.
            if (m_bRunning && m_fDuration > 0 && m_fTime >= m_fDuration)
            {
                Finish();
            }
        }

        public void Render(SpriteBatch clSpriteBatch)
        {
            if (m_clTexture == null)
            {
                return;
            }

            // Frames are counted row by row, e.g. a 256-wide texture rectangle with 64-wide frames
            // has 4 columns, and frame 6 lies at column 2, row 1.
            int iColumns = System.Math.Max(1, m_sTextureRect.Width / m_iFrameWidth);
            Rectangle sSourceRect = new Rectangle(m_sTextureRect.X + (m_iFrame % iColumns) * m_iFrameWidth,
                m_sTextureRect.Y + (m_iFrame / iColumns) * m_iFrameHeight, m_iFrameWidth, m_iFrameHeight);
            // The origin shifts the drawing position without changing Rect.
            Rectangle sDestRect = new Rectangle(m_sRect.X - m_sOrigin.X, m_sRect.Y - m_sOrigin.Y, m_sRect.Width, m_sRect.Height);

            clSpriteBatch.Draw(m_clTexture, sDestRect, sSourceRect, m_sColor);
        }

        #endregion

        private void Finish()
        {
            // The flags are set before the event, so a handler sees IsFinished as true and may
            // restart the animation.
            m_bRunning = false;
            m_bFinished = true;

            if (OnFinished != null)
            {
                OnFinished(this);
            }
        }
    }
}
