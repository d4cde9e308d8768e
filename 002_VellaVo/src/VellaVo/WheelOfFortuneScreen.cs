/*
 * Runs a wheel-of-fortune panel. It loads the price, the attempt count and the weekly-prize data
 * from the server, then builds the wheel image, an info column with an optional weekly-prize box,
 * and a spin button. A spin click starts a 20-second linear rotation and requests a stop point.
 * GetStopPointCB replaces that rotation with a 10-second braking one that ends on the reward's
 * sector, shows a skip button and sends an add request that stores the new attempt count. When the
 * animation ends, the private Update() reloads server data and shows the reward text and icon. The
 * per-frame Update(float) drives the animation, picks the stopper texture and counts down the
 * weekly-prize time.
 */
using System;
using System.Threading.Tasks;

using Android.App;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

using BF_GUI;
using BF_Graphic;

using ServerCall;

using GameStates;

namespace VellaVo
{
	class WheelOfFortuneScreen : MainMenuPanel
	{
        /// <summary>
        /// A full turn in radians, 2π. The wheel's target angles are built from whole multiples of
        /// this.
        /// </summary>
        const float CIRCLE = MathHelper.TwoPi;
        /// <summary>
        /// Length of the braking phase in animation time units. The free-running spin before the
        /// stop point arrives is given twice this, 20.
        /// </summary>
        const float WHEEL_BRAKE_TIME = 10;
        /// <summary>
        /// Horizontal border on each side of the info layout. CreateInfoLayout subtracts 30, which
        /// is the two borders of 15, from the content width.
        /// </summary>
        const int INFO_BORDER_H = 15;
        const int INFO_IMAGE_TEXT_SPACING = 10;
        const int BUTTONS_BOTTOM_OFFSET = 10;
        const int BUTTON_SPACING = 5;

		/// <summary>
		/// Cost of one spin as sent by the server. A value of 0 marks a free try, which changes the
		/// analytics event and clears the free-try flag.
		/// </summary>
		private int m_iPrice;
        /// <summary>
        /// Attempts already used, from must_pay and later from the add callback. With 0 attempts a
        /// spin is allowed whatever the ruby balance, and the button shows a price of 0.
        /// </summary>
        private int m_iNumAttempts;
        /// <summary>
        /// Reward amount from the stop-point reply. GetRewardText formats it, and for GOLD_ACCOUNT
        /// it is read as seconds.
        /// </summary>
        private int m_iAmount;

        /// <summary>
        /// Parent transform of the wheel image. Its origin is the image centre, so animating its
        /// Rotation turns the wheel about its middle.
        /// </summary>
        private Transform m_clTransformWheel;
        /// <summary>
        /// Drives the wheel's rotation. It is restarted twice per spin, first for the linear spin
        /// and then for the braking spin, and its OnFinished event leads to AnimFinished.
        /// </summary>
        private TrackedAnimation m_clWheelAnim;

        /// <summary>
        /// Null until the first stop point arrives. Once set, it stays set, so every later refresh
        /// by Update() shows the last reward instead of the info text.
        /// </summary>
        private Enums.WheelOfFortuneRewardIds? m_eRewardID = null;

        private FontID m_sContentFont;
        private FontID m_sButtonFont;

        private Image m_clImgWheel;
        private Image m_clImgCentre;
        private Image m_clImgStopper;

        private TextBox m_clResultText;
        private TextBox m_clTbPrize;
        private LabelledControl m_clLblPrize;

        private TextBox m_clTbWeeklyWinPrize;
        private LabelledControl m_clLblWeeklyWinPrize;
        private Image m_clImgWeeklyWinPrize;
        private Image m_clImgWeeklyWinAlreadyWon;

        private TextBox m_clTbWeeklyWinEndTime;

        /// <summary>
        /// True while the weekly prize can still be won. When false, the prize icon is drawn at
        /// half alpha and the done stamp is shown over it.
        /// </summary>
        private bool m_bWeeklyWinPricePossible;
        /// <summary>
        /// Seconds left for the weekly prize. A value above 0 at layout time is what creates the
        /// weekly-win box, and Update(float) decrements it once per accumulated second.
        /// </summary>
        private int m_iWeeklyWinEndTime;
        private int m_iWeeklyWinIconID;
        /// <summary>
        /// Product group of the weekly prize. It selects the icon texture and the translation
        /// lookup chain in GetWeeklyWinPrizeText and GetRewardText.
        /// </summary>
        private int m_iWeeklyWinProductGroup;
        private float m_fWeeklyWinAmount;

        private ImageTextButton m_clBtSpinWheel;
        /// <summary>
        /// Set from the server data as "no attempts yet or enough rubies for the price".
        /// OnButtonClick checks it as well as the button's Enabled state.
        /// </summary>
        private bool m_bSpinWheelPossible;
        private TextButton m_clBtShowResult;

        private BF_GUI.LinearLayout m_clLytContent;
        private BF_GUI.LinearLayout m_clLytInfo;
        private BF_GUI.LinearLayout m_clLytRegion;
        private TableLayout m_clLytWeeklyWin;
        private BF_GUI.LinearLayout m_clLytWeeklyWinHelper;
        private BF_GUI.LinearLayout m_clLytButtons;

        /// <summary>
        /// Accumulates frame time until a full second has passed for the weekly-prize countdown.
        /// </summary>
        private float m_fWeeklyWinUpdateTimer;

		public WheelOfFortuneScreen(ContentManager clContent, Panel clParent) : base(clContent, clParent, Translations.GetString("IDS_WHEEL_OF_FORTUNE_SCREEN_CAPTION"))
		{
            m_sButtonFont = new FontID((int)TextureManager.Fonts.PHIL_SANS_22, 1.0f);

            // The finished handler is attached once here, so every run of this animation, linear
            // or braking, reports to AnimFinished.
            m_clWheelAnim = new TrackedAnimation();
            m_clWheelAnim.OnFinished += new TrackedAnimation.OnFinishedEvent(AnimFinished);
		}

