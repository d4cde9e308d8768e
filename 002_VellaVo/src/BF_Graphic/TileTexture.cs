/*
 * Splits one source rectangle of a texture into a grid of 1, 3 or 9 cells, so a frame can be drawn
 * with fixed-size border cells and a stretchable middle. Each static Create method calls a private
 * constructor that fills parallel texture and rectangle arrays in row-major order. Width and
 * Height then add up cell sizes along the first row and first column, giving the full source size
 * when the cells tile it.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BF_Graphic
{
	internal class TileTexture
	{
		/// <summary>
		/// The number in each name is the count of cells the source rectangle is cut into.
		/// </summary>
		public enum EType
		{
			TILE_1 = 0,
			TILE_3,
			TILE_9,
		}
		
		public EType Type
		{
			get { return m_eType; }
		}
		
		public int Rows
		{
			get { return m_iRows; }
		}
		
		public int Columns
		{
			get { return m_iColumns; }
		}
		
		public int Width
		{
			get
			{
			    // Sums the first m_iColumns cells, which form the top row; for TILE_9 of a
			    // 100-wide rect with border 10 this is 10 + 80 + 10 = 100.
			    int iRet = 0;

				for( int i = 0 ; i < m_iColumns ; i++ )
					iRet += m_sRects[ i ].Width;

				return iRet;
			}
		}
		
		public int Height
		{
			get
			{
			    int iRet = 0;

				// Steps the index by m_iColumns to read the first cell of each row; a vertical
				// TILE_3 has one column, so it reads cells 0, 1 and 2.
				for( int i = 0 ; i < m_iRows ; i++ )
					iRet += m_sRects[ i * m_iColumns ].Height;
					
				return iRet;
			}
		}
		
		/// <summary>
		/// The constructors are private, so these factories are the only way to build an instance.
		/// </summary>
		public static TileTexture CreateTile1( Texture2D texture, Rectangle sTextureRect )
		{
			return new TileTexture( texture, sTextureRect );
		}
		
		public static TileTexture CreateTile3( Texture2D texture, Rectangle sTextureRect, int iBorder, bool bVertical )
		{
			return new TileTexture( texture, sTextureRect, iBorder, bVertical );
		}
				
		public static TileTexture CreateTile9( Texture2D texture, Rectangle sTextureRect, int iBorder )
		{
			return new TileTexture( texture, sTextureRect, iBorder );
		}
		
		private TileTexture( Texture2D texture, Rectangle sTextureRect )
		{
			m_eType     = TileTexture.EType.TILE_1;
			m_iRows     = 1;
			m_iColumns  = 1;
			m_clTextures  = new Texture2D[] { texture };
			m_sRects       = new Rectangle[] 
			{
				sTextureRect,
			};
		}

		/// <summary>
		/// The two end cells are iBorder thick and the middle takes the rest, so iBorder should be
		/// at most half the split side. Example: vertical, Y = 0, height 64, border 16 gives cells
		/// at Y 0, 16, 48 with heights 16, 32, 16.
		/// </summary>
		private TileTexture( Texture2D texture, Rectangle sTextureRect, int iBorder, bool bVertical )
		{
			m_eType     = TileTexture.EType.TILE_3;
			// The same texture is repeated per cell, so callers index both arrays with the same
			// cell number.
			m_clTextures  = new Texture2D[] { texture, texture, texture};
			m_sRects       = new Rectangle[3];

			// Vertical
			if( bVertical )
			{
				m_iRows     = 3;
				m_iColumns  = 1;
				m_sRects[ 0 ].X        = sTextureRect.X;
				m_sRects[ 0 ].Y        = sTextureRect.Y;
				m_sRects[ 0 ].Width    = sTextureRect.Width;
				m_sRects[ 0 ].Height   = iBorder;
				m_sRects[ 1 ].X        = sTextureRect.X;
				m_sRects[ 1 ].Y        = sTextureRect.Y + iBorder;
				m_sRects[ 1 ].Width    = sTextureRect.Width;
				m_sRects[ 1 ].Height   = sTextureRect.Height - iBorder - iBorder;
				m_sRects[ 2 ].X        = sTextureRect.X;
				m_sRects[ 2 ].Y        = sTextureRect.Y + sTextureRect.Height - iBorder;
				m_sRects[ 2 ].Width    = sTextureRect.Width;
				m_sRects[ 2 ].Height   = iBorder;
			}
			// Horizontal
			else
			{
				// Horizontal lays the cells left to right at full height, the mirror of the
				// vertical case.
				m_iRows     = 1;
				m_iColumns  = 3;
				m_sRects[ 0 ].X        = sTextureRect.X;
				m_sRects[ 0 ].Y        = sTextureRect.Y;
				m_sRects[ 0 ].Width    = iBorder;
				m_sRects[ 0 ].Height   = sTextureRect.Height;
				m_sRects[ 1 ].X        = sTextureRect.X + iBorder;
				m_sRects[ 1 ].Y        = sTextureRect.Y;
				m_sRects[ 1 ].Width    = sTextureRect.Width - iBorder - iBorder;
				m_sRects[ 1 ].Height   = sTextureRect.Height;
				m_sRects[ 2 ].X        = sTextureRect.X + sTextureRect.Width - iBorder;
				m_sRects[ 2 ].Y        = sTextureRect.Y;
				m_sRects[ 2 ].Width    = iBorder;
				m_sRects[ 2 ].Height   = sTextureRect.Height;
			}
		}
		
	    private TileTexture( Texture2D texture, Rectangle sTextureRect, int iBorder )
		{
			m_eType     = TileTexture.EType.TILE_9;
			// Corners are iBorder squares, edge cells stretch along one axis and index 4 is the
			// centre. Example: rect (0,0,48,48), border 8 gives centre (8,8,32,32) and
			// bottom-right corner (40,40,8,8).
			m_iRows     = 3;
			m_iColumns  = 3;
			m_clTextures  = new Texture2D[] { texture, texture, texture, texture, texture, texture, texture, texture, texture};
			m_sRects       = new Rectangle[9];

			m_sRects[ 0 ].X        = sTextureRect.X;
			m_sRects[ 0 ].Y        = sTextureRect.Y;
			m_sRects[ 0 ].Width    = iBorder;
			m_sRects[ 0 ].Height   = iBorder;

			m_sRects[ 1 ].X        = sTextureRect.X + iBorder;
			m_sRects[ 1 ].Y        = sTextureRect.Y;
			m_sRects[ 1 ].Width    = sTextureRect.Width - iBorder - iBorder;
			m_sRects[ 1 ].Height   = iBorder;

			m_sRects[ 2 ].X        = sTextureRect.X + sTextureRect.Width - iBorder;
			m_sRects[ 2 ].Y        = sTextureRect.Y;
			m_sRects[ 2 ].Width    = iBorder;
			m_sRects[ 2 ].Height   = iBorder;

			m_sRects[ 3 ].X        = sTextureRect.X;
			m_sRects[ 3 ].Y        = sTextureRect.Y + iBorder;
			m_sRects[ 3 ].Width    = iBorder;
			m_sRects[ 3 ].Height   = sTextureRect.Height - iBorder - iBorder;
			
			m_sRects[ 4 ].X        = sTextureRect.X + iBorder;
			m_sRects[ 4 ].Y        = sTextureRect.Y + iBorder;
			m_sRects[ 4 ].Width    = sTextureRect.Width - iBorder - iBorder;
			m_sRects[ 4 ].Height   = sTextureRect.Height - iBorder - iBorder;

			m_sRects[ 5 ].X        = sTextureRect.X + sTextureRect.Width - iBorder;
			m_sRects[ 5 ].Y        = sTextureRect.Y + iBorder;
			m_sRects[ 5 ].Width    = iBorder;
			m_sRects[ 5 ].Height   = sTextureRect.Height - iBorder - iBorder;

			m_sRects[ 6 ].X        = sTextureRect.X;
			m_sRects[ 6 ].Y        = sTextureRect.Y + sTextureRect.Height - iBorder;
			m_sRects[ 6 ].Width    = iBorder;
			m_sRects[ 6 ].Height   = iBorder;

			m_sRects[ 7 ].X        = sTextureRect.X + iBorder;
			m_sRects[ 7 ].Y        = sTextureRect.Y + sTextureRect.Height - iBorder;
			m_sRects[ 7 ].Width    = sTextureRect.Width - iBorder - iBorder;
			m_sRects[ 7 ].Height   = iBorder;

			m_sRects[ 8 ].X        = sTextureRect.X + sTextureRect.Width - iBorder;
			m_sRects[ 8 ].Y        = sTextureRect.Y + sTextureRect.Height - iBorder;
			m_sRects[ 8 ].Width    = iBorder;
			m_sRects[ 8 ].Height   = iBorder;
		}
		
		private EType m_eType;                          // Type of Texture
		private int m_iRows;                                // Rows
		private int m_iColumns;                             // Columns
		/// <summary>
		/// Public arrays read together: the cell at row r, column c is at index r * Columns + c in
		/// both.
		/// </summary>
		public Texture2D[] m_clTextures;                   // Texture
		public Rectangle[] m_sRects;                        // Texture Rect
	};

	// Texture types under the name ETextureType: a single image texture is a TileTexture of type TILE_1
	internal static class ETextureType
	{
		/// <summary>
		/// Lets a plain single image be handled as a one-cell tile.
		/// </summary>
		public const TileTexture.EType ImageTexture = TileTexture.EType.TILE_1;
	};
}
