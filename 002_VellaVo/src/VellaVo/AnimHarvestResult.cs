/*
 * A floating label of an icon and text that moves between two points while growing and then fades
 * out. Animation 0 drives position, scale and origin of the shared transform, and animation 1
 * drives the blend color. Init sets content and channels, Start starts both, Update advances both
 * each frame, and Render draws the icon with the text to its right. IsFinished follows the fade
 * alone.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace VellaVo
{
    class AnimHarvestResult
    {

        private BF_Graphic.TransformMatrix m_clTransform;
        private BF_Graphic.STexture m_sTexture;
        /// <summary>
        /// Index 0 holds the translation, scale and origin channels; index 1 holds only the color
        /// channel.
        /// </summary>
        private BF_Graphic.TrackedAnimation[] m_clAnimation;

        private Microsoft.Xna.Framework.Graphics.SpriteFont m_clFont;
        private string m_clText;
        private Vector2 m_sTextSize;
        private Color m_sBlendColor;
        private int m_iYTextOffset;

        public AnimHarvestResult()
        {
            m_clTransform = new BF_Graphic.TransformMatrix();
            m_sTexture = new BF_Graphic.STexture();

            // lower and fadeout animation
            m_clAnimation = new BF_Graphic.TrackedAnimation[2] { new BF_Graphic.TrackedAnimation(), new BF_Graphic.TrackedAnimation() };

            // Font and text stay empty here; Init must run before Start or Render.
            m_clFont = null;
            m_clText = "";
            m_sTextSize = new Vector2();

            m_sBlendColor = Color.White;

            m_iYTextOffset = 0;
        }

        public AnimHarvestResult(string clText, BF_Graphic.STexture sTexture, BF_Graphic.FontID sFontID, Point sFrom, Point sTo, int iYTextOffset = 0)
        {
            m_clTransform = new BF_Graphic.TransformMatrix();
            m_sTexture = new BF_Graphic.STexture();

            // lower and fadeout animation
            m_clAnimation = new BF_Graphic.TrackedAnimation[2] { new BF_Graphic.TrackedAnimation(), new BF_Graphic.TrackedAnimation() };

            m_sBlendColor = Color.White;

            Init(clText, sTexture, sFontID, sFrom, sTo, iYTextOffset);
        }

        public void Init(string clText, BF_Graphic.STexture sTexture, BF_Graphic.FontID sFontID, Point sFrom, Point sTo, int iYTextOffset = 0)
        {
            m_clText = clText;
            m_sTexture = sTexture;
            m_clFont = BF_Graphic.FontPool.Load(sFontID);
            // The text size feeds both the shared origin and the vertical text centering in
            // Render.
            m_sTextSize = m_clFont.MeasureString(m_clText);
            m_iYTextOffset = iYTextOffset;

            // default origin
            Vector2 sZeroOrigin = new Vector2((float)(m_sTexture.m_sRect.Width + m_sTextSize.X) / 2.0f, (float)(Math.Max(m_sTexture.m_sRect.Height, m_sTextSize.Y)) / 2.0f);

            // set animation params
            m_clAnimation[0].SetTiming(1.5f, 0.0f);
            m_clAnimation[0].SetTranslationChannel(new Vector2(sFrom.X, sFrom.Y), new Vector2(sTo.X, sTo.Y), BF_Graphic.TrackedAnimation.EInterpolation.LINEAR);
            m_clAnimation[0].SetScaleChannel(new Vector2(1.0f, 1.0f), new Vector2(1.2f, 1.2f), BF_Graphic.TrackedAnimation.EInterpolation.LINEAR);
            // The origin is the middle of icon plus text: width is their sum, height the larger of
            // the two. An icon of 40x40 with text of 60x20 gives (50, 20), so the label moves and
            // scales about its middle.
            m_clAnimation[0].SetOriginChannel(sZeroOrigin, sZeroOrigin, BF_Graphic.TrackedAnimation.EInterpolation.LINEAR);

            // The fade has its own timing, and IsFinished depends on it alone.
            m_clAnimation[1].SetTiming(0.3f, 1.3f);
            m_clAnimation[1].SetColorChannel(Color.White, Color.Transparent, BF_Graphic.TrackedAnimation.EInterpolation.LINEAR);
        }

        public void Start()
        {
            // Both animations write into the same transform and blend color.
            m_clAnimation[0].Start(m_clTransform, ref m_sBlendColor);
            m_clAnimation[1].Start(m_clTransform, ref m_sBlendColor);
        }


        public bool IsFinished()
        {
            return m_clAnimation[1].IsFinished();
        }

        public void Update(float fElapsedTime)
        {
            m_clAnimation[0].Update(m_clTransform, ref m_sBlendColor, fElapsedTime);
            m_clAnimation[1].Update(m_clTransform, ref m_sBlendColor, fElapsedTime);
        }

        public void Render(SpriteBatch clSpriteBatch, int iX, int iY)
        {
            // Nothing, the text included, is drawn while the texture is null.
            if (m_sTexture.m_clTexture != null)
            {
                // create transform matrix
                m_clTransform.CalculateTransform(null);

                // get transform properties
                Vector2 sPosition, sScaleFactor;
                float fRotation;
                // CalculateTransform puts position minus origin times scale into the translation,
                // so sPosition is the icon's top-left corner; iX and iY then shift the whole
                // label.
                BF_Graphic.Graphic.DecomposeMatrix(ref m_clTransform.m_sTransform, out sPosition, out fRotation, out sScaleFactor);

                sPosition.X += iX;
                sPosition.Y += iY;

                // set text origin
                Vector2 sTextOrigin = new Vector2(0, 0);

                // draw texture
                clSpriteBatch.Draw(m_sTexture.m_clTexture, sPosition, m_sTexture.m_sRect, m_sBlendColor, fRotation, sTextOrigin, sScaleFactor, SpriteEffects.None, 0);

                // origin set for right align
                sTextOrigin.X = -m_sTexture.m_sRect.Width;
                // A negative origin moves the text right by the icon width and down by half the
                // height difference plus the Y offset, in local units scaled like the icon. With
                // icon height 40, text height 20 and offset 0, the origin Y is -10.
                sTextOrigin.Y = -((m_sTexture.m_sRect.Height - m_sTextSize.Y) / 2.0f) - m_iYTextOffset;

                // draw text
                clSpriteBatch.DrawString(m_clFont, m_clText, sPosition, m_sBlendColor, fRotation, sTextOrigin, sScaleFactor, SpriteEffects.None, 0);
            }
        }
    }
}