		/// <summary>
		/// Builds the panel's controls. The server data is loaded first because the layout builders
		/// read m_iWeeklyWinEndTime, the weekly-prize fields and m_bSpinWheelPossible.
		/// </summary>
		protected override void InitPanel()
		{
			base.InitPanel();

            m_sContentFont = new FontID((int)TextureManager.Fonts.TAHOMA_11, 1.0f);

            // On a timeout or failed call, no layouts or wheel images are created.
            // OnCreationFinished checks the same flags before it touches them.
            if (!UpdateDataFromServer())
            {
                return;
            }
            
            // The content layout is created before CreateInfoLayout runs, because that method
            // sizes itself from m_clLytContent.Width.
            m_clLytContent = new BF_GUI.LinearLayout(BF_GUI.LinearLayout.EType.TYPE_VERTICAL, m_clMasterTransform.Width, 0);
            BF_GUI.LinearLayout.SCell clContentCell = BF_GUI.LinearLayout.CreateDefaultCell(m_clLytContent);
            clContentCell.m_bControlFillCell = true;
            clContentCell.m_fWeight = 1.0f;
            m_clLytMain.AddCell(clContentCell);

            // The info row is inset by INFO_BORDER_H on both sides, which matches the 30 pixels
            // CreateInfoLayout takes off its width.
            m_clLytInfo = CreateInfoLayout();
            BF_GUI.LinearLayout.SCell clInfoCell = BF_GUI.LinearLayout.CreateDefaultCell(m_clLytInfo);
            clInfoCell.m_iBorderLeft = INFO_BORDER_H;
            clInfoCell.m_iBorderRight = INFO_BORDER_H;
            m_clLytContent.AddCell(clInfoCell);

            // With weight 1 and bottom alignment, the button row takes the remaining height and
            // its button sits BUTTONS_BOTTOM_OFFSET above the bottom edge.
            m_clLytButtons = CreateButtonsLayout();
            BF_GUI.LinearLayout.SCell clButtonsCell = BF_GUI.LinearLayout.CreateDefaultCell(m_clLytButtons);
            clButtonsCell.m_fWeight = 1.0f;
            clButtonsCell.m_iBorderBottom = BUTTONS_BOTTOM_OFFSET;
            clButtonsCell.m_bControlFillCell = false;
            clButtonsCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_BOTTOM;
            m_clLytContent.AddCell(clButtonsCell);

            // The main layout is recalculated here so that m_clBtSpinWheel has its final rectangle
            // before the skip button is placed over it.
            m_clLytMain.RecalcLayout();

            // The skip button is added outside the layouts and starts hidden. GetStopPointCB shows
            // it during the braking phase, and it shares the click handler with the spin button.
            m_clBtShowResult = new TextButton();
            m_clBtShowResult.Init(Translations.GetString("IDS_SKIP"), m_sButtonFont, Color.White, Color.White, 20, 0, 20, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
            m_clBtShowResult.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
            m_clBtShowResult.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
            m_clBtShowResult.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));
            m_clBtShowResult.FitSizeToContents();
            m_clBtShowResult.Visible = false;
            m_clBtShowResult.OnClick += new Button.OnClickEvent(OnButtonClick);
            AddControl(m_clBtShowResult, false);

            // The skip button takes the spin button's height and is centred on it, so it occupies
            // the same spot while the spin button is hidden.
            Rectangle clRect = m_clBtShowResult.Rect;
            clRect.Height = m_clBtSpinWheel.Rect.Height;
            Graphic.AlignInRect(ref clRect, m_clBtSpinWheel.Rect, Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED);
            m_clBtShowResult.Rect = clRect;

            // The done stamp exists only when the weekly-win box was built, that is when the
            // server reported an end time above 0.
            if (m_clLytWeeklyWin != null)
            {
                TileTexture clWeeklyWinAlreadyWonIcon = TextureManager.GetDoneIcon();
                m_clImgWeeklyWinAlreadyWon = new Image();
                m_clImgWeeklyWinAlreadyWon.SetTexture(clWeeklyWinAlreadyWonIcon);
                // The stamp is sized to three quarters of the icon's first source rectangle. For
                // example, a 40×40 rectangle gives a 30×30 stamp.
                m_clImgWeeklyWinAlreadyWon.Rect = new Rectangle(0, 0, (int)(clWeeklyWinAlreadyWonIcon.m_sRects[0].Width * 0.75f), (int)(clWeeklyWinAlreadyWonIcon.m_sRects[0].Height * 0.75f));
                AddControl(m_clImgWeeklyWinAlreadyWon, false);

                // UpdateDataFromServer updates this visibility only on later calls, because on the
                // first call the prize image did not exist yet.
                m_clImgWeeklyWinAlreadyWon.Visible = !m_bWeeklyWinPricePossible;
            }
		}

        /// <summary>
        /// Runs after creation to correct the wheel's aspect ratio and to lay out the weekly-win
        /// box once the final scale factors apply.
        /// </summary>
        public override void OnCreationFinished()
        {
            base.OnCreationFinished();

            // Skipped when InitPanel returned early, because the wheel image and layouts are then
            // null.
            if (m_bConnectionTimeout || m_bServerCallFailed)
            {
                return;
            }

            // With unequal GUI scale factors, the larger axis is scaled down so the wheel stays
            // round, and it is then re-centred in its old rectangle. For example, with ScaleX 2
            // and ScaleY 1.5 the factors are (0.75, 1), which narrows the width only.
            if (GUI.ScaleX != GUI.ScaleY)
            {
                Rectangle clOriginalRect = m_clImgWheel.Rect;
                
                if (GUI.ScaleX < GUI.ScaleY)
                {
                    m_clImgWheel.ApplyScaleFactors(1, GUI.ScaleX / GUI.ScaleY);
                }
                else if (GUI.ScaleX > GUI.ScaleY)
                {
                    m_clImgWheel.ApplyScaleFactors(GUI.ScaleY / GUI.ScaleX, 1);
                }

                Rectangle clNewRect = m_clImgWheel.Rect;
                Graphic.AlignInRect(ref clNewRect, clOriginalRect, Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED);

                m_clImgWheel.Rect = clNewRect;
            }

            // The weekly-win icon and text are refitted with the GUI scale factors, and then the
            // stamp is aligned to the resized icon.
            if (m_clLytWeeklyWin != null)
            {
                UpdateWeeklyWin();

                UpdateWeeklyWinAlreadyWonImageAlignment();
            }
        }

        /// <summary>
        /// Builds the horizontal info row: the wheel transform on the left and the region column on
        /// the right. It also adds the centre and stopper images directly to the panel at fixed
        /// coordinates over the wheel.
        /// </summary>
        private LinearLayout CreateInfoLayout()
        {
            // The width is 30 less than the content layout, matching the two INFO_BORDER_H borders
            // set on this row's cell.
            LinearLayout clLayout = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, m_clLytContent.Width - 30, 0);

            // The wheel is 178×178. The fixed offsets below (25, 80) place its centre at (114,
            // 169), and the centre and stopper images are computed from that point.
            m_clImgWheel = new Image(TextureManager.GetTexture(Enums.TileTextureID.WHEEL_OF_FORTUNE, 0), new Rectangle(0, 0, 178, 178));

            m_clTransformWheel = new Transform();
            m_clTransformWheel.Origin = new Vector2(m_clImgWheel.Width / 2.0f, m_clImgWheel.Height / 2.0f);
            // The position is the image centre offset by (25, 80). Because the origin is also the
            // centre, rotation keeps the wheel in place.
            m_clTransformWheel.Position = new Vector2(25 + m_clImgWheel.Width / 2.0f, 80 + m_clImgWheel.Height / 2.0f);
            m_clTransformWheel.Rect = m_clImgWheel.Rect;
            m_clTransformWheel.AddChild(m_clImgWheel);

            // The 27×27 hub is placed at 25 + 89 − 13 = 101 and 80 + 89 − 13 = 156, which puts it
            // centred on the wheel's axis.
            m_clImgCentre = new Image(TextureManager.GetTexture(Enums.TileTextureID.WHEEL_OF_FORTUNE_CENTRE, 0), new Rectangle(25 + m_clImgWheel.Width / 2 - 13, 80 + m_clImgWheel.Height / 2 - 13, 27, 27));
            AddControl(m_clImgCentre, false);

            // The stopper starts with the red-ring texture. Update(float) switches its texture
            // each frame based on the wheel angle. It is placed at x = 25 + 89 − 16 + 7 = 105
            // above the top of the wheel.
            m_clImgStopper = new Image(TextureManager.GetTexture(Enums.TileTextureID.WHEEL_OF_FORTUNE_STOP, (int)Enums.WheelOfFortuneIconIds.RED_RING), new Rectangle(25 + m_clImgWheel.Width / 2 - 16 + 7, 62, 32, 42));
            AddControl(m_clImgStopper, false);

