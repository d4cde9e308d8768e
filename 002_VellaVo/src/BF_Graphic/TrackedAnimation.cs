/*
 * Drives one transform and one color from start values to end values over time, on up to five
 * channels: origin, scale, rotation, translation (a straight line or a spline) and color. The
 * Set...Channel methods store the endpoints and an easing for each channel, and SetTiming stores
 * the duration, delay and repeats. Start arms the animation; so does Reset followed by setting
 * Time to 0. Each Update call turns the time elapsed since the delay into an eased fraction
 * through CalcInterpolation, writes the lerped values into the caller's TransformMatrix and color,
 * and advances its own clock. When a pass ends, the animation restarts (reversed if so configured)
 * or marks itself finished and raises OnFinished.
 */
using Microsoft.Xna.Framework;
using System;
using System.Linq;

namespace BF_Graphic
{
    /// <summary>
    /// An animation that manages a sequence of key frames
    /// </summary>
    public class TrackedAnimation
    {
        #region Constants/Enums

        /// <summary>
        /// Multiplies the 1.70158 constant in the EASE_OUT_BACK case of CalcInterpolation, giving s
        /// = 3.40316, which sets how far that curve overshoots the end value.
        /// </summary>
        private const float OVERSHOOT_FACTOR = 2f;

        /// <summary>
        /// Signature of the callbacks raised when the last repeat ends; the sender is the animation
        /// itself.
        /// </summary>
        public delegate void OnFinishedEvent(TrackedAnimation clSender);

        /// <summary>
        /// Chosen through SetTiming; REVERSE flips the direction on every restart, so a repeat
        /// count of 1 plays forwards and then backwards.
        /// </summary>
        public enum ERepeatMode
        {
            RESTART,    // Restart the animation without any modification
            REVERSE     // Reverses the direction of the animation
        };

        /// <summary>
        /// Public bit flags, each being 1 shifted by the matching EChannel index (EChannels.X == 1
        /// &lt;&lt; (int)EChannel.X), tested against m_iUsedChannels and m_iSetChannels.
        /// </summary>
        public enum EChannels
        {
            ORIGIN = 1 << 0,       // Channel 0
            SCALE = 1 << 1,        // Channel 1
            ROTATION = 1 << 2,     // Channel 2
            TRANSLATION = 1 << 3,  // Channel 3
            COLOR = 1 << 4
        };

        /// <summary>
        /// Easing curve that CalcInterpolation applies per channel to the linear progress fraction;
        /// LINEAR falls through the switch unchanged.
        /// </summary>
        public enum EInterpolation
        {
            LINEAR,
            SQUARE,
            SQUARE_INV,
            EASE_OUT_BACK,
            EASE_IN_EXPO,
            EASE_OUT_EXPO,
            EASE_OUT_SINE,
            SMOOTH_STEP
        };
        
        /// <summary>
        /// Indices into m_clChannelInterpolations; MAX_CHANNELS sizes that array and has to stay
        /// last.
        /// </summary>
        private enum EChannel    // Channel identifiers
        {
            ORIGIN = 0,
            SCALE,
            ROTATION,
            TRANSLATION,
            COLOR,
            MAX_CHANNELS
        };

        /// <summary>
        /// BACKWARDS makes CalcInterpolation return 1 minus the eased value.
        /// </summary>
        private enum EDirection  // Animation direction
        {
            FORWARDS,
            BACKWARDS
        };
        
        #endregion

        #region Instance Variables
        private OnFinishedEvent m_OnFinished;

        /// <summary>
        /// Holds the channels whose start and end differ; Update writes only these.
        /// </summary>
        private int m_iUsedChannels;    // Channels bit field
        private int m_iSetChannels;     // Channels given values, animated or not: a start places only these

        // Animation channel params
        private Vector2 m_sStartOrigin;
        private Vector2 m_sStartScale;
        private float m_fStartRotation;
        private Vector2 m_sStartTranslation;
        private Color m_sStartColor;

        // Animation channel params
        private Vector2 m_sEndOrigin;
        private Vector2 m_sEndScale;
        private float m_fEndRotation;
        private Vector2 m_sEndTranslation;
        private Color m_sEndColor;

