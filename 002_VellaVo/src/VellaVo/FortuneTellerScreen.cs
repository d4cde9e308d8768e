/*
 * Runs the fortune teller screen: it asks the server for a reward and plays a crystal-ball
 * animation until that reward can be revealed. Setup starts with a blocking must_pay call that
 * loads the price, the attempt count and the weekly prize; if that call fails, setup stops before
 * any controls exist. Clicking the ask button starts the get_price request and the fade loop. The
 * loop swaps random reward icons inside a clouded render target and ends only once the server's
 * reward has arrived and a minimum time has passed. Background refreshes set a volatile flag, and
 * Update acts on it on the next frame to rebuild the prize label and button.
 */
using BF_Graphic;
using BF_GUI;
using static VellaVo.Enums;
using GameStates;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ServerCall;
using ServerCall.FortuneTellerInterface;
using System;
using System.Text;
using System.Threading.Tasks;

namespace VellaVo
{
	/// <summary>
	/// Manages an animation state machine driven by Update, server callbacks and background refresh
	/// tasks.
	/// </summary>
	class FortuneTellerScreen : MainMenuPanel
	{
		/// <summary>
		/// Fade-in and fade-out alternate until a fade-in ends with the real reward ready, which
		/// moves the state to STATE_FINISH.
		/// </summary>
		private enum EState
		{
			STATE_FADE_IN = 0,
			STATE_FADE_OUT,
			STATE_FINISH
		};

		private const float IMAGE_SCALE = 0.6f;
		private const int CLOUD_LAYER_WIDTH = 512;
		private const int CLOUD_LAYER_HEIGHT = 256;
		private const int CLOUD_LAYER_SPEED = 60;
		private const float FADE_DURATION = 2.0f;
		/// <summary>
		/// The reward cannot be revealed before this many seconds of animation, even if the server
		/// answered earlier.
		/// </summary>
		private const float MINIMUM_ANIM_TIME = 12.0f;
		readonly Color CLOUD_LAYER_COLOR_NORMAL = Color.White * 0.8f;
		/// <summary>
		/// Multiplying by zero gives a fully transparent colour, so drawing clouds in this colour
		/// shows the reward unobscured.
		/// </summary>
		readonly Color CLOUD_LAYER_COLOR_REVEAL = Color.White * 0.0f;
		private const int REWARD_WIDTH = 64;
		private const int REWARD_HEIGHT = 64;
		private const int BUTTON_LAYOUT_CELL = 2;
		private const int BUTTON_BOTTOM_BORDER = 10;

		private RenderTarget2D m_clCrystalBall;
		private Vector2 m_sAnimCloudsPos;
		private Color m_sCloudsColor;
		private BF_Graphic.STexture m_clTexCrystalBall;
		private BF_Graphic.STexture m_clTexClouds;
		private BF_Graphic.STexture m_sTexReward;
		private float m_fRewardIconScale = 1.0f;
		private LinearLayout m_clLytContents;
		private LinearLayout m_clLytInfoReward;
		private Image m_clImage;
		private TextBox m_clTbInfo;
		private TextBox m_clTbPrize;
		private LabelledControl m_clLblPrize;
		private ImageTextButton m_clBtAskTeller;
		private TextButton m_clBtSkip;
		/// <summary>
		/// Zero means no attempt has been made yet; asking is then allowed regardless of rubies,
		/// and the button shows a price of 0.
		/// </summary>
		private int m_iNumAttempts;
		private bool m_bAskFortuneTellerPossible;
		private int m_iPrice;
		private int m_iAmount;
		private int m_iObjectID;
		private int m_iRewardID;
		private bool m_bWeeklyWinPricePossible;
		private int m_iWeeklyWinEndTime;
		private int m_iWeeklyWinIconID;
		private int m_iWeeklyWinProductGroup;
		private float m_fWeeklyWinAmount;
		/// <summary>
		/// Holds the reward id revealed when the animation ends; it starts random and takes the
		/// server's reward id after a successful get_price and add.
		/// </summary>
		private int m_iDummyReward;
		private int m_iDisplayedReward;
		private bool m_bAnimate;
		private EState m_eCurState;
		private float m_fFadeElapsedTime;
		/// <summary>
		/// Gives the cloud scroll direction, +1 or -1, and flips at each end of the scroll range.
		/// </summary>
		private int m_iAnimDir = 1;
		private Vector2 m_sRewardPos;
		private Rectangle m_sRewardDestRect;
		private float m_fRewardIconAlpha;
		private bool m_bDisplayReceivedPrice;
		private bool m_bReceivedPrice;
		private float m_fMinimumAnimTimeTimer;
		private bool m_bUpdateUserResources = true;
		/// <summary>
		/// Written by background tasks and read in Update, which runs UpdateControls on the frame
		/// after a refresh finishes.
		/// </summary>
		private volatile bool m_bUpdateControlsPending;
		private Random m_clRandom = new Random();
		/// <summary>
		/// Lists the ids cycled during the animation; other reward types can only appear as the
		/// final reward.
		/// </summary>
		private int[] m_arRandomReward = new int[] { 
			(int)Enums.FortuneTellerRewardIds.GOLD,
			(int)Enums.FortuneTellerRewardIds.MANA,
			(int)Enums.FortuneTellerRewardIds.SEHGRAS,
			(int)Enums.FortuneTellerRewardIds.PLANT,
			(int)Enums.FortuneTellerRewardIds.FOOD,
			(int)Enums.FortuneTellerRewardIds.CLUB,
			(int)Enums.FortuneTellerRewardIds.HELPER,
			(int)Enums.FortuneTellerRewardIds.EXTENDED_FIELD,
			(int)Enums.FortuneTellerRewardIds.PREMIUM_FARMI,
			(int)Enums.FortuneTellerRewardIds.RUBY
		}; 
		private bool m_bDisplayDepotFullMsgBox;

