/*
 * Runs a scratch-card lottery panel where the player rubs away a card image to reveal a prize
 * fetched from the server. InitPanel first reads the card balance synchronously, then builds the
 * layouts, brush and a static render target holding the card; OnCreationFinished must run
 * afterwards, because it takes the laid-out rects to place the scratch area and a 2x2 hit-test
 * grid over the prize placeholder. Touches inside the scratch area erase alpha in the render
 * target and are recorded as points. Once every grid cell holds a point, or Reveal is pressed, an
 * asynchronous scratch call delivers the prize to ScratchCB, which shows it and swaps Reveal for
 * Next. The Buy button opens a sub-screen that blocks scratching until it closes and hands back
 * the new card count.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

using Android.App;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;

using BF_GUI;
using BF_Graphic;

using GameStates;

namespace VellaVo
{
	/// <summary>
	/// Lottery screen.
	/// </summary>
	class LotteryScreen : MainMenuPanel
	{
		private const int INFO_BORDER_H = 15;
		private const int INFO_IMAGE_TEXT_SPACING = 5;
		/// <summary>
		/// Bottom border of the button row's cell.
		/// </summary>
		private const int BUTTONS_BOTTOM_OFFSET = 10;
		/// <summary>
		/// Right border of the first button cell; both button-swap methods reapply it so the row
		/// keeps its spacing.
		/// </summary>
		private const int BUTTON_SPACING = 5;

		/// <summary>
		/// A 2x2 grid, so the card counts as scratched once each of the four cells contains at
		/// least one scratch point.
		/// </summary>
		private const int HIT_TEST_RECT_COLUMNS = 2;
		private const int HIT_TEST_RECT_ROWS= 2;

		/// <summary>
		/// Unscaled card size; the render target is this size multiplied by GUI.ScaleX and
		/// GUI.ScaleY.
		/// </summary>
		private const int SCRATCH_CARD_WIDTH = 320;
		private const int SCRATCH_CARD_HEIGHT = 183;

		/// <summary>
		/// Unscaled brush radius, multiplied by the smaller GUI scale so the circle stays round;
		/// with ScaleX 1.5 and ScaleY 2 the radius is 24.
		/// </summary>
		private const int NATIVE_BRUSH_RADIUS = 16;

		/// <summary>
		/// Unscaled placement of the scratchable area inside the card layout; OnCreationFinished
		/// scales it, e.g. with ScaleX 2 the X offset becomes 80 and the width 474.
		/// </summary>
		private const int SCRATCH_RECT_OFFSET_X = 40;
		private const int SCRATCH_RECT_OFFSET_Y = 43;
		private const int SCRATCH_RECT_WIDTH = 237;
		private const int SCRATCH_RECT_HEIGHT = 106;

		/// <summary>
		/// Unscaled upward shift of the scissor rect relative to the scratch rect, applied only in
		/// AddScratch.
		/// </summary>
		private const int SCISSOR_RECT_OFFSET_Y = 10;

		/// <summary>
		/// Top border above the card count text.
		/// </summary>
		private const int SCRATCH_CARD_COUNT_OFFSET_Y = 9;

		private const float PRIZE_ICON_SCALE = 0.75f;

		/// <summary>
		/// One cell of the hit-test grid and whether a scratch point has landed in it. Because it
		/// is a struct, list entries must be copied out, changed and written back.
		/// </summary>
		private struct SHitRect
		{
			public Rectangle m_sRect;
			public bool m_bHit;
		};

		/// <summary>
		/// Prize returned by the scratch call; the weekly-win fields are filled only in ScratchCB.
		/// </summary>
		private struct SPrizeInfo
		{
			public Enums.ScratchCardPrizeTypeIds m_eID;
			public int m_iTypeParameter;
			public int m_iAmount;
			public bool m_bWeeklyWinPricePossible;
			public int m_iWeeklyWinEndTime;
			public int m_iWeeklyWinIconID;
			public int m_iWeeklyWinProductGroup;
			public float m_fWeeklyWinAmount;
		};

		FontID m_sButtonFont;
		FontID m_sPrizeInfoFont;

		/// <summary>
		/// Shared by every instance and created on the first InitPanel, so its radius follows the
		/// GUI scale at that time.
		/// </summary>
		static Texture2D s_clScratchBrush = null;
		/// <summary>
		/// Render target bounds at the origin, used as the destination when the full card image is
		/// redrawn.
		/// </summary>
		Rectangle m_sRenderTargetRect;
		/// <summary>
		/// Shared by every instance and created once; holds the card image whose alpha is erased by
		/// scratches and is drawn every frame in OnPreRenderSubPanels.
		/// </summary>
		static RenderTarget2D s_clScratchCardRenderTarget = null;

		STexture m_sScratchCardTexture;

		/// <summary>
		/// Scratchable area in screen coordinates; touches outside it are ignored.
		/// </summary>
		Rectangle m_sScratchRect;

		LinearLayout m_clLytContent;
		LinearLayout m_clLytScratchCard;
		LinearLayout m_clLytScratchCardPrizeAlign;
		LinearLayout m_clLytScratchCardPrize;
		LinearLayout m_clLytButtons;

		TextBox m_clTbScratchCardCount;

		Image m_clImgPrizePlaceholder;
		Image m_clImgPrize;
		TextBox m_clTbPrizeInfo;

		TextButton m_clBtReveal;
		TextButton m_clBtNextScratchCard;
		ImageTextButton m_clBtBuyScratchCards;

		BuyScratchCardsScreen m_clBuyScratchCardsScreen;

		int m_iScratchCardCount;
		/// <summary>
		/// Gates scratching; false when no cards were owned at start, after the card is wiped by
		/// Reveal, or after closing the shop with zero cards.
		/// </summary>
		bool m_bScratchAllowed;

		/// <summary>
		/// Set before the scratch call is sent, so further scratches on the same card cannot issue
		/// another call.
		/// </summary>
		bool m_bPlaceholderUncovered;
		/// <summary>
		/// Tells ScratchCB to erase the whole scratch area; true only for the Reveal path.
		/// </summary>
		bool m_bScratchOffEntireCard;

		SPrizeInfo m_sPrizeInfo;

		/// <summary>
		/// Bounds of the centered placeholder, split into the hit-test grid.
		/// </summary>
		Rectangle m_sMainHitTestRect;
		List<SHitRect> m_listHitTestRects = new List<SHitRect>();
		/// <summary>
		/// Screen-space positions of every scratch on the current card; cleared when the next card
		/// starts.
		/// </summary>
		List<Vector2> m_listScratchPoints = new List<Vector2>();

		/// <summary>
		/// Only resets counters and flags; controls and graphics are built in InitPanel.
		/// </summary>
		public LotteryScreen(ContentManager clContent, BF_GUI.Panel clParent)
			: base(clContent, clParent, Translations.GetString("IDS_LOTTERY"))
		{
			m_iScratchCardCount = 0;
			m_bScratchAllowed = false;
			m_bPlaceholderUncovered = false;
		}

		public override void OnCreationFinished()
		{
			// Runs after the base class has finished layout, so control rects are final here.
			base.OnCreationFinished();

			// When the balance call in InitPanel failed, no controls were built, so everything
			// below would dereference nulls.
			if ((m_bConnectionTimeout == true) || (m_bServerCallFailed == true))
			{
				return;
			}

			// The next-card button is not in the button layout yet (only Reveal and Buy are
			// added), and it gets the GUI scale factors directly here.
			m_clBtNextScratchCard.ApplyScaleFactors(GUI.ScaleX, GUI.ScaleY);

			// Default scratch rect.
			m_sScratchRect.X = m_clLytScratchCard.Rect.X + (int)(SCRATCH_RECT_OFFSET_X * GUI.ScaleX);
			// Scratch rect is the card layout position plus the scaled offset, e.g. card layout X
			// 100 with ScaleX 2 gives X 180.
			m_sScratchRect.Y = m_clLytScratchCard.Rect.Y + (int)(SCRATCH_RECT_OFFSET_Y * GUI.ScaleY);
			m_sScratchRect.Width = (int)(SCRATCH_RECT_WIDTH * GUI.ScaleX);
			m_sScratchRect.Height = (int)(SCRATCH_RECT_HEIGHT * GUI.ScaleY);

			// Center the placeholder image precisely on scratch card.
			Rectangle sPlaceholderRect = m_clImgPrizePlaceholder.Rect;
			// Centers the placeholder in the prize alignment layout; relies on the layout already
			// recalculated in InitPanel.
			Graphic.AlignInRect(ref sPlaceholderRect, m_clLytScratchCardPrizeAlign.Rect, Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED);
			m_clImgPrizePlaceholder.Rect = sPlaceholderRect;

			// The grid must be built after centering, since it copies the placeholder's final
			// rect. CreateHitTestRects appends, and it is called only here.
			m_sMainHitTestRect = m_clImgPrizePlaceholder.Rect;
			CreateHitTestRects();
		}

		public override void UpdateInput(TouchCollection clCurTouchState, ref Control clHitCtrl)
		{
			base.UpdateInput(clCurTouchState, ref clHitCtrl);
			// While the buy sub-screen is open, touches do not scratch the card.
			if (m_clBuyScratchCardsScreen != null)
			{
				return;
			}

			if (clCurTouchState.Count > 0)
			{
				for (int i = 0; i < clCurTouchState.Count; i++)
				{
					TouchLocation clTouch = clCurTouchState[i];
					switch (clTouch.State)
					{
						// Pressed, Moved and Released touches all scratch; Invalid touches are
						// ignored.
						case TouchLocationState.Pressed:
						case TouchLocationState.Moved:
						case TouchLocationState.Released:
							{
								// Check if we can scratch.
								Vector2 sPos = clCurTouchState[i].Position;
								// The containment test uses screen coordinates; the point is then
								// made local to the card layout, which matches render target
								// coordinates because the target is drawn at the layout's
								// position. A touch at (300,250) with the layout at (100,200)
								// becomes (200,50).
								if ((m_bScratchAllowed == true) && (m_sScratchRect.Contains(sPos) == true))
								{
									// Transform touch position to local coords.
									sPos.X -= m_clLytScratchCard.Rect.X;
									sPos.Y -= m_clLytScratchCard.Rect.Y;

									// Add new scratch point texture.
									AddScratch(sPos);
								}
							}
							break;
					}
				}
			}
		}

		public override void OnPreRenderSubPanels()
		{
			// Draws the scratched card, then the count text on top, both through the panel's
			// animation transform.
			base.OnPreRenderSubPanels();

			SpriteBatch clSpriteBatch = StateManager.m_clSpriteBatch;

			// PreRender the scratch card.
			{
				// NonPremultiplied blending lets the erased alpha in the render target show what
				// lies underneath.
				clSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, null, null, null, null, m_clAnimTransform.Transform.m_sTransform);

				clSpriteBatch.Draw(s_clScratchCardRenderTarget, new Vector2(m_clLytScratchCard.Rect.X, m_clLytScratchCard.Rect.Y), Color.White);

				clSpriteBatch.End();
			}

			clSpriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, m_clAnimTransform.Transform.m_sTransform);

			m_clTbScratchCardCount.Render(clSpriteBatch, Color.White);

			clSpriteBatch.End();
		}

		/// <summary>
		/// The balance call is synchronous and runs before base.InitPanel; on failure it returns
		/// early and leaves every control null, and OnCreationFinished checks the flags it set.
		/// </summary>
		protected override void InitPanel()
		{
			// Retrieve scratch card count from server.
			if (RetrieveScratchCardCountFromServer() == false)
			{
				return;
			}
			// Scratching is allowed only when at least one card is owned.
			m_bScratchAllowed = m_iScratchCardCount > 0;

			base.InitPanel();

			// Fonts.
			m_sButtonFont = new FontID(FontType.STANDARD_FONT_NEWS_CYCLE_BOLD, 1f);
			m_sPrizeInfoFont = new FontID(FontType.STANDARD_FONT_ARIAL, 1f);

			// Create scratch card texture.
			m_sScratchCardTexture = TextureManager.GetScratchCard();

			// The static brush is built once and reused by later instances.
			if (s_clScratchBrush == null)
			{
				// Create brush texture.
				float fMinScale = Math.Min(GUI.ScaleX, GUI.ScaleY);

				bool bNormalizeColor = true;
				int iRadius = (int)(NATIVE_BRUSH_RADIUS * fMinScale);
				s_clScratchBrush = Graphic.CreateCircleTexture(iRadius, bNormalizeColor);
			}

			// Create scratch card render target once. It will never change in size at runtime.
			m_sRenderTargetRect = new Rectangle(0, 0, (int)(SCRATCH_CARD_WIDTH * GUI.ScaleX), (int)(SCRATCH_CARD_HEIGHT * GUI.ScaleY));
			if (s_clScratchCardRenderTarget == null)
			{
				s_clScratchCardRenderTarget = Graphic.CreateRenderTarget(m_sRenderTargetRect.Width, m_sRenderTargetRect.Height);
			}


			// Controls.
			m_clLytContent = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, m_clMasterTransform.Width, 0);

			// Add content layout as first cell in main layout.
			LinearLayout.SCell sCellContent = LinearLayout.CreateDefaultCell(m_clLytContent);
			// Fills the main layout and takes all the remaining weight.
			sCellContent.m_bControlFillCell = true;
			sCellContent.m_fWeight = 1f;
			m_clLytMain.AddCell(sCellContent);


			// Scratch card layouts.
			m_clLytScratchCard = CreateScratchCardLayout();

			LinearLayout.SCell sCellScratchCard = LinearLayout.CreateDefaultCell(m_clLytScratchCard);
			// Takes the spare height without stretching, so the card keeps its own size.
			sCellScratchCard.m_fWeight = 1f;
			sCellScratchCard.m_bControlFillCell = false;
			m_clLytContent.AddCell(sCellScratchCard);


			// Create button layout and add as last cell in layout.
			m_clLytButtons = CreateButtonsLayout();
			LinearLayout.SCell sCellButtons = LinearLayout.CreateDefaultCell(m_clLytButtons);
			// Pins the button row to the bottom of the content layout.
			sCellButtons.m_eVAlignment = Graphic.EAlignmentV.ALIGN_BOTTOM;
			sCellButtons.m_iBorderBottom = BUTTONS_BOTTOM_OFFSET;
			m_clLytContent.AddCell(sCellButtons);


			// Recalc layout.
			m_clLytMain.RecalcLayout();

			// Paints a fresh card over the static target, which may still hold scratches left by
			// an earlier instance.
			ResetScratches();


			// Create placeholder image.
			TileTexture sPlaceholder = TextureManager.GetLotteryPricePlaceHolder();
			m_clImgPrizePlaceholder = new Image();
			m_clImgPrizePlaceholder.SetTexture(sPlaceholder);
			m_clImgPrizePlaceholder.Color = Color.White;
			// Sized to the first tile of the placeholder texture and added outside the layouts;
			// OnCreationFinished centers it.
			m_clImgPrizePlaceholder.Rect = new Rectangle(0, 0, sPlaceholder.m_sRects[0].Width, sPlaceholder.m_sRects[0].Height);
			AddControl(m_clImgPrizePlaceholder, false);
		}

		/// <summary>
		/// Creates Reveal, Next and Buy, all routed to OnButtonClick, but puts only Reveal and Buy
		/// in the row; slot 0 is later swapped between Reveal and Next.
		/// </summary>
		private LinearLayout CreateButtonsLayout()
		{
			// Reveal.
			m_clBtReveal = new TextButton();
			m_clBtReveal.Init(Translations.GetString("IDS_REVEAL"), m_sButtonFont, Color.White, m_clButtonColor, 20, 10, 20, 10, BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_CENTERED, true);

			m_clBtReveal.SetTexture(Button.EVisualStates.VsInactive, m_clButtonTextureInactive);
			m_clBtReveal.SetTexture(Button.EVisualStates.VsActive, m_clButtonTextureActive);
			m_clBtReveal.SetTexture(Button.EVisualStates.VsDisabled, m_clButtonTextureDisabled);

			m_clBtReveal.OnClick += OnButtonClick;
			// Reveal starts disabled when no cards are owned.
			m_clBtReveal.Enabled = m_iScratchCardCount > 0;
			m_clBtReveal.FitSizeToContents();

			// Next scratch card.
			m_clBtNextScratchCard = new TextButton();
			m_clBtNextScratchCard.Init(Translations.GetString("IDS_NEXT_SCRATCH_CARD"), m_sButtonFont, Color.White, m_clButtonColor, 20, 10, 20, 10, BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_CENTERED, true);

			m_clBtNextScratchCard.SetTexture(Button.EVisualStates.VsInactive, m_clButtonTextureInactive);
			m_clBtNextScratchCard.SetTexture(Button.EVisualStates.VsActive, m_clButtonTextureActive);
			m_clBtNextScratchCard.SetTexture(Button.EVisualStates.VsDisabled, m_clButtonTextureDisabled);

			m_clBtNextScratchCard.OnClick += OnButtonClick;
			m_clBtNextScratchCard.FitSizeToContents();

			// Buy scratch cards.
			m_clBtBuyScratchCards = new ImageTextButton();
			m_clBtBuyScratchCards.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
			m_clBtBuyScratchCards.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
			m_clBtBuyScratchCards.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));

			m_clBtBuyScratchCards.Init(TextureManager.GetResourceIconTexture(Enums.ResourceTypes.PAYMENT), m_sButtonFont, Translations.GetString("IDS_BUY_SCRATCH_CARDS"), Color.White, 0, 1f);
			m_clBtBuyScratchCards.OnClick += OnButtonClick;
			m_clBtBuyScratchCards.FitSizeToContents();

			// Create button layout.
			LinearLayout clLytButtons = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);
			LinearLayout.SCell sCellButton1 = LinearLayout.CreateDefaultCell(m_clBtReveal);

			LinearLayout.SCell sCellButton2 = LinearLayout.CreateDefaultCell(m_clBtBuyScratchCards);
			sCellButton1.m_iBorderRight = BUTTON_SPACING;
			clLytButtons.AddCell(sCellButton1);
			clLytButtons.AddCell(sCellButton2);

			clLytButtons.FitSizeToContents();

			return clLytButtons;
		}

		/// <summary>
		/// Builds the card layout at unscaled card size: the count text on top, then an alignment
		/// layout holding the hidden prize layout made of a 48x48 icon and the prize text.
		/// </summary>
		private LinearLayout CreateScratchCardLayout()
		{
			LinearLayout clLytScratchCard = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, SCRATCH_CARD_WIDTH, SCRATCH_CARD_HEIGHT);
			{
				// Scratch Card count.
				m_clTbScratchCardCount = new TextBox();
				m_clTbScratchCardCount.Init("", m_sButtonFont, Color.White, Color.Transparent, 0, INFO_IMAGE_TEXT_SPACING, 0, INFO_IMAGE_TEXT_SPACING, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
				m_clTbScratchCardCount.FitSizeToContents();
				Rectangle sTbScratchCardCountRect = m_clTbScratchCardCount.Rect;
				// Stretched to the full card width so the centered text sits in the middle of the
				// card.
				sTbScratchCardCountRect.Width = SCRATCH_CARD_WIDTH;
				m_clTbScratchCardCount.Rect = sTbScratchCardCountRect;

				LinearLayout.SCell sCellInfoText = LinearLayout.CreateDefaultCell(m_clTbScratchCardCount);
				sCellInfoText.m_iBorderTop = SCRATCH_CARD_COUNT_OFFSET_Y;
				clLytScratchCard.AddCell(sCellInfoText);

				// Needs m_clTbScratchCardCount, so it must follow the text box creation.
				UpdateScratchCardCountText();

				// Outer prize layout.
				m_clLytScratchCardPrizeAlign = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, 248, 111);

				m_clLytScratchCardPrize = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, 240, 111);

				// Prize.
				m_clImgPrize = new Image();
				m_clImgPrize.Rect = new Rectangle(0, 0, 48, 48);
				LinearLayout.SCell sCellPrize = LinearLayout.CreateDefaultCell(m_clImgPrize);
				sCellPrize.m_iBorderBottom = 2;
				m_clLytScratchCardPrize.AddCell(sCellPrize);

				// Prize info image.
				m_clTbPrizeInfo = new TextBox();
				m_clTbPrizeInfo.Init("", m_sPrizeInfoFont, Color.Black, Color.Transparent, 3, 0, 3, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);

				LinearLayout.SCell sCellPrizeInfo = LinearLayout.CreateDefaultCell(m_clTbPrizeInfo);
				m_clLytScratchCardPrize.AddCell(sCellPrizeInfo);

				// Outer prize layout.
				LinearLayout.SCell sCellScratchCardPrize = LinearLayout.CreateDefaultCell(m_clLytScratchCardPrize);
				sCellScratchCardPrize.m_fWeight = 1;
				sCellScratchCardPrize.m_bControlFillCell = false;
				m_clLytScratchCardPrizeAlign.AddCell(sCellScratchCardPrize);

				// Hidden until ScratchCB has a prize to show.
				m_clLytScratchCardPrize.Visible = false;

				LinearLayout.SCell sCellScratchCardPrizeAlign = LinearLayout.CreateDefaultCell(m_clLytScratchCardPrizeAlign);
				clLytScratchCard.AddCell(sCellScratchCardPrizeAlign);
			}

			return clLytScratchCard;
		}

		/// <summary>
		/// Redraws the whole card image into the render target, restoring full alpha everywhere,
		/// and then switches drawing back to the back buffer.
		/// </summary>
		private void ResetScratches()
		{
			// Fill render target with scratch card.
			Graphic.SetRenderTarget(s_clScratchCardRenderTarget);
			{
				SpriteBatch clSpriteBatch = StateManager.m_clSpriteBatch;
				clSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

				clSpriteBatch.Draw(m_sScratchCardTexture.m_clTexture, m_sRenderTargetRect, m_sScratchCardTexture.m_sRect, Color.White);

				clSpriteBatch.End();
			}
			Graphic.SetRenderTarget(null);
		}

		/// <summary>
		/// Erases a brush-sized spot at a position local to the card layout, records it, and sends
		/// the scratch call the first time the grid is fully covered.
		/// </summary>
		private void AddScratch(Vector2 sPos)
		{
			// PreRender scratches.
			Graphic.SetRenderTarget(s_clScratchCardRenderTarget);
			{
				// Use color mask for proper blending. Otherwise scratch image alpha is blended with destination alpha, 
				// which is already set to 1 by another scratch. In that case nothing would happen, as alpha would stay at 1.
				Graphic.ColorMask(false, false, false, true);

				// Use scissor clipping. Otherwise scratch image would overlap rect's side outlines.
				Graphic.EnableScissorRect(true);
				// Moves the scratch rect into render target coordinates, shifted up by the scaled
				// scissor offset; e.g. scratch rect Y 286, layout Y 200, ScaleY 2 gives 286 - (200
				// + 20) = 66.
				Rectangle sScissorRect = m_sScratchRect;
				sScissorRect.X -= m_clLytScratchCard.Rect.X;
				sScissorRect.Y -= (m_clLytScratchCard.Rect.Y + (int)(SCISSOR_RECT_OFFSET_Y * GUI.ScaleY));
				Graphic.ScissorRect = sScissorRect;

				// Draw scratch image with proper blending.
				SpriteBatch clSpriteBatch = StateManager.m_clSpriteBatch;
				clSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.DestAlpha, null, null, null, null);

				// Offsets by half the brush size so the brush is centered on the touch.
				clSpriteBatch.Draw(s_clScratchBrush, new Vector2(sPos.X - s_clScratchBrush.Width / 2, sPos.Y - s_clScratchBrush.Height / 2), Color.White);

				clSpriteBatch.End();

				// Restore render states.
				Graphic.EnableScissorRect(false);
				// All channels must be re-enabled, or later drawing would write alpha only.
				Graphic.ColorMask(true, true, true, true);
			}
			Graphic.SetRenderTarget(null);

			// Store scratch point to check for enough scratch off in this card.
			m_listScratchPoints.Add(new Vector2(m_clLytScratchCard.Rect.X + sPos.X, m_clLytScratchCard.Rect.Y + sPos.Y));

			// AllHitTestRectsHit is evaluated first, so hit flags keep updating on every scratch
			// even after the card is uncovered.
			if ((AllHitTestRectsHit() == true) && (m_bPlaceholderUncovered == false))
			{
				// Finished. Reveal prize info and update buttons.
				m_bPlaceholderUncovered = true;
				// Manual completion does not wipe the rest of the card.
				m_bScratchOffEntireCard = false;

				// The result arrives through ScratchCB.
				new ServerCall.ScratchCardInterface.scratch(ScratchCB);
			}
		}

		private void ScratchCB(ServerCall.ScratchCardInterface.scratch clScratch)
		{
			// On timeout or failure a message box is shown and the prize, count and buttons are
			// left unchanged.
			if (clScratch.ConnectionTimeOut == true)
			{
				StateManager.DisplayConnectionTimeoutMsgBox(false);
				return;
			}

			if (clScratch.CallFailed == true)
			{
				StateManager.DisplayServerCallErrorMsgBox(false);
				return;
			}

			// Retrieve prize info.
			m_sPrizeInfo.m_eID = (Enums.ScratchCardPrizeTypeIds)clScratch.prize.prize_type_id;
			m_sPrizeInfo.m_iTypeParameter = clScratch.prize.prize_type_parameter;
			m_sPrizeInfo.m_iAmount = clScratch.prize.amount;

			// Retrieve weekly win data.
			m_sPrizeInfo.m_bWeeklyWinPricePossible = clScratch.weekly_prize.price_possible == 1 ? true : false;
			m_sPrizeInfo.m_iWeeklyWinEndTime = clScratch.weekly_prize.end_time;
			m_sPrizeInfo.m_iWeeklyWinProductGroup = clScratch.weekly_prize.product_group;
			m_sPrizeInfo.m_iWeeklyWinIconID = MapWeeklyWinIconID(clScratch.weekly_prize.product_group, clScratch.weekly_prize.icon_id);
			m_sPrizeInfo.m_fWeeklyWinAmount = clScratch.weekly_prize.amount;

			// Renvario.
			if (OverviewData.FreeScratchCardAvailable == true)
			{
				RenvarioManager.CustomEvent("Android", "Village", "Lottery", "RedeemedLotteryTicket", "");
			}
			else
			{
				RenvarioManager.CustomEvent("Android", "Monetization", "Village", "RedeemedLotteryTicket", "");
			}

			// Update scratch card.
			m_iScratchCardCount = clScratch.card_balance.paid_cards + clScratch.card_balance.free_cards;
			OverviewData.FreeScratchCardAvailable = (clScratch.card_balance.free_cards > 0);

			if (m_bScratchOffEntireCard == true)
			{
				// The full wipe is posted through the activity's RunOnUiThread instead of running
				// inline here.
				Game.Activity.RunOnUiThread(() => ScratchOffEntireCard());
			}

			UpdateControlsAfterScratch();

			m_clLytScratchCardPrize.Visible = true;
			m_clImgPrizePlaceholder.Visible = false;

			// Update resources.
			Task.Factory.StartNew(() => CUser.Instance.UpdateResourcesFromServer(true));
		}

		/// <summary>
		/// Sets alpha to zero over the whole scratch area and then disables scratching until the
		/// next card.
		/// </summary>
		private void ScratchOffEntireCard()
		{
			// Make card fully transparent.
			Graphic.SetRenderTarget(s_clScratchCardRenderTarget);
			{
				// Alpha-only mask: Opaque blending with a fully transparent color writes alpha 0
				// and leaves the card's color channels intact.
				Graphic.ColorMask(false, false, false, true);

				Rectangle sScratchCardRect = m_sScratchRect;
				sScratchCardRect.X -= m_clLytScratchCard.Rect.X;
				// Converts to render target coordinates without the scissor shift that AddScratch
				// applies.
				sScratchCardRect.Y -= m_clLytScratchCard.Rect.Y;

				SpriteBatch clSpriteBatch = StateManager.m_clSpriteBatch;
				clSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque);

				clSpriteBatch.Draw(Image.ColorTexture.m_clTextures[0], sScratchCardRect, Color.White * 0f);

				clSpriteBatch.End();

				Graphic.ColorMask(true, true, true, true);
			}
			Graphic.SetRenderTarget(null);

			m_bScratchAllowed = false;
		}

		/// <summary>
		/// Restores Reveal in slot 0, repaints the card, clears points and hit flags, and hides the
		/// prize. Scratching is enabled unconditionally; the Next button is disabled when no cards
		/// remain.
		/// </summary>
		private void NextScratchCard()
		{
			ReplaceFirstButtonWithRevealButton();

			ResetScratches();
			m_listScratchPoints.Clear();
			ResetHitTestRects();

			m_bPlaceholderUncovered = false;
			m_clLytScratchCardPrize.Visible = false;
			m_clImgPrizePlaceholder.Visible = true;

			m_bScratchAllowed = true;
		}

		private void UpdateControlsAfterScratch()
		{
			// Prize text, button swap and count text all depend on ScratchCB having stored the
			// prize and count.
			UpdatePrizeInfoControls(m_sPrizeInfo);
			ReplaceFirstButtonWithNextScratchCardButton();

			UpdateScratchCardCountText();
		}

		private void OnButtonClick(Button clSender)
		{
			// Reveal hides itself and marks the card uncovered, so scratching cannot send a second
			// call; the flag makes ScratchCB wipe the card.
			if (m_clBtReveal == clSender)
			{
				m_clBtReveal.Visible = false;
				m_bPlaceholderUncovered = true;

				// Call native scratch and handle full card scratch off.
				m_bScratchOffEntireCard = true;

				new ServerCall.ScratchCardInterface.scratch(ScratchCB);
			}
			else if (m_clBtNextScratchCard == clSender)
			{
				NextScratchCard();
			}
			else if (m_clBtBuyScratchCards == clSender)
			{
				// Create buy scratch cards sub menu.
				m_clBuyScratchCardsScreen = new BuyScratchCardsScreen(m_clContent, this);
				m_clBuyScratchCardsScreen.ScratchCardCount = m_iScratchCardCount;
				m_clBuyScratchCardsScreen.Create(new Rectangle(10, 10, 460, 300));
				m_clBuyScratchCardsScreen.OnClose += OnClosePanel;
			}
		}

		/// <summary>
		/// Copies the card count back from the shop, re-enables scratching and both card buttons
		/// only if cards remain, and clears the reference so input resumes.
		/// </summary>
		private void OnClosePanel(BF_GUI.ControlPanel clSender, BF_GUI.ControlPanel.ECloseCode eCloseCode)
		{
			if (m_clBuyScratchCardsScreen == clSender)
			{
				m_iScratchCardCount = m_clBuyScratchCardsScreen.ScratchCardCount;
				UpdateScratchCardCountText();

				m_bScratchAllowed = m_iScratchCardCount > 0;
				m_clBtReveal.Enabled = m_bScratchAllowed;
				m_clBtNextScratchCard.Enabled = m_bScratchAllowed;

				m_clBuyScratchCardsScreen = null;
			}
		}

		private bool RetrieveScratchCardCountFromServer()
		{
			// Retrieve scratch card count from server.
			ServerCall.ScratchCardInterface.get_card_balance clCardCount = new ServerCall.ScratchCardInterface.get_card_balance();
			if (clCardCount.ConnectionTimeOut == true)
			{
				// These base-class flags make OnCreationFinished skip its setup.
				m_bConnectionTimeout = true;

				return false;
			}
			else if (clCardCount.CallFailed == true)
			{
				m_bServerCallFailed = true;

				return false;
			}
			else
			{
				// Card count is free plus paid cards.
				m_iScratchCardCount = clCardCount.free_cards + clCardCount.paid_cards;
			}

			return true;
		}

		/// <summary>
		/// Synchronous variant that fills only the prize id, parameter and amount, not the
		/// weekly-win fields, and updates the count and resources.
		/// </summary>
		private bool ScratchCardOnServer(ref SPrizeInfo sPrizeInfo)
		{
			// Retrieve prize info from server.
			ServerCall.ScratchCardInterface.scratch clScratch = new ServerCall.ScratchCardInterface.scratch();
			if (clScratch.ConnectionTimeOut == true)
			{
				StateManager.DisplayConnectionTimeoutMsgBox(false);

				return false;
			}
			else if (clScratch.CallFailed == true)
			{
				StateManager.DisplayServerCallErrorMsgBox(false);

				return false;
			}
			else
			{
				sPrizeInfo.m_eID = (Enums.ScratchCardPrizeTypeIds)clScratch.prize.prize_type_id;
				sPrizeInfo.m_iTypeParameter = clScratch.prize.prize_type_parameter;
				sPrizeInfo.m_iAmount = clScratch.prize.amount;
			}

			// Update scratch card.
			m_iScratchCardCount = clScratch.card_balance.paid_cards + clScratch.card_balance.free_cards;
			OverviewData.FreeScratchCardAvailable = (clScratch.card_balance.free_cards > 0);

			// Update resources.
			Task.Factory.StartNew(() => CUser.Instance.UpdateResourcesFromServer(true));

			return true;
		}

		/// <summary>
		/// Replaces the control in slot 0 with Next, using the same right border. Next is enabled
		/// only if cards remain; the row is refit and the content layout recalculated so it stays
		/// bottom-aligned.
		/// </summary>
		private void ReplaceFirstButtonWithNextScratchCardButton()
		{
			m_clLytButtons.RemoveCell(0);
			{
				m_clBtNextScratchCard.Enabled = m_iScratchCardCount > 0;
				LinearLayout.SCell sButtonNextCell = LinearLayout.CreateDefaultCell(m_clBtNextScratchCard);
				sButtonNextCell.m_iBorderRight = BUTTON_SPACING;
				m_clLytButtons.InsertCell(0, sButtonNextCell);
				m_clLytButtons.FitSizeToContents();
				m_clLytContent.RecalcLayout();
			}
		}

		/// <summary>
		/// Replaces slot 0 with Reveal, making it visible again because clicking it hid it.
		/// </summary>
		private void ReplaceFirstButtonWithRevealButton()
		{
			m_clLytButtons.RemoveCell(0);
			{
				m_clBtReveal.Visible = true;
				LinearLayout.SCell sButtonNextCell = LinearLayout.CreateDefaultCell(m_clBtReveal);
				sButtonNextCell.m_iBorderRight = BUTTON_SPACING;
				m_clLytButtons.InsertCell(0, sButtonNextCell);
				m_clLytButtons.FitSizeToContents();
				m_clLytContent.RecalcLayout();
			}
		}

		private void UpdateScratchCardCountText()
		{
			// The translated format gets the card count as its only argument.
			m_clTbScratchCardCount.Text = string.Format(Translations.GetString("IDS_YOUR_SCRATCH_CARD_COUNT"), m_iScratchCardCount);
		}

		private void UpdatePrizeInfoControls(SPrizeInfo sPrizeInfo)
		{
			// Passed by reference to GetTexture; its returned value is not applied here.
			float fScale = 1f;
			TileTexture sIconTexture = null;
			// Weekly wins look up their icon by the mapped icon ID, the truncated float amount and
			// the product group; other prizes use the type parameter, amount and group 0.
			if (sPrizeInfo.m_eID == Enums.ScratchCardPrizeTypeIds.WEEKLY_WIN)
			{
				sIconTexture = TextureManager.GetTexture(sPrizeInfo.m_eID, sPrizeInfo.m_iWeeklyWinIconID, (int)sPrizeInfo.m_fWeeklyWinAmount, ref fScale, CUser.Instance.Gender, sPrizeInfo.m_iWeeklyWinProductGroup);
			}
			else
			{
				sIconTexture = TextureManager.GetTexture(sPrizeInfo.m_eID, sPrizeInfo.m_iTypeParameter, sPrizeInfo.m_iAmount, ref fScale, CUser.Instance.Gender, 0);
			}
			m_clImgPrize.SetTexture(sIconTexture);

			Rectangle sRect = m_clTbPrizeInfo.Rect;
			// Gives the text box a tall scaled height before setting text; FitHeightToContents
			// below shrinks it to fit.
			sRect.Height = (int)(320f * GUI.ScaleY);
			m_clTbPrizeInfo.Rect = sRect;

			switch (sPrizeInfo.m_eID)
			{
				// Regular rewards.
				case Enums.ScratchCardPrizeTypeIds.RESOURCE:
					{
						// "n0" formats with group separators for the current culture and no
						// decimals.
						m_clTbPrizeInfo.Text = string.Format(Translations.GetString("IDS_LOTTERY_REWARD_1_RESOURCE"),
															sPrizeInfo.m_iAmount.ToString("n0"),
															Translations.GetString("IDS_ITEM_" + sPrizeInfo.m_iTypeParameter));
					}
					break;
				case Enums.ScratchCardPrizeTypeIds.PAYMENT:
					{
						m_clTbPrizeInfo.Text = string.Format(Translations.GetString("IDS_LOTTERY_REWARD_2_PAYMENT"),
															sPrizeInfo.m_iAmount.ToString(),
															Translations.GetString("IDS_ITEM_" + sPrizeInfo.m_iTypeParameter));
					}
					break;
				case Enums.ScratchCardPrizeTypeIds.FAIRY:
					{
						// The type parameter holds a duration in seconds, e.g. 3600 gives one
						// hour.
						TimeSpan sFairyTime = TimeSpan.FromSeconds(sPrizeInfo.m_iTypeParameter);
						m_clTbPrizeInfo.Text = string.Format(Translations.GetString("IDS_LOTTERY_REWARD_3_FAIRY"),
															sPrizeInfo.m_iAmount.ToString(),
															sPrizeInfo.m_iAmount == 1 ? Translations.GetString("IDS_PLANT_FAIRY_SINGULAR") : Translations.GetString("IDS_PLANT_FAIRY_PLURAL"),
															Utilities.GetTimeUnitString(sFairyTime));
					}
					break;
				case Enums.ScratchCardPrizeTypeIds.GROW_GARDEN:
					m_clTbPrizeInfo.Text = Translations.GetString("IDS_LOTTERY_REWARD_4_GROW_GARDEN");
					break;
				case Enums.ScratchCardPrizeTypeIds.EXTEND_CURRENT_ZONE:
					{
						TimeSpan sZoneTime = TimeSpan.FromSeconds(sPrizeInfo.m_iTypeParameter);
						m_clTbPrizeInfo.Text = string.Format(Translations.GetString("IDS_LOTTERY_REWARD_5_EXTEND_CURRENT_ZONE"), Utilities.GetTimeUnitString(sZoneTime));
					}
					break;
				case Enums.ScratchCardPrizeTypeIds.ALCHEMY_RESOURCE:
					m_clTbPrizeInfo.Text = string.Format(Translations.GetString("IDS_LOTTERY_REWARD_6_ALCHEMY_RESOURCE"),
														sPrizeInfo.m_iAmount.ToString(),
														sPrizeInfo.m_iAmount == 1 ? Translations.GetString("IDS_GLASS_VIAL") : string.Format(Translations.GetString("IDS_GLASS_VIALS"), sPrizeInfo.m_iAmount));
					break;
				case Enums.ScratchCardPrizeTypeIds.EXTENDED_FIELD:
					{
						TimeSpan sFieldTime = TimeSpan.FromSeconds(sPrizeInfo.m_iTypeParameter);
						m_clTbPrizeInfo.Text = string.Format(Translations.GetString("IDS_LOTTERY_REWARD_7_EXTENDED_FIELD"), Utilities.GetTimeUnitString(sFieldTime));
					}
					break;
				case Enums.ScratchCardPrizeTypeIds.HELPER_PACKAGE:
					{
						TimeSpan sHelperTime = TimeSpan.FromSeconds(sPrizeInfo.m_iTypeParameter);
						m_clTbPrizeInfo.Text = string.Format(Translations.GetString("IDS_LOTTERY_REWARD_8_HELPER_PACKAGE"), Utilities.GetTimeUnitString(sHelperTime));
					}
					break;
				case Enums.ScratchCardPrizeTypeIds.DRAGON_RACE_SPELL:
					m_clTbPrizeInfo.Text = string.Format(Translations.GetString("IDS_LOTTERY_REWARD_9_DRAGON_RACE_SPELL"), 
														sPrizeInfo.m_iAmount.ToString(), 
														sPrizeInfo.m_iAmount == 1 ? Translations.GetString("IDS_USES_SINGULAR") : Translations.GetString("IDS_USES_PLURAL"),
														Translations.GetString("IDS_DR_SPELL_NAME_" + sPrizeInfo.m_iTypeParameter));
					break;
				case Enums.ScratchCardPrizeTypeIds.BUILDING_UPGRADE_COMPLETED:
					m_clTbPrizeInfo.Text = Translations.GetString("IDS_LOTTERY_REWARD_10_BUILDING_UPGRADE_COMPLETED");
					break;
				case Enums.ScratchCardPrizeTypeIds.NEW_DAILY_ACTION_QUEST:
					m_clTbPrizeInfo.Text = Translations.GetString("IDS_LOTTERY_REWARD_11_NEW_DAILY_ACTION_QUEST");
					break;
				case Enums.ScratchCardPrizeTypeIds.ACCESSORIES:
					m_clTbPrizeInfo.Text = string.Format(Translations.GetString("IDS_LOTTERY_REWARD_12_ACCESSORIES"), Translations.GetString("IDS_DRESS_" + sPrizeInfo.m_iTypeParameter));
					break;
				case Enums.ScratchCardPrizeTypeIds.SPELLS:
					m_clTbPrizeInfo.Text = string.Format(Translations.GetString("IDS_LOTTERY_REWARD_13_SPELLS"), Translations.GetString("IDS_SPELL_" + sPrizeInfo.m_iTypeParameter));
					break;
				case Enums.ScratchCardPrizeTypeIds.GOLD_ACCOUNT:
					{
						TimeSpan sTime = TimeSpan.FromSeconds(sPrizeInfo.m_iTypeParameter);
						// Prints TotalHours and picks the singular word from the Hours component;
						// e.g. 7200 seconds gives "2" with the plural word.
						string strTime = string.Format("{0} {1}", sTime.TotalHours, (sTime.Hours == 1 ? Translations.GetString("IDS_HOUR") : Translations.GetString("IDS_HOURS")));
						m_clTbPrizeInfo.Text = string.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_16"), strTime);
					}
					break;
				case Enums.ScratchCardPrizeTypeIds.WEEKLY_WIN:
					// Key built from the mapped icon ID, so remapped IDs select their own strings.
					string sProductInfoString = "IDS_WHEEL_OF_FORTUNE_REWARD_14_" + sPrizeInfo.m_iWeeklyWinIconID;

					// Fairy and coins (v1.10.9.1).
					if ((sPrizeInfo.m_iTypeParameter == 14) || (sPrizeInfo.m_iTypeParameter == 15))
					{
						m_clTbPrizeInfo.Text = string.Format(Translations.GetString(sProductInfoString), (int)(sPrizeInfo.m_fWeeklyWinAmount));
					}
					// Generic string format.
					else
					{
						if (Translations.DoesStringExist(sProductInfoString) == true)
						{
							m_clTbPrizeInfo.Text = Translations.GetString(sProductInfoString);
						}
						else
						{
							m_clTbPrizeInfo.Text = Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_14_UNKNOWN");
						}
					}
					break;

				case Enums.ScratchCardPrizeTypeIds.DUPLICATOR_CREDIT:
					m_clTbPrizeInfo.Text = Translations.GetString("IDS_LOTTERY_REWARD_17");
					break;
				case Enums.ScratchCardPrizeTypeIds.DYE:
					// The dye name goes on a second line under the heading string.
					m_clTbPrizeInfo.Text = Translations.GetString("IDS_FORTUNE_TELLER_REWARD_19") + "\n" + Translations.GetString("IDS_DYE_" + sPrizeInfo.m_iTypeParameter);
					break;
			}

			// Fits the text height to the prize layout width, then refits and recalculates outward
			// so the prize stays centered on the card.
			m_clTbPrizeInfo.FitHeightToContents(m_clLytScratchCardPrize.Width);

			m_clLytScratchCardPrize.FitSizeToContents();
			m_clLytScratchCardPrizeAlign.RecalcLayout();
			m_clLytScratchCard.RecalcLayout();
		}

		/// <summary>
		/// Integer division drops remainders; a 101x61 placeholder gives four 50x30 cells covering
		/// 100x60. Cells are added column by column: (0,0), (0,1), (1,0), (1,1).
		/// </summary>
		private void CreateHitTestRects()
		{
			int iTestRectWidth = m_sMainHitTestRect.Width / HIT_TEST_RECT_COLUMNS;
			int iTestRectHeight = m_sMainHitTestRect.Height / HIT_TEST_RECT_ROWS;

			for (int i = 0; i < HIT_TEST_RECT_COLUMNS; i++)
			{
				for (int j = 0; j < HIT_TEST_RECT_ROWS; j++)
				{
					SHitRect sHitRectangle;
					sHitRectangle.m_sRect = new Rectangle(m_sMainHitTestRect.X + (i * iTestRectWidth), m_sMainHitTestRect.Y + (j * iTestRectHeight), iTestRectWidth, iTestRectHeight);
					sHitRectangle.m_bHit = false;

					m_listHitTestRects.Add(sHitRectangle);
				}
			}
		}

		/// <summary>
		/// Copy, change and write back, since SHitRect is a struct.
		/// </summary>
		private void ResetHitTestRects()
		{
			for (int i = 0; i < m_listHitTestRects.Count; i++)
			{
				SHitRect sHitRect = m_listHitTestRects[i];
				sHitRect.m_bHit = false;
				m_listHitTestRects[i] = sHitRect;
			}
		}

		/// <summary>
		/// Each cell not yet hit is checked against all recorded points and marked on its first
		/// match; marks persist, so hit cells are skipped on later calls. Returns true only when
		/// all cells are hit, and also true for an empty grid.
		/// </summary>
		private bool AllHitTestRectsHit()
		{
			bool bAllHit = true;

			for (int i = 0; i < m_listHitTestRects.Count; i++)
			{
				if (m_listHitTestRects[i].m_bHit == false)
				{
					foreach (Vector2 sPoint in m_listScratchPoints)
					{
						if (m_listHitTestRects[i].m_sRect.Contains(sPoint))
						{
							SHitRect sHitRect = m_listHitTestRects[i];
							sHitRect.m_bHit = true;
							m_listHitTestRects[i] = sHitRect;
							break;
						}
					}
				}

				bAllHit = (bAllHit && m_listHitTestRects[i].m_bHit);
			}

			return bAllHit;
		}

		/// <summary>
		/// Icon IDs 106 to 108 are remapped for any product group; in group 4, IDs 1 and 4 are
		/// remapped; all other IDs pass through. E.g. group 4 with icon 1 gives 20001, while group
		/// 3 with icon 1 gives 1.
		/// </summary>
		private int MapWeeklyWinIconID(int iProductGroup, int iNewIconID)
		{
			switch (iNewIconID)
			{
				// Adjust costume offering icons.
				case 106:
					return 30106;
				case 107:
					return 30107;

				// Adjust buff offering icons.
				case 108:
					return 30108;
			}

			switch (iProductGroup)
			{
				// Adjust resource offering icons.
				case 4:
					switch (iNewIconID)
					{
						case 1: return 20001;
						case 4: return 20004;
					}
					break;
			}

			return iNewIconID;
		}
	}
}