        // Animation timing stuff
        private float m_fDuration;
        private float m_fDelay;
        /// <summary>
        /// Seconds since Start, delay included; -1 means idle, and Update does nothing while the
        /// value is negative.
        /// </summary>
        private float m_fTime;
        private EDirection m_eDirection;
        /// <summary>
        /// Remaining restarts, counted down by Update; 0 means finish after the current pass, and
        /// -1 never counts down.
        /// </summary>
        private int m_iRepeatCount;
        /// <summary>
        /// Copied back into m_iRepeatCount by Start; stays 0 unless the four-argument SetTiming
        /// sets it.
        /// </summary>
        private int m_iInitialRepeatCount;
        private ERepeatMode m_eRepeatMode;

        /// <summary>
        /// Set once all repeats are used up; Update returns at once while it is true, until Start
        /// or Reset clears it.
        /// </summary>
        private bool m_bFinished;
        /// <summary>
        /// Records that the last evaluated channel reached a fraction of 1 in this pass; Update
        /// ends a pass only when this is set and the clock is also past duration plus delay.
        /// </summary>
        private bool m_bInterPolationFinished;
        /// <summary>
        /// When non-null, Update samples the translation from this spline instead of lerping
        /// between the two stored points.
        /// </summary>
        private Spline m_clSpline;

        /// <summary>
        /// One easing per channel, indexed by EChannel; entries never set default to LINEAR, the
        /// enum's first value.
        /// </summary>
        private EInterpolation[] m_clChannelInterpolations = new EInterpolation[(int)EChannel.MAX_CHANNELS];

        #endregion        
        #region Getter/Setter
        public event OnFinishedEvent OnFinished
        {
            add { m_OnFinished += value; }
            remove { m_OnFinished -= value; }
        }
        /// <summary>
        /// Own animation time. So you can start the animation by sending Time = 0
        /// </summary>
        public float Time { get { return m_fTime; } set { m_fTime = value; } }
        #endregion
        #region Methods
        /// <summary>
        /// Leaves both channel masks empty and Time at -1, so a new instance does nothing in Update
        /// until it is configured and started.
        /// </summary>
        public TrackedAnimation()
        {
            m_iUsedChannels = 0;
            m_sStartOrigin = new Vector2(0, 0);
            m_sStartScale = new Vector2(1, 1);
            m_fStartRotation = 0;
            m_sStartTranslation = new Vector2(1, 1);
            m_sStartColor = Color.White;

            m_sEndOrigin = new Vector2(0, 0);
            m_sEndScale = new Vector2(1, 1);
            m_fEndRotation = 0;
            m_sEndTranslation = new Vector2(1, 1);
            m_sEndColor = Color.White;

            m_fDuration = 0;
            m_fDelay = 0;
            m_fTime = -1;

            m_eDirection = EDirection.FORWARDS;
            m_iRepeatCount = 0;
            m_eRepeatMode = ERepeatMode.RESTART;

            m_bFinished = false;
            m_clSpline = null;
        }



        /// <summary>
        /// Set duration and delay only
        /// </summary>
        /// <param name="fDuration">Duration in seconds</param>
        /// <param name="fDelay">Delay in seconds</param>
        public void SetTiming(float fDuration, float fDelay)
        {
            // Leaves the repeat count and repeat mode as they were.
            m_fDuration = fDuration;
            m_fDelay = fDelay;
        }


        /// <summary>
        /// Set duration, delay and repeat mode
        /// </summary>
        /// <param name="fDuration">Duration in seconds</param>
        /// <param name="fDelay">Delay in seconds</param>
        /// <param name="iRepeatCount">Repeat count. 0 = once. -1 = endless</param>
        /// <param name="eRepeatMode">Repeat mode RESTART or REVERSE</param>
        public void SetTiming(float fDuration, float fDelay, int iRepeatCount, ERepeatMode eRepeatMode)
        {
            m_fDuration = fDuration;
            m_fDelay = fDelay;

            // Stored twice because Update consumes m_iRepeatCount and Start restores it from
            // m_iInitialRepeatCount. For example, a count of 2 gives three passes in total.
            m_iRepeatCount = iRepeatCount;
            m_iInitialRepeatCount = iRepeatCount;
            m_eRepeatMode = eRepeatMode;
        }


        /// <summary>
        /// OriginChannel animates the origin from start to end value
        /// </summary>
        /// <param name="sStartOrigin">StartValue</param>
        /// <param name="sEndOrigin">EndValue</param>
        /// <param name="eInterpolation">Type of interpolation</param>
        public void SetOriginChannel(Vector2 sStartOrigin, Vector2 sEndOrigin, EInterpolation eInterpolation)
        {
            m_sStartOrigin = sStartOrigin;
            m_sEndOrigin = sEndOrigin;
            m_clChannelInterpolations[(int)EChannel.ORIGIN] = eInterpolation;
            // Marks the channel as set, and as animated only when the two values differ; with
            // equal values the channel is just placed by Start or Reset.
            EnableChannel(EChannels.ORIGIN, !m_sStartOrigin.Equals(m_sEndOrigin));
        }


