/*
 * Counts Update calls per second: calls are counted until more than 1000 ms have built up, then
 * the count becomes FrameRate and both restart.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace VellaVo
{
    class FpsCounter
    {
        private int m_iFrameCounter;
        private int m_iFrameRate;
        private int m_iFrameRateUpdateTimer;

        public int FrameRate
        {
            get
            {
                return m_iFrameRate;
            }
        }

        public FpsCounter()
        {
        }

        public void Update(GameTime clGameTime)
        {
            // Milliseconds is only the millisecond part of the TimeSpan, so a frame of one second
            // or more adds less than 1000.
            m_iFrameRateUpdateTimer += clGameTime.ElapsedGameTime.Milliseconds;

            if (m_iFrameRateUpdateTimer > 1000)
            {
                // The crossing frame is not counted and surplus time is dropped: at 16 ms per
                // frame, 63 calls reach 1008 ms and FrameRate becomes 62.
                m_iFrameRate = m_iFrameCounter;
                m_iFrameRateUpdateTimer = 0;
                m_iFrameCounter = 0;
            }
            else
            {
                m_iFrameCounter++;
            }

        }
    }
}
