using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VellaVo
{
	internal class GardenTile
	{
		private const int WITHER_TEXTURE_OFFSET_Y = -2;
		
		public GardenTileContainer Container { get { return m_clContainer; } }
		
		public GardenTile()
		{
			m_eType = Enums.ResourceTypes.NONE;
			m_iGraphicLayer = 0;
		}
		
		public GardenTile( GardenTileContainer clContainer )
		{
			m_eType = Enums.ResourceTypes.NONE;
			m_iGraphicLayer = 0;
			m_clContainer = clContainer;
		}
		
		public Enums.ResourceTypes Type 
		{
			get { return m_eType; }
			set { m_eType = value; }
		}
		
		public virtual void Update( GameTime clGameTime )
		{
		}
        
        public virtual GardenTile ApplyMagic( Enums.SpellTypes eSpellType )
        {           
            return this;
        }

		public virtual void DrawTile( SpriteBatch clSpriteBatch, int iScreenX, int iScreenY, Color sBlendColor )
		{
			BF_Graphic.STexture sTexture = TextureManager.GetTexture( m_eType, m_iGraphicLayer );
			int yOffset = 0;
			if (m_iGraphicLayer == (int)Enums.BonusLayers.WITHER)
				yOffset = WITHER_TEXTURE_OFFSET_Y;
			
			clSpriteBatch.Draw( sTexture.m_clTexture, new Rectangle( iScreenX, iScreenY + yOffset, sTexture.m_sRect.Width, sTexture.m_sRect.Height ), sTexture.m_sRect, sBlendColor );
			m_clContainer.DrawAnimations( clSpriteBatch, iScreenX, iScreenY, sTexture.m_sRect );
		}

		private Enums.ResourceTypes m_eType;
		protected int m_iGraphicLayer;
		protected GardenTileContainer m_clContainer;
	}
}