        /// <summary>
        /// ScaleChannel animates the scale from start to end value
        /// </summary>
        /// <param name="sStartScale">StartValue</param>
        /// <param name="sEndScale">EndValue</param>
        /// <param name="eInterpolation">Type of interpolation</param>
        public void SetScaleChannel(Vector2 sStartScale, Vector2 sEndScale, EInterpolation eInterpolation)
        {
            m_sStartScale = sStartScale;
            m_sEndScale = sEndScale;
            m_clChannelInterpolations[(int)EChannel.SCALE] = eInterpolation;
            EnableChannel(EChannels.SCALE, !m_sStartScale.Equals(m_sEndScale));
        }


        /// <summary>
        /// RotationChannel animates the rotation from start to end value
        /// </summary>
        /// <param name="fStartRotation">StartValue</param>
        /// <param name="fEndRotation">EndValue</param>
        /// <param name="eInterpolation">Type of interpolation</param>
        public void SetRotationChannel(float fStartRotation, float fEndRotation, EInterpolation eInterpolation)
        {
            m_fStartRotation = fStartRotation;
            m_fEndRotation = fEndRotation;
            m_clChannelInterpolations[(int)EChannel.ROTATION] = eInterpolation;
            EnableChannel(EChannels.ROTATION, !m_fStartRotation.Equals(m_fEndRotation));
        }


        /// <summary>
        /// TranslationChannel lets the animated position simply be << x, y >> interpolated
        /// </summary>
        /// <param name="sStartTranslation">StartValue</param>
        /// <param name="sEndTranslation">EndValue</param>
        /// <param name="eInterpolation">Type of interpolation</param>
        public void SetTranslationChannel(Vector2 sStartTranslation, Vector2 sEndTranslation, EInterpolation eInterpolation)
        {
            // Drops any spline from an earlier call, so Update lerps between the two points
            // instead.
            m_clSpline = null;
            m_sStartTranslation = sStartTranslation;
            m_sEndTranslation = sEndTranslation;
            m_clChannelInterpolations[(int)EChannel.TRANSLATION] = eInterpolation;
            EnableChannel(EChannels.TRANSLATION, !m_sStartTranslation.Equals(m_sEndTranslation));
        }


        /// <summary>
        /// TranslationChannel lets the animated position be a spline
        /// </summary>
        /// <param name="clSpline">Spline</param>
        /// <param name="eInterpolation">Type of interpolation</param>
        public void SetTranslationChannel(Spline clSpline, EInterpolation eInterpolation)
        {
            m_clSpline = clSpline;
            // The spline's positions at 0 and 1 become the start value placed by Start and the
            // values compared to decide whether the channel animates; a spline whose ends coincide
            // leaves translation unanimated.
            m_sStartTranslation = clSpline.GetPositionOnLine(0);
            m_sEndTranslation = clSpline.GetPositionOnLine(1);
            m_clChannelInterpolations[(int)EChannel.TRANSLATION] = eInterpolation;
            EnableChannel(EChannels.TRANSLATION, !m_sStartTranslation.Equals(m_sEndTranslation));
        }



        /// <summary>
        /// ColorChannel animates the color from start to end value
        /// </summary>
        /// <param name="sStartColor">StartValue</param>
        /// <param name="sEndColor">EndValue</param>
        /// <param name="eInterpolation">Type of interpolation</param>
        public void SetColorChannel(Color sStartColor, Color sEndColor, EInterpolation eInterpolation)
        {
            m_sStartColor = sStartColor;
            m_sEndColor = sEndColor;
            m_clChannelInterpolations[(int)EChannel.COLOR] = eInterpolation;
            EnableChannel(EChannels.COLOR, !m_sStartColor.Equals(m_sEndColor));
        }



