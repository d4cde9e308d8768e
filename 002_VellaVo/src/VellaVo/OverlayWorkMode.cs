/*
 * Runs the garden work screen: a header with the next-harvest countdown and fairy count, up to
 * three resource readouts, the spell and seed buttons, the video-ad speed-up button, and the
 * bottom-left panels for aura time, fairy end times and tile tooltips. InitPanel builds the
 * controls and OnCreationFinished starts a 250 ms timer whose callback only sets a volatile flag
 * that Update consumes on the game loop. Touches that hit no control, or arrive while magic tiles
 * are cached, become highlights and spell casts on the garden view. Drags and pinches scroll and
 * zoom it when the move-field spell is selected. Ad-listener events open and close a wait overlay,
 * and a video watched long enough is reported to the server, whose reply updates tiles and the
 * next ad time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using GameStates;
using BF_Graphic;
using BF_GUI;

using Android.Net;
using System.Diagnostics;


namespace VellaVo
{
	/// <summary>
	/// The panel lives as long as its screen state, but the constructor subscribes to static
	/// activity and ad-listener events. The handlers therefore check whether this panel is the
	/// current desktop panel before showing anything or calling the server.
	/// </summary>
	class OverlayWorkMode : BF_GUI.Panel
	{
		///////////////////////////////////////////////////////////////////////
		// Constants
		///////////////////////////////////////////////////////////////////////
		private const int								MAX_DISPLAYED_FAIRIES		= 9;
		/// <summary>
		/// Width of the two one-pixel divider lines in the fairy-times panel, before the layout
		/// cell stretches them to fill.
		/// </summary>
		private const int								DIVIDER_WIDTH				= 285;

		/// <summary>
		/// Passed to StartTrack to start the glow track, the only track InitPanel adds to the glow
		/// transform.
		/// </summary>
		private const int								ANIM_AD_BONUS_GLOW			= 0;
		/// <summary>
		/// Seconds an ad must stay on screen, measured by the stopwatch between the will-show and
		/// did-hide events, before the playback is reported. For example, 9.9 s is not reported and
		/// 10.0 s is.
		/// </summary>
		private const float										MIN_VIDEO_WATCH_TIME					= 10.0f;


		///////////////////////////////////////////////////////////////////////
        // Controls
		///////////////////////////////////////////////////////////////////////
		private Button									m_clBtOpenSpellMenu;
		/// <summary>
		/// The spell button and m_clImgPlant share the area at X 416–480. When a seed is selected,
		/// the plant image is shown inside the spell button's rectangle.
		/// </summary>
		private Button									m_clBtGoToOverviewMode;
		private Image									m_clImgPlant;
		/// <summary>
		/// Compared against the sender in OnClosePanel. A Yes answer aborts assistant work and No
		/// or Cancel returns to the overview.
		/// </summary>
		private MessageBox								m_clAssistantWorkMsgBox;
		/// <summary>
		/// Non-null only while the spell screen is open. CreateSpellMenu refuses to open a second
		/// one, and OnClosePanel clears the field.
		/// </summary>
		private SpellScreen								m_clSpellScreen;
		/// <summary>
		/// Non-null only while the seed menu is open. While it is set, UpdateInput ignores garden
		/// touches.
		/// </summary>
		private SeedsScreen								m_clSeedMenu;

		private LinearLayout							m_clLytHeader;

		private Image									m_clImgHarvestSeal;
		private Image									m_clImgHarvestCountdown;
		/// <summary>
		/// Stacks the harvest seal under the countdown icon. The countdown icon's vertical offset
		/// is 8 when an aura is active and 2 when none is.
		/// </summary>
		private LayeredControl							m_clNextHarvestTimeIcon;
		private TextBox									m_clTbNextHarvestTime;
		private LabelledControl							m_clLblNextHarvestControl;
		
		/// <summary>
		/// Accumulates frame time so that Update refreshes the countdown texts only about once per
		/// second, not every frame.
		/// </summary>
		private float									m_fNextHarvestTimeUpdateTimer;

        ///////////////////////////////////////////////////////////////////////
        // Speed Growing Button
        ///////////////////////////////////////////////////////////////////////
        private LinearLayout                    m_clLytAdBonusCountdown;
        /// <summary>
        /// A 0.75-scale, half-transparent copy of the inactive ad-button icon, shown with a clock
        /// in place of the button while the next ad is still on cooldown.
        /// </summary>
        private Image                           m_clImgAdBonusCountdown;
        private TextBox                         m_clTbAdBonusCountdown;

        private Button                          m_clBtAdBonus;
        private Image                           m_clImgAdBonusGlow;
        private Transform                       m_clTrfmAdBonusGlow;
        /// <summary>
        /// Fades the glow image between full and half white around the ad button while a video can
        /// be played.
        /// </summary>
        private TrackedAnimation                m_clAnimAdBonusGlow;

        /// <summary>
        /// Set while waiting for an ad after the ad button is pressed. Each ad-listener outcome
        /// closes it and resets the field to null.
        /// </summary>
        private OverlayPleaseWait				m_clOverlayPleaseWait;
		/// <summary>
		/// Restarted when the ad shows and stopped when it hides. The elapsed time decides whether
		/// the playback is reported.
		/// </summary>
		private Stopwatch						m_clVideoStopWatch;


		private LabelledControl							m_clLblFairyCount;
		private TextBox									m_clTbFairyCount;

		private LinearLayout							m_clLytRemainingAuraTime;
		private TextBox									m_clTbRemainingAuraTimeCaption;
		private TextBox									m_clTbRemainingAuraTime;

		private LinearLayout							m_clLytTooltip;
		private TextBox									m_clTooltipCaption;
		private TextBox									m_clTooltipText;

		/// <summary>
		/// Three readouts stacked at Y 5, 40 and 75. UpdateResourceInfo re-initialises and shows
		/// them for the selected spell, and UpdateHeaderPosition uses slot 0 to push the header
		/// aside.
		/// </summary>
		private ResourceDisplay[]						m_clResourceInfo;

		private LinearLayout							m_clLytRemainingFairyTimes;
		private TextBox									m_clTbRemainingFairyTimesCaption;
		private TextBox									m_clTbRemainingFairyTimes;
		private TextBox									m_clTbFairyBonus;

		/// <summary>
		/// Its Elapsed handler runs off the game thread, so it only sets
		/// m_bResourceInfoUpdatePending. The controls themselves are touched in Update.
		/// </summary>
		private System.Timers.Timer						m_clTimerUpdateResourceInfo;
		/// <summary>
		/// Written by the timer thread and read and cleared by Update. The volatile keyword makes
		/// the timer's write visible to the game thread.
		/// </summary>
		private volatile bool							m_bResourceInfoUpdatePending;

		/// <summary>
		/// Cleared while the video-completion call is pending, so a resume from the ad activity
		/// does not reload the field in the meantime. It is set again in the call's callback,
		/// whatever the outcome.
		/// </summary>
		private bool									m_bUpdateFieldOnActivityResume;

		/// <summary>
		/// Created only when GameSettings asks for the video-ad info screen. Its close goes to
		/// OnClosePanel, which has no branch for it.
		/// </summary>
		private VideoAdInfoScreen						m_clVideoAdInfoScreen;


        /// <summary>
        /// All subscriptions are to static events and none is removed in the shown code. Every
        /// OverlayWorkMode instance created keeps receiving them.
        /// </summary>
        public OverlayWorkMode(ContentManager clContent, Panel clParent)
			: base(clContent, clParent, true)
        {
			// Reloads the field when the app comes back to the foreground, for example after an ad
			// activity.
			GameActivity.OnActivityResume += OnActivityResume;

			GANManager.VideoAdListener.AdvertisingNotAvailable += OnAdvertisingNotAvailable;
			GANManager.VideoAdListener.AdvertisingPrefetchDidComplete += OnAdvertisingPrefetchDidComplete;
			GANManager.VideoAdListener.AdvertisingFailedToLoad += OnAdvertisingFailedToLoad;
			GANManager.VideoAdListener.AdvertisingWillShow += OnAdvertisingWillShow;
			GANManager.VideoAdListener.AdvertisingDidHide += OnAdvertisingDidHide;

			m_clVideoStopWatch = new Stopwatch();
			
			m_fNextHarvestTimeUpdateTimer = 0.0f;

			m_bUpdateFieldOnActivityResume = true;
		}

		public void OnActivityResume()
		{
			// Both conditions are required. The flag is false while a video result is being sent,
			// and the desktop check keeps hidden or older instances from reloading the field.
			if (m_bUpdateFieldOnActivityResume == true && StateManager.GetDesktopPanel() == this)
			{
				Garden.Instance.UpdateFieldFromServer(true);
			}
		}

		/// <summary>
		/// Called when an aura starts. It shows the seal, drops the countdown icon to the 8-pixel
		/// offset used with the seal, and refreshes the aura end text.
		/// </summary>
		public void OnAuraCreation()
		{
			// The seal's visibility is derived from the garden's remaining aura time, not assumed
			// from the event, so it stays false if the time is already zero.
			m_clImgHarvestSeal.Visible = Garden.Instance.GetRemainingAuraTime() > 0;
			m_clNextHarvestTimeIcon.SetControlPosition(m_clImgHarvestCountdown, new Vector2(1.0f * BF_GUI.GUI.ScaleX, 8.0f * BF_GUI.GUI.ScaleY));
			m_clNextHarvestTimeIcon.UpdatePositions();
			UpdateRemainingAuraTimeTextBox();
		}

		/// <summary>
		/// Reverses OnAuraCreation: moves the countdown icon back to the 2-pixel offset and hides
		/// the aura-time panel, which has nothing left to show.
		/// </summary>
		public void OnAuraDeletion()
		{
			m_clImgHarvestSeal.Visible = Garden.Instance.GetRemainingAuraTime() > 0;
			m_clNextHarvestTimeIcon.SetControlPosition(m_clImgHarvestCountdown, new Vector2(1.0f * BF_GUI.GUI.ScaleX, 2.0f * BF_GUI.GUI.ScaleY));
			m_clNextHarvestTimeIcon.UpdatePositions();
			HideRemainingAuraTime();
		}

		public override void OnKeyPress(object clSender, Android.Views.View.KeyEventArgs clArgs)
		{
			// Acts only on the first key-down of the Back key; auto-repeats (RepeatCount above
			// zero) and key-ups are ignored, so holding Back leaves the screen only once.
			if(clArgs.Event.Action == Android.Views.KeyEventActions.Down && clArgs.Event.RepeatCount == 0 && clArgs.KeyCode == Android.Views.Keycode.Back)
			{
				StateManager.GoToState(States.OVERVIEW_MODE);
				SoundManager.PlaySound("screen_close");
			}
		}

		/// <summary>
		/// Builds every control; the order matters. The resource displays come first because
		/// UpdateHeaderPosition reads slot 0. m_clImgPlant is created before SetButtonTexture,
		/// which sets its Visibility. The aura and fairy layouts are created before the Hide calls
		/// that use them.
		/// </summary>
		protected override void InitPanel()
		{
			// Init Control values
			CUser.Instance.SelectedSpell = Enums.SpellTypes.SPELL_HARVEST;

			// Create Resource Info
			CreateResourceInfo();

            //////////////////////////////////////////////////////////////////////////////
            // Create Header
            FontID clFont = new FontID(Font.GAME_10, 1f);

			// Fixed 27×27 frame that matches the 27-pixel height of the header text boxes.
			m_clNextHarvestTimeIcon = new LayeredControl(27, 27); 

			// Harvest seal Icon
			m_clImgHarvestSeal = new Image();
			TileTexture clHarvestSealTexture = TextureManager.GetHarvestSealIcon();
			m_clImgHarvestSeal.SetTexture(clHarvestSealTexture);
			m_clImgHarvestSeal.Rect = new Rectangle(0, 0, clHarvestSealTexture.m_sRects[0].Width, clHarvestSealTexture.m_sRects[0].Height);
			m_clImgHarvestSeal.Visible = Garden.Instance.GetRemainingAuraTime() > 0;
			// The seal is always added to the layered control, but its Visible flag follows the
			// remaining aura time; OnAuraCreation and OnAuraDeletion toggle it later.
			m_clNextHarvestTimeIcon.AddControl(m_clImgHarvestSeal, Vector2.Zero);

			// Harvest countdown icon
			m_clImgHarvestCountdown = new Image();
			TileTexture clHarvestCountdownTexture = TextureManager.GetHarvestCountdownIcon();
			m_clImgHarvestCountdown.SetTexture(clHarvestCountdownTexture);
			m_clImgHarvestCountdown.Rect = new Rectangle(0, 0, clHarvestCountdownTexture.m_sRects[0].Width, clHarvestCountdownTexture.m_sRects[0].Height);
			// Initial offsets are unscaled here. OnAuraCreation and OnAuraDeletion later set the
			// same offsets multiplied by the GUI scale.
			if(Garden.Instance.GetRemainingAuraTime() > 0)
				m_clNextHarvestTimeIcon.AddControl(m_clImgHarvestCountdown, new Vector2(1.0f, 8.0f));
			else
				m_clNextHarvestTimeIcon.AddControl(m_clImgHarvestCountdown, new Vector2(1.0f, 2.0f));

			// Time to next harvest
			m_clTbNextHarvestTime = new TextBox();
			m_clTbNextHarvestTime.Init(Garden.Instance.GetNextHarvestTimeString(), clFont, Color.Black, Color.White, 10, 0, 10, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
			m_clTbNextHarvestTime.Rect = new Rectangle(0, 0, 80, 27);
			m_clTbNextHarvestTime.SetTexture(TextureManager.GetLoginDayFrame());

			// Icon with time to next harvest(hovering above)
			m_clLblNextHarvestControl = new LabelledControl();
			m_clLblNextHarvestControl.Init(m_clNextHarvestTimeIcon, m_clTbNextHarvestTime, 6);

			
			// Create Fairy counter
			m_clTbFairyCount = new TextBox();
			// Starts from the current count of expiring fairies. UpdateFairyCountTextBox refreshes
			// it once per second.
			m_clTbFairyCount.Init(Garden.Instance.ExpiringFairies.ToString(), clFont, Color.Black, Color.White, 10, 0, 10, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
			m_clTbFairyCount.SetTexture(TextureManager.GetLoginDayFrame());
			// The width fits the digits, but the height is then forced to 27 so it lines up with
			// the 27-pixel icon.
			m_clTbFairyCount.FitSizeToContents();
			Rectangle clFairyCountRect = m_clTbFairyCount.Rect;
			clFairyCountRect.Height = 27;
			m_clTbFairyCount.Rect = clFairyCountRect;

			// Control with icon of and text
			m_clLblFairyCount = new LabelledControl();
			m_clLblFairyCount.Init(TextureManager.GetFairyIcon(), new Rectangle(0, 0, 27, 27), m_clTbFairyCount, 4, LabelledControl.ELabelPosition.LEFT);


			// Create Layout
			m_clLytHeader = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);
			m_clLytHeader.AddCell(LinearLayout.CreateDefaultCell(m_clLblNextHarvestControl));
			LinearLayout.SCell sCellFairyCount = LinearLayout.CreateDefaultCell(m_clLblFairyCount);
			// Eight pixels of space separate the fairy counter from the harvest countdown in the
			// horizontal header.
			sCellFairyCount.m_iBorderLeft = 8;
			m_clLytHeader.AddCell(sCellFairyCount);
			
			
			///////////////////////////////////////////////////////////////////
			// Create buttons
			///////////////////////////////////////////////////////////////////
			// Create the GoTo AdBonus Button
			m_clBtAdBonus = new Button();
			m_clBtAdBonus.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetSpellButtonIconTexture(Enums.SpellTypes.SPELL_PLAY_VIDEO_AD, Button.EVisualStates.VsActive));
			m_clBtAdBonus.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetSpellButtonIconTexture(Enums.SpellTypes.SPELL_PLAY_VIDEO_AD, Button.EVisualStates.VsInactive));
			m_clBtAdBonus.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetSpellButtonIconTexture(Enums.SpellTypes.SPELL_PLAY_VIDEO_AD, Button.EVisualStates.VsDisabled));
			m_clBtAdBonus.Rect = new Rectangle(416, 192, 64, 64);
			// The ad button, its glow and the countdown are mutually exclusive. The button and
			// glow show when the cooldown is zero or less, the countdown shows when it is
			// positive, and none shows without growing plants.
			m_clBtAdBonus.Visible = (Garden.Instance.TimeToNextAdPlayback <= 0 
									&& Garden.Instance.GetNumberOfGrowingPlants() > 0);
			m_clBtAdBonus.OnClick += OnButtonClick;
			AddControl(m_clBtAdBonus, false);
			
			// Create the AdBonus Countdown Layout
			m_clLytAdBonusCountdown = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, 0, 0);
			m_clLytAdBonusCountdown.SetTexture(TextureManager.GetLoginDayFrame());
			m_clLytAdBonusCountdown.Color = Color.White;
			m_clLytAdBonusCountdown.Visible = (Garden.Instance.TimeToNextAdPlayback > 0 
												&& Garden.Instance.GetNumberOfGrowingPlants() > 0);

			TileTexture clBookBallonTexture = TextureManager.GetSpellButtonIconTexture(Enums.SpellTypes.SPELL_PLAY_VIDEO_AD, Button.EVisualStates.VsInactive);
			m_clImgAdBonusCountdown = new Image();
			m_clImgAdBonusCountdown.SetTexture(clBookBallonTexture);
			// The icon is scaled to 75 percent. For a 64×64 source the image is 48×48.
			m_clImgAdBonusCountdown.Rect = new Rectangle(0, 0, (int)(clBookBallonTexture.m_sRects[0].Width * 0.75f),
															   (int)(clBookBallonTexture.m_sRects[0].Height * 0.75f));
			m_clImgAdBonusCountdown.Color = 0.5f * Color.White;
			m_clImgAdBonusCountdown.Hitable = false;
			LayeredControl clLytBookOverlay = new LayeredControl(m_clImgAdBonusCountdown.Rect.Width, m_clImgAdBonusCountdown.Height);
			clLytBookOverlay.Hitable = false;
			clLytBookOverlay.AddControl(m_clImgAdBonusCountdown, Vector2.Zero);
			LinearLayout.SCell sCellBookOverlay = LinearLayout.CreateDefaultCell(clLytBookOverlay);
			// Seven pixels of top padding and none below, so the book icon sits right above the
			// countdown text.
			sCellBookOverlay.m_iBorderTop = 7;
			sCellBookOverlay.m_iBorderBottom = 0;
			m_clLytAdBonusCountdown.AddCell(sCellBookOverlay);
			
			TileTexture clClockTexture = TextureManager.GetClockIcon();
			Image clClockImage = new Image();
			clClockImage.SetTexture(clClockTexture);
			clClockImage.Rect = new Rectangle(0, 0, clClockTexture.m_sRects[0].Width, clClockTexture.m_sRects[0].Height);

			// The clock is placed at the bottom-left corner of the book icon, using the image
			// height minus the clock height as the Y offset.
			clLytBookOverlay.AddControl(clClockImage, new Vector2(0.0f, 
																	m_clImgAdBonusCountdown.Height - clClockImage.Rect.Height));

			m_clTbAdBonusCountdown = new TextBox();
			m_clTbAdBonusCountdown.Init(Utilities.ConvertSecondsToHoursString(Garden.Instance.TimeToNextAdPlayback), clFont, Color.Black, Color.Transparent, 7, 3, 7, 7, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
			m_clTbAdBonusCountdown.Hitable = false;
			m_clTbAdBonusCountdown.FitSizeToContents();
			LinearLayout.SCell sCellBonus = LinearLayout.CreateDefaultCell(m_clTbAdBonusCountdown);
			m_clLytAdBonusCountdown.AddCell(sCellBonus);

			m_clLytAdBonusCountdown.FitSizeToContents();
			Rectangle clAdBonusCountdownRect = m_clLytAdBonusCountdown.Rect;
			// The layout is right-aligned to the button with 2 px margin and bottom-aligned inside
			// the button's 64 px height. With the button at (416,192) and a 50×40 layout, X =
			// 480−50−2 = 428 and Y = 192−40−2+64 = 214, so its bottom is at 254.
			clAdBonusCountdownRect.X = m_clBtAdBonus.Rect.Right - clAdBonusCountdownRect.Width - 2;
			clAdBonusCountdownRect.Y = m_clBtAdBonus.Rect.Y - m_clLytAdBonusCountdown.Rect.Height - 2 + 64;
			m_clLytAdBonusCountdown.Rect = clAdBonusCountdownRect;
			AddControl(m_clLytAdBonusCountdown, false);

            // Create the AdBonus glow effect transform
            m_clTrfmAdBonusGlow = new Transform();
			AddControl(m_clTrfmAdBonusGlow, false);

            // Create the AdBonus glow image
			TileTexture clSpellButtonGlow = TextureManager.GetSpellButtonGlow();
			m_clImgAdBonusGlow = new Image();
			m_clImgAdBonusGlow.SetTexture(clSpellButtonGlow);
			m_clImgAdBonusGlow.Visible = (Garden.Instance.TimeToNextAdPlayback <= 0
										 && Garden.Instance.GetNumberOfGrowingPlants() > 0);
			// The glow is one pixel up and left of the button so it frames the button's edge.
			m_clImgAdBonusGlow.Rect = new Rectangle(m_clBtAdBonus.Rect.X - 1, m_clBtAdBonus.Rect.Y - 1, 64, 64);
			m_clImgAdBonusGlow.Hitable = false;

            // Create the glowing effect
            m_clAnimAdBonusGlow = new TrackedAnimation();
			// The 1.0 timing with REVERSE repeat makes the color swing back and forth between the
			// two values set below, not restart each cycle.
			m_clAnimAdBonusGlow.SetTiming(1.0f, 0.0f, -1, TrackedAnimation.ERepeatMode.REVERSE);
			m_clAnimAdBonusGlow.SetColorChannel(Color.White * 1.0f, Color.White * 0.5f, BF_Graphic.TrackedAnimation.EInterpolation.LINEAR);

			m_clTrfmAdBonusGlow.AddTrack(m_clAnimAdBonusGlow);

			m_clTrfmAdBonusGlow.AddChild(m_clImgAdBonusGlow);
			
			
			// Align headers here, so that all items are aligned properly
			m_clLytHeader.FitSizeToContents();
			// Done after both header cells are added, because centring needs the final fitted
			// width. The layered icon is then repositioned to follow the header.
			Rectangle clHeaderRect = m_clLytHeader.Rect;
			Graphic.AlignInRect(ref clHeaderRect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_TOP, Graphic.EAlignmentH.ALIGN_CENTERED, 5, 0);
			m_clLytHeader.Rect = clHeaderRect;
			AddControl(m_clLytHeader, false);
			m_clNextHarvestTimeIcon.UpdatePositions();
			
			// Create Plant picture
			m_clImgPlant = new Image((TileTexture)null, new Rectangle(424, 264, 48, 48));
			m_clImgPlant.Hitable = false;
			m_clImgPlant.Visible = false;

			// Create select spell button
			m_clBtOpenSpellMenu = new Button();
			// Before this call, CUser's selected spell was forced to harvest at the top of
			// InitPanel, so the button starts with the harvest icon.
			SetButtonTexture(CUser.Instance.SelectedSpell);
			m_clBtOpenSpellMenu.Rect = new Rectangle(416, 256, 64, 64);
			m_clBtOpenSpellMenu.OnClick += new Button.OnClickEvent(m_clOpenSpellMenu_OnClick);


			AddControl(m_clBtOpenSpellMenu, false);
			AddControl(m_clImgPlant, false);
			
			// Create Goto-Overview mode-button
			m_clBtGoToOverviewMode = new Button();
			m_clBtGoToOverviewMode.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetWorkmodeButtonTexture(Enums.Buttons.WORK_GOTOOVERVIEW, Button.EVisualStates.VsInactive));
			m_clBtGoToOverviewMode.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetWorkmodeButtonTexture(Enums.Buttons.WORK_GOTOOVERVIEW, Button.EVisualStates.VsActive));
			Rectangle clWorkModeButtonRect = m_clBtGoToOverviewMode.Rect;
			clWorkModeButtonRect.Width = 64;
			clWorkModeButtonRect.Height = 64;
			// The overview button is 64×64, pinned to the top-right corner of the master
			// transform.
			Graphic.AlignInRect(ref clWorkModeButtonRect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_TOP, Graphic.EAlignmentH.ALIGN_RIGHT, 0, 0);
			m_clBtGoToOverviewMode.Rect = clWorkModeButtonRect;

			m_clBtGoToOverviewMode.OnClick += new Button.OnClickEvent(m_clBtGoToOverviewMode_OnClick);

			AddControl(m_clBtGoToOverviewMode, false);
			
			//////////////////////////////////////////////////////////////////////////////
			// Create RemainingAuraTime and Fairy time tooltip
			m_clLytRemainingAuraTime = CreateRemainingAuraTimeLayout();
		    AddControl(m_clLytRemainingAuraTime, false);

			m_clLytTooltip = CreateTooltipLayout();
			AddControl(m_clLytTooltip, false);

			Rectangle clRemainingAuraRect = m_clLytRemainingAuraTime.Rect;
			// The aura panel is placed at the bottom-left with offsets −5 and 5. The tooltip and
			// fairy panels align to the same corner, so only one of them is shown at a time.
			Graphic.AlignInRect(ref clRemainingAuraRect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_BOTTOM, Graphic.EAlignmentH.ALIGN_LEFT, -5, 5);
			m_clLytRemainingAuraTime.Rect = clRemainingAuraRect;
			HideRemainingAuraTime();
			
			
			/////////////
			m_clLytRemainingFairyTimes = CreateRemainingFairyTimesLayout();
			AddControl(m_clLytRemainingFairyTimes, false);
			AlignRemainingFairyTimesLayout();
			HideRemainingFairyTimes();

            //////////////////////////////////////////////////////////////////////////////
            // Start Animations
            m_clTrfmAdBonusGlow.StartTrack(ANIM_AD_BONUS_GLOW);
			clLytBookOverlay.UpdatePositions();
		}

		/// <summary>
		/// Runs after InitPanel's controls exist. It fills the resource displays, then places the
		/// header next to them. Only after that does it start the timer that keeps those displays
		/// current.
		/// </summary>
		public override void OnCreationFinished()
		{
			UpdateResourceInfo();
			UpdateHeaderPosition();
			
			// 250 ms period. Each tick only marks the resource info as stale, so the displays are
			// rebuilt at most about four times a second.
			m_clTimerUpdateResourceInfo = new System.Timers.Timer(250.0);
			m_clTimerUpdateResourceInfo.Elapsed += new System.Timers.ElapsedEventHandler(TimerUpdateResourceInfoCB);
			m_clTimerUpdateResourceInfo.Enabled = true;
			
			if (GameSettings.DisplayVideoAdInfoScreen() == true)
			{
				m_clVideoAdInfoScreen = new VideoAdInfoScreen(StateManager.m_clContent, this);
				m_clVideoAdInfoScreen.Create(new Rectangle(10, 10, 460, 300));
				m_clVideoAdInfoScreen.OnClose += new ControlPanel.OnCloseEvent(OnClosePanel);
			}
		}

		public override void Close(ControlPanel.ECloseCode eCloseCode = ControlPanel.ECloseCode.CLOSE_CODE_OK)
		{
			// Disposing the timer first stops further ticks from setting the pending flag on a
			// panel that is closing.
			m_clTimerUpdateResourceInfo.Dispose();
			base.Close(eCloseCode);
		}

		
		///////////////////////////////////////////////////////////////////////
		// Event Handlers
		///////////////////////////////////////////////////////////////////////
		public override void Update(float fElapsedTime)
		{
			base.Update(fElapsedTime);

			// Applies the timer's request on the game thread. The flag is cleared before the
			// update, so a tick that lands during the rebuild still causes another one next frame.
			if (m_bResourceInfoUpdatePending)
			{
				m_bResourceInfoUpdatePending = false;
				UpdateResourceInfo();
			}

			m_fNextHarvestTimeUpdateTimer += fElapsedTime;
			// Once a second, and the accumulator is reset to zero, not reduced by one. A frame of
			// 1.3 s therefore drops its 0.3 s surplus.
			if(m_fNextHarvestTimeUpdateTimer >= 1.0f)	// more performance this way
			{
				m_clTbNextHarvestTime.Text = Garden.Instance.GetNextHarvestTimeString();

				// The garden sets this flag when a plant finishes. Clearing it here plays the
				// sound only once per finished update.
				if(Garden.Instance.PlantFinishedLastUpdate == true)
				{
					SoundManager.PlaySound("notify_plant_grown");
					Garden.Instance.PlantFinishedLastUpdate = false;
				}

				m_fNextHarvestTimeUpdateTimer = 0.0f;

				// Hides the seal and aura panel when the aura runs out between events. Re-showing
				// them is left to OnAuraCreation.
				if(Garden.Instance.GetRemainingAuraTime() <= 0)
				{
					if (m_clImgHarvestSeal.Visible == true)
					{
						m_clImgHarvestSeal.Visible = false;
					}
					if (m_clLytRemainingAuraTime.Visible == true)
					{
						m_clLytRemainingAuraTime.Visible = false;
					}
				}

				UpdateFairyCountTextBox(Garden.Instance.ExpiringFairies);

				// The fairy panel is rebuilt and realigned only while it is open, since each pass
				// reformats every end time.
				if (m_clLytRemainingFairyTimes.Visible == true)
				{
					UpdateRemainingFairyTimesTextBox();
					UpdateFairyBonusTextBox();
					AlignRemainingFairyTimesLayout();
				}

                ///////////////////////////////////////////////////////////////////
                // Update Ad Bonus time display
                ///////////////////////////////////////////////////////////////////
                int iNumPlants = Garden.Instance.GetNumberOfGrowingPlants();
                // With nothing growing, every ad control is hidden and the rest of the block is
                // skipped. The ad button also rechecks this on click.
                if(iNumPlants == 0)
                {
                    m_clLytAdBonusCountdown.Hitable = false;
                    m_clLytAdBonusCountdown.Visible = false;
                    m_clBtAdBonus.Visible = false;
                    m_clImgAdBonusGlow.Visible = false;
                    return;
                }

                if (Garden.Instance.TimeToNextAdPlayback > 0)
                {
					// Switching to countdown mode happens only once, on the transition. After that
					// only the text changes. The ad button itself is not hidden here.
					if (m_clLytAdBonusCountdown.Visible == false)
					{
						m_clLytAdBonusCountdown.Hitable = true;
						m_clLytAdBonusCountdown.Visible = true;
						m_clImgAdBonusGlow.Visible = false;
					}

                    m_clTbAdBonusCountdown.Text = Utilities.ConvertSecondsToHoursString(Garden.Instance.TimeToNextAdPlayback);
                }
                else
                {
					m_clLytAdBonusCountdown.Hitable = false;
                    m_clLytAdBonusCountdown.Visible = false;
                    m_clBtAdBonus.Visible = true;
                    m_clImgAdBonusGlow.Visible = true;
                }
			}
		}

		/// <summary>
		/// The base class handles controls first and reports in clHitCtrl which control was
		/// touched. Only the first touch point is used.
		/// </summary>
		public override void UpdateInput(TouchCollection clCurTouchState, ref Control clHitCtrl)
		{
			base.UpdateInput(clCurTouchState, ref clHitCtrl);
            
            // While the seed menu is open, garden touches and header toggles are both ignored.
            if(m_clSeedMenu != null)
            {
                return;
            }

			// Touches reach the garden when no control was hit, or when cached magic tiles exist,
			// so a drag that started on the field keeps painting even over a control.
			if (clHitCtrl == null || GardenView.Instance.GetNumCachedMagicTiles() > 0)
			{
				if (clCurTouchState.Count > 0)
				{
					int i = 0;
					switch (clCurTouchState[i].State)
					{
					case TouchLocationState.Pressed:
					{
						// While assistant work is running, only watering may start a selection.
						// Other spells wait for the release branch, which shows the not-possible
						// message.
						if ((OverviewData.AssistantWorkDurationLeft <= 0.0f) || (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_WATER))
						{
							// Harvest, seed, cancel and water cache the pressed tile for a batch
							// cast. Other spells only highlight it here.
							GardenView.Instance.AddHighlightedTile((int)clCurTouchState[i].Position.X, (int)clCurTouchState[i].Position.Y);

							if (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_HARVEST)
							{
								GardenView.Instance.AddCachedHarvestTile((int)clCurTouchState[i].Position.X, (int)clCurTouchState[i].Position.Y);
							}
							else if (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_SEED)
							{
								GardenView.Instance.AddCachedSeedTile((int)clCurTouchState[i].Position.X, (int)clCurTouchState[i].Position.Y);
							}
							else if (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_CANCEL)
							{
								GardenView.Instance.AddCachedCancelTile((int)clCurTouchState[i].Position.X, (int)clCurTouchState[i].Position.Y);
							}
                            else if (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_WATER)
                            {
                                GardenView.Instance.AddCachedWaterTile((int)clCurTouchState[i].Position.X, (int)clCurTouchState[i].Position.Y);
                            }
						}

						break;
					}
					case TouchLocationState.Released:
					{
						// Release is where the spell is applied. The clean-field spells are also
						// allowed during assistant work, in addition to watering.
						if ((OverviewData.AssistantWorkDurationLeft <= 0.0f) 
                            || (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_WATER)
                            || (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_CLEAN_FIELD)
                            || (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_CLEAN_FIELD_MANA))
                        {
							GardenView.Instance.ApplyMagic((int)clCurTouchState[i].Position.X, (int)clCurTouchState[i].Position.Y, CUser.Instance.SelectedSpell);
							GardenView.Instance.ClearHighlightedTiles();

							// With move-field selected, a tap is an inspection, so the tooltip is
							// refreshed for the tile the garden view now reports as selected.
							if (Enums.SpellTypes.SPELL_MOVE_FIELD == CUser.Instance.SelectedSpell)
							{
								Microsoft.Xna.Framework.Point clSelectedTile = GardenView.Instance.SelectedTile;
								UpdateTooltipText(clSelectedTile.X, clSelectedTile.Y);
							}
						}
						else
						{
							NotPossibleWhileWorkingMsgBox.ShowNotPossibleWhileWorkingMsgBox(this, null);
						}
						break;
					}
					case TouchLocationState.Moved:
					{
						if ((OverviewData.AssistantWorkDurationLeft <= 0.0f) || (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_WATER))
						{
							// Spells that do not cache tiles clear the previous highlight, so only
							// the tile under the finger stays highlighted. Caching spells add each
							// crossed tile to the batch.
							if (CUser.Instance.SelectedSpell != Enums.SpellTypes.SPELL_HARVEST && CUser.Instance.SelectedSpell != Enums.SpellTypes.SPELL_SEED
                                && CUser.Instance.SelectedSpell != Enums.SpellTypes.SPELL_CANCEL && CUser.Instance.SelectedSpell != Enums.SpellTypes.SPELL_WATER)
							{
								GardenView.Instance.ClearHighlightedTiles();
							}
							else
							{
								if (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_HARVEST)
								{
									GardenView.Instance.AddCachedHarvestTile((int)clCurTouchState[i].Position.X, (int)clCurTouchState[i].Position.Y);
								}
								else if (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_SEED)
								{
									GardenView.Instance.AddCachedSeedTile((int)clCurTouchState[i].Position.X, (int)clCurTouchState[i].Position.Y);
								}
                                else if (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_CANCEL)
                                {
                                    GardenView.Instance.AddCachedCancelTile((int)clCurTouchState[i].Position.X, (int)clCurTouchState[i].Position.Y);
                                }
                                else if (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_WATER)
                                {
                                    GardenView.Instance.AddCachedWaterTile((int)clCurTouchState[i].Position.X, (int)clCurTouchState[i].Position.Y);
                                }
							}

							GardenView.Instance.AddHighlightedTile((int)clCurTouchState[i].Position.X, (int)clCurTouchState[i].Position.Y);
						}
						break;
					}
					}
				}
			}
			else
			{
				// A control was hit: on release, the countdown and fairy counter act as toggles
				// for their bottom-left panels. Each opens only if it has something to show, such
				// as remaining aura time or at least one expiring fairy.
				if (clCurTouchState[0].State == TouchLocationState.Released)
				{
					if (clHitCtrl == m_clTbNextHarvestTime || clHitCtrl == m_clNextHarvestTimeIcon)
					{
						if (Garden.Instance.GetRemainingAuraTime() > 0)
						{
							ToggleRemainingAuraTime();
						}
					}
					else if (clHitCtrl == m_clTbFairyCount)
					{
						if (Garden.Instance.ExpiringFairies > 0)
						{
							ToggleRemainingFairyTimes();
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads gestures until none remain, so gestures queued in one frame are not left for the
		/// next.
		/// </summary>
		public override void CheckGestures()
		{
			while (TouchPanel.IsGestureAvailable)
			{
				GestureSample clGestureSample = TouchPanel.ReadGesture();

				switch (clGestureSample.GestureType)
				{
					case GestureType.FreeDrag:
					{
						if (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_MOVE_FIELD)
						{
							// The drag delta is negated before being passed to Scroll, and the
							// cast to int drops sub-pixel movement.
							Point clDrag = new Point((int)-clGestureSample.Delta.X, (int)-clGestureSample.Delta.Y);
							GardenView.Instance.Scroll(clDrag);
						}
						break;
					}
					case GestureType.Pinch:
					{
						if (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_MOVE_FIELD)
						{
							// The zoom change is the ratio of finger spacing, centred on the
							// midpoint of the fingers' end positions.
							GardenView.Instance.ChangeZoom(CalcPinchScale(clGestureSample), CalcPinchMidPoint(clGestureSample));
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Shared close handler for every child panel. The sender decides the branch, and a sender
		/// matching no field is ignored.
		/// </summary>
		public void OnClosePanel(ControlPanel clSender, ControlPanel.ECloseCode eCloseCode)
		{
			if(m_clSpellScreen == clSender)
			{
				SetButtonTexture(CUser.Instance.SelectedSpell);

				m_clSpellScreen = null;

				// After choosing a seed spell, the seed menu follows, unless the spell screen was
				// cancelled. In that case the previously chosen seed's icon is restored.
				if (CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_SEED || CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_SEED_ALL)
				{   
					if (eCloseCode != ControlPanel.ECloseCode.CLOSE_CODE_CANCEL)
					{   
                        CreateSeedMenu();
					}
					else
					{
						// If the stored seed is not a plant, this overload resets the spell to
						// harvest.
						SetButtonTexture(CUser.Instance.SelectedSeed);
					}
				}

				if (Enums.SpellTypes.SPELL_MOVE_FIELD == CUser.Instance.SelectedSpell)
				{
					Microsoft.Xna.Framework.Point clSelectedTile = GardenView.Instance.SelectedTile;
					UpdateTooltipText(clSelectedTile.X, clSelectedTile.Y);
				}
				else
				{
					m_clLytTooltip.Visible = false;
				}

				// The selected spell may have changed, so the cost readouts are rebuilt and the
				// header is moved clear of them. The highlight style is updated too.
				UpdateResourceInfo();
				UpdateHeaderPosition();

				GardenView.Instance.UpdateHighlightedTiles(CUser.Instance.SelectedSpell);
			}
			else if(m_clSeedMenu == clSender)
			{
				// A non-plant selection here switches the spell back to harvest, per
				// SetButtonTexture(ResourceTypes).
				SetButtonTexture(CUser.Instance.SelectedSeed);
				m_clSeedMenu = null;

				UpdateResourceInfo();
				UpdateHeaderPosition();
			}
			else if(m_clAssistantWorkMsgBox == clSender)
			{
				if (eCloseCode == ControlPanel.ECloseCode.CLOSE_CODE_YES)
				{
					new ServerCall.ProfileInterface.abort_assistant_work();
				}
				else if(eCloseCode == ControlPanel.ECloseCode.CLOSE_CODE_NO || eCloseCode == ControlPanel.ECloseCode.CLOSE_CODE_CANCEL)
				{
					StateManager.GoToState(States.OVERVIEW_MODE);
				}
			}
		}

		/// <summary>
		/// Centres the header at the top, then pushes it right if it would overlap resource slot 0.
		/// For example, if the slot's text box ends at X 140 and the centred header starts at 120,
		/// the header moves to X 150.
		/// </summary>
		public void UpdateHeaderPosition()
		{
			Rectangle clHeaderRect = m_clLytHeader.Rect;
			Graphic.AlignInRect(ref clHeaderRect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_TOP, Graphic.EAlignmentH.ALIGN_CENTERED, 5, 0);
			m_clLytHeader.Rect = clHeaderRect;

			m_clNextHarvestTimeIcon.UpdatePositions();

			if(m_clResourceInfo[0].Visible == true)
			{
				if(m_clResourceInfo[0].TextBox.Rect.Right > m_clLytHeader.Rect.Left)
				{
					Rectangle clNewHeaderRect = m_clLytHeader.Rect;
					clNewHeaderRect.X = m_clResourceInfo[0].TextBox.Rect.Right + 10;
					m_clLytHeader.Rect = clNewHeaderRect;
					m_clNextHarvestTimeIcon.UpdatePositions();
				}
			}
		}

		private LinearLayout CreateRemainingAuraTimeLayout()
		{
			// The layout is created at 212×58, then fitted to its two text cells at the end.
			LinearLayout clLytRemainingAuraTime = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, 212, 58);
			clLytRemainingAuraTime.SetTexture(TextureManager.GetLoginDayFrame());
			clLytRemainingAuraTime.Color = Color.White;

			FontID clFontID = new FontID(Font.GAME_10_BOLD, 1.0f);
			m_clTbRemainingAuraTimeCaption = new TextBox();
			m_clTbRemainingAuraTimeCaption.Init(Translations.GetString("IDS_SPELL_65"), clFontID, Color.Black, Color.Transparent, 10, 10, 10, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
			m_clTbRemainingAuraTimeCaption.FitSizeToContents();
			clLytRemainingAuraTime.AddCell(LinearLayout.CreateDefaultCell(m_clTbRemainingAuraTimeCaption));

			FontID clFont = new FontID(Font.GAME_10, 1.0f);
			m_clTbRemainingAuraTime = new TextBox();
			m_clTbRemainingAuraTime.Init("", clFont, Color.Black, Color.Transparent, 10, 2, 10, 10, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
			// Runs while m_clLytRemainingAuraTime is still null, because the layout is returned
			// and assigned only afterwards. UpdateRemainingAuraTimeTextBox checks for that.
			UpdateRemainingAuraTimeTextBox();
			m_clTbRemainingAuraTime.FitSizeToContents();
			clLytRemainingAuraTime.AddCell(LinearLayout.CreateDefaultCell(m_clTbRemainingAuraTime));

			clLytRemainingAuraTime.FitSizeToContents();

			return clLytRemainingAuraTime;
		}

		private LinearLayout CreateTooltipLayout()
		{
			LinearLayout clLytTooltip = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, 212, 58);
			// Its final visibility is set at the end of this method and in SetTooltip, which only
			// shows the tooltip for the move-field spell.
			clLytTooltip.Visible = (Enums.SpellTypes.SPELL_MOVE_FIELD == CUser.Instance.SelectedSpell);
			clLytTooltip.Hitable = false;
			clLytTooltip.SetTexture(TextureManager.GetLoginDayFrame());
			clLytTooltip.Color = Color.White;

			m_clTooltipCaption = new TextBox("", new FontID(Font.GAME_10_BOLD, 1.0f), Color.Black, Color.Transparent, true, ETextAlignmentV.ALIGN_TOP, ETextAlignmentH.ALIGN_LEFT, 0, 0, 0, 0);
			m_clTooltipCaption.Hitable = false;
			m_clTooltipCaption.FitSizeToContents();
			LinearLayout.SCell sCellCaption = LinearLayout.CreateDefaultCell(m_clTooltipCaption);
			sCellCaption.m_iBorderLeft = 10;
			sCellCaption.m_iBorderTop = 10;
			sCellCaption.m_iBorderRight = 10;
			sCellCaption.m_iBorderBottom = 0;
			clLytTooltip.AddCell(sCellCaption);

			m_clTooltipText = new TextBox("", new FontID(Font.GAME_10, 1.0f), Color.Black, Color.Transparent, true, ETextAlignmentV.ALIGN_TOP, ETextAlignmentH.ALIGN_CENTERED, 0, 0, 0, 0);
			m_clTooltipText.Hitable = false;
			LinearLayout.SCell sCellValue = LinearLayout.CreateDefaultCell(m_clTooltipText);
			sCellValue.m_iBorderLeft = 10;
			sCellValue.m_iBorderTop = 2;
			sCellValue.m_iBorderRight = 10;
			sCellValue.m_iBorderBottom = 10;
			clLytTooltip.AddCell(sCellValue);

			clLytTooltip.Visible = false;

			return clLytTooltip;
		}

		/// <summary>
		/// The tooltip takes the bottom-left spot, so the aura and fairy panels are hidden first.
		/// The text boxes are widened to 380 scaled pixels before fitting, so long text wraps at
		/// that width.
		/// </summary>
		private void SetTooltip(string strTooltipCaption, string strTooltipText)
		{
			HideRemainingAuraTime();
			HideRemainingFairyTimes();

			m_clTooltipCaption.Rect = new Rectangle(0, 0, (int)(380.0f * GUI.ScaleX), (int)(128.0f * GUI.ScaleX));
			m_clTooltipCaption.Text = strTooltipCaption;
			m_clTooltipCaption.FitSizeToContents();

			m_clTooltipText.Rect = new Rectangle(0, 0, (int)(380.0f * GUI.ScaleX), (int)(128.0f * GUI.ScaleX));
			m_clTooltipText.Text = strTooltipText;
			m_clTooltipText.FitSizeToContents();

			m_clLytTooltip.FitSizeToContents();

			Rectangle clTooltipRect = m_clLytTooltip.Rect;
			// Offsets are scaled and rounded away from zero. At ScaleX 1.5, 5 × 1.5 = 7.5 rounds
			// to 8, and at ScaleY 1.5, −7.5 rounds to −8.
			int iOffsetX = (int)Math.Round(5.0 * GUI.ScaleX, MidpointRounding.AwayFromZero);
			int iOffsetY = (int)Math.Round(-5.0 * GUI.ScaleY, MidpointRounding.AwayFromZero);
			Graphic.AlignInRect(ref clTooltipRect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_BOTTOM, Graphic.EAlignmentH.ALIGN_LEFT, iOffsetY, iOffsetX);
			m_clLytTooltip.Rect = clTooltipRect;
			m_clLytTooltip.RecalcLayout();

			m_clLytTooltip.Visible = (Enums.SpellTypes.SPELL_MOVE_FIELD == CUser.Instance.SelectedSpell);
		}

		/// <summary>
		/// Starts hidden, and only a tile kind it recognises calls SetTooltip to show it again. The
		/// toggles pass (-1,-1) just to hide it.
		/// </summary>
		private void UpdateTooltipText(int iTileX, int iTileY)
		{
			m_clLytTooltip.Visible = false;

			if (Garden.Instance.IsTileInGarden(iTileX, iTileY))
			{
				PlantTile clPlantTile = Garden.Instance.GetTileContainer(iTileX, iTileY).GardenTile as PlantTile;
				if (clPlantTile != null && Enums.IsPlantTile(clPlantTile.Type))
				{
					// A negative growth time takes the finished branch, which splits into withered
					// and ready. Otherwise the value is treated as milliseconds from now. For
					// example, 90 000 gives an end time 1.5 minutes ahead.
					if (clPlantTile.m_iGrowthUntil < 0)
					{
						if (clPlantTile.IsWithered() == true)
						{
							SetTooltip(Translations.GetString(string.Format("IDS_SEED_{0}", (int)clPlantTile.Type)), Translations.GetString("IDS_TOOLTIP_PLANT_1"));
						}
						else
						{
							SetTooltip(Translations.GetString(string.Format("IDS_SEED_{0}", (int)clPlantTile.Type)), Translations.GetString("IDS_TOOLTIP_PLANT_2"));
						}
					}
					else
					{
						DateTime clTime = DateTime.Now.AddMilliseconds(clPlantTile.m_iGrowthUntil);
						SetTooltip(Translations.GetString(string.Format("IDS_SEED_{0}", (int)clPlantTile.Type)), string.Format(Translations.GetString("IDS_TOOLTIP_PLANT_3"), clTime));
					}
				}

				EmptyTile clEmptyTile = Garden.Instance.GetTileContainer(iTileX, iTileY).GardenTile as EmptyTile;
				if (clEmptyTile != null)
				{
					SetTooltip(Translations.GetString("IDS_TOOLTIP_CAPTION_EMPTY_TILE_1"), Translations.GetString("IDS_TOOLTIP_EMPTY_TILE_1"));
				}

				BlockedTile clBlockedTile = Garden.Instance.GetTileContainer(iTileX, iTileY).GardenTile as BlockedTile;
				if (clBlockedTile != null)
				{
					// A positive CleanFieldUntil is read as seconds until the clean-field effect
					// ends. The caption follows the blocked-tile kind, and the text names the end
					// time.
					if (clBlockedTile.CleanFieldUntil > 0)
					{
						DateTime clBonusEndTime = DateTime.Now.AddSeconds(clBlockedTile.CleanFieldUntil);
						switch (clBlockedTile.Type)
						{
						case Enums.ResourceTypes.BLOCKED_TILE_B2:
						{
							SetTooltip(Translations.GetString("IDS_TOOLTIP_CAPTION_BLOCKED_TILE_2"), string.Format(Translations.GetString("IDS_TOOLTIP_BLOCKED_TILE_1"), clBonusEndTime));
							break;
						}
						case Enums.ResourceTypes.BLOCKED_TILE_B:
						{
							SetTooltip(Translations.GetString("IDS_TOOLTIP_CAPTION_BLOCKED_TILE_3"), string.Format(Translations.GetString("IDS_TOOLTIP_BLOCKED_TILE_1"), clBonusEndTime));
							break;
						}
						case Enums.ResourceTypes.BLOCKED_TILE_C2:
						{
							SetTooltip(Translations.GetString("IDS_TOOLTIP_CAPTION_BLOCKED_TILE_4"), string.Format(Translations.GetString("IDS_TOOLTIP_BLOCKED_TILE_1"), clBonusEndTime));
							break;
						}
						case Enums.ResourceTypes.BLOCKED_TILE_C:
						{
							SetTooltip(Translations.GetString("IDS_TOOLTIP_CAPTION_BLOCKED_TILE_5"), string.Format(Translations.GetString("IDS_TOOLTIP_BLOCKED_TILE_1"), clBonusEndTime));
							break;
						}
						case Enums.ResourceTypes.BLOCKED_TILE:
						{
							SetTooltip(Translations.GetString("IDS_TOOLTIP_CAPTION_BLOCKED_TILE_6"), string.Format(Translations.GetString("IDS_TOOLTIP_BLOCKED_TILE_1"), clBonusEndTime));
							break;
						}
						}
					}
					else
					{
						// No clean-field effect is active, so each blocked-tile kind gets its own
						// caption and description pair. A kind not listed leaves the tooltip
						// hidden.
						switch (clBlockedTile.Type)
						{
						case Enums.ResourceTypes.BLOCKED_TILE_B2:
						{
							SetTooltip(Translations.GetString("IDS_TOOLTIP_CAPTION_BLOCKED_TILE_2"), Translations.GetString("IDS_TOOLTIP_BLOCKED_TILE_2"));
							break;
						}
						case Enums.ResourceTypes.BLOCKED_TILE_B:
						{
							SetTooltip(Translations.GetString("IDS_TOOLTIP_CAPTION_BLOCKED_TILE_3"), Translations.GetString("IDS_TOOLTIP_BLOCKED_TILE_3"));
							break;
						}
						case Enums.ResourceTypes.BLOCKED_TILE_C2:
						{
							SetTooltip(Translations.GetString("IDS_TOOLTIP_CAPTION_BLOCKED_TILE_4"), Translations.GetString("IDS_TOOLTIP_BLOCKED_TILE_4"));
							break;
						}
						case Enums.ResourceTypes.BLOCKED_TILE_C:
						{
							SetTooltip(Translations.GetString("IDS_TOOLTIP_CAPTION_BLOCKED_TILE_5"), Translations.GetString("IDS_TOOLTIP_BLOCKED_TILE_5"));
							break;
						}
						case Enums.ResourceTypes.BLOCKED_TILE:
						{
							SetTooltip(Translations.GetString("IDS_TOOLTIP_CAPTION_BLOCKED_TILE_6"), Translations.GetString("IDS_TOOLTIP_BLOCKED_TILE_6"));
							break;
						}
						}
					}
				}

				PaymentTile clPaymentTile = Garden.Instance.GetTileContainer(iTileX, iTileY).GardenTile as PaymentTile;
				if (clPaymentTile != null)
				{
					SetTooltip(Translations.GetString("IDS_TOOLTIP_CAPTION_PAYMENT_TILE_1"), Translations.GetString("IDS_TOOLTIP_PAYMENT_TILE_1"));
				}
			}
		}

		private LinearLayout CreateRemainingFairyTimesLayout()
		{
			// Caption, divider, end-time list, divider and growth bonus, stacked vertically. The
			// layout is not hit-testable, so taps fall through to the field.
			LinearLayout clLytFairyTimes = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, 212, 58);
			clLytFairyTimes.SetTexture(TextureManager.GetLoginDayFrame());
			clLytFairyTimes.Color = Color.White;
			clLytFairyTimes.Hitable = false;

			FontID clTitleFontID = new FontID(Font.GAME_10_BOLD, 1.0f);
			m_clTbRemainingFairyTimesCaption = new TextBox();
			m_clTbRemainingFairyTimesCaption.Init(Translations.GetString("IDS_PLANT_FAIRY_PLURAL"), clTitleFontID, Color.Black, Color.Transparent, 10, 10, 10, 5, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
			m_clTbRemainingFairyTimesCaption.FitSizeToContents();
			m_clTbRemainingFairyTimesCaption.Hitable = false;
			clLytFairyTimes.AddCell(LinearLayout.CreateDefaultCell(m_clTbRemainingFairyTimesCaption));

			FontID clFontID = new FontID(Font.GAME_10, 1.0f);
			m_clTbRemainingFairyTimes = new TextBox();
			m_clTbRemainingFairyTimes.Init("", clFontID, Color.Black, Color.Transparent, 10, 5, 10, 5, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
			UpdateRemainingFairyTimesTextBox();
			m_clTbRemainingFairyTimes.Hitable = false;

			Image clDividerTop = new Image();
			clDividerTop.SetTexture(null);
			clDividerTop.Color = Color.LightGray;
			clDividerTop.Rect = new Rectangle(0, 0, DIVIDER_WIDTH, 1);
			clDividerTop.Hitable = false;
			clDividerTop.IgnoreScaleY = true;
			LinearLayout.SCell sCellDividerTop = LinearLayout.CreateDefaultCell(clDividerTop);
			sCellDividerTop.m_iBorderLeft = 10;
			sCellDividerTop.m_iBorderRight = 10;
			// The divider cell fills its cell, so the line spans the panel width between its
			// 10-pixel borders.
			sCellDividerTop.m_bControlFillCell = true;
			clLytFairyTimes.AddCell(sCellDividerTop);
			clLytFairyTimes.AddCell(LinearLayout.CreateDefaultCell(m_clTbRemainingFairyTimes));
			Image clDividerBottom = new Image();
			clDividerBottom.SetTexture(null);
			clDividerBottom.Color = Color.LightGray;
			clDividerBottom.Rect = new Rectangle(0, 0, DIVIDER_WIDTH, 1);
			clDividerBottom.Hitable = false;
			clDividerBottom.IgnoreScaleY = true;
			LinearLayout.SCell sCellDividerBottom = LinearLayout.CreateDefaultCell(clDividerBottom);
			sCellDividerBottom.m_iBorderLeft = 10;
			sCellDividerBottom.m_iBorderRight = 10;
			sCellDividerBottom.m_bControlFillCell = true;
			clLytFairyTimes.AddCell(sCellDividerBottom);

			m_clTbFairyBonus = new TextBox();
			m_clTbFairyBonus.Init("", clFontID, Color.Black, Color.Transparent, 10, 5, 10, 10, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
			m_clTbFairyBonus.Hitable = false;
			UpdateFairyBonusTextBox();
			clLytFairyTimes.AddCell(LinearLayout.CreateDefaultCell(m_clTbFairyBonus));

			return clLytFairyTimes;
		}

		/// <summary>
		/// The list's length changes each time, so the panel is refitted and re-anchored
		/// bottom-left. Here the corner is the full scaled native screen, not the master transform.
		/// </summary>
		private void AlignRemainingFairyTimesLayout()
		{
			m_clLytRemainingFairyTimes.FitSizeToContents();

			Rectangle clFairyTimesRect = m_clLytRemainingFairyTimes.Rect;
			Graphic.AlignInRect(ref clFairyTimesRect, new Rectangle(0, 0, (int)(GUI.NATIVE_RESOLUTION_X * GUI.ScaleX), (int)(GUI.NATIVE_RESOLUTION_Y * GUI.ScaleY)), Graphic.EAlignmentV.ALIGN_BOTTOM, Graphic.EAlignmentH.ALIGN_LEFT, -5, 5);
			m_clLytRemainingFairyTimes.Rect = clFairyTimesRect;
			m_clLytRemainingFairyTimes.RecalcLayout();
		}

		private void ShowRemainingFairyTimes()
		{
			m_clLytRemainingFairyTimes.Visible = true;
			m_clTbRemainingFairyTimesCaption.Visible = true;
			m_clTbRemainingFairyTimes.Visible = true;
			m_clTbFairyBonus.Visible = true;
		}

		/// <summary>
		/// Refreshes and aligns the panel only when opening it, and closes the tooltip and aura
		/// panel so the bottom-left spot is free. The four Visible flags are then flipped together.
		/// </summary>
		private void ToggleRemainingFairyTimes()
		{
			if (m_clLytRemainingFairyTimes.Visible == false)
			{
				UpdateTooltipText(-1, -1);
				HideRemainingAuraTime();
				UpdateRemainingFairyTimesTextBox();
				AlignRemainingFairyTimesLayout();
			}

			m_clLytRemainingFairyTimes.Visible = !m_clLytRemainingFairyTimes.Visible;
			m_clTbRemainingFairyTimesCaption.Visible = !m_clTbRemainingFairyTimesCaption.Visible;
			m_clTbRemainingFairyTimes.Visible = !m_clTbRemainingFairyTimes.Visible;
			m_clTbFairyBonus.Visible = !m_clTbFairyBonus.Visible;
		}

		private void HideRemainingFairyTimes()
		{
			m_clLytRemainingFairyTimes.Visible = false;
			m_clTbRemainingFairyTimesCaption.Visible = false;
			m_clTbRemainingFairyTimes.Visible = false;
			m_clTbFairyBonus.Visible = false;
		}

		private void UpdateRemainingFairyTimesTextBox()
		{
			StringBuilder clBuilder = new StringBuilder();
			int iNumExpiringFairies = System.Math.Min(MAX_DISPLAYED_FAIRIES, Garden.Instance.ExpiringFairies);
			for (int i = 0; i < iNumExpiringFairies; ++i)
			{
				long lDurationRemaining = Garden.Instance.GetRemainingFairyTime(i);
				DateTime clEndDate = DateTime.Now.AddSeconds(lDurationRemaining);
				// The translated format receives the 1-based index, the end date and the end time.
				// Remaining seconds are added to the current local time.
				clBuilder.AppendFormat(Translations.GetString("IDS_REMAINING_FAIRY_TIME"), i + 1, clEndDate.ToShortDateString(), clEndDate.ToShortTimeString());
				if (i != iNumExpiringFairies - 1)
				{
					clBuilder.Append("\n");
				}
			}

			if (Garden.Instance.ExpiringFairies > MAX_DISPLAYED_FAIRIES)
			{
				clBuilder.Append("\n...");
			}

			// The box is widened to the full scaled screen before the new text is set, so
			// FitSizeToContents shrinks it from a size that does not wrap the lines early.
			Rectangle clRect = m_clTbRemainingFairyTimes.Rect;
			clRect.Width = (int)(GUI.NATIVE_RESOLUTION_X * GUI.ScaleX);
			clRect.Height = (int)(GUI.NATIVE_RESOLUTION_Y * GUI.ScaleY);
			m_clTbRemainingFairyTimes.Rect = clRect;
			m_clTbRemainingFairyTimes.Text = clBuilder.ToString();
			m_clTbRemainingFairyTimes.FitSizeToContents();
		}

		private void UpdateFairyBonusTextBox()
		{
			Rectangle clRect = m_clTbFairyBonus.Rect;
			clRect.Width = (int)(GUI.NATIVE_RESOLUTION_X * GUI.ScaleX);
			clRect.Height = (int)(GUI.NATIVE_RESOLUTION_Y * GUI.ScaleY);
			m_clTbFairyBonus.Rect = clRect;
			// Shows the speed-up as a whole percent. A FairyBonus of 0.85 gives round((1 − 0.85) ×
			// 100) = 15.
			m_clTbFairyBonus.Text = string.Format(Translations.GetString("IDS_FAIRY_GROWTH_BONUS"), (int)Math.Round((1.0f - CUser.Instance.FairyBonus) * 100.0f));
			m_clTbFairyBonus.FitSizeToContents();
		}

		private void UpdateRemainingAuraTimeTextBox()
		{
			DateTime clEndDate = Garden.Instance.AuraEndTime;

			Rectangle clRect = m_clTbRemainingAuraTime.Rect;
			clRect.Width = (int)(GUI.NATIVE_RESOLUTION_X * GUI.ScaleX);
			m_clTbRemainingAuraTime.Rect = clRect;
			// The aura end is shown as long date and long time in the device's culture, after the
			// translated "active until" prefix.
			m_clTbRemainingAuraTime.Text = Translations.GetString("IDS_ACTIVE_UNTIL") + " " + clEndDate.ToLongDateString() + ", " + clEndDate.ToLongTimeString();
			m_clTbRemainingAuraTime.FitSizeToContents();

			// The layout is null during CreateRemainingAuraTimeLayout, which calls this method
			// before its layout is assigned to the field.
			if (m_clLytRemainingAuraTime != null)
			{
				m_clLytRemainingAuraTime.FitSizeToContents();
			}
		}

		private void ShowRemainingAuraTime()
		{
			m_clLytRemainingAuraTime.Visible = true;
			m_clTbRemainingAuraTimeCaption.Visible = true;
			m_clTbRemainingAuraTime.Visible = true;
		}

		private void ToggleRemainingAuraTime()
		{
			// Opening the panel closes the tooltip and fairy panel that share its spot. Closing it
			// changes nothing else.
			if (m_clLytRemainingAuraTime.Visible == false)
			{
				UpdateTooltipText(-1, -1);
				HideRemainingFairyTimes();
			}

			m_clLytRemainingAuraTime.Visible = !m_clLytRemainingAuraTime.Visible;
			m_clTbRemainingAuraTimeCaption.Visible = !m_clTbRemainingAuraTimeCaption.Visible;
			m_clTbRemainingAuraTime.Visible = !m_clTbRemainingAuraTime.Visible;
		}

		private void HideRemainingAuraTime()
		{
			m_clLytRemainingAuraTime.Visible = false;
			m_clTbRemainingAuraTimeCaption.Visible = false;
			m_clTbRemainingAuraTime.Visible = false;
		}

		private void m_clOpenSpellMenu_OnClick(Button clSender)
		{
			CreateSpellMenu();
		}

		private void m_clBtGoToOverviewMode_OnClick(Button clSender)
		{
			SoundManager.PlaySound("screen_close");
			StateManager.GoToState(States.OVERVIEW_MODE);
		}

		private void CreateResourceInfo()
		{
			// Fixed at three slots. The cost loop in UpdateResourceInfo stops at this length, so
			// spells with more than three positive costs show only the first three.
			m_clResourceInfo = new ResourceDisplay[3]
			{
				new ResourceDisplay(Enums.ResourceTypes.PUMPKIN, new Rectangle(5, 5, 120, 27), "{0}"),
				new ResourceDisplay(Enums.ResourceTypes.LUMERIUM, new Rectangle(5, 40, 120, 27), "{0}"),
				new ResourceDisplay(Enums.ResourceTypes.PAYMENT, new Rectangle(5, 75, 120, 27), "{0}")
			};

			AddControl(m_clResourceInfo[0], false);
			AddControl(m_clResourceInfo[1], false);
			AddControl(m_clResourceInfo[2], false);
		}
		
		/// <summary>
		/// Runs on a timer thread and only sets the flag; Update does the work on the game thread.
		/// </summary>
		private void TimerUpdateResourceInfoCB(System.Object sender, System.Timers.ElapsedEventArgs e)
		{
			m_bResourceInfoUpdatePending = true;
		}

		private void UpdateResourceInfo()
		{
			// All three slots start hidden, and each case shows only the slots it fills. A case
			// that fills none leaves the area empty.
			m_clResourceInfo[0].Visible = false;
			m_clResourceInfo[1].Visible = false;
			m_clResourceInfo[2].Visible = false;

			switch (CUser.Instance.SelectedSpell)
			{
			case Enums.SpellTypes.SPELL_HARVEST:
			case Enums.SpellTypes.SPELL_HARVEST_ALL:
				{
					// The depot readout shows free space: capacity minus plants stored, and 100
					// minus the used percentage. For example, 200 capacity, 150 stored and 75
					// percent used gives 50 and 25.
					m_clResourceInfo[0].Init(Enums.ResourceTypes.NONE, string.Format(Translations.GetString("IDS_STOCK_FORMAT"), ResourceDisplay.FormatNumber(CUser.Instance.GetDepotCapacity() - CUser.Instance.GetNumPlantsInDepot()), 100 -(CUser.Instance.GetUsedDepotCapacityPercentage())), TextureManager.GetDepotIcon());
					m_clResourceInfo[0].Visible = true;
					break;
				}
			case Enums.SpellTypes.SPELL_SEED:
				{
					// A seed spell without a plant seed jumps to the move-field case, which shows
					// nothing.
					if (!Enums.IsPlantTile(CUser.Instance.SelectedSeed))
						goto case Enums.SpellTypes.SPELL_MOVE_FIELD;

					int iCachedTiles = GardenView.Instance.GetNumCachedMagicTiles();
					if (iCachedTiles > 1)
					{
						// Builds a format that ResourceDisplay fills later. With 4 cached tiles,
						// "{{0}}/{0}" becomes "{0}/4", so the stock goes in front of the required
						// count.
						m_clResourceInfo[0].Init(CUser.Instance.SelectedSeed, string.Format("{{0}}/{0}", iCachedTiles));
					}
					else
					{
						m_clResourceInfo[0].Init(CUser.Instance.SelectedSeed, "{0}/1");
					}
					m_clResourceInfo[0].Visible = true;
					break;
				}
			case Enums.SpellTypes.SPELL_SEED_ALL:
				{
					if (!Enums.IsPlantTile(CUser.Instance.SelectedSeed))
						goto case Enums.SpellTypes.SPELL_MOVE_FIELD;

					// Seeding everything needs one seed per empty tile, so the count of empty
					// garden tiles is the denominator.
					m_clResourceInfo[0].Init(CUser.Instance.SelectedSeed, string.Format("{{0}}/{0}", Garden.Instance.CalcEmptyTiles()));
					m_clResourceInfo[0].Visible = true;
					break;
				}
			case Enums.SpellTypes.SPELL_REVIVE:
				{
					m_clResourceInfo[0].Init(Enums.ResourceTypes.PAYMENT, "{0}/1-5");
					m_clResourceInfo[0].Visible = true;
					break;
				}
			case Enums.SpellTypes.SPELL_MOVE_FIELD:
			case Enums.SpellTypes.SPELL_INFO:
				{
					break;
				}
			default:
				{
					// A spell with no entry in CUser gets no cost readout.
					if (CUser.Instance[CUser.Instance.SelectedSpell] == null)
					{
						m_clResourceInfo[0].Visible = false;
						break;
					}

					Dictionary<int, int> clCosts = CUser.Instance[CUser.Instance.SelectedSpell].cast_cost;

					int i = 0;
					// Costs of zero or less are skipped. Each positive cost goes into the next
					// free slot, in dictionary enumeration order, until all three slots are used.
					foreach (KeyValuePair<int, int> Cost in clCosts)
					{
						if (Cost.Value > 0)
						{
							m_clResourceInfo[i].Init((Enums.ResourceTypes)Cost.Key, string.Format("{{0}}/{0}", ResourceDisplay.FormatNumber(Cost.Value)));
							m_clResourceInfo[i].Visible = true;
							++i;

							if (i >= m_clResourceInfo.Length)
							{
								break;
							}
						}
					}
				}
				// C# does not allow a switch section to fall through, so the default case ends by
				// jumping to the move-field case, which only breaks.
				goto case Enums.SpellTypes.SPELL_MOVE_FIELD;
			}
		}

		private void CreateSpellMenu()
		{
			if (m_clSpellScreen == null)
			{
				m_clSpellScreen = new SpellScreen(StateManager.m_clContent, this);
				m_clSpellScreen.Create(new Rectangle(10, 10, 460, 300));
				m_clSpellScreen.OnClose += new ControlPanel.OnCloseEvent(OnClosePanel);
			}
		}

		private void CreateSeedMenu()
		{
			if (m_clSeedMenu == null)
			{
				m_clSeedMenu = new SeedsScreen(StateManager.m_clContent, this);
				m_clSeedMenu.Create(new Rectangle(10, 10, 460, 300));

				m_clSeedMenu.OnClose += new ControlPanel.OnCloseEvent(OnClosePanel);
			}
		}

		/// <summary>
		/// Returns the ratio of finger spacing after the move to before it. Fingers 100 px apart
		/// that end 150 px apart give 1.5, and 100 to 50 gives 0.5.
		/// </summary>
		private float CalcPinchScale(GestureSample clGestureSample)
		{
			Vector2[] aVec2Start = new Vector2[2];
			Vector2[] aVec2End = new Vector2[2];

			aVec2Start[0] = clGestureSample.Position;
			aVec2Start[1] = clGestureSample.Position2;

			aVec2End[0] = aVec2Start[0] + clGestureSample.Delta;
			aVec2End[1] = aVec2Start[1] + clGestureSample.Delta2;

			float fStartDist = Vector2.Distance(aVec2Start[0], aVec2Start[1]);
			float fEndDist = Vector2.Distance(aVec2End[0], aVec2End[1]);

			return fEndDist / fStartDist;
		}

		/// <summary>
		/// Returns the midpoint of the two end positions, truncated to whole pixels. Fingers ending
		/// at (100,200) and (301,400) give (200,300).
		/// </summary>
		private Point CalcPinchMidPoint(GestureSample clGestureSample)
		{
			Vector2[] aVec2Start = new Vector2[2];
			Vector2[] aVec2End = new Vector2[2];

			aVec2Start[0] = clGestureSample.Position;
			aVec2Start[1] = clGestureSample.Position2;

			aVec2End[0] = aVec2Start[0] + clGestureSample.Delta;
			aVec2End[1] = aVec2Start[1] + clGestureSample.Delta2;

			int iPosX = (int)(aVec2End[0].X * 0.5f + aVec2End[1].X * 0.5f);
			int iPosY = (int)(aVec2End[0].Y * 0.5f + aVec2End[1].Y * 0.5f);

			return new Point(iPosX, iPosY);
		}

		private void SetButtonTexture(Enums.SpellTypes eType)
		{
            // Does nothing before InitPanel has created the button, so early callers have no
            // effect.
            if (m_clBtOpenSpellMenu != null)
            {
                TileTexture clTextureInActive = TextureManager.GetSpellButtonIconTexture(eType, Button.EVisualStates.VsInactive);
                TileTexture clTextureActive = TextureManager.GetSpellButtonIconTexture(eType, Button.EVisualStates.VsActive);
                TileTexture clTextureDisabled = TextureManager.GetSpellButtonIconTexture(eType, Button.EVisualStates.VsDisabled);

                if (eType == Enums.SpellTypes.SPELL_INCREASE_CROP_0
                    || eType == Enums.SpellTypes.SPELL_INCREASE_CROP_1
                    || eType == Enums.SpellTypes.SPELL_INCREASE_CROP_2
                    || eType == Enums.SpellTypes.SPELL_INCREASE_CROP_3)
                {
                    // Each crop spell has a matching zone: CROP_0 with AESTATIS, CROP_1 with
                    // AUTUMNI, CROP_2 with VERIS and CROP_3 with CAELUM. The zone texture is
                    // marked active only when the spell matches the garden's zone.
                    bool bActive = ((Garden.Instance.GardenZone.m_eZoneTypeID == Enums.ZoneTypes.TEMPUS_AESTATIS && eType == Enums.SpellTypes.SPELL_INCREASE_CROP_0) ||
                                    (Garden.Instance.GardenZone.m_eZoneTypeID == Enums.ZoneTypes.TEMPUS_AUTUMNI && eType == Enums.SpellTypes.SPELL_INCREASE_CROP_1) ||
                                    (Garden.Instance.GardenZone.m_eZoneTypeID == Enums.ZoneTypes.TEMPUS_VERIS && eType == Enums.SpellTypes.SPELL_INCREASE_CROP_2) ||
                                    (Garden.Instance.GardenZone.m_eZoneTypeID == Enums.ZoneTypes.TEMPUS_CAELUM && eType == Enums.SpellTypes.SPELL_INCREASE_CROP_3));
                    clTextureInActive = TextureManager.GetZoneSpellButtonIconTexture(eType, Button.EVisualStates.VsInactive, bActive);
                    clTextureActive = TextureManager.GetZoneSpellButtonIconTexture(eType, Button.EVisualStates.VsActive, bActive);
                    clTextureDisabled = TextureManager.GetZoneSpellButtonIconTexture(eType, Button.EVisualStates.VsDisabled, bActive);
                }

                m_clBtOpenSpellMenu.SetTexture(Button.EVisualStates.VsInactive, clTextureInActive);
                m_clBtOpenSpellMenu.SetTexture(Button.EVisualStates.VsActive, clTextureActive);
                m_clBtOpenSpellMenu.SetTexture(Button.EVisualStates.VsDisabled, clTextureDisabled);
                // A spell icon replaces any seed picture, so the plant image overlay is hidden.
                m_clImgPlant.Visible = false;
            }
		}
		
		private void SetButtonTexture(Enums.ResourceTypes eType)
		{
            if (m_clBtOpenSpellMenu != null)
            {
                // A plant seed shows the generic invalid-spell frame with the seed's picture over
                // it. Any other resource resets the selection to harvest, both in CUser and on the
                // button.
                if (Enums.IsPlantTile(eType))
                {
                    m_clBtOpenSpellMenu.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetSpellButtonIconTexture(Enums.SpellTypes.SPELL_INVALID, Button.EVisualStates.VsInactive));
                    m_clBtOpenSpellMenu.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetSpellButtonIconTexture(Enums.SpellTypes.SPELL_INVALID, Button.EVisualStates.VsActive));
                    m_clBtOpenSpellMenu.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetSpellButtonIconTexture(Enums.SpellTypes.SPELL_INVALID, Button.EVisualStates.VsDisabled));
                    m_clImgPlant.SetTexture(TextureManager.GetSeedButtonIconTexture(eType));
                    m_clImgPlant.Visible = true;
                }
                else
                {
                    CUser.Instance.SelectedSpell = Enums.SpellTypes.SPELL_HARVEST;
                    SetButtonTexture(Enums.SpellTypes.SPELL_HARVEST);
                }
            }
		}

		private void UpdateFairyCountTextBox(int iFairyCount)
		{
			string strCount = iFairyCount.ToString();
			// Does nothing when the text is unchanged, because rebuilding the box every second
			// would also re-layout the labelled control.
			if (strCount.CompareTo(m_clTbFairyCount.Text) != 0)
			{
				Rectangle clRect = m_clTbFairyCount.Rect;
				// Widened first so the new digits are measured without wrapping, then the height
				// is forced to 27 scaled pixels. At ScaleY 1.5, 40.5 rounds away from zero to 41.
				clRect.Width = (int)(GUI.NATIVE_RESOLUTION_X * GUI.ScaleX);
				m_clTbFairyCount.Rect = clRect;

				m_clTbFairyCount.Text = strCount;
				m_clTbFairyCount.FitSizeToContents();

				clRect = m_clTbFairyCount.Rect;
				clRect.Height = (int)System.Math.Round(27.0f * GUI.ScaleY, MidpointRounding.AwayFromZero);
				m_clTbFairyCount.Rect = clRect;

				m_clLblFairyCount.FitSizeToContents(0, 0);
			}
		}

        /// <summary>
        /// Shared button handler; only the ad button is routed here.
        /// </summary>
        private void OnButtonClick(Button clSender)
        {
            if (clSender == m_clBtAdBonus)
            {
				// Rechecks growing plants at click time, because Update hides the button only on
				// its once-per-second pass.
				if (Garden.Instance.GetNumberOfGrowingPlants() == 0)
				{
					MessageBox.ShowMsgBox(this, Translations.GetString("IDS_NO_GROWING_PLANTS_WITHOUT_SPEED_GROWING"), Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK);
					return;
				}

				// The 120×120 wait overlay is centred on the native-resolution screen before the
				// ad is requested. One of the ad-listener handlers is expected to close it.
				m_clOverlayPleaseWait = new OverlayPleaseWait(StateManager.m_clContent, this);
				m_clOverlayPleaseWait.OnClose += new ControlPanel.OnCloseEvent(OnClosePanel);
				Rectangle clOverlayRect = new Rectangle(0, 0, 120, 120);
				Graphic.AlignInRect(ref clOverlayRect, new Rectangle(0, 0, GUI.NATIVE_RESOLUTION_X, GUI.NATIVE_RESOLUTION_Y), Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED, 0, 0);
				m_clOverlayPleaseWait.Create(clOverlayRect);

				GANManager.PlayAdvertising();
			}
		}
		
		private void OnAdvertisingNotAvailable()
		{
			if (m_clOverlayPleaseWait != null)
			{
				m_clOverlayPleaseWait.Close(ControlPanel.ECloseCode.CLOSE_CODE_OK);
				m_clOverlayPleaseWait = null;
			}
			// The wait overlay is closed for every instance, but the message box appears only on
			// the panel currently shown.
			if (StateManager.GetDesktopPanel() == this)
				MessageBox.ShowMsgBox(this, Translations.GetString("IDS_NO_VIDEO_AVAILABLE"), Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK);
		}

		private void OnAdvertisingPrefetchDidComplete()
		{
			// A completed prefetch only ends the waiting state, with no message, because the ad
			// itself follows through the will-show and did-hide events.
			if (m_clOverlayPleaseWait != null)
			{
				m_clOverlayPleaseWait.Close(ControlPanel.ECloseCode.CLOSE_CODE_OK);
				m_clOverlayPleaseWait = null;
			}
		}

		private void OnAdvertisingFailedToLoad()
		{
			if (m_clOverlayPleaseWait != null)
			{
				m_clOverlayPleaseWait.Close(ControlPanel.ECloseCode.CLOSE_CODE_OK);
				m_clOverlayPleaseWait = null;
			}
			if (StateManager.GetDesktopPanel() == this)
				MessageBox.ShowMsgBox(this, Translations.GetString("IDS_FAILED_TO_LOAD_VIDEO"), Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK);
		}

		private void OnAdvertisingWillShow()
		{
			// Restarted, not started, so time from an earlier ad is not counted.
			m_clVideoStopWatch.Restart();
		}

		private void OnAdvertisingDidHide()
		{
			m_clVideoStopWatch.Stop();

			// Whole seconds with fractions. For example, 12 500 ms gives 12.5 s, which meets the
			// minimum.
			float fVideoWatchTime = ((float)m_clVideoStopWatch.ElapsedMilliseconds) / 1000.0f;
			// the overlays of earlier garden visits still listen: only the garden on screen reports the video
			if (fVideoWatchTime >= MIN_VIDEO_WATCH_TIME && StateManager.GetDesktopPanel() == this)
			{
				// Keeps the field from being updated on resume until the data is sent
				m_bUpdateFieldOnActivityResume = false;

				// The constructed call object is not stored. Its result arrives through
				// SetVideoPlaybackCompleteCB.
				new ServerCall.ProfileInterface.set_video_playback_complete(SetVideoPlaybackCompleteCB);
			}
		}

		private void SetVideoPlaybackCompleteCB(ServerCall.ProfileInterface.set_video_playback_complete clSetVideoPlaybackComplete)
		{
			// This makes sure that the field is updated again after the data is send
			m_bUpdateFieldOnActivityResume = true;

			// A timeout is checked before a general failure, so a timed-out call shows only the
			// timeout message. Neither case changes garden data.
			if (clSetVideoPlaybackComplete.ConnectionTimeOut)
			{
				StateManager.DisplayConnectionTimeoutMsgBox(false);
			}
			else if (clSetVideoPlaybackComplete.CallFailed)
			{
				StateManager.DisplayServerCallErrorMsgBox(false);
			}
			else
			{
				//Set Video Ad Playback Complete Event
				RenvarioManager.CustomEvent("Android", "Gardening", "SeedHarvest", "VideoSpeedGrowingUsed", "");

				if (clSetVideoPlaybackComplete.garden_map != null)
				{
					// Copies each tile record from the returned map into get_garden's tile format,
					// in index order, so Garden can apply them the same way as a full garden load.
					ServerCall.GardenInterface.get_garden.GardenTileData[] aGardenTileData = new ServerCall.GardenInterface.get_garden.GardenTileData[clSetVideoPlaybackComplete.garden_map.GetNumTiles()];
					for (int i = 0; i < aGardenTileData.Length; i++)
					{
						aGardenTileData[i] = new ServerCall.GardenInterface.get_garden.GardenTileData(clSetVideoPlaybackComplete.garden_map.GetTileData(i));
					}
					Garden.Instance.UpdateTiles(aGardenTileData);
				}

				// Updates the cooldown from the server, so the next once-per-second pass of Update
				// swaps the ad button for the countdown.
				Garden.Instance.TimeToNextAdPlayback = clSetVideoPlaybackComplete.time_to_next_ad_playback;

				//Show Result Dialog
				NotificationManager.AddNotification(new AdWatchBonusNotification());
			}
		}
	}
}