		public FortuneTellerScreen(ContentManager clContent, Panel clParent)
			: base(clContent, clParent, Translations.GetString("IDS_FORTUNE_TELLER_SCREEN_CAPTION"))
		{
			// Picks a random id so SkipAnimation has something to show even if no server reward
			// has been stored yet.
			m_iDummyReward = GetRandomReward();
		}

		protected override void InitPanel()
		{
			base.InitPanel();

			// On failure, UpdateDataFromServer has set m_bConnectionTimeout or
			// m_bServerCallFailed, and no controls are built; OnCreationFinished checks the same
			// flags before touching them.
			if (!UpdateDataFromServer())
			{
				return;
			}
			
			// Setup crystall balls
			SetupCrystalBall();

			m_clLytContents = CreateContentsLayout();
			LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(m_clLytContents);
			clCell.m_iBorderTop = -5;
			clCell.m_bControlFillCell = false;
			clCell.m_fWeight = 1.0f;
			// The contents cell must be added before the button cell, because DisplayButton later
			// replaces the cell at index BUTTON_LAYOUT_CELL.
			m_clLytMain.AddCell(clCell);

			FontID clSmallFont = new FontID(EFont.FONT_COMIC_SANS10, 1.0f);

			m_clBtAskTeller = new ImageTextButton();
			m_clBtAskTeller.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
			m_clBtAskTeller.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
			m_clBtAskTeller.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));
			m_clBtAskTeller.Init(TextureManager.GetResourceIconTexture(ResourceTypes.PAYMENT), clSmallFont, GetButtonText(), Color.White, 0, 1.0f);
			m_clBtAskTeller.OnClick += OnButtonClick;
			// The button is still added when disabled, so the layout keeps the same cells.
			if (!m_bAskFortuneTellerPossible)
			{
				m_clBtAskTeller.Enabled = false;
			}
			clCell = LinearLayout.CreateDefaultCell(m_clBtAskTeller);
			clCell.m_iBorderBottom = BUTTON_BOTTOM_BORDER;
			m_clLytMain.AddCell(clCell);