        /// <summary>
        /// Arms the animation from the beginning: it sets the clock to 0, restores the repeat
        /// count, sets the direction to forwards and clears both finish flags. It writes the
        /// transform and color only when there is no delay; otherwise they keep their current
        /// values until Update passes the delay.
        /// </summary>
        public void Start(TransformMatrix clTransform, ref Color color)
        {
            m_fTime = 0;
            m_iRepeatCount = m_iInitialRepeatCount;
            m_eDirection = EDirection.FORWARDS;
            m_bFinished = false;
            m_bInterPolationFinished = false;
            // A delay below 1e-05 seconds counts as none. Every set channel receives its start
            // value here, including channels whose start equals end, which Update never writes.
            if (m_fDelay < 1e-05f)
            {
                if (IsChannelSet(EChannels.ORIGIN))
                    clTransform.Origin = new Vector2(m_sStartOrigin.X, m_sStartOrigin.Y);
                if (IsChannelSet(EChannels.SCALE))
                    clTransform.Scale = new Vector2(m_sStartScale.X, m_sStartScale.Y);
                if (IsChannelSet(EChannels.ROTATION))
                    clTransform.Rotation = m_fStartRotation;
                if (IsChannelSet(EChannels.TRANSLATION))
                    clTransform.Position = new Vector2(m_sStartTranslation.X, m_sStartTranslation.Y);
                if (IsChannelSet(EChannels.COLOR))
                    color = m_sStartColor;
            }
        }



        /// <summary>
        /// Works like Start but sets the clock to -1, so Update stays idle until Start is called or
        /// Time is set to 0; it leaves the repeat count and direction as they are.
        /// </summary>
        public void Reset(TransformMatrix clTransform, ref Color color)
        {
            m_fTime = -1;
            m_bFinished = false;
            m_bInterPolationFinished = false;
            if (m_fDelay < 1e-05f)
            {
                if (IsChannelSet(EChannels.ORIGIN))
                    clTransform.Origin = new Vector2(m_sStartOrigin.X, m_sStartOrigin.Y);
                if (IsChannelSet(EChannels.SCALE))
                    clTransform.Scale = new Vector2(m_sStartScale.X, m_sStartScale.Y);
                if (IsChannelSet(EChannels.ROTATION))
                    clTransform.Rotation = m_fStartRotation;
                if (IsChannelSet(EChannels.TRANSLATION))
                    clTransform.Position = new Vector2(m_sStartTranslation.X, m_sStartTranslation.Y);
                if (IsChannelSet(EChannels.COLOR))
                    color = m_sStartColor;
            }

        }
        public bool IsFinished()
        {
            return m_bFinished;
        }

        public bool IsRunning()
        {
            // True from time 0 up to, but not including, duration plus delay; the extra frames
            // Update spends ending a pass fall outside this range.
            return (m_fTime >= 0) && (m_fTime < (m_fDuration + m_fDelay));
        }

        public bool IsInInterpolationMode()
        {
            // True once the delay has elapsed; it doesn't check an upper bound.
            return (m_fTime >= m_fDelay);
        }



