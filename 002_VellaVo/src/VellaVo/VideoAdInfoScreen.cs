/*
 * Builds an info dialog about video ads and adds three rows to the main layout. The first row
 * holds a text with the next ad interval and bonus values, with a bonus icon beside it. Below come
 * a "do not display anymore" check box and an OK button. Toggling the check box writes the inverse
 * of its state to GameSettings as the display flag. OK closes the dialog with CLOSE_CODE_OK.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using BF_GUI;

namespace VellaVo
{
	/// <summary>
	/// All controls are built in InitPanel; the constructor only passes the caption to the base
	/// panel.
	/// </summary>
	class VideoAdInfoScreen : MainMenuPanel
	{
		#region Class constants

		/// <summary>
		/// Passed as padding to the OK button's Init and also used as its cell's bottom border.
		/// </summary>
		private const int BUTTONS_BOTTOM_OFFSET = 10;

		#endregion

		#region Class functions

		/// <summary>
		/// Initializes a new instance of the <see cref="VideoAdInfoScreen"/> class.
		/// </summary>
		/// <param name="clContent">The content manager.</param>
		/// <param name="clParent">The parent.</param>
		public VideoAdInfoScreen( ContentManager clContent, Panel clParent ) : base( clContent, clParent, Translations.GetString( "IDS_VIDEO_AD_INFO_CAPTION" ) )
		{
		}

		#endregion

		#region Overwritten ControlPanel methods

		protected override void InitPanel()
		{
			// Called first; the code below uses m_clLytMain and m_clMasterTransform, which this
			// method does not create.
			base.InitPanel();

			BF_Graphic.FontID clFontTextBox = new BF_Graphic.FontID( (short)Enums.EFonts.FONT_DIALOG_TEXT, 1.0f );

			// A horizontal row as wide as the panel, created with height 0; its height is set by
			// FitHeightToContents once both cells are added.
			m_clLytInfo = new LinearLayout( LinearLayout.EType.TYPE_HORIZONTAL, m_clMasterTransform.Width, 0 );

			BF_Graphic.TileTexture clImage = TextureManager.GetAdBonusIcon();
			Image clImgBonusIcon = new Image();
			clImgBonusIcon.SetTexture( clImage );
			// The icon is sized to the first rectangle of its tile texture.
			clImgBonusIcon.Rect = new Rectangle( 0, 0, clImage.m_sRects[0].Width, clImage.m_sRects[0].Height );

			m_clTbInfo = new TextBox();
			// The format string receives three arguments in order: the next playback interval, the
			// full bonus and the reduced bonus.
			m_clTbInfo.Init( string.Format( Translations.GetString( "IDS_VIDEO_AD_INFO_TEXT" ), 
									Garden.Instance.NextAdPlaybackInterval, 
									Garden.Instance.AdPlaybackBonus,
									Garden.Instance.AdPlaybackBonusReduced ), 
							clFontTextBox, Color.Black, Color.White * 0.0f, 13, 0, 0, 0, 
							BF_Graphic.ETextAlignmentV.ALIGN_TOP, 
							BF_Graphic.ETextAlignmentH.ALIGN_LEFT, 
							true );
			// Keep some extra space at the right that the couple of coins are not overwritten by the text.
			m_clTbInfo.FitHeightToContents( m_clMasterTransform.Width - clImgBonusIcon.Rect.Width - 26 );

			LinearLayout.SCell sCell1 = LinearLayout.CreateDefaultCell( m_clTbInfo );
			// The text cell is added before the icon cell, so the text comes first in the row.
			m_clLytInfo.AddCell( sCell1 );

			LinearLayout.SCell sCell2 = LinearLayout.CreateDefaultCell( clImgBonusIcon );
			sCell2.m_bControlFillCell = false;
			// The bonus icon should use the right space of the layout. Everything else 
			// that is left from the text will be used for the gap between text and bonus icon.
			sCell2.m_fWeight = 1.0f;
			m_clLytInfo.AddCell( sCell2 );

			// Must run after both cells are added so the fitted height takes both the text and the
			// icon into account.
			m_clLytInfo.FitHeightToContents();

			LinearLayout.SCell sCellLytInfo = LinearLayout.CreateDefaultCell( m_clLytInfo );
			sCellLytInfo.m_bControlFillCell = false;
			// Weight 1 without filling gives the info row spare layout space while the row keeps
			// its fitted size.
			sCellLytInfo.m_fWeight = 1.0f;
			m_clLytMain.AddCell( sCellLytInfo );

			m_clChkDontShowAnymore = new CheckBox( clFontTextBox, Translations.GetString( "IDS_DO_NOT_DISPLAY_ANYMORE" ), 0.75f );
			// Textures are set for checked and unchecked in both the inactive and active visual
			// states; no disabled texture is set.
			m_clChkDontShowAnymore.SetCheckedTexture( Button.EVisualStates.VsInactive, TextureManager.GetCheckBoxTexture( true, Button.EVisualStates.VsInactive ) );
			m_clChkDontShowAnymore.SetCheckedTexture( Button.EVisualStates.VsActive, TextureManager.GetCheckBoxTexture( true, Button.EVisualStates.VsActive ) );
			m_clChkDontShowAnymore.SetUncheckedTexture( Button.EVisualStates.VsInactive, TextureManager.GetCheckBoxTexture( false, Button.EVisualStates.VsInactive ) );
			m_clChkDontShowAnymore.SetUncheckedTexture( Button.EVisualStates.VsActive, TextureManager.GetCheckBoxTexture( false, Button.EVisualStates.VsActive ) );
			// Starts unchecked whatever the stored setting is; the setting is written only on a
			// toggle, so closing without toggling leaves it unchanged.
			m_clChkDontShowAnymore.IsChecked = false;
			m_clChkDontShowAnymore.FitSizeToContents();
			m_clChkDontShowAnymore.OnCheckedStatusChanged += OnCheckedStatusChanged;

			LinearLayout.SCell clCellCheckBox = LinearLayout.CreateDefaultCell( m_clChkDontShowAnymore );
			clCellCheckBox.m_eHAlignment = BF_Graphic.Graphic.EAlignmentH.ALIGN_LEFT;
			// Left border 13 is the same number passed to the text box's Init.
			clCellCheckBox.m_iBorderLeft = 13;
			clCellCheckBox.m_iBorderBottom = 4;
			
			m_clLytMain.AddCell( clCellCheckBox );

			m_clBtOK = new TextButton();
			m_clBtOK.Init( Translations.GetString( "IDS_OK" ), new BF_Graphic.FontID( (short)Enums.EFonts.FONT_DIALOG_BUTTON, 1.0f ), 
							Color.White, Color.White, 20, BUTTONS_BOTTOM_OFFSET, 20, BUTTONS_BOTTOM_OFFSET, BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_CENTERED, false );
			m_clBtOK.SetTexture( Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground( Button.EVisualStates.VsInactive ) );
			m_clBtOK.SetTexture( Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground( Button.EVisualStates.VsActive ) );
			// Unlike the check box, the OK button also gets a disabled texture.
			m_clBtOK.SetTexture( Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground( Button.EVisualStates.VsDisabled ) );
			m_clBtOK.OnClick += OnButtonClick;
			// Sized after the text, padding and textures are set.
			m_clBtOK.FitSizeToContents();

			LinearLayout.SCell sCellOK = LinearLayout.CreateDefaultCell( m_clBtOK );
			sCellOK.m_iBorderBottom = BUTTONS_BOTTOM_OFFSET;

			m_clLytMain.AddCell( sCellOK );
		}

		void OnButtonClick( Button clSender )
		{
			// Only the OK button is wired to this handler; any other sender is ignored.
			if( clSender == m_clBtOK )
			{
				Close( ECloseCode.CLOSE_CODE_OK );
			}

		}

		void OnCheckedStatusChanged( CheckBox clSender )
		{
			// Checking the box stores false and unchecking it again stores true, so the screen can
			// be restored before the dialog closes.
			if( clSender == m_clChkDontShowAnymore )
			{
				// If the checkbox is checked we don't want to see the info screen anymore.
				GameSettings.SetDisplayVideoAdInfoScreen( !m_clChkDontShowAnymore.IsChecked );
			}
		}

		#endregion

		#region Attributes

		/// <summary>
		/// Kept as a field although it is only used inside InitPanel.
		/// </summary>
		private LinearLayout m_clLytInfo;
		private TextBox m_clTbInfo;
		private CheckBox m_clChkDontShowAnymore;
		private TextButton m_clBtOK;

		#endregion
	}
}
