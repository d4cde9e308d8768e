/*
 * Draws a vertical slider: the panel's own image is the track, and a child control is the bar,
 * whose height and vertical position are recomputed from the track rectangle, a min/max range and
 * the current value. Setting Rect recomputes both the size and the position, setting Value
 * recomputes only the position, and SetRange recomputes both. Init must run before any of these,
 * because the recalculation reads the bar and the range.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using BF_Graphic;
using BF_Sound;

namespace BF_GUI
{
    class SlideBar : Image
	{
		//	**********
		private enum ELayout
		{
			VERTICAL   = 0,
			HORIZONTAL = 1
		};
		
		//	**********
        Control  m_clBar;
		int		 m_iMinValue;
		int		 m_iMaxValue;
		int		 m_iValue;

		
		//	**********
        public override Rectangle Rect
        {
		    get
		    {
			    return base.Rect;
		    }
            set
            {
			    base.Rect	= value;
			    // Size comes before position, because the position uses the bar's new height.
			    CalcBarDimensions();
			    CalcBarPosition();
		    }
	    }
		
		
        //	**********
		public int Value
		{
			get
			{
				return m_iValue;
			}
			set
			{
				m_iValue		= value;
				CalcBarPosition();
			}
		}

		
        //	**********
        public void Init(Rectangle rect, Control clBar, int iMinValue, int iMaxValue)
		{
			m_clBar		    = clBar;
			m_iMinValue	    = iMinValue;
			m_iMaxValue	    = iMaxValue;
			// Rect is assigned only after the bar and range are stored, because its setter runs
			// both Calc methods, which read them.
			Rect		    = rect;
			
			AddChild(m_clBar);
		}
        

        //	**********
        public void SetRange(int iMinValue, int iMaxValue)
        {
			m_iMinValue	= iMinValue;
			m_iMaxValue	= iMaxValue;
			CalcBarDimensions();
			CalcBarPosition();
		}
		
		
        //	**********
        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
		{
			base.Render(clSpriteBatch, sBlendColor);
			m_clBar.Render(clSpriteBatch, sBlendColor);
		}
		
		
        //	**********
        private void CalcBarDimensions()
		{
			//	Determine the new size
			int iRange		= m_iMaxValue - m_iMinValue;
			Rectangle sRec	= Rect;
			// The bar's height is the track height scaled by height over range. For example, a
			// 200-pixel track with a range of 400 gives 200 * (200/400) = 100.
			sRec.Height		= (int)((float)Height * ((float)Height / (float)iRange));
			
			//	And apply it
			m_clBar.Rect		= sRec;
		}
		
		
        //	**********
        private void CalcBarPosition()
		{
			int iDiff	    = Height - m_clBar.Height;
			int iRange	    = m_iMaxValue - m_iMinValue;
			float fPercent	= (float)(m_iValue - m_iMinValue) / (float)iRange;
			Point clLoc	    = m_clBar.Location;
			// The bar moves through the free space, which is the track height minus the bar
			// height. For example, 200 - 100 = 100 free pixels at 50% of the range puts the bar 50
			// pixels below the track's top.
			clLoc.Y		    = m_sRect.Y + (int)((float)iDiff * fPercent);
			m_clBar.Location	    = clLoc;
		}
    }
}
