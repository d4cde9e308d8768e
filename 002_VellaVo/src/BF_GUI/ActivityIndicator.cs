/*
 * Draws a ring of eight small circles whose brightness pattern rotates, as a busy indicator. The
 * static Init must run before any instance is built or drawn, because the constructor sizes the
 * control from s_iSize and Render uses the shared texture, position table and alpha table that
 * Init fills. OnDeviceReset refills that same shared texture. Each instance keeps only its own
 * centre and a start index, which Update steps back every 0.06 s and Render uses to choose the
 * alpha for each fixed circle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BF_Graphic;

namespace BF_GUI
{
    class ActivityIndicator : Control
    {
        private const int       NUM_CIRCLES         = 8;
        private const float     START_ALPHA         = 0.1f;
        private const float     ANIM_INTERVAL       = 0.06f;

        private static Texture2D      s_clCircleTexture;
        private static Vector2[]      s_arCirclePos;
        private static float[]        s_arCircleAlpha;
        private static int            s_iCircleRadius;
        private static int            s_iSize;

        private float       m_fStartCircleUpdateTimer;
        private int         m_iStartCircle;
        private Vector2     m_sCenter;

        /// <summary>
        /// Converts the shared pixel size into control units by dividing by GUI.ScaleX and
        /// GUI.ScaleY and rounding halves away from zero; while s_iSize is still 0 because Init has
        /// not run, the control gets a zero size.
        /// </summary>
        public ActivityIndicator()
        {
            int iWidth  = (int)System.Math.Round((double)(s_iSize / GUI.ScaleX), System.MidpointRounding.AwayFromZero);
            int iHeight = (int)System.Math.Round((double)(s_iSize / GUI.ScaleY), System.MidpointRounding.AwayFromZero);

            Rect = new Rectangle(0, 0, iWidth, iHeight);
        }

        public override Rectangle Rect
        {
            get
            {
                return base.Rect;
            }

            set
            {
                base.Rect = value;
                // The centre is recomputed on every assignment because Render offsets all circles
                // from m_sCenter; integer halving puts it at X+25 for a width of 51.
                m_sCenter.X = Rect.X + Rect.Width / 2;
                m_sCenter.Y = Rect.Y + Rect.Height / 2;
            }
        }

        public static void Init(int iTotalRadius, int iCircleRadius)
        {
            s_clCircleTexture = Graphic.CreateCircleTexture(iCircleRadius, false);

            float fStep = MathHelper.PiOver4;

            s_arCirclePos = new Vector2[NUM_CIRCLES];
            s_arCircleAlpha = new float[NUM_CIRCLES];
            
            for (int i = 0; i < NUM_CIRCLES; ++i)
            {
                s_arCirclePos[i] = new Vector2();

                // Circle i sits at angle i·45° on a ring of radius iTotalRadius, shifted by
                // iCircleRadius on both axes; with radius 20, circle radius 4 and i=2, cos
                // truncates to 0 and the result is (-4, 16).
                s_arCirclePos[i].X = (int)(iTotalRadius * System.Math.Cos(i * fStep)) - iCircleRadius;
                s_arCirclePos[i].Y = (int)(iTotalRadius * System.Math.Sin(i * fStep)) - iCircleRadius;

                // Alphas rise linearly from 0.1 at index 0 to 1.0 at index 7; index 3 gets 0.1 +
                // 3/7·0.9 ≈ 0.49.
                s_arCircleAlpha[i] = START_ALPHA + i / 7f * (1f - START_ALPHA);
            }

            // The ring's full diameter plus one circle radius on each side, e.g. 2·20 + 2·4 = 48
            // pixels.
            s_iSize = 2 * iTotalRadius + 2 * iCircleRadius;
            s_iCircleRadius = iCircleRadius;
        }

        /// <summary>
        /// Refills the shared texture in place with circle data of the radius saved by Init, so
        /// every existing indicator keeps drawing the same texture object.
        /// </summary>
        public static void OnDeviceReset()
        {
            Graphic.ApplyCircleTextureData(s_clCircleTexture, s_iCircleRadius, false);
        }

        public override void Update(float fElapsedTime)
        {
            base.Update(fElapsedTime);

            m_fStartCircleUpdateTimer += fElapsedTime;
            // The timer is reset to zero rather than reduced, so any time past the 0.06 s interval
            // is dropped and the step rate depends on frame length.
            if (m_fStartCircleUpdateTimer >= ANIM_INTERVAL)
            {
                // Stepping the start index down by one, and wrapping from 0 to 7, shifts which
                // alpha each circle gets, so the brightest circle moves one position per step.
                --m_iStartCircle;
                if (m_iStartCircle < 0)
                {
                    m_iStartCircle = NUM_CIRCLES - 1;
                }

                m_fStartCircleUpdateTimer = 0f;
            }
        }

        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);

            Render(clSpriteBatch, m_sCenter, m_iStartCircle, sBlendColor);
        }

        private static void Render(SpriteBatch clSpriteBatch, Vector2 sCenter, int iStartCircle, Color sBlendColor)
        {
            for (int i = 0; i < NUM_CIRCLES; ++i)
            {
                // Positions stay fixed at index i while the alpha comes from (start + i) mod 8;
                // with start 5, circle 2 gets alpha index 7 and is the brightest.
                int iIdx = (iStartCircle + i) % NUM_CIRCLES;

                clSpriteBatch.Draw(s_clCircleTexture, s_arCirclePos[i] + sCenter, sBlendColor * s_arCircleAlpha[iIdx]);
            }
        }
    }
}