        /// <summary>
        /// Called once per frame with the seconds elapsed. A call either ends a pass (finishing or
        /// restarting, without advancing the clock) or, while the clock is non-negative, writes
        /// channel values once past the delay and then adds fElapsedTime. Example with duration 1,
        /// no delay, steps of 0.4 and LINEAR easing: times 0, 0.4 and 0.8 write 0, 0.4 and 0.8; at
        /// 1.2 the fraction clamps to 1 and the pass is marked done; the next call, at 1.6, ends
        /// the pass.
        /// </summary>
        public void Update(TransformMatrix clTransform, ref Color color, float fElapsedTime)
        {
            // Has this animation already finished?
            if (m_bFinished)
            {
                return;
            }

            // Check if the animation has ended
            if (m_fTime > m_fDuration + m_fDelay && m_bInterPolationFinished)
            {
                // Can or should the animation be repeated?
                if (m_iRepeatCount == 0)
                {
                    m_bFinished = true;
                    // -1 makes IsRunning false; m_bFinished already blocks further updates.
                    m_fTime = -1;
                    if (m_OnFinished != null)
                    {
                        // Raised after the state has been updated, so a handler can call Start
                        // again.
                        m_OnFinished(this);
                    }
                    return;
                }

                // Decrease the remaining repeat count if needed
                if (m_iRepeatCount != -1)
                {
                    // A count of -1 never changes, so an endless animation never reaches the zero
                    // check above.
                    m_iRepeatCount--;
                }

                // Restart the animation
                m_bInterPolationFinished = false;
                // The restart frame writes nothing; the new pass begins on the next Update, at
                // time 0.
                m_fTime = 0;

                // Switch animation direction if needed
                if (m_eRepeatMode == ERepeatMode.REVERSE)
                {
                    // Toggling here makes each repeat run opposite to the previous one, because
                    // CalcInterpolation reads m_eDirection.
                    if (m_eDirection == EDirection.FORWARDS)
                    {
                        m_eDirection = EDirection.BACKWARDS;
                    }
                    else
                    {
                        m_eDirection = EDirection.FORWARDS;
                    }
                }
            }
            else if (m_fTime >= 0)
            {
                // Process the channels
                if (m_fTime >= m_fDelay)
                {
                    // Ends up holding the fraction of the last enabled channel processed, in the
                    // order origin, scale, rotation, translation, color; only that value feeds the
                    // check below.
                    float fInterp = 0.0f;

                    // Do we have to update the animation channels?
                    if (IsChannelEnabled(EChannels.ORIGIN))
                    {
                        fInterp = CalcInterpolation(m_clChannelInterpolations[(int)EChannel.ORIGIN]);
                        clTransform.Origin = new Vector2(MathHelper.Lerp(m_sStartOrigin.X, m_sEndOrigin.X, fInterp),
                                              MathHelper.Lerp(m_sStartOrigin.Y, m_sEndOrigin.Y, fInterp));
                    }

                    if (IsChannelEnabled(EChannels.SCALE))
                    {
                        fInterp = CalcInterpolation(m_clChannelInterpolations[(int)EChannel.SCALE]);
                        clTransform.Scale = new Vector2(MathHelper.Lerp(m_sStartScale.X, m_sEndScale.X, fInterp),
                                              MathHelper.Lerp(m_sStartScale.Y, m_sEndScale.Y, fInterp));
                    }
                    if (IsChannelEnabled(EChannels.ROTATION))
                    {
                        fInterp = CalcInterpolation(m_clChannelInterpolations[(int)EChannel.ROTATION]);
                        clTransform.Rotation = MathHelper.Lerp(m_fStartRotation, m_fEndRotation, fInterp);
                    }
                    if (IsChannelEnabled(EChannels.TRANSLATION))
                    {
                        fInterp = CalcInterpolation(m_clChannelInterpolations[(int)EChannel.TRANSLATION]);

                        // Is the translation part of the animation defined via spline?
                        if (m_clSpline != null)
                        {
                            // The spline is sampled at the eased fraction, so the easing shapes
                            // the parameter passed to it instead of a straight-line blend.
                            clTransform.Position = m_clSpline.GetPositionOnLine(fInterp);
                        }
                        else
                        {
                            clTransform.Position = new Vector2(MathHelper.Lerp(m_sStartTranslation.X, m_sEndTranslation.X, fInterp),
                                              MathHelper.Lerp(m_sStartTranslation.Y, m_sEndTranslation.Y, fInterp));
                        }

                    }
                    if (IsChannelEnabled(EChannels.COLOR))
                    {
                        fInterp = CalcInterpolation(m_clChannelInterpolations[(int)EChannel.COLOR]);
                        color = Color.Lerp(m_sStartColor, m_sEndColor, fInterp);
                    }

                    // Marks the pass done once the last channel reaches 1 or more. On a backwards
                    // pass the first evaluated frame already gives 1 (1 minus 0), and an
                    // EASE_OUT_BACK overshoot such as 1.10 also qualifies; the pass still lasts
                    // until the clock exceeds duration plus delay.
                    if (fInterp >= 1)
                    {
                        m_bInterPolationFinished = true;
                    }

                }

                // Update the animation time
                m_fTime += fElapsedTime;
            }
        }



        public bool IsChannelEnabled(EChannels eChannel)
        {
            // True only when every bit of the given flag is present, so a combined flag such as
            // SCALE | ROTATION requires both channels.
            return ((int)eChannel == (m_iUsedChannels & (int)eChannel));
        }

        private bool IsChannelSet(EChannels eChannel)
        {
            // Same test on m_iSetChannels, which Start and Reset use to decide what to place.
            return ((int)eChannel == (m_iSetChannels & (int)eChannel));
        }

        private void EnableChannel(EChannels eChannel, bool bEnable)
        {
            // The set bit is never cleared, so once a channel has been given values, Start and
            // Reset keep placing its start value.
            m_iSetChannels |= (int)eChannel;
            if (bEnable)
            {
                m_iUsedChannels |= (int)eChannel;
            }
            else
            {
                // Clearing the used bit stops Update from writing the channel, even if an earlier
                // call had animated it.
                m_iUsedChannels &= ~(int)eChannel;
            }
        }

