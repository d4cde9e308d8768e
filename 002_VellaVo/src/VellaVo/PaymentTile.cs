/*
 * Draws a payment tile with one of nine textures chosen from its container's index, then lets the
 * container draw its animations at the same spot.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VellaVo
{
	class PaymentTile : GardenTile
	{
		#region Constructors
		
		public PaymentTile( GardenTileContainer clContainer )
		{
			m_clContainer = clContainer;
			Type = Enums.ResourceTypes.PAYMENT_TILE;
		}
		
		#endregion Constructors
		
		
		
		#region GardenTile Implementation
		
		public override void DrawTile( SpriteBatch clSpriteBatch, int iScreenX, int iScreenY, Color sBlendColor )
		{
			// Index 0 to 8 picks textures 0 to 8, and index 13 wraps to texture 4.
			int iTextureOffset = m_clContainer.Index%9;// reset after every 9th tile
			
			BF_Graphic.STexture stPlantTexure = TextureManager.GetTexture( Type, iTextureOffset );
			
			// The destination keeps the source rectangle's size, so the texture is drawn unscaled.
			clSpriteBatch.Draw( stPlantTexure.m_clTexture, new Rectangle(iScreenX,iScreenY,stPlantTexure.m_sRect.Width,stPlantTexure.m_sRect.Height), stPlantTexure.m_sRect, sBlendColor );
			
			m_clContainer.DrawAnimations( clSpriteBatch, iScreenX, iScreenY, stPlantTexure.m_sRect );
		}
		
		#endregion GardenTile Implementation
	}
}
