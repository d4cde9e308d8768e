/*
 * One packet of the scratch card shop as a control. Init stacks the packet picture, the card count
 * and a trade-in button in a vertical LinearLayout, fits the layout to its contents and then gives
 * the control the layout's rectangle. The Rect override, ApplyScaleFactors and Render keep that
 * inner layout in step with the control. ApplyScaleFactors uses m_clLytMain without a null check,
 * so Init has to run first.
 */
using System;
using BF_GUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VellaVo
{
	/// <summary>
	/// Shows one scratch card packet of the buy scratch card packages dialog with its trade in button.
	/// </summary>
	class ScratchCardButton : Control
	{
		#region Class functions

		/// <summary>
		/// Sets up the packet image, the scratch card count and the trade in button with the costs in rubies.
		/// </summary>
		public void Init( Enums.ScratchCardPacket eScratchCardPacket, int iScratchCardCount, int iCostsInRubies, Button.OnClickEvent clOnTradeIn )
		{
			m_iScratchCardCount = iScratchCardCount;
			m_iCostsInRubies = iCostsInRubies;

			BF_Graphic.FontID clFontID = new BF_Graphic.FontID( Font.GAME_12_BOLD, 1.0f );

			m_clLytMain = new LinearLayout( LinearLayout.EType.TYPE_VERTICAL, 0, 0 );

			BF_Graphic.TileTexture clTexture = TextureManager.GetTexture( eScratchCardPacket );
			// The image takes the size of the texture's first tile rectangle.
			Image clImgPacket = new Image( clTexture, new Rectangle( 0, 0, clTexture.m_sRects[0].Width, clTexture.m_sRects[0].Height ) );
			clImgPacket.Hitable = false;
			m_clLytMain.AddCell( LinearLayout.CreateDefaultCell( clImgPacket ) );

			TextBox clTbCount = new TextBox();
			clTbCount.Init( String.Format( Translations.GetString( "IDS_X_SCRATCH_CARDS" ), iScratchCardCount ), clFontID, Color.Black, Color.Transparent,
				5, 5, 5, 5, BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_CENTERED, false );
			clTbCount.FitSizeToContents();
			clTbCount.Hitable = false;
			m_clLytMain.AddCell( LinearLayout.CreateDefaultCell( clTbCount ) );

			m_clBtTradeIn = new ImageTextButton();
			m_clBtTradeIn.SetTexture( Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground( Button.EVisualStates.VsInactive ) );
			m_clBtTradeIn.SetTexture( Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground( Button.EVisualStates.VsActive ) );
			m_clBtTradeIn.SetTexture( Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground( Button.EVisualStates.VsDisabled ) );
			m_clBtTradeIn.Init( TextureManager.GetResourceIconTexture( Enums.ResourceTypes.PAYMENT ), clFontID,
				String.Format( "( {0} ) {1}", iCostsInRubies, Translations.GetString( "IDS_TRADE_IN" ) ), Color.White, 0, 1.0f );
			m_clBtTradeIn.OnClick += clOnTradeIn;
			m_clLytMain.AddCell( LinearLayout.CreateDefaultCell( m_clBtTradeIn ) );

			AddChild( m_clLytMain );

			// Fitting and recalculating first gives the size that the following Rect assignment
			// hands back to the layout through the override, which recalculates it again.
			m_clLytMain.FitSizeToContents();
			m_clLytMain.RecalcLayout();
			Rect = m_clLytMain.Rect;
		}

		#endregion

		#region (Overwritten) class functions

		public override Rectangle Rect
		{
			get
			{
				return base.Rect;
			}
			set
			{
				base.Rect = value;
				// Until Init has created the layout, setting Rect changes only the base rectangle.
				if ( m_clLytMain != null )
				{
					m_clLytMain.Rect = value;
					m_clLytMain.RecalcLayout();
				}
			}
		}

		public override void ApplyScaleFactors( float fScaleX, float fScaleY )
		{
			Rectangle sRect = base.Rect;
			// Position and size are scaled and rounded half away from zero, so a width of 101 at
			// 1.5 becomes 152. base.Rect is written directly so the override does not reset the
			// layout, which scales itself next.
			sRect.X = (int)Math.Round( sRect.X * fScaleX, MidpointRounding.AwayFromZero );
			sRect.Y = (int)Math.Round( sRect.Y * fScaleY, MidpointRounding.AwayFromZero );
			sRect.Width = (int)Math.Round( sRect.Width * fScaleX, MidpointRounding.AwayFromZero );
			sRect.Height = (int)Math.Round( sRect.Height * fScaleY, MidpointRounding.AwayFromZero );
			base.Rect = sRect;
			m_clLytMain.ApplyScaleFactors( fScaleX, fScaleY );
		}

		public override void Render( SpriteBatch clSpriteBatch, Color sBlendColor )
		{
			// Children are drawn after the base control and only while it is visible.
			base.Render( clSpriteBatch, sBlendColor );

			if ( m_bVisible )
			{
				for ( int i=0; i<m_children.Count; i=i+1 )
				{
					m_children[i].Render( clSpriteBatch, sBlendColor );
				}
			}
		}

		#endregion

		#region Properties

		public Button BtTradeIn
		{
			get { return m_clBtTradeIn; }
		}

		public int ScratchCardCount
		{
			get { return m_iScratchCardCount; }
		}

		public int CostsInRubies
		{
			get { return m_iCostsInRubies; }
		}

		#endregion

		#region Attributes

		private LinearLayout m_clLytMain;
		private ImageTextButton m_clBtTradeIn;
		private int m_iScratchCardCount;
		private int m_iCostsInRubies;

		#endregion
	}
}
