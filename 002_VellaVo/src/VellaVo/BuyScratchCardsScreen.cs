/*
 * Builds a dialog that sells three scratch card packets for rubies and carries out a purchase
 * through a server call. InitPanel adds a slide selection of equally wide packet buttons to the
 * main layout. Each packet's trade-in button is enabled only if the user's payment resource covers
 * its cost. On a click, the handler checks that the sender is one of the trade-in buttons and
 * calls the server. A timeout or failure shows a message box; success stores the new card total,
 * logs an event, deducts the rubies and closes with OK.
 */
using System.Text;
using BF_GUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace VellaVo
{
	/// <summary>
	/// Represents the buy scratch card packages dialog.
	/// </summary>
	class BuyScratchCardsScreen : MainMenuPanel
	{
		#region Class constants

		/// <summary>
		/// Must match the length of the value and cost tables in CreateSlideSelection, since both
		/// are indexed from 0 to NUM_BUTTONS-1.
		/// </summary>
		private const int NUM_BUTTONS = 3;
		/// <summary>
		/// Added to every button's width and also passed to the slide selection as its spacing.
		/// </summary>
		private const int BUTTON_SPACING = 5;
		private const int BUTTONS_BOTTOM_OFFSET = 10;

		#endregion

		#region Class functions

		/// <summary>
		/// Inits a new instance of a BuyScratchCardsScreen.
		/// </summary>
		public BuyScratchCardsScreen( ContentManager clContent, Panel clParent )
			: base( clContent, clParent, Translations.GetString( "IDS_BUY_SCRATCH_CARDS" ) )
		{
		}

		#endregion

		#region (Overwritten) class fucntions
		protected override void InitPanel()
		{
			base.InitPanel();

			BF_Graphic.FontID clFontID = new BF_Graphic.FontID( (short)Enums.EFonts.FONT_DIALOG_BUTTON, 1.0f );

			// The slide selection gets weight 1 and fills its cell, so it takes the layout's spare
			// room; RecalcLayout then positions the new cell.
			m_clSlideSelection = CreateSlideSelection();
			LinearLayout.SCell clCellSS = LinearLayout.CreateDefaultCell( m_clSlideSelection );
			clCellSS.m_iBorderLeft = BUTTONS_BOTTOM_OFFSET;
			clCellSS.m_iBorderRight = BUTTONS_BOTTOM_OFFSET;
			clCellSS.m_fWeight = 1.0f;
			clCellSS.m_bControlFillCell = true;
			m_clLytMain.AddCell( clCellSS );

			m_clLytMain.RecalcLayout();
		}

		/// <summary>
		/// Creates the SlideSelection.
		/// </summary>
		private SlideSelection CreateSlideSelection()
		{
			m_arScratchCardButtons = new ScratchCardButton[NUM_BUTTONS];

			// Packet i gives arScratchCardValues[i] cards for arCostsInRubies[i] rubies: 1 for 5,
			// 3 for 12 and 5 for 15.
			int[] arScratchCardValues = new int[] { 1, 3, 5 };
			int[] arCostsInRubies     = new int[] { 5, 12, 15 };

			int iMaxButtonWidth = 0;
			for ( int i=0; i<NUM_BUTTONS; i=i+1 )
			{
				m_arScratchCardButtons[i] = new ScratchCardButton();

				// The packet enum is passed as i+1, so array entries 0 to 2 map to packets 1 to 3.
				m_arScratchCardButtons[i].Init( (Enums.ScratchCardPacket)(i+1), arScratchCardValues[i], 
					arCostsInRubies[i], OnTradeInButtonClick );

				// With a payment resource of 10, only the 5-ruby button is enabled; the 12 and 15
				// buttons stay disabled.
				m_arScratchCardButtons[i].BtTradeIn.Enabled = CUser.Instance[Enums.ResourceTypes.PAYMENT] >= arCostsInRubies[i];

				if ( m_arScratchCardButtons[i].Width > iMaxButtonWidth )
				{
					iMaxButtonWidth = m_arScratchCardButtons[i].Width;
				}
			}
			// Set width of every button to width of the broadest button + spacing.
			for ( int i=0; i<NUM_BUTTONS; i=i+1 )
			{
				// Rectangle is a struct, so the copy is changed and assigned back; setting Width
				// on the property result alone would not reach the button.
				Rectangle clBoundary = m_arScratchCardButtons[i].Rect;
				clBoundary.Width = iMaxButtonWidth + BUTTON_SPACING;
				m_arScratchCardButtons[i].Rect = clBoundary;
			}

			Rectangle clRect = new Rectangle( 0, 0, 0, 0 );

			SlideSelection clBayerSlideselection = new SlideSelection();

			clBayerSlideselection.Init( clRect, iMaxButtonWidth, 0.6f, iMaxButtonWidth, 0.6f, BUTTON_SPACING );

			for ( int i=0; i<NUM_BUTTONS; i=i+1 )
			{
				clBayerSlideselection.AddChild( m_arScratchCardButtons[i] );
			}

			// The click handler indexes m_arScratchCardButtons with Entry, so 1 starts on the
			// middle packet (3 cards for 12 rubies).
			clBayerSlideselection.Entry = 1;

			return clBayerSlideselection;
		}

		/// <summary>
		/// One of the trade in buttons was clicked.
		/// </summary>
		/// <param name="clSender">The trade in button that was clicked.</param>
		private void OnTradeInButtonClick( Button clSender )
		{
			// Stays -1 when the sender is none of the trade-in buttons, and then the click does
			// nothing.
			int iChoiceIndex = -1;

			for ( int i=0; i<NUM_BUTTONS; i=i+1 )
			{
				if( m_arScratchCardButtons[i].BtTradeIn == clSender )
				{
					iChoiceIndex = i;
					break;
				}
			}

			if ( iChoiceIndex != -1 )
			{
				ScratchCardButton clCurrentButton = m_arScratchCardButtons[m_clSlideSelection.Entry];

				ServerCall.ScratchCardInterface.buy_cards clServerCall = new ServerCall.ScratchCardInterface.buy_cards( clCurrentButton.ScratchCardCount );

				// Both the timeout and failure paths return before ScratchCardCount or the rubies
				// change.
				if ( clServerCall.ConnectionTimeOut )
				{
					GameStates.StateManager.DisplayConnectionTimeoutMsgBox( false );
					return;
				}

				if ( clServerCall.CallFailed )
				{
					// On failure result may be null, so it is checked before error_code is read;
					// only the not-enough-resources code gets the specific message.
					if ( clServerCall.result != null && clServerCall.result.error_code == Enums.ErrorCodes.ERROR_CODE_NOT_ENOUGH_RESOURCES )
					{
						MessageBox.ShowMsgBox( this, Translations.GetString( "IDS_BUY_SCRATCH_CARD_INSUFFICIENT_RUBIES_COUNT_MSG_BOX_TEXT" ),
							Translations.GetString( "IDS_ACTION_NOT_POSSIBLE" ), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, null );
					}
					else
					{
						GameStates.StateManager.DisplayServerCallErrorMsgBox( false );
					}

					return;
				}

				// The total is the server's free plus paid cards, not a local sum.
				ScratchCardCount = clServerCall.free_cards + clServerCall.paid_cards;

				string strEvent = "BoughtLotteryTicket_" + clCurrentButton.ScratchCardCount;

				RenvarioManager.CustomEvent( "Android", "Monetization", "Village", strEvent, clCurrentButton.CostsInRubies.ToString() );

				// Store rubies if buying succeeded.
				CUser.Instance.Rubies = CUser.Instance.Rubies - clCurrentButton.CostsInRubies;

				// ScratchCardCount is set only on this path, so it holds a server value only when
				// the dialog closes with OK.
				Close( ECloseCode.CLOSE_CODE_OK );
			}
		}

		#endregion

		#region Properties

		public int ScratchCardCount
		{
			get;
			set;
		}

		#endregion

		#region Attributes

		/// <summary>
		/// Kept as a field so the click handler can read its current Entry.
		/// </summary>
		private SlideSelection m_clSlideSelection;
		private ScratchCardButton[] m_arScratchCardButtons;

		#endregion
	}
}
