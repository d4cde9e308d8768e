using System;
using System.Collections.Generic;
using System.Linq;

#if WINDOWS_PHONE
using System.Windows;
#endif
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BF_Graphic
{
	/// <summary>
	/// Helper class which allows to display text inside
	/// a rectangle.
	/// </summary>
	internal class TextRect
	{
		///////////////////////////////////////////////////////////////////////
		// Member Variables
		///////////////////////////////////////////////////////////////////////
		string					m_strText;			// Text to display
		List<Row>				m_clRows;			// Child for each row
		FontID					m_sFontID;			// Font to use
		SpriteFont				m_clFont;			// Font (retrieved by FontID)
		Color					m_sTextColor;		// Color for text
		Rectangle				m_sRect;			// Rectangle to use
		int						m_iBorderLeft;		// Border left for text
		int						m_iBorderTop;		// Border top for text
		int						m_iBorderRight;		// Border right for text
		int						m_iBorderBottom;	// Border bottom for text
		ETextAlignmentV			m_eVAlignment;		// Vertical alignment of text
		ETextAlignmentH			m_eHAlignment;		// Horizontal alignment of text
		bool					m_bMultiLine;		// Is this a multi-line text element
		bool					m_bFirstFrame;		// First frame render?
		bool					m_bDrawShadow;		// Draw a text shadow
		Color					m_sShadowColor;		// Color of shadow
		

		/// <summary>
		/// Row container class
		/// </summary>
		class Row
		{
			public Rectangle	m_sRect;
			public string		m_strText;

			/// <summary>
			/// Constructor
			/// </summary>
			public Row(string strText, SpriteFont clFont, int iRowIndex)
			{
				// Save properties
				m_strText = strText;

				// Calculate size in pixels
				Vector2 sVec = clFont.MeasureString(m_strText);
				m_sRect = new Rectangle(0, (int)sVec.Y*iRowIndex, (int)sVec.X, (int)sVec.Y);
			}
		}
		
		
		///////////////////////////////////////////////////////////////////////
		// Properties
		///////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Sets or retrieves the color to use for text display.
		/// </summary>
		public Color Color
		{
			get { return m_sTextColor; }
			set { m_sTextColor = value; }
		}
		
		/// <summary>
		/// Sets or gets whether to draw the shadow.
		/// </summary>
		public bool DrawShadow
		{
			get { return m_bDrawShadow; }
			set { m_bDrawShadow = value; }
		}
	
		/// <summary>
		/// Sets or gets the shadow color
		/// </summary>
		public Color ShadowColor
		{
			get { return m_sShadowColor; }
			set { m_sShadowColor = value; }
		}

		/// <summary>
		/// Sets or retrieves the rectangle to use for display.
		/// </summary>
		public Rectangle Rect
		{
			get { return m_sRect; }
			set
			{
				// Save new rectangle
				m_sRect = value;

				// Re-parse text
				ParseText(m_strText);
			}
		}

		/// <summary>
		/// Sets or retrieves the position of the text element.
		/// </summary>
		public Point Location
		{
			get { return m_sRect.Location; }
			set
			{
				// Save new rectangle
				m_sRect.Location = value;

				// Re-align text only
				AlignText();
			}
		}

		/// <summary>
		/// Sets or gets the width
		/// </summary>
		public int Width
		{
			get { return m_sRect.Width; }
			set
			{
				// Save new rectangle
				m_sRect.Width = value;

				// Re-parse text
				ParseText(m_strText);
			}
		}

		/// <summary>
		/// Sets or gets the height
		/// </summary>
		public int Height
		{
			get { return m_sRect.Height; }
			set
			{
				// Save new rectangle
				m_sRect.Height = value;

				// Re-parse text
				ParseText(m_strText);
			}
		}

		/// <summary>
		/// Sets or retrieves the string to display.
		/// </summary>
		public string Text
		{
			get { return m_strText; }
			set
			{
				// Save new text
				m_strText = value;

				// Re-parse text
				ParseText(m_strText);
			}
		}

		/// <summary>
		/// Sets or gets the font id.
		/// </summary>
		public FontID Font
		{
			get { return m_sFontID; }
			set
			{
				// Save new font id
				m_sFontID = value;

				// Retrieve from font pool
				m_clFont = FontPool.Load(m_sFontID);

				// Parse existing text again
				ParseText(m_strText);
			}
		}

		/// <summary>
		/// Retrieves whether this text element can have multiple lines.
		/// </summary>
		public bool MultiLine
		{
			get { return m_bMultiLine; }
		}

		
		public void Scale(float fScaleX, float fScaleY)
		{
			m_sRect.X			= (int)Math.Round(m_sRect.X * fScaleX, MidpointRounding.AwayFromZero);
			m_sRect.Y			= (int)Math.Round(m_sRect.Y * fScaleY, MidpointRounding.AwayFromZero);
			m_sRect.Width		= (int)Math.Round(m_sRect.Width * fScaleX, MidpointRounding.AwayFromZero);
			m_sRect.Height		= (int)Math.Round(m_sRect.Height * fScaleY, MidpointRounding.AwayFromZero);

			// Scale borders
			m_iBorderLeft	= (int)(m_iBorderLeft * fScaleX);
			m_iBorderTop	= (int)(m_iBorderTop * fScaleY);
			m_iBorderRight	= (int)(m_iBorderRight * fScaleX);
			m_iBorderBottom = (int)(m_iBorderBottom * fScaleY);

			// Update font scale
			m_sFontID.m_fScaleFactor = fScaleY;

			// Retrieve from font pool
			m_clFont = FontPool.Load(m_sFontID);

			// Reparse text
			ParseText(m_strText);
		}
		
		#region Construction/Standard Methods
		///////////////////////////////////////////////////////////////////////
		// Construction / Destruction
		///////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Constructor
		/// </summary>
		public TextRect()
		{
			// Initialize
			m_strText			= "";
			m_clRows			= new List<Row>();
			m_sTextColor		= Color.White;
			m_sRect				= new Rectangle(0, 0, 256, 256);

			m_sFontID			= new FontID(0, 1.0f);
			m_clFont=null;

			m_iBorderLeft		= 25;
			m_iBorderTop		= 25;
			m_iBorderRight		= 25;
			m_iBorderBottom		= 25;
			m_eVAlignment		= ETextAlignmentV.ALIGN_BOTTOM;
			m_eHAlignment		= ETextAlignmentH.ALIGN_LEFT;
			m_bMultiLine		= true;
			m_bFirstFrame		= true;
		}

		/// <summary>
		/// Initializes this instance
		/// </summary>
		public void Init(
			FontID				sFontID,
			Color				textColor,
			int					iBorderLeft,
			int					iBorderTop,
			int					iBorderRight,
			int					iBorderBottom,
			ETextAlignmentV		eVAlignment,
			ETextAlignmentH		eHAlignment,
			bool				bMultiLine)
		{
			// Initialize
			m_sFontID			= sFontID;
			m_clFont			= FontPool.Load(m_sFontID);
			m_sTextColor		= textColor;
			m_iBorderLeft		= iBorderLeft;
			m_iBorderTop		= iBorderTop;
			m_iBorderRight		= iBorderRight;
			m_iBorderBottom		= iBorderBottom;
			m_eVAlignment		= eVAlignment;
			m_eHAlignment		= eHAlignment;
			m_bMultiLine		= bMultiLine;
		}

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		public void Init(
			string				strText,
			FontID				sFontID,
			Color				textColor,
			int					iBorderLeft,
			int					iBorderTop,
			int					iBorderRight,
			int					iBorderBottom,
			ETextAlignmentV		eVAlignment,
			ETextAlignmentH		eHAlignment,
			bool				bMultiLine)
		{
			// Initialize
			m_sFontID			= sFontID;
			m_clFont			= FontPool.Load(m_sFontID);
			m_sTextColor		= textColor;
			m_iBorderLeft		= iBorderLeft;
			m_iBorderTop		= iBorderTop;
			m_iBorderRight		= iBorderRight;
			m_iBorderBottom		= iBorderBottom;
			m_eVAlignment		= eVAlignment;
			m_eHAlignment		= eHAlignment;
			m_bMultiLine		= bMultiLine;

			// Set string
			Text				= strText;
		}
	
		/// <summary>
		/// Renders text in given formatting.
		/// </summary>
		public void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
		{
			Color sCol=new Color(m_sTextColor.ToVector4()*sBlendColor.ToVector4());

			// Skip first frame - no calculation done yet
			if (m_bFirstFrame)
			{
				sCol = Color.Transparent;
				m_bFirstFrame = false;
			}

			// Render shadow first?
			if (m_bDrawShadow)
			{
				for (int i = 0; i < m_clRows.Count; i++)
				{
					clSpriteBatch.DrawString(
						m_clFont,
						m_clRows[i].m_strText,
						new Vector2(
							m_clRows[i].m_sRect.X + 1,
							m_clRows[i].m_sRect.Y + 1),
						m_sShadowColor);
				}
			}

			// Render all rows
			for (int i = 0; i < m_clRows.Count; i++)
			{
				clSpriteBatch.DrawString(
					m_clFont,
					m_clRows[i].m_strText,
					new Vector2(
							   m_clRows[i].m_sRect.X,
							   m_clRows[i].m_sRect.Y),
					sCol);
			}
		}

		#endregion Construction/Standard Methods
		///////////////////////////////////////////////////////////////////////
		// Public Methods
		///////////////////////////////////////////////////////////////////////
		#region Public Methods

		/// <summary>
		/// Resizes the label to fit its contents.
		/// </summary>
		public void FitSizeToContents()
		{
			if (m_clRows.Count > 0)
			{
				// Calculate height
				int iHeight = m_clRows.Count * m_clRows[0].m_sRect.Height;

				// Calculate width of rows
				int iWidth = 0;

				// Calculate maximum width of all rows. We take the
				// widest row width and then fit the width of the control
				// to that plus the left and right border of course.
				for (int i = 0; i < m_clRows.Count; i++)
					iWidth = Math.Max(iWidth, m_clRows[i].m_sRect.Width);

				// Adjust rectangle size
				m_sRect.Width = iWidth + m_iBorderLeft + m_iBorderRight;
				m_sRect.Height = iHeight + m_iBorderTop + m_iBorderBottom;

				// Re-align text for the new size
				AlignText();
			}
		}

		/// <summary>
		/// Fits the height to the contents only
		/// </summary>
		public void FitHeightToContents(int iWidth)
		{
			if (m_clRows.Count > 0)
			{
				// Set the width with unrestricted height so no rows are cut off
				m_sRect.Height = int.MaxValue;
				Width = iWidth;
	
				// Calculate height
				int iHeight = m_clRows.Count * m_clRows[0].m_sRect.Height;

				// Adjust rectangle size
				Height = iHeight + m_iBorderTop + m_iBorderBottom;
			}
		}

		/// <summary>
		/// Retrieves the width of the widest row.
		/// </summary>
		public int GetMaxRowWidth()
		{
			int iMax = 0;
			foreach (Row clItem in m_clRows)
			{
				if (clItem.m_sRect.Width > iMax)
					iMax = clItem.m_sRect.Width;
			}
			return iMax;
		}

		/// <summary>
		/// Measures a string based on the currently set font.
		/// </summary>
		public Vector2 MeasureString(string strText)
		{
			if (null == m_clFont)
				return Vector2.Zero;
            return m_clFont.MeasureString(strText);
		}

		/// <summary>
		/// Retrieves the top left position of the text;
		/// </summary>
		public Point GetTextTopLeft()
		{
			if (m_clRows.Count > 0)
			{
				return m_clRows[0].m_sRect.Location;
			}
			return Rect.Location;
		}
		
		#endregion Public Methods
		///////////////////////////////////////////////////////////////////////
		// Helper Methods
		///////////////////////////////////////////////////////////////////////
		#region Helper Methods

		/// <summary>
		/// Parses a string into lines
		/// </summary>
		private void ParseText(string strText)
		{
			// No font loaded yet - nothing to measure
			if (null == m_clFont)
				return;

			// Text to split into rows
			List<string>		astrRows = new List<string>();
			Rectangle			sRect;

			// Create usable rectangle
			sRect		= Rect;
			sRect .X	+= m_iBorderLeft;
			sRect.Y		+= m_iBorderTop;
			sRect.Width	-= m_iBorderLeft + m_iBorderRight;
			sRect.Height-= m_iBorderTop + m_iBorderBottom;

			// Calculate rows
			CalcRows(m_clRows, sRect, strText);

			// And now align the text in the rows
			AlignText();
		}

		/// <summary>
		/// Calculates the rows of text for the given
		/// text and the rectangle
		/// </summary>
		private void CalcRows(List<Row> clRows,
			Rectangle sRect, string strText)
		{
			string			strTextLine = string.Empty;
			string[]		astrTextLines = strText.Split('\n');
			int				iYPos = 0;
			int				iYExtent = 0;
			Vector2			sMeasure = new Vector2(0.0f, 0.0f);
			int				iRowCharCount = 0;

			// Empty rows
			clRows.Clear();

			// Go through all lines of text
			for (int iTextLineIndex = 0; iTextLineIndex < astrTextLines.Length; iTextLineIndex++)
			{
				// Split the line by words
				string[] astrWordsInLine = astrTextLines[iTextLineIndex].Split(' ');

				// Replace all non-breakable spaces by standard ones
				for (int i = 0; i < astrWordsInLine.Length; i++)
					astrWordsInLine[i] = astrWordsInLine[i].Replace('\u00A0', ' ');

				// Iterate all words and add them to the text line until
				// the maximum width of the available space is reached.
				for (int i = 0; i < astrWordsInLine.Length; i++)
				{
					// Measure text line with current word added. If there is
					// already text, then a space has to be left before appending
					// the string.
					if (strTextLine.Length > 0)
						sMeasure = m_clFont.MeasureString(strTextLine + ' ' + astrWordsInLine[i]);
					else if (astrWordsInLine[i].Length > 0)
						sMeasure = m_clFont.MeasureString(astrWordsInLine[i]);
					else
						sMeasure = m_clFont.MeasureString(" ");

					// Is it too wide? Then store the current line and
					// fill the next one. Otherwise add the word.
					if (sMeasure.X > sRect.Width)
					{
						// Add to y extents
						iYExtent += (int)sMeasure.Y;

						// Is the text rect too small?
						if (iYExtent > sRect.Height)
							return;

						// Does the line hold a single word only which
						// does not fit in the given rectangle? Then stop
						// adding rows.
						if (iRowCharCount == 1 &&
							m_clFont.MeasureString(strTextLine).X > sRect.Width)
						{
							return;
						}

						// Add row to text array
						clRows.Add(new Row(strTextLine,
							m_clFont, iYPos));

						// Exit if only a single row is allowed
						if (!m_bMultiLine)
							return;

						// Increase for next row
						iYPos++;

						// Initialize the text line string
						strTextLine = string.Empty;
					}

					// Add word to line
					if (strTextLine.Length > 0)
					{
						strTextLine = strTextLine + ' ' + astrWordsInLine[i];
						iRowCharCount++;
					}
					else
					{
						// In this case, insert at least a single empty character
						// otherwise the next row's measurement will fail since
						// the font returns a measurement of 0 for the string " ".
						// What this also means is, that every empty line will have a
						// height of 0 then, which is what we want.
						if (astrWordsInLine[i].Length > 0)
							strTextLine = astrWordsInLine[i];
						else
							strTextLine = " ";

						// First character!
						iRowCharCount = 1;
					}
				}

				// Add remaining line if there is one
				iYExtent += (int)sMeasure.Y;

				// Is the rect too little for the extent?
				if (iYExtent > sRect.Height)
					return;

				// Add row to text array
				clRows.Add(new Row(strTextLine,
					m_clFont, iYPos));

				// Exit if only a single row is allowed
				if (!m_bMultiLine)
					return;

				// Increase for next row
				iYPos++;

				// Initialize the text line string anyway since
				// calling split with a string
				// with a single linefeed at the end will result
				// in the split result having an additional entry
				strTextLine = string.Empty;
			}
		}
		
		/// <summary>
		/// Aligns text within the given rectangle and
		/// using the specified alignment
		/// </summary>
		private void AlignText()
		{
			// Mind the border
			if (m_clRows.Count > 0)
			{
				Rectangle sRect;

				// Create usable rectangle
				sRect = Rect;
				sRect.X += m_iBorderLeft;
				sRect.Y += m_iBorderTop;
				sRect.Width -= m_iBorderLeft + m_iBorderRight;
				sRect.Height -= m_iBorderTop + m_iBorderBottom;

				// First adjust vertical
				int iPosY = sRect.Y;

				// We simply assume that every row has
				// the same height, which is true since
				// every row uses the same font and its
				// height should be homogenous for every
				// character available.

				// Calc height of block of text
				int iHeight = m_clRows.Count * m_clRows[0].m_sRect.Height;
			
				// Calc the y position
				switch (m_eVAlignment)
				{
					case ETextAlignmentV.ALIGN_TOP:
						iPosY = sRect.Y;
						break;
					case ETextAlignmentV.ALIGN_CENTERED:
						iPosY = sRect.Y + (sRect.Height - iHeight) / 2;
						break;
					case ETextAlignmentV.ALIGN_BOTTOM:
						iPosY = sRect.Y + (sRect.Height - iHeight);
						break;
				}

				// Align the rows individually
				for (int i = 0; i < m_clRows.Count; i++)
				{
					// Set y pos
					m_clRows[i].m_sRect.Y = iPosY + m_clRows[i].m_sRect.Height * i;

					// Align horizontally
					switch (m_eHAlignment)
					{
						case ETextAlignmentH.ALIGN_LEFT:
							m_clRows[i].m_sRect.X = sRect.X;
							break;

						case ETextAlignmentH.ALIGN_CENTERED:
							m_clRows[i].m_sRect.X = sRect.X + (sRect.Width - m_clRows[i].m_sRect.Width) / 2;
							break;

						case ETextAlignmentH.ALIGN_RIGHT:
							m_clRows[i].m_sRect.X = sRect.X + (sRect.Width - m_clRows[i].m_sRect.Width);
							break;
					}
				}
			}
		}

		#endregion Helper Methods
	}
}
