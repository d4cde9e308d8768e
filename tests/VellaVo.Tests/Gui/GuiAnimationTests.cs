/*
 * Tests three animation paths with xUnit. A transform runs tracked animations with position,
 * scale, color and origin channels. A spline drives a track's translation directly on a matrix. A
 * sprite-sheet texture animation is drawn to an offscreen target and its pixels are read back. The
 * first two tests use only values; the texture test needs the graphics device.
 */
using BF_Graphic;
using BF_GUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests.Gui
{
    public class GuiAnimationTests
    {
        [Fact]
        public void TransformTrackInterpolatesItsChannelsAndFinishesOnce()
        {
            Transform clTransform = new Transform();
            TrackedAnimation clTrack = new TrackedAnimation();
            clTrack.SetTiming(1.0f, 0.0f);
            clTrack.SetTranslationChannel(new Vector2(0, 0), new Vector2(100, 50), TrackedAnimation.EInterpolation.LINEAR);
            clTrack.SetScaleChannel(new Vector2(1, 1), new Vector2(3, 3), TrackedAnimation.EInterpolation.SQUARE);
            clTrack.SetColorChannel(Color.Transparent, Color.White, TrackedAnimation.EInterpolation.LINEAR);
            int iFinished = 0;
            clTrack.OnFinished += t => iFinished++;
            // The empty track fills index 0, so the tested track sits at index 1, which is the
            // index StartTrack takes.
            clTransform.AddTrack(new TrackedAnimation());
            clTransform.AddTrack(clTrack);

            clTransform.StartTrack(1);
            // Starting places the color channel's start value at once, before any update.
            Assert.Equal(Color.Transparent, clTransform.BlendColor);
            // Three steps of 0.25 on a one-second track land at t = 0.5, because the first update
            // still shows t = 0. The position is therefore half of (100, 50).
            for (int i = 0; i < 3; i++)
            {
                clTransform.Update(0.25f);      // a frame shows the state at the start of its time step
            }

            Assert.Equal(new Vector2(50, 25), clTransform.Position);
            Assert.Equal(new Vector2(1.5f, 1.5f), clTransform.Scale);          // 1 + 2 * 0.5²
            // The alpha value is half of 255, about 127.5, so a small range allows for rounding.
            Assert.InRange(clTransform.BlendColor.A, 126, 129);
            // The matrix translation follows Position, with zero Z.
            Assert.Equal(new Vector3(50, 25, 0), clTransform.Transform.m_sTransform.Translation);
            Assert.Equal(0, iFinished);

            // Ten more steps go well past the end of the track. A count of exactly one shows the
            // finish event is not raised again on later updates.
            for (int i = 0; i < 10; i++)
            {
                clTransform.Update(0.25f);
            }
            Assert.Equal(new Vector2(100, 50), clTransform.Position);
            Assert.Equal(Color.White, clTransform.BlendColor);
            Assert.Equal(1, iFinished);

            // a start places what the track sets, a still value too, and leaves the rest as it is
            TrackedAnimation clFade = new TrackedAnimation();
            clFade.SetTiming(1.0f, 0.0f);
            clFade.SetColorChannel(Color.White, Color.Transparent, TrackedAnimation.EInterpolation.LINEAR);
            clFade.SetOriginChannel(new Vector2(4, 4), new Vector2(4, 4), TrackedAnimation.EInterpolation.LINEAR);
            clTransform.AddTrack(clFade);
            clTransform.StartTrack(2);
            // The fade track sets only color and origin. Position and scale keep the end values
            // left by the previous track, and the still origin channel is placed even though its
            // start and end values are equal.
            Assert.Equal(new Vector2(100, 50), clTransform.Position);
            Assert.Equal(new Vector2(3, 3), clTransform.Scale);
            Assert.Equal(new Vector2(4, 4), clTransform.Origin);
        }

        [Fact]
        public void SplinePassesThroughItsPointsAndLeadsATranslation()
        {
            Spline clSpline = new Spline(new[] { new Vector2(0, 0), new Vector2(50, 100), new Vector2(100, 0) });

            Assert.Equal(new Vector2(0, 0), clSpline.GetPositionOnLine(0));
            // The middle point is reached at half the line, with precision to three decimals.
            Assert.Equal(100, clSpline.GetPositionOnLine(0.5f).Y, 3);
            Assert.Equal(new Vector2(100, 0), clSpline.GetPositionOnLine(1));
            // a smooth curve: above the straight lines between the points, symmetric
            Assert.True(clSpline.GetValue(25) > 50);
            Assert.Equal(clSpline.GetValue(25), clSpline.GetValue(75), 3);

            TrackedAnimation clTrack = new TrackedAnimation();
            clTrack.SetTiming(1.0f, 0.0f);
            clTrack.SetTranslationChannel(clSpline, TrackedAnimation.EInterpolation.LINEAR);
            TransformMatrix clMatrix = new TransformMatrix();
            Color sColor = Color.White;
            clTrack.Start(clMatrix, ref sColor);
            // After Start, two steps of 0.25 reach t = 0.25 under the same rule that a frame shows
            // the start of its step.
            clTrack.Update(clMatrix, ref sColor, 0.25f);
            clTrack.Update(clMatrix, ref sColor, 0.25f);
            Assert.Equal(clSpline.GetPositionOnLine(0.25f), clMatrix.Position);
        }

        [Fact]
        public void TextureAnimationShowsItsFramesOnceOrInALoopForItsDuration()
        {
            Gfx.Run(() =>
            {
                // four 2x2 frames side by side: red, green, blue, white
                Color[] asFrames = { Color.Red, Color.Lime, Color.Blue, Color.White };
                Texture2D clSheet = new Texture2D(Gfx.Device, 8, 2);
                Color[] asData = new Color[16];
                // Here i % 8 is the pixel column, and dividing it by 2 gives its frame, so both
                // rows of each 2x2 block get the same color.
                for (int i = 0; i < 16; i++) asData[i] = asFrames[(i % 8) / 2];
                clSheet.SetData(asData);
                RenderTarget2D clTarget = new RenderTarget2D(Gfx.Device, 4, 4);
                SpriteBatch clSpriteBatch = new SpriteBatch(Gfx.Device);
                Color[] asPixel = new Color[16];

                TextureAnimation clAnim = new TextureAnimation();
                int iFinished = 0;
                clAnim.OnFinished += a => iFinished++;
                clAnim.Init(clSheet, new Rectangle(0, 0, 8, 2), 2, 2, 0, 3, 10, TextureAnimation.EType.LINEAR);
                // Drawing the 2x2 frame into a 4x4 rect scales it by two. PointClamp keeps the
                // scaled colors unblended.
                clAnim.Rect = new Rectangle(0, 0, 4, 4);

                // backwards from the last frame: white, blue, green, red
                clAnim.Start(3, 0);
                clAnim.Update(0.15f);
                Gfx.Device.SetRenderTarget(clTarget);
                clSpriteBatch.Begin(SpriteSortMode.Deferred, null, SamplerState.PointClamp);
                clAnim.Render(clSpriteBatch);
                clSpriteBatch.End();
                // The target is unbound before GetData reads its pixels.
                Gfx.Device.SetRenderTarget(null);
                clTarget.GetData(asPixel);
                // Index 5 is column 1, row 1 of the 4-wide target, which lies inside the drawn
                // frame.
                Assert.Equal(Color.Blue, asPixel[5]);
                Assert.False(clAnim.IsFinished());

                clAnim.Update(0.25f);
                Assert.True(clAnim.IsFinished());
                // The handler attached earlier is still counted, so the loop test expects the
                // count to reach two.
                Assert.Equal(1, iFinished);

                clAnim.Init(clSheet, new Rectangle(0, 0, 8, 2), 2, 2, 0, 3, 10, TextureAnimation.EType.LOOP, 1.0f);
                clAnim.Start();
                clAnim.Update(0.6f);
                Assert.False(clAnim.IsFinished());
                clAnim.Update(0.6f);
                // The looping animation ends once its extra duration argument has passed: it is
                // still running at 0.6 and finished at 1.2.
                Assert.True(clAnim.IsFinished());
                Assert.Equal(2, iFinished);

                clAnim.Clear();
                // After Clear, IsFinished is expected to report true.
                Assert.True(clAnim.IsFinished());
            });
        }
    }
}