            // The region column takes what is left of the row after the 178-pixel wheel and the
            // 10-pixel spacing.
            m_clLytRegion = CreateRegionLayout(clLayout.Width - m_clImgWheel.Width - INFO_IMAGE_TEXT_SPACING);

            LinearLayout.SCell clImageCell = LinearLayout.CreateDefaultCell(m_clTransformWheel);
            clImageCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_TOP;
            clImageCell.m_iBorderRight = INFO_IMAGE_TEXT_SPACING;
            clLayout.AddCell(clImageCell);

            LinearLayout.SCell clRegionCell = LinearLayout.CreateDefaultCell(m_clLytRegion);
            clRegionCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_TOP;
            clLayout.AddCell(clRegionCell);

            clLayout.FitHeightToContents();

            return clLayout;
        }

        /// <summary>
        /// Builds the right-hand column: the info text, then either the weekly-win box or the prize
        /// label. The prize label is created in both cases so that Update() can place it later.
        /// </summary>
        private LinearLayout CreateRegionLayout(int iWidth)
        {
            LinearLayout clLayout = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, iWidth, 0);

            m_clResultText = new TextBox();
            m_clResultText.Init(Translations.GetString("IDS_WHEEL_OF_FORTUNE_SCREEN_INFO"), m_sContentFont, Color.Black, Color.White * 0.0f, 0, 0, 0, 0, ETextAlignmentV.ALIGN_TOP, ETextAlignmentH.ALIGN_LEFT, true);
            // The text box wraps to the column width and takes the height the text needs.
            m_clResultText.FitHeightToContents(clLayout.Width);

            BF_GUI.LinearLayout.SCell clResultCell = LinearLayout.CreateDefaultCell(m_clResultText);
            clResultCell.m_iBorderBottom = 3;
            clLayout.AddCell(clResultCell);

            // The weekly-win box is added only while time remains on the weekly prize. Its cell is
            // index 1, after the info text, which Update() relies on when it removes it.
            if (m_iWeeklyWinEndTime > 0)
            {
                // The weekly-win box is built at a fixed width of 220, independent of the column
                // width.
                m_clLytWeeklyWin = CreateWeeklyWinLayout(220);
                BF_GUI.LinearLayout.SCell clWeeklyWinCell = LinearLayout.CreateDefaultCell(m_clLytWeeklyWin);
                clWeeklyWinCell.m_fWeight = 1.0f;
                clWeeklyWinCell.m_bControlFillCell = false;
                clLayout.AddCell(clWeeklyWinCell);
            }

            // The prize text starts empty and is filled in by Update() once a reward is known.
            m_clTbPrize = new TextBox();
            m_clTbPrize.Init("", m_sContentFont, Color.Black, Color.White * 0.0f, 0, 0, 0, 0, ETextAlignmentV.ALIGN_TOP, ETextAlignmentH.ALIGN_LEFT, true);
            // The text width leaves room for the 32-pixel icon and the 8-pixel gap given to the
            // LabelledControl below.
            m_clTbPrize.FitHeightToContents(clLayout.Width - 32 - 8);

            m_clLblPrize = new LabelledControl();
            m_clLblPrize.Init(null, new Rectangle(0, 0, 32, 32), m_clTbPrize, 8, LabelledControl.ELabelPosition.LEFT);
            m_clLblPrize.Visible = false;

            // Without a weekly-win box, the prize label takes cell 1 directly. Otherwise Update()
            // swaps it in after the first reward.
            if (m_clLytWeeklyWin == null)
            {
                BF_GUI.LinearLayout.SCell clPrizeCell = LinearLayout.CreateDefaultCell(m_clLblPrize);
                clPrizeCell.m_fWeight = 1.0f;
                clPrizeCell.m_bControlFillCell = false;
                clLayout.AddCell(clPrizeCell);
            }

            // The column is forced to a height of 183 whatever its content measured.
            clLayout.Rect = new Rectangle(0, 0, clLayout.Width, 183);

            return clLayout;
        }

        /// <summary>
        /// Builds the weekly-win table. Row 0 holds the title, and row 1 holds a helper column with
        /// the prize icon and text above the remaining-time text.
        /// </summary>
        private TableLayout CreateWeeklyWinLayout(int iWidth)
        {
            TableLayout clLayout = new TableLayout();
            clLayout.SetTexture(TextureManager.GetWeeklyWinBackground());
            clLayout.Color = Color.White;

            // Three rows are created at the given width. The shown code fills rows 0 and 1.
            clLayout.AddRow(iWidth, 0, 0, 5, 0, 0, -1);
            clLayout.AddRow(iWidth, 0, 0, 0, 0, 0, -1);
            clLayout.AddRow(iWidth, INFO_BORDER_H, 0, 0, 0, 0, -1);

            TextBox clTbWinTitle = new TextBox();
            clTbWinTitle.Init(Translations.GetString("IDS_CURRENT_WEEKLY_WIN"), new FontID((int)TextureManager.Fonts.TAHOMA_15_BOLD, 1.0f), Color.Black, Color.White * 0.0f, 0, 5, 0, 8, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
            clTbWinTitle.FitHeightToContents(iWidth);
            clTbWinTitle.DrawShadow = true;
            clTbWinTitle.ShadowColor = Color.White;

            LinearLayout.SCell clTextCell = LinearLayout.CreateDefaultCell(clTbWinTitle);
            clTextCell.m_bControlFillCell = false;
            clTextCell.m_fWeight = 1.0f;
            clLayout.AddCell(0, clTextCell);
            clLayout.FitRowHeightToContents(0);

            // GetWeeklyWinPrizeIcon may change fScale through ref, and the icon rectangle is sized
            // with that scale.
            float fScale = 1.0f;
            TileTexture clIcon = TextureManager.GetWeeklyWinPrizeIcon(m_iWeeklyWinProductGroup, m_iWeeklyWinIconID, ref fScale, CUser.Instance.Gender);
            Rectangle clIconRect = new Rectangle(0, 0, (int)(clIcon.Width * fScale), (int)(clIcon.Height * fScale));
            
            // The text width is what remains of the table width after the icon and a 30-pixel
            // allowance.
            int iTextWidth = iWidth - clIconRect.Width - 30;

            m_clTbWeeklyWinPrize = new TextBox();
            m_clTbWeeklyWinPrize.Init(GetWeeklyWinPrizeText(m_iWeeklyWinIconID, m_fWeeklyWinAmount), new FontID((int)TextureManager.Fonts.TAHOMA_11, 1.0f), Color.Black, Color.White * 0.0f, 0, 0, 0, 0, ETextAlignmentV.ALIGN_TOP, ETextAlignmentH.ALIGN_LEFT, true);
            // The text is first wrapped at the available width and then refitted to its widest
            // row, so the box shrinks to the width the text actually uses.
            m_clTbWeeklyWinPrize.FitHeightToContents(iTextWidth);
            m_clTbWeeklyWinPrize.FitHeightToContents(m_clTbWeeklyWinPrize.GetMaxRowWidth());

            m_clLblWeeklyWinPrize = new LabelledControl();
            m_clLblWeeklyWinPrize.Init(clIcon, clIconRect, m_clTbWeeklyWinPrize, 10, LabelledControl.ELabelPosition.LEFT);
            m_clLblWeeklyWinPrize.FitSizeToContents(0, 0);

            // The label control created by LabelledControl.Init is reused as the prize image.
            // UpdateWeeklyWin retextures it, and the done stamp aligns to it.
            m_clImgWeeklyWinPrize = (Image)m_clLblWeeklyWinPrize.LabelControl;
            if (m_clImgWeeklyWinPrize != null)
            {
                // A prize that can still be won is drawn at full colour. Otherwise the icon is
                // drawn at half alpha.
                if (m_bWeeklyWinPricePossible)
                {
                    m_clImgWeeklyWinPrize.Color = Color.White;
                }
                else
                {
                    m_clImgWeeklyWinPrize.Color = Color.White * 0.5f;
                }
            }

            // The helper column stacks the prize label and the end-time text on a background
            // texture and sits in table row 1.
            m_clLytWeeklyWinHelper = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, 0, 0);

            LinearLayout.SCell clPrizeCell = LinearLayout.CreateDefaultCell(m_clLblWeeklyWinPrize);
            clPrizeCell.m_iBorderLeft = 5;
            clPrizeCell.m_iBorderRight = 5;
            clPrizeCell.m_iBorderTop = 5;
            clPrizeCell.m_iBorderBottom = 5;
            m_clLytWeeklyWinHelper.AddCell(clPrizeCell);
            m_clLytWeeklyWinHelper.SetTexture(TextureManager.GetBackground());
            m_clLytWeeklyWinHelper.Color = Color.White;

            LinearLayout.SCell clHelperCell = LinearLayout.CreateDefaultCell(m_clLytWeeklyWinHelper);
            clHelperCell.m_bControlFillCell = false;
            clHelperCell.m_fWeight = 1.0f;
            clLayout.AddCell(1, clHelperCell);

            // The initial countdown shows total hours, so days are folded into hours. For example,
            // 93784 seconds is 1 day, 2 h, 3 min and 4 s, which shows as "26:03:04" after the
            // translated prefix. From the first second tick onward, UpdateWeeklyWinEndTimeTextbox
            // replaces this with a days, hours, minutes, seconds format.
            TimeSpan clTimeSpan = TimeSpan.FromSeconds(m_iWeeklyWinEndTime);
            String strEndtime = String.Format("{0}: {1:D2}:{2:D2}:{3:D2}", Translations.GetString("IDS_REMAINING_TIME"), clTimeSpan.Hours + clTimeSpan.Days * 24, clTimeSpan.Minutes, clTimeSpan.Seconds);
            m_clTbWeeklyWinEndTime = new TextBox();
            m_clTbWeeklyWinEndTime.Init(strEndtime, new FontID((int)TextureManager.Fonts.TAHOMA_11, 1.0f), Color.Black, Color.White * 0.0f, 0, 5, 0, 0, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
            m_clTbWeeklyWinEndTime.FitHeightToContents(iWidth);

            LinearLayout.SCell clEndTimeCell = LinearLayout.CreateDefaultCell(m_clTbWeeklyWinEndTime);
            clEndTimeCell.m_iBorderLeft = 5;
            clEndTimeCell.m_iBorderRight = 5;
            clEndTimeCell.m_iBorderTop = 0;
            clEndTimeCell.m_iBorderBottom = 5;
            m_clLytWeeklyWinHelper.AddCell(clEndTimeCell);

            // The helper is sized first, then row 1 is fitted to it, then the whole table, so each
            // size is based on the already-fitted child.
            m_clLytWeeklyWinHelper.FitSizeToContents();
            clLayout.FitRowHeightToContents(1);
            clLayout.FitSizeToContents();

            return clLayout;
        }

        /// <summary>
        /// Builds the spin button with the payment icon and a label that includes the price. It
        /// starts disabled when the server data does not allow a spin.
        /// </summary>
        private LinearLayout CreateButtonsLayout()
        {
            m_clBtSpinWheel = new ImageTextButton();
            m_clBtSpinWheel.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
            m_clBtSpinWheel.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
            m_clBtSpinWheel.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));
            m_clBtSpinWheel.Init(TextureManager.GetResourceIconTexture(Enums.ResourceTypes.PAYMENT), m_sButtonFont, GetButtonText(), Color.White, 0, 1.0f);
            m_clBtSpinWheel.OnClick += new Button.OnClickEvent(OnButtonClick);
            m_clBtSpinWheel.Enabled = m_bSpinWheelPossible;

            LinearLayout clLayout = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);
            LinearLayout.SCell clButtonCell = LinearLayout.CreateDefaultCell(m_clBtSpinWheel);
            clLayout.AddCell(clButtonCell);

            clLayout.FitSizeToContents();

            return clLayout;
        }

        /// <summary>
        /// Makes a blocking must_pay call and copies its results into the fields. It returns false,
        /// and sets the matching flag, on a timeout or a failed call. Otherwise it refreshes the
        /// user's resources and recomputes whether a spin is possible.
        /// </summary>
        private bool UpdateDataFromServer()
        {
            ServerCall.WheelOfFortuneInterface.must_pay clEvent = new ServerCall.WheelOfFortuneInterface.must_pay();
            if (clEvent.ConnectionTimeOut)
            {
                m_bConnectionTimeout = true;
                return false;
            }
            if (clEvent.CallFailed)
            {
                m_bServerCallFailed = true;
                return false;
            }

            m_iPrice = clEvent.price;
            m_iNumAttempts = clEvent.number_of_attempts;
            // The server sends 1 for "still winnable". Any other value counts as not winnable.
            m_bWeeklyWinPricePossible = (clEvent.weekly_prize.price_possible == 1) ? true : false;
            m_iWeeklyWinEndTime = clEvent.weekly_prize.end_time;
            m_iWeeklyWinProductGroup = clEvent.weekly_prize.product_group;
            // The server's icon id is translated by MapWeeklyWinIconID before it is stored. Every
            // later icon or text lookup uses the translated id.
            m_iWeeklyWinIconID = MapWeeklyWinIconID(clEvent.weekly_prize.product_group, clEvent.weekly_prize.icon_id);
            m_fWeeklyWinAmount = clEvent.weekly_prize.amount;

            // The user's resources are refreshed before Rubies is read on the next line, so the
            // affordability check uses current values.
            CUser.Instance.UpdateResourcesFromServerLight(true);

            // A spin is allowed when no attempt has been used yet, or when the ruby balance covers
            // the price. For example, with 3 attempts, a price of 50 and 40 rubies, it is false.
            m_bSpinWheelPossible = (m_iNumAttempts == 0 || CUser.Instance.Rubies >= m_iPrice) ? true : false;

            // The prize image exists only after the weekly-win layout has been built, so the first
            // call from InitPanel skips this block.
            if (m_clImgWeeklyWinPrize != null)
            {
                if (m_bWeeklyWinPricePossible)
                {
                    m_clImgWeeklyWinAlreadyWon.Visible = false;
                    m_clImgWeeklyWinPrize.Color = Color.White;
                }
                else
                {
                    m_clImgWeeklyWinAlreadyWon.Visible = true;
                    m_clImgWeeklyWinPrize.Color = Color.White * 0.5f;
                }
            }

            return true;
        }

        /// <summary>
        /// Shows the price only after the first attempt. With 0 attempts the label reads "( 0 ) "
        /// followed by the translated spin word and "!", matching the free first spin allowed by
        /// m_bSpinWheelPossible.
        /// </summary>
        private String GetButtonText()
        {
            return String.Format("( {0} ) {1}!", m_iNumAttempts > 0 ? m_iPrice : 0, Translations.GetString("IDS_SPIN"));
        }

        /// <summary>
        /// Called from AnimFinished after a spin. It reloads server data, shows the last reward's
        /// text and icon if there is one, and refreshes the spin button label.
        /// </summary>
        private void Update()
        {
            // The return value is not checked, so on a failed call the fields keep their previous
            // values.
            UpdateDataFromServer();

            // The stamp is hidden and, on the first reward, the weekly-win box in region cell 1 is
            // replaced by the prize label.
            if (m_eRewardID != null)
            {
                if (m_clImgWeeklyWinAlreadyWon != null)
                {
                    m_clImgWeeklyWinAlreadyWon.Visible = false;
                }

                // This runs once per panel: after it, the weekly-win box is invisible, so later
                // rewards only update the prize label already in place.
                if (m_clLytWeeklyWin != null && m_clLytWeeklyWin.Visible == true)
                {
                    m_clLytWeeklyWin.Visible = false;
                    m_clLblPrize.ApplyScaleFactors(GUI.ScaleX, GUI.ScaleY);
                    // Cell 1 is the weekly-win cell added by CreateRegionLayout after the info
                    // text.
                    m_clLytRegion.RemoveCell(1);
                    BF_GUI.LinearLayout.SCell clPrizeCell = LinearLayout.CreateDefaultCell(m_clLblPrize);
                    clPrizeCell.m_fWeight = 1.0f;
                    clPrizeCell.m_bControlFillCell = false;
                    m_clLytRegion.AddCell(clPrizeCell);
                    
                    m_clLytRegion.RecalcLayout();                 
                }

                // The prize text is set first and then refitted. The rectangle is reset to the
                // native screen height so the fit starts from a tall box instead of the previous
                // text's height.
                m_clTbPrize.Text = GetRewardText((Enums.WheelOfFortuneRewardIds)m_eRewardID, m_iAmount);
                Rectangle clRect = m_clTbPrize.Rect;
                clRect.Height = GUI.NATIVE_RESOLUTION_Y;
                m_clTbPrize.Rect = clRect;
                m_clTbPrize.FitHeightToContents(m_clTbPrize.Width);

                // GetTexture can change fScale through ref for the given reward. It also receives
                // the weekly-prize icon, gender and product group for weekly rewards.
                float fScale = 1.0f;
                TileTexture clTexture = TextureManager.GetTexture((Enums.WheelOfFortuneRewardIds)m_eRewardID, ref fScale, m_iWeeklyWinIconID, CUser.Instance.Gender, m_iWeeklyWinProductGroup);

                if (m_eRewardID != null && m_eRewardID == Enums.WheelOfFortuneRewardIds.WEEKLY_WIN || m_eRewardID == Enums.WheelOfFortuneRewardIds.DUPLICATOR_CREDIT)
                {
                    // In this branch the texture's own scale is multiplied by the larger GUI scale
                    // factor.
                    fScale *= Math.Max(GUI.ScaleX, GUI.ScaleY);
                }
                else
                {
                    // Other rewards are drawn at half the texture's scale.
                    fScale *= 0.5f; ;
                }

                m_clLblPrize.SetImage(clTexture, new Rectangle(0, 0, (int)(clTexture.Width * fScale), (int)(clTexture.Height * fScale)));
                m_clLblPrize.SetImage(clTexture, null);
                m_clLblPrize.Visible = true;
                m_clLblPrize.FitSizeToContents(0, 0);
            }
            else
            {
                // Without a reward, the panel falls back to the initial info text with no prize
                // label.
                m_clResultText.Text = Translations.GetString("IDS_WHEEL_OF_FORTUNE_SCREEN_INFO");
                m_clLblPrize.Visible = false;
            }

            // The label is refreshed because the attempt count may have changed. This code only
            // disables the button; GetStopPointCB is where it is re-enabled.
            m_clBtSpinWheel.Text = GetButtonText();
            if (!m_bSpinWheelPossible)
            {
                m_clBtSpinWheel.Enabled = false;
            }
        }

        /// <summary>
        /// Per-frame update: it advances the wheel animation, updates the stopper texture from the
        /// wheel's angle, and runs the one-second weekly-prize countdown.
        /// </summary>
        public override void Update(float fElapsedTime)
        {
            base.Update(fElapsedTime);

            Color clLight = Color.White;
            // The animation writes the new rotation into the wheel transform. The light colour is
            // passed by reference but not used afterwards.
            m_clWheelAnim.Update(m_clTransformWheel.Transform, ref clLight, fElapsedTime);

            // The wheel has twelve sectors of π/6 (30°) each. fRotation is how far the wheel has
            // turned into its current sector.
            float fCurrentRotation = m_clTransformWheel.Transform.Rotation;
            float fRingAngle = MathHelper.Pi / 6;           
            // Truncated division gives the remainder within the sector. For example, at 1.1 rad:
            // 1.1 / 0.5236 truncates to 2, and 1.1 − 1.0472 = 0.0528, which selects the blue ring.
            float fRotation = fCurrentRotation - (float)Math.Truncate((fCurrentRotation / fRingAngle)) * fRingAngle;
            if (fRotation >= 0.0f && fRotation < 0.05f)
            {
                m_clImgStopper.SetTexture(TextureManager.GetTexture(Enums.TileTextureID.WHEEL_OF_FORTUNE_STOP, (int)Enums.WheelOfFortuneIconIds.RED_RING));
            }
            else if (fRotation > 0.05f && fRotation < 0.184f)
            {
                m_clImgStopper.SetTexture(TextureManager.GetTexture(Enums.TileTextureID.WHEEL_OF_FORTUNE_STOP, (int)Enums.WheelOfFortuneIconIds.BLUE_RING));
            }
            else
            {
                m_clImgStopper.SetTexture(TextureManager.GetTexture(Enums.TileTextureID.WHEEL_OF_FORTUNE_STOP, (int)Enums.WheelOfFortuneIconIds.FULL_RING));
            }

            // Once at least one second has built up, the end time drops by one and the timer
            // restarts at 0. Any fraction above one second is dropped.
            m_fWeeklyWinUpdateTimer += fElapsedTime;
            if (m_fWeeklyWinUpdateTimer >= 1.0f)
            {
                // The counter keeps decrementing even when no weekly-win box exists or it is
                // hidden. Only the display and refetch depend on the box.
                --m_iWeeklyWinEndTime;
                m_fWeeklyWinUpdateTimer = 0;

                if (m_clLytWeeklyWin != null && m_clLytWeeklyWin.Visible == true)
                {
                    UpdateWeeklyWinEndTimeTextbox();

                    // When the countdown reaches zero, the box is hidden while fresh data is
                    // fetched on a background task. The rebuild and re-show are posted back to the
                    // Android UI thread.
                    if (m_iWeeklyWinEndTime == 0)
                    {
                        m_clLytWeeklyWin.Visible = false;

                        // UpdateDataFromServer blocks on its server call, so it runs here off the
                        // frame loop. Only the control updates are marshalled to the UI thread.
                        Task.Factory.StartNew(() =>
                        {
                            UpdateDataFromServer();

                            ((Activity)Game.Activity).RunOnUiThread(() =>
                            {
                                UpdateWeeklyWin();

                                UpdateWeeklyWinAlreadyWonImageAlignment();

                                m_clLytWeeklyWin.Visible = true;
                            });
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Handles both the spin button and the skip button, which share this handler.
        /// </summary>
        private void OnButtonClick(Button clSender)
        {
            // The spin branch requires both the clicked button and m_bSpinWheelPossible. An
            // enabled button therefore does nothing once spins are no longer possible.
            if (m_clBtSpinWheel == clSender && m_bSpinWheelPossible)
            {
                // The spin button stays hidden until AnimFinished shows it again.
                m_clBtSpinWheel.Visible = false;

                // Phase one is a free-running spin of 20 units, twice WHEEL_BRAKE_TIME, from angle
                // 0 to 20 full turns. That is one turn per unit, while the stop point is
                // requested.
                m_clWheelAnim.SetTiming(WHEEL_BRAKE_TIME * 2, 0.0f);
                m_clWheelAnim.SetOriginChannel(m_clTransformWheel.Origin, m_clTransformWheel.Origin, TrackedAnimation.EInterpolation.LINEAR);
                m_clWheelAnim.SetTranslationChannel(m_clTransformWheel.Position, m_clTransformWheel.Position, TrackedAnimation.EInterpolation.LINEAR);
                // Origin and position keep constant values, so only rotation changes. The rotation
                // restarts from 0 on each spin.
                m_clWheelAnim.SetRotationChannel(0.0f, 20 * CIRCLE, TrackedAnimation.EInterpolation.LINEAR);

                Color clLight = Color.White;
                m_clWheelAnim.Start(m_clTransformWheel.Transform, ref clLight);

                // A price of 0 means this was the free try, so the shared free-try flag is
                // cleared.
                if (m_iPrice == 0)
                {
                    OverviewData.FreeWheelOfFortuneTry = false;
                }

                // Constructing the request with GetStopPointCB as its callback starts the
                // stop-point call. The result is handled only in that callback.
                ServerCall.WheelOfFortuneInterface.get_stop_point clGetStopPointEvent = new ServerCall.WheelOfFortuneInterface.get_stop_point(GetStopPointCB);
            }
            else if (m_clBtShowResult == clSender)
            {
                // Jumping the animation time to WHEEL_BRAKE_TIME ends the braking phase at once,
                // because the skip button is visible only during that 10-unit phase.
                m_clWheelAnim.Time = WHEEL_BRAKE_TIME;
                m_clBtShowResult.Visible = false;
            }
        }

        /// <summary>
        /// Receives the stop point. On success, it stores the reward and swaps the linear spin for
        /// a braking spin onto the reward's sector, logs an analytics event and sends the add
        /// request. On error, it shows a message box and the linear spin runs out.
        /// </summary>
        void GetStopPointCB(ServerCall.WheelOfFortuneInterface.get_stop_point cl)
        {
            // On either error, m_eRewardID keeps its previous value, so the refresh at animation
            // end shows the last reward or the info text.
            if (cl.ConnectionTimeOut)
            {
                StateManager.DisplayConnectionTimeoutMsgBox(false);
            }
            else if (cl.CallFailed)
            {
                StateManager.DisplayServerCallErrorMsgBox(false);
            }
            else
            {
                // Reward id and amount are stored for Update(), which turns them into text and an
                // icon after the animation finishes.
                m_iAmount = cl.amount;
                m_eRewardID = (Enums.WheelOfFortuneRewardIds)cl.reward_id;

                // Phase two lasts WHEEL_BRAKE_TIME with SQUARE_INV interpolation, starting from
                // the current angle so the wheel does not jump.
                m_clWheelAnim.SetTiming(WHEEL_BRAKE_TIME, 0.0f);
                m_clWheelAnim.SetOriginChannel(m_clTransformWheel.Origin, m_clTransformWheel.Origin, TrackedAnimation.EInterpolation.SQUARE_INV);
                m_clWheelAnim.SetTranslationChannel(m_clTransformWheel.Position, m_clTransformWheel.Position, TrackedAnimation.EInterpolation.SQUARE_INV);
                float fCurrentRotation = m_clTransformWheel.Transform.Rotation;
                // The distance to the next whole turn. For example, at 40.0 rad: 40 / 6.2832 + 1 =
                // 7.37, which truncates to 7, and 7 × 6.2832 − 40 = 3.98. The target angle is then
                // a multiple of 2π plus the reward angle, so the wheel comes to rest at the
                // reward's sector.
                float fRotation = (float)Math.Truncate((fCurrentRotation / CIRCLE + 1)) * CIRCLE - fCurrentRotation;
                // GetRewardAngle adds three more full turns, so the braking phase covers at least
                // three and a fraction turns before stopping.
                m_clWheelAnim.SetRotationChannel(fCurrentRotation, fCurrentRotation + fRotation + GetRewardAngle((Enums.WheelOfFortuneRewardIds)m_eRewardID, 3), TrackedAnimation.EInterpolation.SQUARE_INV);

                Color clLight = Color.White;
                m_clWheelAnim.Start(m_clTransformWheel.Transform, ref clLight);

                // The skip button appears only now, so its fixed jump to WHEEL_BRAKE_TIME always
                // applies to the braking phase.
                m_clBtShowResult.Visible = true;

                // Free tries and paid spins are logged under different analytics categories. The
                // paid event carries the price.
                if (m_iPrice == 0)
                {
                    RenvarioManager.CustomEvent("Android", "Village", "Oracle", "TurnedWheelOfFortune", "");
                }
                else
                {
                    RenvarioManager.CustomEvent("Android", "Monetization", "Village", "TurnedWheelOfFortune", m_iPrice.ToString());
                }

                // The add request reports the spin. AddCB stores the attempt count it returns.
                ServerCall.WheelOfFortuneInterface.add clAddEvent = new ServerCall.WheelOfFortuneInterface.add(AddCB);
            }

            // The button is re-enabled on both success and error. It stays invisible until
            // AnimFinished, and Update() then disables it again if spins are no longer possible.
            m_clBtSpinWheel.Enabled = true;
        }

        /// <summary>
        /// Stores the server's new attempt count. On a timeout or failure, it shows a message box
        /// and leaves the count unchanged.
        /// </summary>
        void AddCB(ServerCall.WheelOfFortuneInterface.add cl)
        {
            if (cl.ConnectionTimeOut)
            {
                StateManager.DisplayConnectionTimeoutMsgBox(false);
                return;
            }
            else if (cl.CallFailed)
            {
                StateManager.DisplayServerCallErrorMsgBox(false);
                return;
            }

            // The attempt count changes the label from GetButtonText. Update() also reloads it
            // from must_pay when the animation ends.
            m_iNumAttempts = cl.number_of_attempts;
        }

        /// <summary>
        /// Fires at the end of the wheel animation. It restores the spin button, hides the skip
        /// button and refreshes the panel through Update().
        /// </summary>
        private void AnimFinished(TrackedAnimation clSender)
        {
            if (m_clWheelAnim == clSender)
            {
                m_clBtSpinWheel.Visible = true;
                m_clBtShowResult.Visible = false;

                // Update() reloads data and shows the reward stored by GetStopPointCB.
                Update();
            }
        }

        /// <summary>
        /// Converts a reward into an absolute wheel angle with iFullCircleCount extra turns. Each
        /// enum value addresses one of twelve π/6 sectors, and the angle points at the middle of
        /// the sector ending at value × 30°.
        /// </summary>
        private float GetRewardAngle(Enums.WheelOfFortuneRewardIds eReward, int iFullCircleCount)
        {
            float fAngle = 0.0f;
            float fRingAngle = MathHelper.Pi / 6;
            
            // Some rewards share another reward's sector. Only one remap applies, so GOLD_ACCOUNT
            // lands on GOLD's sector and not on PLUS's.
            if (eReward == Enums.WheelOfFortuneRewardIds.GOLD_ACCOUNT)
            {
                eReward = Enums.WheelOfFortuneRewardIds.GOLD;
            }
            else if (eReward == Enums.WheelOfFortuneRewardIds.GOLD)
            {
                eReward = Enums.WheelOfFortuneRewardIds.PLUS;
            }
            else if (eReward == Enums.WheelOfFortuneRewardIds.WEEKLY_WIN || eReward == Enums.WheelOfFortuneRewardIds.DUPLICATOR_CREDIT)
            {
                eReward = Enums.WheelOfFortuneRewardIds.CLUB;
            }

            // Sector index × π/6 minus half a sector, plus the full turns. For example, an enum
            // value of 2 with 3 turns gives 1.0472 − 0.2618 + 18.8496 = 19.635 rad.
            fAngle = ((int)eReward * fRingAngle) - fRingAngle / 2.0f + iFullCircleCount * CIRCLE;

            return fAngle;
        }

        /// <summary>
        /// Builds the weekly-prize caption from m_iWeeklyWinProductGroup, m_iWeeklyWinIconID and
        /// m_fWeeklyWinAmount. It tries translation keys in order and falls back to IDS_UNKNOWN
        /// when none exists.
        /// </summary>
        private String GetWeeklyWinPrizeText(int iWeeklyWinIconID, float fWeeklyWinAmount)
        {
            String strIdToLookFor;
            // For this group, only the keyed advertise string is tried. It is formatted with the
            // amount truncated to an integer.
            if (m_iWeeklyWinProductGroup == (int)Enums.ProductGroups.BASIS_ENERGY)
            {
                strIdToLookFor = "IDS_WHEEL_OF_FORTUNE_ADVERTISE_8_" + m_iWeeklyWinIconID;
                if (Translations.DoesStringExist(strIdToLookFor))
                {
                    return String.Format(Translations.GetString(strIdToLookFor), (int)m_fWeeklyWinAmount);
                }
                else
                {
                    return Translations.GetString("IDS_UNKNOWN");
                }
            }
            else if (m_iWeeklyWinProductGroup == (int)Enums.ProductGroups.CLOTHING)
            {
                // Clothing first tries a dress string formatted with the amount, then an advertise
                // string without the amount, then IDS_UNKNOWN.
                strIdToLookFor = "IDS_DRESS_" + m_iWeeklyWinIconID;
                if (Translations.DoesStringExist(strIdToLookFor))
                {
                    return String.Format(Translations.GetString(strIdToLookFor), (int)m_fWeeklyWinAmount);
                }
                else
                {
                    strIdToLookFor = "IDS_WHEEL_OF_FORTUNE_ADVERTISE_" + m_iWeeklyWinIconID;
                    if (Translations.DoesStringExist(strIdToLookFor))
                    {
                        return Translations.GetString(strIdToLookFor);
                    }
                    else
                    {
                        return Translations.GetString("IDS_UNKNOWN");
                    }
                }
            }
            else
            {
                // A few specific icon ids map to fixed keys. Only 14 and 15 insert the amount. Any
                // other id tries the advertise key, then the item key, then IDS_UNKNOWN.
                if (m_iWeeklyWinIconID == 14)
                {
                    return String.Format(Translations.GetString("IDS_SHARE_EXPERIENCE_PLUS"), (int)m_fWeeklyWinAmount);
                }
                else if (m_iWeeklyWinIconID == 15)
                {
                    return String.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_ADVERTISE_15"), (int)m_fWeeklyWinAmount);
                }
                else if (m_iWeeklyWinIconID == 115)
                {
                    return String.Format(Translations.GetString("IDS_SPELL_115"));
                }
                else if (m_iWeeklyWinIconID == 9051)
                {
                    return String.Format(Translations.GetString("IDS_MANSION_ITEM_9051"));
                }
                else if (m_iWeeklyWinIconID == 2041)
                {
                    return String.Format(Translations.GetString("IDS_MANSION_ITEM_2041"));
                }
                else if (m_iWeeklyWinIconID == 214)
                {
                    return String.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_ADVERTISE_214"));
                }
                else if (m_iWeeklyWinIconID == 270)
                {
                    return String.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_ADVERTISE_270"));
                }
                else
                {
                    strIdToLookFor = "IDS_WHEEL_OF_FORTUNE_ADVERTISE_" + m_iWeeklyWinIconID;
                    if (Translations.DoesStringExist(strIdToLookFor))
                    {
                        return Translations.GetString(strIdToLookFor);
                    }
                    else
                    {
                        strIdToLookFor = "IDS_ITEM_" + m_iWeeklyWinIconID;
                        if (Translations.DoesStringExist(strIdToLookFor))
                        {
                            return Translations.GetString(strIdToLookFor);
                        }
                        else
                        {
                            return Translations.GetString("IDS_UNKNOWN");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the reward message for a reward id. Count amounts are formatted with "n0", which
        /// gives digit grouping and no decimals, for example 12345 becomes "12,345" in an English
        /// culture. Rewards not listed return an empty string.
        /// </summary>
        private String GetRewardText(Enums.WheelOfFortuneRewardIds eReward, int iAmount)
        {
            // A weekly win in this product group uses its own key built from the icon id, filled
            // with the weekly amount as an integer. This case is handled before the switch.
            if (eReward == Enums.WheelOfFortuneRewardIds.WEEKLY_WIN && m_iWeeklyWinProductGroup == (int)Enums.ProductGroups.BASIS_ENERGY)
            {
                return String.Format(Translations.GetString(String.Format("IDS_WHEEL_OF_FORTUNE_REWARD_14_8_{0}", m_iWeeklyWinIconID)), (int)m_fWeeklyWinAmount);
            }

            // Each case maps to a fixed translation key. Only MANA, RUBIN, FOOD, PREMIUM_FARMI,
            // GOLD and GOLD_ACCOUNT insert an amount.
            switch (eReward)
            {
                case Enums.WheelOfFortuneRewardIds.MANA:
                    {
                        return String.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_1"), iAmount.ToString("n0"));
                    }
                case Enums.WheelOfFortuneRewardIds.RUBIN:
                    {
                        return String.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_2"), iAmount.ToString("n0"));
                    }
                case Enums.WheelOfFortuneRewardIds.DRAGON:
                    {
                        return Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_3");
                    }
                case Enums.WheelOfFortuneRewardIds.CLUB:
                    {
                        return Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_4");
                    }
                case Enums.WheelOfFortuneRewardIds.MAGIC_LAB:
                    {
                        return Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_5");
                    }
                case Enums.WheelOfFortuneRewardIds.FOOD:
                    {
                        return String.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_6"), iAmount.ToString("n0"));
                    }
                case Enums.WheelOfFortuneRewardIds.PLUS:
                    {
                        return String.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_7"));
                    }
                case Enums.WheelOfFortuneRewardIds.PREMIUM_PLANT:
                    {
                        return String.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_8"));
                    }
                case Enums.WheelOfFortuneRewardIds.FRONTGARDEN:
                    {
                        return String.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_9"));
                    }
                case Enums.WheelOfFortuneRewardIds.FAIRY:
                    {
                        return String.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_10"));
                    }
                case Enums.WheelOfFortuneRewardIds.PREMIUM_FARMI:
                    {
                        return String.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_11"), m_iAmount);
                    }
                case Enums.WheelOfFortuneRewardIds.GOLD:
                    {
                        return String.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_12"), iAmount.ToString("n0"));
                    }
                case Enums.WheelOfFortuneRewardIds.NONE:
                    {
                        return Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_13");
                    }
                case Enums.WheelOfFortuneRewardIds.WEEKLY_WIN:
                    {
                        // For other weekly wins, the key is built from the mapped icon id. Ids 14
                        // and 15 are formatted with the weekly amount; others use the key if it
                        // exists or the generic unknown weekly-win text.
                        String strRewardText = "IDS_WHEEL_OF_FORTUNE_REWARD_14_" + m_iWeeklyWinIconID.ToString();
                        if (m_iWeeklyWinIconID == 14 || m_iWeeklyWinIconID == 15)
                        {
                            return String.Format(Translations.GetString(strRewardText), (int)m_fWeeklyWinAmount);
                        }
                        else
                        {
                            if (Translations.DoesStringExist(strRewardText))
                            {
                                return Translations.GetString(strRewardText);
                            }
                            else
                            {
                                return Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_14_UNKNOWN");
                            }
                        }
                    }
                case Enums.WheelOfFortuneRewardIds.DUPLICATOR_CREDIT:
                    {
                        return Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_17");
                    }
                case Enums.WheelOfFortuneRewardIds.GOLD_ACCOUNT:
                    {
                        // For GOLD_ACCOUNT, the amount is read as seconds and shown in hours. For
                        // example, 7200 gives TotalHours 2, Hours 2 and the plural hours word.
                        TimeSpan clTimeStamp = TimeSpan.FromSeconds(iAmount);

                        String strTimeSpan = String.Format("{0} {1}", clTimeStamp.TotalHours, clTimeStamp.Hours == 1 ? Translations.GetString("IDS_HOUR") : Translations.GetString("IDS_HOURS"));
                        return String.Format(Translations.GetString("IDS_WHEEL_OF_FORTUNE_REWARD_16"), strTimeSpan);
                    }
                default:
                    {
                        return String.Empty;
                    }
            }
        }

        /// <summary>
        /// Rewrites the countdown as days, hours, minutes and seconds with translated
        /// abbreviations. For example, 93784 seconds shows as "1 d, 02 h, 03 m, 04 s" when the
        /// abbreviations are d, h, m and s.
        /// </summary>
        private void UpdateWeeklyWinEndTimeTextbox()
        {
            // The same seconds value is split by TimeSpan, so hours stay in 0–23 and the days
            // appear separately.
            TimeSpan clTimeStamp = TimeSpan.FromSeconds(m_iWeeklyWinEndTime);
            String strEndTime = String.Format("{0} {1}, {2:D2} {3}, {4:D2} {5}, {6:D2} {7}", clTimeStamp.Days, Translations.GetString("IDS_TIME_DAYS_ABBR"), clTimeStamp.Hours, Translations.GetString("IDS_TIME_HOURS_ABBR"), clTimeStamp.Minutes, Translations.GetString("IDS_TIME_MINUTES_ABBR"), clTimeStamp.Seconds, Translations.GetString("IDS_TIME_SECONDS_ABBR"));
            m_clTbWeeklyWinEndTime.Text = strEndTime;
        }

        /// <summary>
        /// Refreshes the weekly-win box after new server data. It reloads the icon and its scale,
        /// refits the prize text and countdown, and then refits the label, table row, table and
        /// helper in that order.
        /// </summary>
        private void UpdateWeeklyWin()
        {
            float fScale = 1.0f;
            TileTexture clIcon = TextureManager.GetWeeklyWinPrizeIcon(m_iWeeklyWinProductGroup, m_iWeeklyWinIconID, ref fScale, CUser.Instance.Gender);
            // Unlike CreateWeeklyWinLayout, the icon is scaled here by the larger GUI scale factor
            // as well as the texture's own scale.
            fScale *= Math.Max(GUI.ScaleX, GUI.ScaleY);

            m_clImgWeeklyWinPrize.SetTexture(clIcon);
            m_clImgWeeklyWinPrize.Rect = new Rectangle(0, 0, (int)(clIcon.Width * fScale), (int)(clIcon.Height * fScale));


            int iTextWidth = m_clLytWeeklyWinHelper.Width - m_clImgWeeklyWinPrize.Width - (int)(GUI.ScaleX * 0);
            m_clTbWeeklyWinPrize.FitHeightToContents(iTextWidth);
            m_clTbWeeklyWinPrize.FitHeightToContents(m_clTbWeeklyWinPrize.GetMaxRowWidth());
            // The countdown text is rewritten here, so a refresh after the end time reached zero
            // shows the new end time at once.
            UpdateWeeklyWinEndTimeTextbox();

            // Sizes are fitted from the innermost control outward, and then both layouts are
            // recalculated to reposition the children.
            m_clLblWeeklyWinPrize.FitSizeToContents(0, 0);
            m_clLytWeeklyWin.FitRowHeightToContents(1);
            m_clLytWeeklyWin.FitSizeToContents();
            m_clLytWeeklyWin.RecalcLayout();
            m_clLytWeeklyWinHelper.RecalcLayout();
        }

        /// <summary>
        /// Puts the done stamp at the bottom-right of the prize icon. AlignInRect receives an extra
        /// argument of a quarter of the stamp's width. It must run after the icon's rectangle is
        /// final, which is why it follows UpdateWeeklyWin.
        /// </summary>
        private void UpdateWeeklyWinAlreadyWonImageAlignment()
        {
            Rectangle clStampRect = m_clImgWeeklyWinAlreadyWon.Rect;
            Graphic.AlignInRect(ref clStampRect, m_clImgWeeklyWinPrize.Rect, Graphic.EAlignmentV.ALIGN_BOTTOM, Graphic.EAlignmentH.ALIGN_RIGHT, 0, clStampRect.Width / 4);
            m_clImgWeeklyWinAlreadyWon.Rect = clStampRect;
        }

        /// <summary>
        /// Translates the server's icon id into the id used for textures and translation keys. Ids
        /// 106, 107 and 108 become 30106, 30107 and 30108 in any product group. In product group 4,
        /// ids 1 and 4 become 20001 and 20004.
        /// </summary>
        private int MapWeeklyWinIconID(int iProductGroup, int iNewIconID)
        {
            switch (iNewIconID)
            {
                case 106:
                    {
                        return 30106;
                    }
                case 107:
                    {
                        return 30107;
                    }
                case 108:
                    {
                        return 30108;
                    }
                default:
                    {
                        // The group check applies only to ids not matched by the outer switch. A
                        // group-4 id other than 1 or 4 breaks out and is returned unchanged.
                        if (iProductGroup == 4)
                        {
                            switch (iNewIconID)
                            {
                                case 1:
                                    {
                                        return 20001;
                                    }
                                case 4:
                                    {
                                        return 20004;
                                    }
                            }
                        }
                        break;
                    }
            }

            // Every id not matched above, in any product group, is returned as received.
            return iNewIconID;
        }
	}
}
