/*
 * Pairs a texture with the source rectangle to draw from it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BF_Graphic
{
	internal struct STexture
	{
		public STexture( Texture2D clTexture, Rectangle sRect )
		{
			m_clTexture	= clTexture;
			m_sRect		= sRect;
		}
		
		public Texture2D m_clTexture;
		public Rectangle m_sRect;
	}
}