        /// <summary>
        /// Returns the eased progress for the current clock. It is 0 up to the end of the delay;
        /// after that it is t = (time - delay) / duration shaped by the chosen curve, clamped to 1
        /// except for EASE_OUT_BACK. On backward passes the result is mirrored to 1 minus the
        /// value.
        /// </summary>
        private float CalcInterpolation(EInterpolation eInterpolation)
        {
            // Animation value in interval [0..1]
            float interpolation = 0.0f;
            float fSqrtInterpolation = 0;
            float fAnimationTime = (m_fTime - m_fDelay);

            // At or before the end of the delay the value stays 0, which a backwards pass turns
            // into 1.
            if (fAnimationTime > 0)
            {
                // t goes past 1 on frames after the duration ends; each case below decides what
                // happens then.
                interpolation = fAnimationTime / m_fDuration;

                // Adjust to give animation an interesting form
                switch (eInterpolation)
                {
                    // t squared; for example, 0.5 gives 0.25.
                    case EInterpolation.SQUARE:
                        interpolation *= interpolation;
                        break;

                    case EInterpolation.SQUARE_INV:
                        {
                            fSqrtInterpolation = interpolation;
                            // 1 - (t - 1)² equals t(2 - t), which is at least t for t up to 1, so
                            // 0.5 gives 0.75. Past 1 the curve falls back (1.2 gives 0.96), drops
                            // below t, and the check below forces it to 1.
                            interpolation = -((interpolation - 1) * (interpolation - 1)) + 1;
                            if (interpolation < fSqrtInterpolation)
                            {
                                interpolation = 1;
                            }
                        }
                        break;
                    case EInterpolation.EASE_OUT_BACK:
                        {
                            float s = 1.70158f * OVERSHOOT_FACTOR;
                            float postFix = fAnimationTime / m_fDuration - 1f;
                            fAnimationTime = postFix;
                            // With p = t - 1, the value is p²((s + 1)p + s) + 1. It equals 1 at t
                            // = 1 and overshoots before that: t = 0.8 gives 0.04 × 2.5225 + 1 ≈
                            // 1.101. Past t = 1, p is positive and the value keeps rising, because
                            // the clamp below skips this curve.
                            interpolation = postFix * fAnimationTime * ((s + 1) * fAnimationTime + s) + 1;
                        }
                        break;
                    case EInterpolation.EASE_IN_EXPO:
                        // 2^(10(t - 1)), which gives 1 at t = 1, 0.03125 at t = 0.5 and about
                        // 0.001 just after the delay.
                        interpolation = (fAnimationTime == 0) ? 0 : 1 * (float)Math.Pow(2, 10 * (fAnimationTime / m_fDuration - 1)) + 0;
                        break;
                    case EInterpolation.EASE_OUT_EXPO:
                        // 1 - 2^(-10t), which gives 0.96875 at t = 0.5 and just under 1 at t = 1,
                        // unless the elapsed time lands exactly on the duration and the comparison
                        // picks 1.
                        interpolation = (fAnimationTime == m_fDuration) ? 1 : 1 * (-(float)Math.Pow(2, -10 * fAnimationTime / m_fDuration) + 1) + 0;
                        break;
                    case EInterpolation.EASE_OUT_SINE:
                        // sin(t·π/2), which gives 0.707 at t = 0.5 and 1 at t = 1; past 1 it
                        // decreases again (1.2 gives about 0.951).
                        interpolation = 1 * (float)Math.Sin(fAnimationTime / m_fDuration * (Math.PI / 2)) + 0;
                        break;
                    case EInterpolation.SMOOTH_STEP:
                        {
                            // 3t² - 2t³ for t up to 1 (0.5 gives 0.5 and 0.25 gives 0.156), held
                            // at 1 afterwards.
                            if (interpolation > 1)
                            {
                                interpolation = 1;
                            }
                            else
                            {
                                interpolation = interpolation * interpolation * (3 - 2 * interpolation);
                            }
                        }
                        break;
                    default:
                        break;
                }

                // Limit to maximum value
                if (interpolation > 1 && eInterpolation != EInterpolation.EASE_OUT_BACK)
                {
                    // Caps every other curve at 1, so late frames write exactly the end value;
                    // EASE_OUT_BACK can return more than 1.
                    interpolation = 1;
                }
            }

            // Should the animation be played backwards?
            if (m_eDirection == EDirection.BACKWARDS)
            {
                // Mirrors the value so a REVERSE repeat runs from the end values back to the start
                // values; an EASE_OUT_BACK result above 1 becomes negative here.
                interpolation = 1.0f - interpolation;
            }

            return interpolation;
        }
        #endregion

    }
}
