/*
 * Base for tiles on the garden map. It draws the texture for its resource type and graphic layer,
 * then the container's animations over the same spot. It sends spells to the server so the
 * container can update the tile from the reply. Subclasses override Update and ApplyMagic; the
 * parameterless constructor leaves the container unset, and BlockedTile assigns it itself.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VellaVo
{
	internal class GardenTile
	{
		/// <summary>
		/// Lifts the wither layer's texture by 2 when drawn.
		/// </summary>
		private const int WITHER_TEXTURE_OFFSET_Y = -2;

		// tile size in pixels on the garden map
		public const int SIZE_X = 116;
		public const int SIZE_Y = 68;
		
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

		/// <summary>
		/// The destination has the source rect's own size, so the texture is drawn unscaled at the
		/// screen position. The wither offset shifts only the texture, not the animations.
		/// </summary>
		public virtual void DrawTile( SpriteBatch clSpriteBatch, int iScreenX, int iScreenY, Color sBlendColor )
		{
			BF_Graphic.STexture sTexture = TextureManager.GetTexture( m_eType, m_iGraphicLayer );
			int yOffset = 0;
			if (m_iGraphicLayer == (int)Enums.BonusLayers.WITHER)
				yOffset = WITHER_TEXTURE_OFFSET_Y;
			
			clSpriteBatch.Draw( sTexture.m_clTexture, new Rectangle( iScreenX, iScreenY + yOffset, sTexture.m_sRect.Width, sTexture.m_sRect.Height ), sTexture.m_sRect, sBlendColor );
			m_clContainer.DrawAnimations( clSpriteBatch, iScreenX, iScreenY, sTexture.m_sRect );
		}

		// casts a spell on this tile; the server's answer replaces the tile
		protected void CastSpell( Enums.SpellTypes eSpellType, int iParam )
		{
			m_clContainer.SpellInProgress = true;
			new ServerCall.AcademyInterface.cast_spell( new ServerCall.AcademyInterface.cast_spell.GatherCastSpellCB( this.GatherCastSpell ), eSpellType, m_clContainer.X, m_clContainer.Y, iParam );
		}

		/// <summary>
		/// On success the tile is updated, and the harvest result animation plays only when the
		/// reply lists added plants. A timeout or failed call changes nothing here.
		/// </summary>
		private void GatherCastSpell( ServerCall.AcademyInterface.cast_spell clCastSpell )
		{
			if (!clCastSpell.ConnectionTimeOut && !clCastSpell.CallFailed)
			{
				m_clContainer.UpdateTile( clCastSpell );
				if (clCastSpell.added_plants != null)
					m_clContainer.StartAnimHarvestResult( clCastSpell.m_iAddedSeeds, clCastSpell.added_xp, clCastSpell.added_mana, clCastSpell.m_iAddedMiragie );
			}
		}

		private Enums.ResourceTypes m_eType;
		/// <summary>
		/// Chooses the texture layer; the wither layer also gets a vertical offset in DrawTile.
		/// </summary>
		protected int m_iGraphicLayer;
		protected GardenTileContainer m_clContainer;
	}
}