			// The skip button is not placed in a layout here; DisplayButton swaps it into the
			// button cell after a reward arrives.
			m_clBtSkip = new TextButton();
			m_clBtSkip.Init(Translations.GetString("IDS_SKIP"), clSmallFont, Color.White, Color.White, 20, BUTTON_BOTTOM_BORDER, 20, BUTTON_BOTTOM_BORDER, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
			m_clBtSkip.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
			m_clBtSkip.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
			m_clBtSkip.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));
			m_clBtSkip.FitSizeToContents();
			m_clBtSkip.OnClick += OnButtonClick;

			m_clLytMain.RecalcLayout();
		}

		protected override bool OnCloseRequest(ControlPanel.ECloseCode eCloseCode)
		{
			// Closing is refused for as long as the animation runs.
			if (m_bAnimate)
			{
				// Once the reward is known, a close request jumps straight to the reveal instead
				// of closing.
				if (m_bReceivedPrice)
				{
					SkipAnimation();
				}
				return false;
			}
			return true;
		}

		public override void Update(float fElapsedTime)
		{
			base.Update(fElapsedTime);

			// The flag is cleared before UpdateControls, so a background task that sets it again
			// during this frame still triggers another update.
			if (m_bUpdateControlsPending)
			{
				m_bUpdateControlsPending = false;
				UpdateControls();
			}

			// Runs once per finished round; clicking the ask button sets m_bUpdateUserResources
			// back to true.
			if(m_eCurState == EState.STATE_FINISH && m_bUpdateUserResources)
            {
                Task.Factory.StartNew(delegate { CUser.Instance.UpdateResourcesFromServer(true); });
                m_bUpdateUserResources = false;
            }

			if (m_bAnimate)
			{
				UpdateAnimation(fElapsedTime);
				UpdateCrystalBall();
			}
		}

		public override void OnPreRenderSubPanels()
		{
			base.OnPreRenderSubPanels();

			// The image is normally hidden, so the regular sub-panel pass skips it; here it is
			// shown, drawn with NonPremultiplied blending under the panel's animation transform,
			// then hidden again.
			m_clImage.Visible = true;
			SpriteBatch spriteBatch = StateManager.m_clSpriteBatch;

			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, null, null, null, null, m_clAnimTransform.Transform.m_sTransform);
			m_clImage.Render(spriteBatch, Color.White);
			spriteBatch.End();

			m_clImage.Visible = false;
		}

		public override void OnCreationFinished()
		{
			base.OnCreationFinished();

			// After a failed setup, m_clBtSkip was never created.
			if(m_bConnectionTimeout || m_bServerCallFailed)
			{
				return;
			}

			m_clBtSkip.ApplyScaleFactors(GUI.ScaleX, GUI.ScaleY);
		}

		private void AskTeller()
		{
			// Only starts the request; the reward is handled later in GetPriceCB.
			new get_price(GetPriceCB);
		}

		private void GetPriceCB(get_price cPrice)
		{
			// Reset on every reply, so a message from an earlier full-depot round is not shown
			// again.
			m_bDisplayDepotFullMsgBox = false;
			if (cPrice.ConnectionTimeOut)
			{
				StateManager.DisplayConnectionTimeoutMsgBox(false);
				ResetAfterError();
				return;
			}
			if (cPrice.CallFailed)
			{
				// A full depot counts as a received result, so the animation can still finish and
				// UpdateReward shows the depot message instead of the error path.
				if (cPrice.ErrorCode == (int)ErrorCodes.ERROR_CODE_RESOURCE_CAPACITY_LIMIT_REACHED)
				{
					m_bDisplayDepotFullMsgBox = true;
					m_bReceivedPrice = true;
					return;
				}
				StateManager.DisplayServerCallErrorMsgBox(false);
				ResetAfterError();
				return;
			}
			m_iAmount = cPrice.amount;
			m_iObjectID = cPrice.object_id;
			m_iRewardID = cPrice.reward_id;
			// Log event
			if(m_iPrice == 0)
			{
				// A price of 0 is logged as a free ask; any other price is logged as a
				// monetization event carrying the price.
				RenvarioManager.CustomEvent("Android", "Village", "MagicTent", "AskedMagicTent", "");
			}
			else
			{
				RenvarioManager.CustomEvent("Android", "Monetization", "Village", "AskedMagicTent", m_iPrice.ToString());
			}

			// Constructing add performs a second server call; its success is judged from
			// ConnectionTimeOut, CallFailed and result.
			add cAdd = new add();
			if (cAdd.ConnectionTimeOut)
			{
				StateManager.DisplayConnectionTimeoutMsgBox(false);
				ResetAfterError();
				return;
			}
			if (cAdd.CallFailed)
			{
				StateManager.DisplayServerCallErrorMsgBox(false);
				ResetAfterError();
				return;
			}
			if(cAdd.result.IsValidDBCall())
			{
				m_iDummyReward = m_iRewardID;
				m_bReceivedPrice = true;
				DisplayButton(m_clBtSkip);
				// Deducts the rubies locally so the availability check below uses the new balance
				// before the server refresh.
				CUser.Instance.Rubies -= m_iPrice;

				// Same rule as in UpdateDataFromServer: asking is allowed when there are no
				// attempts or when rubies are at least the price; for example, 5 rubies and a
				// price of 10 after one attempt gives false.
				m_bAskFortuneTellerPossible = m_iNumAttempts == 0 || !(CUser.Instance.Rubies < m_iPrice);
			}
		}

		private void ResetAfterError()
		{
			// ResetAnimation sets m_bAnimate to true, so it has to be cleared afterwards to stop
			// the loop.
			ResetAnimation();
			m_bAnimate = false;
			DisplayButton(m_clBtAskTeller);
		}

		private void SetupCrystalBall()
		{
			//Preload reward textures
			for (int i = 1; i <= 16; i++)
			{
				// Preloads reward textures for ids 1 to 16 except DEFAULT and EDUCATIONAL_POS,
				// using object id 0.
				if (i == (int)FortuneTellerRewardIds.DEFAULT || i == (int)FortuneTellerRewardIds.EDUCATIONAL_POS)
				{
					continue;
				}
				TextureManager.GetFortuneTellerRewardTexture((FortuneTellerRewardIds)i, 0);
			}

			m_clTexCrystalBall = TextureManager.GetFortuneTellerCrystalBall();
			m_clTexClouds = TextureManager.GetFortuneTellerClouds();
			m_sAnimCloudsPos = Vector2.Zero;
			m_sCloudsColor = CLOUD_LAYER_COLOR_NORMAL;
			// The render target matches the crystal ball's source rectangle, so every pass draws
			// the ball at the origin without scaling.
			m_clCrystalBall = Graphic.CreateRenderTarget(m_clTexCrystalBall.m_sRect.Width, m_clTexCrystalBall.m_sRect.Height);
			// With no reward texture set, the first UpdateCrystalBall draws only clouds and the
			// ball.
			m_sTexReward.m_clTexture = null;
			m_sRewardPos = new Vector2(((m_clCrystalBall.Width - REWARD_WIDTH) / 2), ((m_clCrystalBall.Height - REWARD_HEIGHT) / 2));
			UpdateCrystalBall();
		}

		private LinearLayout CreateContentsLayout()
		{
			LinearLayout clLyt = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);

			m_clImage = new Image();
			m_clImage.SetTexture(TileTexture.CreateTile1(m_clCrystalBall, new Rectangle(0, 0, m_clCrystalBall.Width, m_clCrystalBall.Height)));
			// The on-screen image is 60% of the render target size; for example, a 256x256 target
			// shows as 153x153.
			m_clImage.Rect = new Rectangle(0, 0, (int)(m_clCrystalBall.Width * IMAGE_SCALE), (int)(m_clCrystalBall.Height * IMAGE_SCALE));
			m_clImage.Visible = false;
			m_clImage.ForceUniformScale = true;
			LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(m_clImage);
			clLyt.AddCell(clCell);

			m_clLytInfoReward = CreateInfoRewardLayout();
			clCell = LinearLayout.CreateDefaultCell(m_clLytInfoReward);
			clLyt.AddCell(clCell);

			clLyt.FitSizeToContents();
			return clLyt;
		}

		private LinearLayout CreateInfoRewardLayout()
		{
			FontID clSmallFont = new FontID(EFont.FONT_COMIC_SANS16, 1.0f);

			LinearLayout clLyt = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, 0, 0);

			m_clTbInfo = new TextBox();
			m_clTbInfo.Init(Translations.GetString("IDS_FORTUNE_TELLER_SCREEN_INFO"), clSmallFont, Color.Black, Color.White * 0f, 5, 0, 0, 0, ETextAlignmentV.ALIGN_TOP, ETextAlignmentH.ALIGN_LEFT, true);
			m_clTbInfo.FitSizeToContents();
			// The info text wraps to the panel width minus the image and a 25-pixel margin.
			m_clTbInfo.FitHeightToContents(m_clMasterTransform.Width - m_clImage.Width - 25);
			LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(m_clTbInfo);
			clLyt.AddCell(clCell);

			m_clTbPrize = new TextBox();
			m_clTbPrize.Init("", clSmallFont, Color.Black, Color.White * 0f, 0, 0, 0, 0, ETextAlignmentV.ALIGN_TOP, ETextAlignmentH.ALIGN_LEFT, true);
			// A further 32 pixels for the prize icon and 4 for its spacing match the 32x32 image
			// rectangle and spacing given to m_clLblPrize.
			m_clTbPrize.FitHeightToContents(m_clMasterTransform.Width - m_clImage.Width - 25 - 32 - 4);

			m_clLblPrize = new LabelledControl();
			m_clLblPrize.Init(null, new Rectangle(0, 0, 32, 32), m_clTbPrize, 4, BF_GUI.LabelledControl.ELabelPosition.LEFT);
			m_clLblPrize.Visible = false;
			clCell = LinearLayout.CreateDefaultCell(m_clLblPrize);
			clCell.m_iBorderLeft = 5;
			clCell.m_iBorderTop = BUTTON_BOTTOM_BORDER;
			clLyt.AddCell(clCell);

			clLyt.FitSizeToContents();
			return clLyt;
		}

		private void DisplayButton(Button clButton)
		{
			// The ask button text is refreshed because the price may have changed since setup.
			if (clButton == m_clBtAskTeller)
			{
				m_clBtAskTeller.Text = GetButtonText();
			}
			clButton.Visible = true;
			// Replaces whichever button occupies the button cell, so only one of ask and skip is
			// in the layout at a time.
			m_clLytMain.RemoveCell(BUTTON_LAYOUT_CELL);
			LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(clButton);
			clCell.m_iBorderBottom = BUTTON_BOTTOM_BORDER;
			m_clLytMain.AddCell(clCell);
			m_clLytMain.FitSizeToContents();
			m_clLytMain.RecalcLayout();
		}

		private void OnButtonClick(Button clSender)
		{
			if (clSender == m_clBtAskTeller)
			{
				// The button stays hidden until DisplayButton brings it back after an error or in
				// UpdateReward.
				m_clBtAskTeller.Visible = false;
                m_bUpdateUserResources = true;
                AskTeller();
				// Shows a random icon right away while the server request is still pending.
				m_iDisplayedReward = GetRandomReward();
				m_sTexReward = TextureManager.GetFortuneTellerRewardTexture((FortuneTellerRewardIds)m_iDisplayedReward, 0);
				ResetAnimation();
				m_clLblPrize.Visible = false;
				return;
			}
			if (clSender == m_clBtSkip)
			{
				m_clBtSkip.Visible = false;
				SkipAnimation();
				m_bAnimate = false;
			}
		}

		private void SkipAnimation()
		{
			// In the depot-full case, m_iDummyReward still holds its earlier value, because only a
			// successful add updates it.
			m_iDisplayedReward = m_iDummyReward;
			m_sTexReward = TextureManager.GetFortuneTellerRewardTexture((FortuneTellerRewardIds)m_iDisplayedReward, m_iObjectID);
			m_eCurState = EState.STATE_FINISH;
			m_bAnimate = false;
			m_fRewardIconAlpha = 1.0f;
			m_sCloudsColor = CLOUD_LAYER_COLOR_REVEAL;
			UpdateCrystalBall();
			// Reloads price, attempts and weekly prize off the UI thread; the flag then has Update
			// refresh the controls.
			Task.Factory.StartNew(delegate {
				UpdateDataFromServer();
				m_bUpdateControlsPending = true;
			});
		}

		private void ResetAnimation()
		{
			// Neither m_bReceivedPrice nor the cloud position is reset here.
			m_bAnimate = true;
			m_bDisplayReceivedPrice = false;
			m_fRewardIconAlpha = 0.0f;
			m_fFadeElapsedTime = 0;
			m_fMinimumAnimTimeTimer = 0;
			m_eCurState = EState.STATE_FADE_IN;
			m_sCloudsColor = CLOUD_LAYER_COLOR_NORMAL;
		}

		private void UpdateAnimation(float fElapsedTime)
		{
			// Clouds also stop moving once the state is STATE_FINISH.
			if (m_eCurState == EState.STATE_FINISH) return;

			m_fMinimumAnimTimeTimer += fElapsedTime;
			// Both conditions are needed: an early reply still waits the full 12 seconds, and
			// after 12 seconds the loop keeps cycling until a reply arrives.
			if(m_fMinimumAnimTimeTimer >= MINIMUM_ANIM_TIME && m_bReceivedPrice)
			{
				m_bDisplayReceivedPrice = true;
			}

			m_fFadeElapsedTime += fElapsedTime;

			// The ratio is clamped at 1, so overshooting the 2-second fade never pushes alpha past
			// 1 or below 0.
			float fCurRatio = m_fFadeElapsedTime / FADE_DURATION;
			if (fCurRatio > 1.0f)
			{
				fCurRatio = 1.0f;
			}

			if (m_eCurState == EState.STATE_FADE_IN)
			{
				m_fRewardIconAlpha = fCurRatio;
			}
			else if (m_eCurState == EState.STATE_FADE_OUT)
			{
				m_fRewardIconAlpha = 1.0f - fCurRatio;
			}

			// The strict comparison, plus resetting to 0, drops any overshoot, so each fade lasts
			// at least 2 seconds.
			if (m_fFadeElapsedTime > FADE_DURATION)
			{
				m_fFadeElapsedTime = 0;
				
				// The loop can only end after a fade-in. With a reply at 1 s, fades turn at about
				// 2, 4, … 12 s; the fade-out ending near 12 s loads the real reward, and the next
				// fade-in ends near 14 s with the reveal.
				if (m_eCurState == EState.STATE_FADE_IN)
				{
					if (m_bDisplayReceivedPrice)
					{
						m_eCurState = EState.STATE_FINISH;
						m_sCloudsColor = CLOUD_LAYER_COLOR_REVEAL;
						m_bAnimate = false;
						Task.Factory.StartNew(delegate { 
							UpdateDataFromServer();
							m_bUpdateControlsPending = true;
						});
					}
					else
					{
						m_eCurState = EState.STATE_FADE_OUT;
					}
				}
				else if (m_eCurState == EState.STATE_FADE_OUT)
				{
					// The real reward replaces the random icon only at the start of a fade-in, so
					// it is never seen fading out.
					if (m_bDisplayReceivedPrice)
					{
						m_iDisplayedReward = m_iDummyReward;
					}
					else
					{
						m_iDisplayedReward = GetRandomReward();
					}
					// Random ids also receive m_iObjectID, which at this point may belong to the
					// real reward or to an earlier round.
					m_sTexReward = TextureManager.GetFortuneTellerRewardTexture((FortuneTellerRewardIds)m_iDisplayedReward, m_iObjectID);
					m_eCurState = EState.STATE_FADE_IN;
				}
			}

			// Update clouds
            m_sAnimCloudsPos.X += (float)m_iAnimDir * (CLOUD_LAYER_SPEED * fElapsedTime);

            // Clouds swing between 0 and -(512 - ball width) at 60 px/s; for example, a 256-wide
            // ball gives a range of 0 to -256, about 4.3 seconds each way.
            if (m_sAnimCloudsPos.X >= 0)
            {
                m_sAnimCloudsPos.X = 0;
                m_iAnimDir = -1;
            }
            else if (m_sAnimCloudsPos.X <= -(CLOUD_LAYER_WIDTH - m_clTexCrystalBall.m_sRect.Width))
            {
                m_sAnimCloudsPos.X = -(CLOUD_LAYER_WIDTH - m_clTexCrystalBall.m_sRect.Width);
                m_iAnimDir = 1;
            }
		}

		private void UpdateCrystalBall()
		{
			Graphic.SetRenderTarget(m_clCrystalBall);

			SpriteBatch spriteBatch = StateManager.m_clSpriteBatch;

			// Draw pass 1
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

			// Render reward
			if (m_sTexReward.m_clTexture != null)
			{
				// Scale goes from 0.5 at alpha 0 to 1.5 at alpha 1; a 64-pixel icon at alpha 0.5
				// is drawn at 64 pixels.
				m_fRewardIconScale = 0.5f + m_fRewardIconAlpha;
				// Centres the scaled icon; for example, a 256-wide target and a 64-wide rectangle
				// give X = 96.
				m_sRewardDestRect.X = (int)(m_clCrystalBall.Width - (m_sTexReward.m_sRect.Width * m_fRewardIconScale)) / 2;
				m_sRewardDestRect.Y = (int)(m_clCrystalBall.Height - (m_sTexReward.m_sRect.Height * m_fRewardIconScale)) / 2;
				m_sRewardDestRect.Width = (int)(m_sTexReward.m_sRect.Width * m_fRewardIconScale);
				m_sRewardDestRect.Height = (int)(m_sTexReward.m_sRect.Height * m_fRewardIconScale);

				spriteBatch.Draw(m_sTexReward.m_clTexture, m_sRewardDestRect, m_sTexReward.m_sRect, Color.White * m_fRewardIconAlpha);
			}

			// Clouds are drawn after the reward so they cover it, unless their colour is the
			// transparent reveal colour.
			DrawCloudsTiled(spriteBatch, (int)m_sAnimCloudsPos.X, (int)m_sAnimCloudsPos.Y, CLOUD_LAYER_WIDTH, CLOUD_LAYER_HEIGHT, m_sCloudsColor);

			spriteBatch.End();

			// Draw pass 2
			Graphic.ColorMask(false, false, false, true);
            // With the colour mask limited to alpha, this pass changes only the target's alpha
            // channel, using the crystal ball texture.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.DestAlpha);
			spriteBatch.Draw(m_clTexCrystalBall.m_clTexture, Vector2.Zero, m_clTexCrystalBall.m_sRect, Color.White);
			spriteBatch.End();

			// Draw pass 3
			Graphic.ColorMask(true, true, true, true);
            // With all channels writable again, the ball's colours are added on top of the masked
            // contents.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
			spriteBatch.Draw(m_clTexCrystalBall.m_clTexture, Vector2.Zero, m_clTexCrystalBall.m_sRect, Color.White);
			spriteBatch.End();

			Graphic.SetRenderTarget(null);
		}

		private string GetButtonText()
		{
			// Shows a price of 0 while no attempts have been made, matching the free-ask rule.
			return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_ASK_BUTTON"), m_iNumAttempts > 0 ? m_iPrice : 0);
		}

		private int GetRandomReward()
		{
			// Next's upper bound is exclusive, so every index of the array can be chosen.
			return m_arRandomReward[m_clRandom.Next(0, m_arRandomReward.Length)];
		}

		private void UpdateControls()
		{
			// Runs on the UI thread after a background refresh has loaded new price and attempt
			// values.
			UpdateReward();
			m_clBtAskTeller.Text = GetButtonText();
			if (!m_bAskFortuneTellerPossible)
			{
				m_clBtAskTeller.Enabled = false;
			}
		}

		private void UpdateReward()
		{
			m_clTbPrize.Text = GetRewardText((FortuneTellerRewardIds)m_iRewardID, m_iAmount, m_iObjectID);

			Rectangle rect = m_clTbPrize.Rect;
			// Height is set to the full native screen height before FitHeightToContents recomputes
			// it for the new text at the same width.
			rect.Height = GUI.NATIVE_RESOLUTION_Y;
			m_clTbPrize.Rect = rect;

			m_clTbPrize.FitHeightToContents(m_clTbPrize.Width);

			float fScale = 1.0f;
			int iItemId = m_iObjectID;

			// Weekly prizes use the mapped weekly icon id in place of the object id.
			if (m_iRewardID == (int)FortuneTellerRewardIds.WEEKLY_WIN)
			{
				iItemId = m_iWeeklyWinIconID;
			}

			TileTexture clTexture = TextureManager.GetTexture((FortuneTellerRewardIds)m_iRewardID, iItemId, ref fScale, CUser.Instance.Gender, m_iWeeklyWinProductGroup);

			m_clLblPrize.SetImage(clTexture);
			// Without a texture, the image colour becomes transparent while the label keeps its
			// layout.
			if (clTexture == null)
			{
				m_clLblPrize.SetImageColor(Color.Transparent);
			}
			else
			{
				m_clLblPrize.SetImageColor(Color.White);
			}

			m_clLblPrize.Visible = true;
			m_clLblPrize.FitSizeToContents(0, 0);

			DisplayButton(m_clBtAskTeller);
			// The depot message is shown after the button returns, at the end of a round that hit
			// the capacity limit.
			if(m_bDisplayDepotFullMsgBox)
			{
				MessageBox.ShowMsgBox(this, Translations.GetString("IDS_RESOURCE_CAPACITY_LIMIT_REACHED_WIN_MSG_BOX_TEXT"),
				Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK);
			}
		}

		private string GetRewardText(FortuneTellerRewardIds eReward, int iAmount, int iObjectID)
		{
			switch (eReward)
			{
				case FortuneTellerRewardIds.GOLD:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_1"), iAmount.ToString("n0"));

				case FortuneTellerRewardIds.MANA:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_2"), iAmount.ToString("n0"));

				case FortuneTellerRewardIds.SEHGRAS:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_3"), iAmount.ToString("n0"), Translations.GetString("IDS_ITEMS_" + iObjectID));

				case FortuneTellerRewardIds.PLANT:
					// Plants fall back to the seed name key when no item name key exists for the
					// object id.
					if (Translations.DoesStringExist("IDS_ITEMS_" + iObjectID))
					{
						return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_4"), iAmount.ToString("n0"), Translations.GetString("IDS_ITEMS_" + iObjectID));
					} 
					else
					{
						return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_4"), iAmount.ToString("n0"), Translations.GetString("IDS_SEED_" + iObjectID));
					}

				case FortuneTellerRewardIds.MAGIC_LAB:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_5"), Translations.GetString("IDS_ITEM_" + iObjectID));

				case FortuneTellerRewardIds.FRONTGARDEN:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_6"), Translations.GetString("IDS_ITEM_" + iObjectID));
				
				case FortuneTellerRewardIds.FOOD:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_7"), iAmount.ToString("n0"));

				case FortuneTellerRewardIds.PLUS:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_8"), iAmount.ToString("n0"));

				case FortuneTellerRewardIds.CLUB:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_9"), iAmount.ToString("n0"));

				case FortuneTellerRewardIds.HELPER:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_10"), iAmount.ToString("n0"));

				case FortuneTellerRewardIds.EXTENDED_FIELD:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_11"), iAmount.ToString("n0"));

				case FortuneTellerRewardIds.PREMIUM_FARMI:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_12"), iAmount.ToString("n0"));

				case FortuneTellerRewardIds.RUBY:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_13"), iAmount.ToString("n0"));

				case FortuneTellerRewardIds.FAIRY:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_14"), iAmount.ToString("n0"));

				case FortuneTellerRewardIds.GAUDIUM:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_15"), Translations.GetString("IDS_SPELL_" + iObjectID));

				case FortuneTellerRewardIds.SELF_GAUDIUM:
					return string.Format(Translations.GetString("IDS_FORTUNE_TELLER_REWARD_16"), Translations.GetString("IDS_SPELL_" + iObjectID));

				case FortuneTellerRewardIds.GOLD_ACCOUNT:
					// Treats the amount as seconds; 7200 becomes "2" plus the plural word. The
					// singular check uses the Hours component, not TotalHours.
					TimeSpan clTs = TimeSpan.FromSeconds(iAmount);
					string strDuration = string.Format("{0} {1}",
							clTs.TotalHours,
							clTs.Hours == 1 ? Translations.GetString("IDS_HOUR") : Translations.GetString("IDS_HOURS")
						);
					return string.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_16"), strDuration);

				case FortuneTellerRewardIds.WEEKLY_WIN:
					string strRewardID = "IDS_WHEEL_OF_FORTUNE_REWARD_14_" + m_iWeeklyWinIconID;
					// Product group 8 uses its own key family, formatted with the amount truncated
					// to an integer.
					if(m_iWeeklyWinProductGroup == 8)
					{
						strRewardID =  "IDS_WHEEL_OF_FORTUNE_REWARD_14_8_" + m_iWeeklyWinIconID;
						return string.Format(Translations.GetString(strRewardID), (int)m_fWeeklyWinAmount);
					}
					else if (m_iWeeklyWinIconID == 14 || m_iWeeklyWinIconID == 15)
					{
						// Icons 14 and 15 also take the truncated amount; other icons use their
						// key as is, or the UNKNOWN key if it does not exist.
						return string.Format(Translations.GetString(strRewardID), (int)m_fWeeklyWinAmount);
					}

					else if (Translations.DoesStringExist(strRewardID))
					{
						return Translations.GetString(strRewardID);
					}
					else
					{
						return Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_14_" + "UNKNOWN");
					}

				case FortuneTellerRewardIds.DUPLICATOR_CREDIT:
					return Translations.GetString("IDS_FORTUNE_TELLER_REWARD_20");

				case FortuneTellerRewardIds.DYE:
					return Translations.GetString("IDS_FORTUNE_TELLER_REWARD_19") + "\n" + Translations.GetString("IDS_DYE_" + iObjectID);

				default:
					// Reward types with no case here give an empty prize text.
					return string.Empty;
			}
		}

		private bool UpdateDataFromServer()
		{
			// Constructing must_pay performs a blocking server call; this method runs both during
			// setup and from background tasks.
			must_pay cMustPay = new must_pay();

			if (cMustPay.ConnectionTimeOut)
			{
				// These inherited flags are what OnCreationFinished checks to skip setup after a
				// failure.
				m_bConnectionTimeout = true;
				return false;
			}
			if (cMustPay.CallFailed)
			{
				m_bServerCallFailed = true;
				return false;
			}
			m_iPrice = cMustPay.price;
			m_iNumAttempts = cMustPay.number_of_attempts;

			// Any value other than 1 counts as not possible.
			m_bWeeklyWinPricePossible = (cMustPay.weekly_prize.price_possible == 1) ? true : false;
			m_iWeeklyWinEndTime = cMustPay.weekly_prize.end_time;
			m_iWeeklyWinProductGroup = cMustPay.weekly_prize.product_group;
			m_iWeeklyWinIconID = MapWeeklyWinIconID(cMustPay.weekly_prize.product_group, cMustPay.weekly_prize.icon_id);
			m_fWeeklyWinAmount = cMustPay.weekly_prize.amount;

			// Lighter resource refresh started without waiting for it; the ruby check below uses
			// whatever balance CUser holds right now.
			Task.Factory.StartNew(delegate { CUser.Instance.UpdateResourcesFromServerLight(true); });

			// Asking is possible when the attempt count is zero or rubies cover the price.
			m_bAskFortuneTellerPossible = m_iNumAttempts == 0 || !(CUser.Instance.Rubies < m_iPrice);
			return true;
		}

		private void DrawCloudsTiled(SpriteBatch clSpriteBatch, int x, int y, int iWidth, int iHeight, Color clColor)
		{
			// Rounds the tile count up; for example, a 200-wide tile and a width of 512 give 2
			// full columns, a remainder of 112, so 3 columns.
			int iCols = iWidth / m_clTexClouds.m_sRect.Width;
			int iModX = iWidth - iCols * m_clTexClouds.m_sRect.Width;
			if (iModX > 0)
			{
				iCols += 1;
			}
			
			int iRows = iHeight / m_clTexClouds.m_sRect.Height;
			int iModY = iHeight - iRows * m_clTexClouds.m_sRect.Height;
			if (iModY > 0)
			{
				iRows += 1;
			}

			int iCurX = x;
			int iCurY = y;
			Vector2 sPos;
			Rectangle rect = m_clTexClouds.m_sRect;
			// x and y may be negative, so tiles start left of or above the target and are clipped
			// there.
			for (int iR = 0; iR < iRows; iR++)
			{
				for (int iC = 0; iC < iCols; iC++)
				{
					sPos.X = iCurX;
					sPos.Y = iCurY;
					rect = m_clTexClouds.m_sRect;
					// Only the last column is trimmed to the remainder; the row-height trim
					// applies to other columns of the last row.
					if (iC == (iCols - 1) && iModX > 0)
					{
						rect.Width = iModX;
					}
					else if (iR == iRows - 1 && iModY > 0)
					{
						rect.Height = iModY;
					}
					clSpriteBatch.Draw(m_clTexClouds.m_clTexture, sPos, rect, clColor);
					// Advances by the width actually drawn, so a trimmed last tile ends exactly at
					// x + iWidth.
					iCurX += rect.Width;
				}
				iCurY += rect.Height;
			}
		}

		private int MapWeeklyWinIconID(int iProductGroup, int iNewIconID)
		{
			// Icons 106, 107 and 108 map to 30106, 30107 and 30108 in every product group.
			switch (iNewIconID)
			{
				case 106:
					return 30106;

				case 107:
					return 30107;

				case 108:
					return 30108;
			}

			// In product group 4, icon 1 becomes 20001 and icon 4 becomes 20004.
			switch (iProductGroup)
			{
				case 4:

					switch (iNewIconID)
					{
						case 1:
							return 20001;

						case 4:
							return 20004;
					}
					break;
			}

			// Any other combination keeps the server's icon id unchanged.
			return iNewIconID;
		}
	}
}
