/*
 * Builds and runs the game's overview screen. A header shows the profile name, level and
 * experience bar, and a footer shows gold, mana, rubies, miragie and the server name. A centred
 * slide selection holds ten buttons. InitPanel builds every control and then sets m_bInitialized.
 * OnCreationFinished fills the header, footer and info box, and may query holiday status to start
 * the welcome flow. Clicking a button either switches to work mode or opens a sub-screen, which is
 * kept in a field until OnClosePanel clears it and refreshes the header, footer and info box.
 * Update refreshes the info box below the selection once per second so that countdown texts keep
 * ticking.
 */
using System;

using Android.Views;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

using ServerCall.UserInterface;
using GameBilling3;
using BF_GUI;
using BF_Graphic;
//using BF_Media;
//using BF_InputHandler;

using GameStates;

namespace VellaVo
{
    /// <summary>
    /// Each sub-screen or message-box field is non-null only while that panel is open.
    /// OnClickButton and OnKeyPress test these fields to avoid opening a second copy, and
    /// OnClosePanel resets them to null.
    /// </summary>
    class OverlayOverviewMode : FullScreenPanel
    {
        #region Constants

        /// <summary>
        /// Scale applied to tile sizes for the logo and all header and footer icons, always
        /// truncated by an int cast. A tile 40 pixels wide becomes (int)(40 * 0.7) = 28.
        /// </summary>
        private const float HEADER_SCALE = 0.7f;
        private const int LEVEL_PROGRESS_WIDTH = 125;
        private const int LEVEL_PROGRESS_HEIGHT = 23;
        /// <summary>
        /// Offsets used when aligning the header and footer layouts. The first layout pass in
        /// CreateHeaderLayout and CreateFooterLayout passes them unscaled. Later re-alignments
        /// multiply them by GUI.ScaleX or GUI.ScaleY and round away from zero, so with ScaleY 1.5
        /// the footer's -13 becomes -19.5, rounded to -20.
        /// </summary>
        private const int HEADER_LAYOUT_OFFSET_X = 10;
        private const int HEADER_LAYOUT_OFFSET_Y = 6;
        private const int FOOTER_LAYOUT_OFFSET_X = 6;
        private const int FOOTER_LAYOUT_OFFSET_Y = -13;

        /// <summary>
        /// Vertical offset of the info box from the screen centre. It is multiplied by GUI.ScaleY
        /// and truncated, not rounded, so a scale of 1.5 gives (int)100.5 = 100.
        /// </summary>
        private const int BUTTON_INFO_OFFSET_Y = 67;

        /// <summary>
        /// Level gates for two buttons, checked both in OnClickButton and in GetButtonDescription.
        /// The check is "Level &lt; limit", so a user at exactly level 25 (or 50 for the lottery)
        /// is admitted.
        /// </summary>
        private const int FORTUNE_TELLER_MIN_USER_LEVEL = 25;
        private const int LOTTERY_MIN_USER_LEVEL = 50;
        #endregion

        #region Member
        private Image m_clImgHeaderBackground;
        private Image m_clImgSmallLogo;
        private LinearLayout m_clLytHeader;
        private TextBox m_clTbProfileName;
        private LabelledControl m_clLblLevel;
        private TextBox m_clTbLevel;
        private LabelledControl m_clLblExperience;
        private ProgressBar m_clPbExperience;
        
        private Image m_clImgFooterBackground;
        private LinearLayout m_clLytFooter;
        private LabelledControl m_clLblGold;
        private TextBox m_clTbGold;
        private LabelledControl m_clLblMana;
        private TextBox m_clTbMana;
        private LabelledControl m_clLblRubies;
        private TextBox m_clTbRubies;
        private LabelledControl m_clLblMiragie;
        private TextBox m_clTbMiragie;

        private OverviewButton m_clBtOpenField;
        private OverviewButton m_clBtOpenTree;
        private OverviewButton m_clBtOpenWheelOfFortune;
        private OverviewButton m_clBtOpenAssistantWork;
        private OverviewButton m_clBtOptions;
        private OverviewButton m_clBtPayment;
        private OverviewButton m_clBtFortuneTeller;
        private OverviewButton m_clBtLottery;
        private OverviewButton m_clButtonCollectMushrooms;
        private OverviewButton m_clBtBuildings;

        private OverviewInfoButton m_clBtOverviewInfo;

        private FirstLoginBonusScreen m_clFirstLoginBonusScreen;
        private OptionsScreen m_clOptionsScreen;
        private PaymentScreen m_clPaymentScreen;
        private AssistantWorkScreen m_clAssistantWorkScreen;
        private WheelOfFortuneScreen m_clWheelOfFortuneScreen;
        private VillageTreeScreen m_clVillageTreeScreen;
        private FortuneTellerScreen m_clFortuneTellerScreen;
        private LotteryScreen m_clLotteryScreen;
        private CollectMushroomsScreen m_clCollectMushroomsScreen;
        private BuildingsScreen m_clBuildingsScreen;
        private SlideSelection m_clSlideSelection;

        private HolidayActiveMsgBox m_clHolidayActiveMsgBox;
        private MessageBox m_clExitAppMsgBox;

        private Image m_clImgBackground;
        /// <summary>
        /// Rectangle passed to Create of every sub-screen and welcome screen opened from here.
        /// </summary>
        private Rectangle m_clRectScreenSize = new Rectangle(10, 10, 460, 300);
        /// <summary>
        /// Set only at the end of InitPanel. Update checks it before running the info timer,
        /// because UpdateSelectedButtonInfo dereferences m_clSlideSelection and m_clBtOverviewInfo,
        /// which exist only after InitPanel.
        /// </summary>
        private bool m_bInitialized = false;

        /// <summary>
        /// Seconds since the info box was last refreshed. It is reset to exactly 0 once it reaches
        /// 1, so any overshoot past one second is discarded.
        /// </summary>
        private float m_fButtonInfoUpdateTimer = 0f;

        #endregion

		public OverlayOverviewMode(ContentManager clContent, Panel clParent) : base(clContent, clParent)
		{
			// Subscribes to a static event, so the handler runs on every resume. OnActivityResume
			// therefore checks the current state itself.
			GameActivity.OnActivityResume += this.OnActivityResume;
		}
        
        #region Init
        /// <summary>
        /// Constructs every control in a fixed order. The header and footer layouts must exist
        /// before UpdateHeader and UpdateFooter run, and the slide selection and info box must
        /// exist before UpdateSelectedButtonInfo runs.
        /// </summary>
        protected override void InitPanel()
		{
            base.InitPanel();

            // Starts fetching overview data before any button description is built, since
            // GetButtonDescription reads OverviewData.
            OverviewData.RetrieveFromServer();

            m_clImgBackground = new Image();
            // The background is cut as a 480x320 tile from its texture and then stretched to the
            // master rectangle.
            m_clImgBackground.SetTexture(TileTexture.CreateTile1(m_clContent.Load<Texture2D>("backgrounds/overview_background"), new Rectangle(0, 0, 480, 320)));
            m_clImgBackground.Rect = m_clMasterTransform.Rect;
            AddControl(m_clImgBackground, /*bOwnedByParent=*/false);

            // Header
            m_clImgHeaderBackground = new Image();
			m_clImgHeaderBackground.SetTexture(TextureManager.GetOverviewHeaderBackground());
            m_clImgHeaderBackground.Rect = new Rectangle(0, 0, m_clMasterTransform.Rect.Width, 59);
			AddControl(m_clImgHeaderBackground, /*bOwnedByParent=*/false);

            // Footer
            m_clImgFooterBackground = new Image();
            // Header and footer share one texture. The footer copy is flipped vertically and
            // placed 59 pixels above the bottom edge, for example at Y = 261 on a 320-high screen.
            m_clImgFooterBackground.SetTexture(TextureManager.GetOverviewHeaderBackground());
			m_clImgFooterBackground.Rect = new Rectangle(0, m_clMasterTransform.Rect.Height - 59, m_clMasterTransform.Rect.Width, 59);
			m_clImgFooterBackground.FlipVertically = true;
			AddControl(m_clImgFooterBackground, /*bOwnedByParent=*/false);
            
			// Small Logo
            m_clImgSmallLogo = new Image();
            TileTexture clTile = TextureManager.GetMiramagiaSmallLogo(Translations.ActiveLanguage);
			m_clImgSmallLogo.SetTexture(clTile);
            // The logo keeps its aspect ratio by scaling both sides of the tile's first rect by
            // HEADER_SCALE.
            m_clImgSmallLogo.Rect = new Rectangle(HEADER_LAYOUT_OFFSET_X, 12, (int)(clTile.m_sRects[0].Width * HEADER_SCALE), (int)(HEADER_SCALE * clTile.m_sRects[0].Height));
			AddControl(m_clImgSmallLogo, /*bOwnedByParent=*/false);

			// Header Layout
            m_clLytHeader = CreateHeaderLayout();
            AddControl(m_clLytHeader, /*bOwnedByParent=*/false);

            // Footer Layout
            m_clLytFooter = CreateFooterLayout();
            AddControl(m_clLytFooter, /*bOwnedByParent=*/false);

            // Button Info Box
            m_clBtOverviewInfo = new OverviewInfoButton();
            m_clBtOverviewInfo.Init();
            m_clBtOverviewInfo.OnClick += this.OnClickButton;
            AddControl(m_clBtOverviewInfo, false);

			// All ten buttons are 128x128 with uniform scaling. They share OnClickButton, which
			// tells them apart by reference comparison.
			m_clBtOpenTree = new OverviewButton(Enums.Buttons.OVERVIEW_TREE);
			m_clBtOpenTree.Rect = new Rectangle(0, 0, 128, 128);
			m_clBtOpenTree.OnClick += this.OnClickButton;
            m_clBtOpenTree.ForceUniformScale = true;

            m_clBtOpenField = new OverviewButton(Enums.Buttons.OVERVIEW_FIELD);
            m_clBtOpenField.Rect = new Rectangle(0, 0, 128, 128);
            m_clBtOpenField.OnClick += this.OnClickButton;
            m_clBtOpenField.ForceUniformScale = true;

			m_clBtOpenWheelOfFortune = new OverviewButton(Enums.Buttons.OVERVIEW_WHEEL_OF_FORTUNE);
			m_clBtOpenWheelOfFortune.Rect = new Rectangle(0, 0, 128, 128);
			m_clBtOpenWheelOfFortune.OnClick += this.OnClickButton;
            m_clBtOpenWheelOfFortune.ForceUniformScale = true;

            m_clBtOpenAssistantWork = new OverviewButton(Enums.Buttons.OVERVIEW_ASSISTANT_WORK);
            m_clBtOpenAssistantWork.Rect = new Rectangle(0, 0, 128, 128);
            m_clBtOpenAssistantWork.OnClick += this.OnClickButton;
            m_clBtOpenAssistantWork.ForceUniformScale = true;

            m_clBtOptions = new OverviewButton(Enums.Buttons.OVERVIEW_OPTIONS);
            m_clBtOptions.Rect = new Rectangle(0, 0, 128, 128);
            m_clBtOptions.OnClick += this.OnClickButton;
            m_clBtOptions.ForceUniformScale = true;

            m_clBtPayment = new OverviewButton(Enums.Buttons.OVERVIEW_PAYMENT);
            m_clBtPayment.Rect = new Rectangle(0, 0, 128, 128);
            m_clBtPayment.OnClick += this.OnClickButton;
            m_clBtPayment.ForceUniformScale = true;

            m_clBtFortuneTeller = new OverviewButton(Enums.Buttons.OVERVIEW_FORTUNE_TELLER);
            m_clBtFortuneTeller.Rect = new Rectangle(0, 0, 128, 128);
            m_clBtFortuneTeller.OnClick += this.OnClickButton;
            m_clBtFortuneTeller.ForceUniformScale = true;

            m_clBtLottery = new OverviewButton(Enums.Buttons.OVERVIEW_LOTTERY);
            m_clBtLottery.Rect = new Rectangle(0, 0, 128, 128);
            m_clBtLottery.OnClick += this.OnClickButton;
            m_clBtLottery.ForceUniformScale = true;

            m_clButtonCollectMushrooms = new OverviewButton(Enums.Buttons.OVERVIEW_COLLECT_MUSHROOMS);
            m_clButtonCollectMushrooms.Rect = new Rectangle(0, 0, 128, 128);
            m_clButtonCollectMushrooms.OnClick += this.OnClickButton;
            m_clButtonCollectMushrooms.ForceUniformScale = true;

            m_clBtBuildings = new OverviewButton(Enums.Buttons.OVERVIEW_BUILDINGS);
            m_clBtBuildings.Rect = new Rectangle(0, 0, 128, 128);
            m_clBtBuildings.OnClick += this.OnClickButton;
            m_clBtBuildings.ForceUniformScale = true;

            m_clSlideSelection = new SlideSelection();
            Rectangle rect = new Rectangle(0, 0, 440, 320);
            // The rectangle is centred first, then Y and Height are overwritten, so only the
            // horizontal centring survives. The area runs from -64 down to 320, that is, -64 +
            // (320 + 64), extending 64 pixels above the top edge.
            Graphic.AlignInRect(ref rect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED, 0, 0);
            rect.Y = -64;
            rect.Height += 64;

            m_clSlideSelection.Init(rect, 128f, 0.6f, 128.0f, 0.5f, 0);
            // The order of the AddChild calls sets the entry indices read by GetEntryCtrl. Entry
            // 0, selected below, is the field button.
            m_clSlideSelection.AddChild(m_clBtOpenField);
            m_clSlideSelection.AddChild(m_clBtOpenTree);
            m_clSlideSelection.AddChild(m_clBtOpenWheelOfFortune);
            m_clSlideSelection.AddChild(m_clBtFortuneTeller);
            m_clSlideSelection.AddChild(m_clBtLottery);
            m_clSlideSelection.AddChild(m_clBtOpenAssistantWork);
            m_clSlideSelection.AddChild(m_clButtonCollectMushrooms);
            m_clSlideSelection.AddChild(m_clBtBuildings);
            m_clSlideSelection.AddChild(m_clBtPayment);
            m_clSlideSelection.AddChild(m_clBtOptions);
            m_clSlideSelection.OnSelect += this.OnSelect;
            m_clSlideSelection.Entry = 0;
            AddControl(m_clSlideSelection, false);
	
			m_bInitialized = true;
		}

		/// <summary>
		/// Lays out, from left to right: profile name, divider, "Level:" label with value, divider,
		/// experience icon with progress bar. The layout is then aligned to the top-right corner.
		/// Fields are assigned here for later updates.
		/// </summary>
		private LinearLayout CreateHeaderLayout()
		{
            FontID clFontID = new FontID(FontID.EFont.FONT_ARIAL_BLACK_12_BORDER_YELLOW, 1.0f);
            Color clShadowColor = Color.White;

            LinearLayout clLytHeader = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, m_clMasterTransform.Width, 0);

            //Profile Name
            m_clTbProfileName = new TextBox();
            // The profile name is read once here, and UpdateHeader never refreshes it.
            m_clTbProfileName.Init(CUser.Instance.ProfileName, clFontID, Color.Black, Color.Transparent, 2, 2, 0, 2,
                ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
            m_clTbProfileName.DrawShadow = true;
            m_clTbProfileName.ShadowColor = clShadowColor;
            m_clTbProfileName.FitSizeToContents();
            LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(m_clTbProfileName);
            clCell.m_iBorderRight = 1;
            clLytHeader.AddCell(clCell);

            this.AddHeaderDivider(clLytHeader);

            //Level
            m_clTbLevel = new TextBox();
            // The level starts empty. The first UpdateHeader call therefore sees a text
            // difference, fills it in and triggers a relayout.
            m_clTbLevel.Init("", clFontID, Color.Black, Color.Transparent, 2, 2, 0, 2,
                ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
            m_clTbLevel.DrawShadow = true;
            m_clTbLevel.ShadowColor = clShadowColor;
            m_clTbLevel.FitSizeToContents();
            m_clLblLevel = new LabelledControl();
            m_clLblLevel.Init(Translations.GetString("IDS_LEVEL") + ":", clFontID, Color.Black, m_clTbLevel, 3);
            // This is a direct cast, so a label control of another type would throw rather than
            // yield null. The null check covers only a missing label.
            TextBox clTbLvlLabel = (TextBox)m_clLblLevel.LabelControl; // Change shadow color of Label too
            if (clTbLvlLabel != null)
            {
                clTbLvlLabel.DrawShadow = true;
                clTbLvlLabel.ShadowColor = clShadowColor;
            }
            clCell = LinearLayout.CreateDefaultCell(m_clLblLevel);
            clCell.m_iBorderRight = 1;
            clLytHeader.AddCell(clCell);

            this.AddHeaderDivider(clLytHeader);

            //XP
            m_clPbExperience = new ProgressBar();
            // The bar shows experience gained within the current level. With CurLevelXP 1000,
            // NextLevelXP 1500 and XP 1200, it shows 200 of 500. UpdateHeader later applies the
            // same value and span through Value and SetRange.
            m_clPbExperience.Init(clFontID, TextureManager.GetProgressBarBackground(), TextureManager.GetProgressBarForeground(),
                CUser.Instance.XP - (float)CUser.Instance.CurLevelXP, 0f, CUser.Instance.NextLevelXP - (float)CUser.Instance.CurLevelXP);
            m_clPbExperience.Rect = new Rectangle(0, 0, LEVEL_PROGRESS_WIDTH, LEVEL_PROGRESS_HEIGHT);

            TileTexture clXpTile = TextureManager.GetExperienceIcon();
            Rectangle rectIconExp = new Rectangle(0, 0, (int)(clXpTile.m_sRects[0].Width * HEADER_SCALE), (int)(clXpTile.m_sRects[0].Height * HEADER_SCALE));
            m_clLblExperience = new LabelledControl();
            m_clLblExperience.Init(clXpTile, rectIconExp, m_clPbExperience, 5, LabelledControl.ELabelPosition.LEFT);
            clCell = LinearLayout.CreateDefaultCell(m_clLblExperience);
            clLytHeader.AddCell(clCell);

            // The layout is sized and its cells positioned before alignment, so AlignInRect works
            // with the final width. The height is fitted again afterwards.
            clLytHeader.FitSizeToContents();
            clLytHeader.RecalcLayout();

            Rectangle rect = clLytHeader.Rect;
            rect.Y = HEADER_LAYOUT_OFFSET_Y;
            Graphic.AlignInRect(ref rect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_TOP, Graphic.EAlignmentH.ALIGN_RIGHT, HEADER_LAYOUT_OFFSET_Y, -HEADER_LAYOUT_OFFSET_X);
            clLytHeader.Rect = rect;
            clLytHeader.FitHeightToContents();
            return clLytHeader;
		}

        /// <summary>
        /// Lays out the gold, mana, rubies and miragie values, each with its icon, followed by the
        /// server name, with dividers between them. The row is aligned bottom-centre. The currency
        /// text boxes start empty and are filled by UpdateFooter.
        /// </summary>
        private LinearLayout CreateFooterLayout()
        {
            FontID clFontID = new FontID(FontID.EFont.FONT_ARIAL_BLACK_12_BORDER_YELLOW, 1.0f);
            Color clShadowColor = Color.White;

            LinearLayout clLytFooter = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, m_clMasterTransform.Width, 0);

            // Gold
            m_clTbGold = new TextBox();
            m_clTbGold.Init("", clFontID, Color.Black, Color.Transparent, 2, 2, 0, 2,
                ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
            m_clTbGold.DrawShadow = true;
            m_clTbGold.ShadowColor = clShadowColor;
            m_clTbGold.FitSizeToContents();

            TileTexture clGoldTile = TextureManager.GetGoldIcon();
            Rectangle rectIconGold = new Rectangle(0, 0, (int)(clGoldTile.m_sRects[0].Width * HEADER_SCALE), (int)(clGoldTile.m_sRects[0].Height * HEADER_SCALE));
            m_clLblGold = new LabelledControl();
            m_clLblGold.Init(clGoldTile, rectIconGold, m_clTbGold, 5, LabelledControl.ELabelPosition.LEFT);

            LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(m_clLblGold);
            clLytFooter.AddCell(clCell);

            this.AddHeaderDivider(clLytFooter);

            // Mana
            m_clTbMana = new TextBox();
            m_clTbMana.Init("", clFontID, Color.Black, Color.Transparent, 2, 2, 0, 2,
                ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
            m_clTbMana.DrawShadow = true;
            m_clTbMana.ShadowColor = Color.White;
            m_clTbMana.FitSizeToContents();

            TileTexture clManaTile = TextureManager.GetManaIcon();
            Rectangle rectIconMana = new Rectangle(0, 0, (int)(clManaTile.m_sRects[0].Width * HEADER_SCALE), (int)(clManaTile.m_sRects[0].Height * HEADER_SCALE));
            m_clLblMana = new LabelledControl();
            m_clLblMana.Init(clManaTile, rectIconMana, m_clTbMana, 5, LabelledControl.ELabelPosition.LEFT);

            clCell = LinearLayout.CreateDefaultCell(m_clLblMana);
            clLytFooter.AddCell(clCell);

            this.AddHeaderDivider(clLytFooter);

            m_clTbRubies = new TextBox();
            m_clTbRubies.Init("", clFontID, Color.Black, Color.Transparent, 2, 2, 0, 2,
                ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
            m_clTbRubies.DrawShadow = true;
            m_clTbRubies.ShadowColor = clShadowColor;
            m_clTbRubies.FitSizeToContents();

            TileTexture clRubiesTile = TextureManager.GetRubiesIcon();
            Rectangle rectIconRuby = new Rectangle(0, 0, (int)(clRubiesTile.m_sRects[0].Width * HEADER_SCALE), (int)(clRubiesTile.m_sRects[0].Height * HEADER_SCALE));
            m_clLblRubies = new LabelledControl();
            m_clLblRubies.Init(clRubiesTile, rectIconRuby, m_clTbRubies, 5, LabelledControl.ELabelPosition.LEFT);

            clCell = LinearLayout.CreateDefaultCell(m_clLblRubies);
            clLytFooter.AddCell(clCell);

            // Miragie
            this.AddHeaderDivider(clLytFooter);

            m_clTbMiragie = new TextBox();
            m_clTbMiragie.Init("", clFontID, Color.Black, Color.Transparent, 2, 2, 0, 2,
                ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
            m_clTbMiragie.DrawShadow = true;
            m_clTbMiragie.ShadowColor = clShadowColor;
            m_clTbMiragie.FitSizeToContents();

            m_clLblMiragie = new LabelledControl();
            TileTexture clMiragieTile = TextureManager.GetMiragieIcon();
            Rectangle rectIconMiragie = new Rectangle(0, 0, (int)(clRubiesTile.m_sRects[0].Width * HEADER_SCALE), (int)(clRubiesTile.m_sRects[0].Height * HEADER_SCALE));
            m_clLblMiragie.Init(clMiragieTile, rectIconMiragie, m_clTbMiragie, 5, LabelledControl.ELabelPosition.LEFT);

            clCell = LinearLayout.CreateDefaultCell(m_clLblMiragie);
            clLytFooter.AddCell(clCell);

            // Server Name
            this.AddHeaderDivider(clLytFooter);

            TextBox tbServerName = new TextBox();
            // The server name is read once here and never updated.
            tbServerName.Init(ServerCall.RPC.ServerName, clFontID, Color.Black, Color.Transparent, 0, 2, 0, 2,
                ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
            tbServerName.DrawShadow = true;
            tbServerName.ShadowColor = clShadowColor;
            tbServerName.FitSizeToContents();

            clCell = LinearLayout.CreateDefaultCell(tbServerName);
            clLytFooter.AddCell(clCell);

            clLytFooter.FitSizeToContents();
            clLytFooter.RecalcLayout();

            Rectangle rect = clLytFooter.Rect;
            Graphic.AlignInRect(ref rect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_BOTTOM, Graphic.EAlignmentH.ALIGN_CENTERED, FOOTER_LAYOUT_OFFSET_Y, 0);
            clLytFooter.Rect = rect;

            return clLytFooter;
        }
        
        /// <summary>
        /// Used for both the header and the footer. It adds a 2x18 divider image with an 8-pixel
        /// border on each side; IgnoreScaleX is set on it.
        /// </summary>
        private void AddHeaderDivider(LinearLayout clLytHeader)
        {
            Image clDivider = new Image();
            clDivider.SetTexture(TextureManager.GetOverviewHeaderDivider());
            clDivider.Rect = new Rectangle(0, 0, 2, 18);
            clDivider.IgnoreScaleX = true;
            LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(clDivider);
            clCell.m_iBorderLeft = 8;
            clCell.m_iBorderRight = 8;
            clLytHeader.AddCell(clCell);
        }
        #endregion

        #region Updates

        /// <summary>
        /// Re-reads level and experience from CUser.Instance. The experience bar is updated on
        /// every call. The layout is re-fitted and re-aligned only when the level text changed,
        /// because only that can change the row's width.
        /// </summary>
        public void UpdateHeader()
        {
            bool bRefreshLayout = false;

            //Experience
            m_clPbExperience.Value = CUser.Instance.XP - (float)CUser.Instance.CurLevelXP;

            string sStr = CUser.Instance.Level.ToString();
			if (sStr.CompareTo(m_clTbLevel.Text) != 0)
			{
				m_clTbLevel.SetTextAndFitSizeToContents(sStr);
                m_clLblLevel.FitSizeToContents(0, 0);
                bRefreshLayout = true;
			}
            
            // The range is recomputed on every call, so after a level-up the bar's span matches
            // the new level's experience gap.
            m_clPbExperience.SetRange(0, CUser.Instance.NextLevelXP - CUser.Instance.CurLevelXP);
            m_clPbExperience.Value = CUser.Instance.XP - (float)CUser.Instance.CurLevelXP;
            m_clLblExperience.FitSizeToContents(0, 0);

            // Re-alignment here uses scaled, rounded offsets, unlike the first pass in
            // CreateHeaderLayout. RecalcLayout runs after the new rect is set, so cells are placed
            // within the aligned rect.
            if (bRefreshLayout)
            {
				m_clLytHeader.FitSizeToContents();
				Rectangle clTmpRect = m_clLytHeader.Rect;
				clTmpRect.Y = HEADER_LAYOUT_OFFSET_Y;
				Graphic.AlignInRect(ref clTmpRect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_TOP, Graphic.EAlignmentH.ALIGN_RIGHT, (int)Math.Round(GUI.ScaleY * HEADER_LAYOUT_OFFSET_Y, MidpointRounding.AwayFromZero), -(int)Math.Round(GUI.ScaleX * HEADER_LAYOUT_OFFSET_X, MidpointRounding.AwayFromZero));
				m_clLytHeader.Rect = clTmpRect;
				m_clLytHeader.RecalcLayout();
				m_clLblExperience.FitSizeToContents(0, 0);
			}
		}

        /// <summary>
        /// Formats each currency with "n0": group separators of the current culture and no
        /// decimals, for example 1234567 as "1,234,567" under an English culture. Only changed
        /// values resize their label and set the relayout flag.
        /// </summary>
        public void UpdateFooter()
        {
            bool bRefreshLayout = false;

            //Gold
            string clOverlayText = CUser.Instance.Gold.ToString("n0");
			if (clOverlayText.CompareTo(m_clTbGold.Text) != 0)
			{
				m_clTbGold.SetTextAndFitSizeToContents(clOverlayText);
                m_clLblGold.FitSizeToContents(0, 0);
				bRefreshLayout = true;
			}

            //Mana
            clOverlayText = CUser.Instance.Mana.ToString("n0");
			if (clOverlayText.CompareTo(m_clTbMana.Text) != 0)
			{
				m_clTbMana.SetTextAndFitSizeToContents(clOverlayText);
                m_clLblMana.FitSizeToContents(0,0);
				bRefreshLayout = true;
			}

            //Rubies
            clOverlayText = CUser.Instance.Rubies.ToString("n0");
            if (clOverlayText.CompareTo(m_clTbRubies.Text) != 0)
			{
				m_clTbRubies.SetTextAndFitSizeToContents(clOverlayText);
                m_clLblRubies.FitSizeToContents(0,0);
				bRefreshLayout = true;
			}

            //Miragie
            clOverlayText = CUser.Instance.Miragie.ToString("n0");
            if (clOverlayText.CompareTo(m_clTbMiragie.Text) != 0)
            {
                m_clTbMiragie.SetTextAndFitSizeToContents(clOverlayText);
                m_clLblMiragie.FitSizeToContents(0, 0);
                bRefreshLayout = true;
            }

            if (bRefreshLayout)
            {
				// Unlike the header, the footer recalculates its cells before alignment, and
				// re-centres using the scaled vertical offset.
				m_clLytFooter.FitSizeToContents();
				m_clLytFooter.RecalcLayout();
				Rectangle clTmpRect = m_clLytFooter.Rect;
				Graphic.AlignInRect(ref clTmpRect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_BOTTOM, Graphic.EAlignmentH.ALIGN_CENTERED, (int)Math.Round(GUI.ScaleY * FOOTER_LAYOUT_OFFSET_Y, MidpointRounding.AwayFromZero), 0);
				m_clLytFooter.Rect = clTmpRect;
			}
        }
        #endregion

        #region Click Events


        /// <summary>
        /// Dispatches on the sender's identity. Most branches create their screen only when its
        /// field is null, so clicking again while that screen is open does nothing until
        /// OnClosePanel clears the field.
        /// </summary>
        private void OnClickButton(Button clSender)
		{
            if (clSender == m_clBtOverviewInfo)
            {
                // When the mouse is on the info button and this button is clicked, we handle this as a click on the actual button (the one in the middle of the selection).
                clSender = (OverviewButton)m_clSlideSelection.GetEntryCtrl(m_clSlideSelection.Entry);
            }

            if (m_clBtOpenField == clSender)
            {
                // This is the only button that changes game state instead of opening a panel on
                // top of this one.
                StateManager.GoToState(States.WORK_MODE);
            }
            else if (m_clBtOpenTree == clSender)
            {
                if (m_clVillageTreeScreen == null)
                {
                    m_clVillageTreeScreen = new VillageTreeScreen(StateManager.m_clContent, this);
                    m_clVillageTreeScreen.OnClose += this.OnClosePanel;
                    m_clVillageTreeScreen.Create(m_clRectScreenSize);
                }
            }
            else if (m_clBtOpenAssistantWork == clSender)
            {
                if (m_clAssistantWorkScreen == null)
                {
                    m_clAssistantWorkScreen = new AssistantWorkScreen(StateManager.m_clContent, this);
                    m_clAssistantWorkScreen.OnClose += this.OnClosePanel;
                    m_clAssistantWorkScreen.Create(m_clRectScreenSize);
                }
            }
            else if (m_clBtOpenWheelOfFortune == clSender)
            {
                if (m_clWheelOfFortuneScreen == null)
                {
                    m_clWheelOfFortuneScreen = new WheelOfFortuneScreen(StateManager.m_clContent, this);
                    m_clWheelOfFortuneScreen.OnClose += this.OnClosePanel;
                    m_clWheelOfFortuneScreen.Create(m_clRectScreenSize);
                }
            }
            else if (m_clBtOptions == clSender)
            {
                if (m_clOptionsScreen == null)
                {
                    m_clOptionsScreen = new OptionsScreen(StateManager.m_clContent, this);
                    m_clOptionsScreen.OnClose += this.OnClosePanel;
                    m_clOptionsScreen.Create(m_clRectScreenSize);
                }
            }
            else if (m_clBtPayment == clSender)
            {
                if (m_clPaymentScreen == null)
                {
                    m_clPaymentScreen = new PaymentScreen(StateManager.m_clContent, this);
                    m_clPaymentScreen.OnClose += this.OnClosePanel;
                    m_clPaymentScreen.Create(m_clRectScreenSize);
                }
            }
            else if (m_clBtFortuneTeller == clSender)
            {
                // For example, a level 24 user gets the access-denied message and no screen is
                // created.
                if (CUser.Instance.Level < FORTUNE_TELLER_MIN_USER_LEVEL)
                {
                    MessageBox.ShowMsgBox(this, Translations.GetString("IDS_FORTUNE_TELLER_NOT_AVAILABLE"),
                        Translations.GetString("IDS_ACCESS_DENIED"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK);
                }
                else
                {
                    if (m_clFortuneTellerScreen == null)
                    {
                        m_clFortuneTellerScreen = new FortuneTellerScreen(StateManager.m_clContent, this);
                        m_clFortuneTellerScreen.OnClose += this.OnClosePanel;
                        m_clFortuneTellerScreen.Create(m_clRectScreenSize);
                    }
                }
            }
            else if (m_clBtLottery == clSender)
            {
                if (CUser.Instance.Level < LOTTERY_MIN_USER_LEVEL)
                {
                    MessageBox.ShowMsgBox(this, Translations.GetString("IDS_LOTTERY_NOT_AVAILABLE"),
                        Translations.GetString("IDS_ACCESS_DENIED"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK);
                }
                else
                {
                    if (m_clLotteryScreen == null)
                    {
                        m_clLotteryScreen = new LotteryScreen(StateManager.m_clContent, this);
                        m_clLotteryScreen.OnClose += this.OnClosePanel;
                        m_clLotteryScreen.Create(m_clRectScreenSize);
                    }
                }
            }
            else if (m_clButtonCollectMushrooms == clSender)
            {
                if (m_clCollectMushroomsScreen == null)
                {
                    m_clCollectMushroomsScreen = new CollectMushroomsScreen(StateManager.m_clContent, this);
                    m_clCollectMushroomsScreen.OnClose += this.OnClosePanel;
                    m_clCollectMushroomsScreen.Create(m_clRectScreenSize);
                }
            }
            else if (m_clBtBuildings == clSender)
            {
                // Each new screen is routed to OnClosePanel, which refreshes the header, footer
                // and info box when it closes.
                m_clBuildingsScreen = new BuildingsScreen(StateManager.m_clContent, this);
                m_clBuildingsScreen.OnClose += this.OnClosePanel;
                m_clBuildingsScreen.Create(m_clRectScreenSize);
            }
		}

        /// <summary>
        /// Ignores selection events from any other SlideSelection.
        /// </summary>
        private void OnSelect(SlideSelection clSender)
        {
            if (m_clSlideSelection == clSender)
            {
                UpdateSelectedButtonInfo();
            }
        }

        /// <summary>
        /// Fills the info box with the title and description of the centred button. It then fits
        /// the box to its new text and centres it on the screen, shifted down by
        /// BUTTON_INFO_OFFSET_Y scaled by GUI.ScaleY. It is called on selection, once per second
        /// from Update, after any panel closes, on creation and on resume.
        /// </summary>
        private void UpdateSelectedButtonInfo()
        {
            OverviewButton clButton = (OverviewButton)m_clSlideSelection.GetEntryCtrl(m_clSlideSelection.Entry);
            Enums.Buttons eButton = clButton.Type;
            m_clBtOverviewInfo.Set(GetButtonTitle(eButton), GetButtonDescription(eButton));
            m_clBtOverviewInfo.FitSizeToContents();
            Rectangle rect = m_clBtOverviewInfo.Rect;
            Graphic.AlignInRect(ref rect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED, (int)(BUTTON_INFO_OFFSET_Y * GUI.ScaleY), 0);
            m_clBtOverviewInfo.Rect = rect;
        }

        /// <summary>
        /// The welcome screen is not stored and has no close handler, so its closing does not
        /// trigger the refresh in OnClosePanel.
        /// </summary>
        private void CreateWelcomeScreen()
        {
            Translations.UpdateThreadCultureInfo();
			WelcomeScreen clWelcome = new WelcomeScreen(StateManager.m_clContent, this);

            clWelcome.Create(m_clRectScreenSize);
        }

        /// <summary>
        /// Stored so that OnClosePanel can recognise it. Its close opens the welcome screen.
        /// </summary>
        private void CreateFirstLoginBonusScreen()
        {
            Translations.UpdateThreadCultureInfo();
            m_clFirstLoginBonusScreen = new FirstLoginBonusScreen(StateManager.m_clContent, this);
            m_clFirstLoginBonusScreen.OnClose += this.OnClosePanel;
            m_clFirstLoginBonusScreen.Create(m_clRectScreenSize);
        }

        /// <summary>
        /// Fixed localised title per button type. Any unmapped type gets "&lt;Undefined&gt;".
        /// </summary>
        private string GetButtonTitle(Enums.Buttons eButton)
        {
            switch (eButton)
            {
                case Enums.Buttons.OVERVIEW_TREE:
                    return Translations.GetString("IDS_OVERVIEW_BUTTON_TITLE_TREE");
                case Enums.Buttons.OVERVIEW_FIELD:
                    return Translations.GetString("IDS_OVERVIEW_BUTTON_TITLE_FIELD");
                case Enums.Buttons.OVERVIEW_FORTUNE_TELLER:
                    return Translations.GetString("IDS_OVERVIEW_BUTTON_TITLE_FORTUNE_TELLER");
                case Enums.Buttons.OVERVIEW_LOTTERY:
                    return Translations.GetString("IDS_OVERVIEW_BUTTON_TITLE_LOTTERY");
                case Enums.Buttons.OVERVIEW_OPTIONS:
                    return Translations.GetString("IDS_OVERVIEW_BUTTON_TITLE_OPTIONS");
                case Enums.Buttons.OVERVIEW_PAYMENT:
                    return Translations.GetString("IDS_OVERVIEW_BUTTON_TITLE_PAYMENT");
                case Enums.Buttons.OVERVIEW_WHEEL_OF_FORTUNE:
                    return Translations.GetString("IDS_OVERVIEW_BUTTON_TITLE_WHEEL_OF_FORTUNE");
                case Enums.Buttons.OVERVIEW_ASSISTANT_WORK:
                    return Translations.GetString("IDS_OVERVIEW_BUTTON_TITLE_ASSISTANT_WORK");
                case Enums.Buttons.OVERVIEW_COLLECT_MUSHROOMS:
                    return Translations.GetString("IDS_COLLECT_MUSHROOMS");
                case Enums.Buttons.OVERVIEW_BUILDINGS:
                    return Translations.GetString("IDS_OVERVIEW_BUTTON_TITLE_BUILDINGS");
            }

            return "<Undefined>";
        }

        /// <summary>
        /// Builds a status line from live data, so its text can change between the once-per-second
        /// refreshes.
        /// </summary>
        private string GetButtonDescription(Enums.Buttons eButton)
        {
            switch (eButton)
            {
                case Enums.Buttons.OVERVIEW_TREE:
                    // Three outcomes: a countdown while waiting, "possible" when the flag is set,
                    // and "not possible" when the timer is 0 or below and the flag is clear.
                    if (OverviewData.TimeUntilNextWaterTreePossible > 0 && !OverviewData.WaterTreePossible)
                    {
                        // Hours is the hour component (0 to 23), so whole days are not shown. For
                        // example, 3725 seconds formats as "01", "02", "05".
                        TimeSpan timeTilNextWatering = TimeSpan.FromSeconds(OverviewData.TimeUntilNextWaterTreePossible);
                        return string.Format(Translations.GetString("IDS_NEXT_WATER_TREE_POSSIBLE_TIME"),
                            timeTilNextWatering.Hours.ToString("D2"),
                            timeTilNextWatering.Minutes.ToString("D2"),
                            timeTilNextWatering.Seconds.ToString("D2"));
                    }
                    else if (OverviewData.WaterTreePossible)
                    {
                        return Translations.GetString("IDS_WATER_TREE_POSSIBLE");
                    }
                    else
                    {
                        return Translations.GetString("IDS_WATER_TREE_NOT_POSSIBLE");
                    }
                    
                case Enums.Buttons.OVERVIEW_FIELD:
                    // Work is reported as available when there is at least one empty tile or at
                    // least one ripe plant.
                    if (Garden.Instance.GetNumberOfEmptyTiles() > 0 || Garden.Instance.GetNumberOfRipePlants() > 0)
                    {
                        return Translations.GetString("IDS_FIELD_WORK_AVAILABLE");
                    }
                    else
                    {
                        return Translations.GetString("IDS_OVERVIEW_BUTTON_DESCRIPTION_FIELD");
                    }
                case Enums.Buttons.OVERVIEW_FORTUNE_TELLER:

                    // Uses the same limit as OnClickButton, so the description names the level
                    // that the click check enforces.
                    if (CUser.Instance.Level < FORTUNE_TELLER_MIN_USER_LEVEL)
                    {
                        return string.Format(Translations.GetString("IDS_LEVEL_X_REQUIRED"), FORTUNE_TELLER_MIN_USER_LEVEL);
                    }
                    else
                    {
                        if (OverviewData.FreeFortuneTellerTry)
                        {
                            return Translations.GetString("IDS_FREE_FORTUNE_TELLER_TRY_AVAILABLE");
                        }
                        else
                        {
                            return Translations.GetString("IDS_OVERVIEW_BUTTON_DESCRIPTION_FORTUNE_TELLER");
                        }
                    }
    
                case Enums.Buttons.OVERVIEW_LOTTERY:

                    if (CUser.Instance.Level < LOTTERY_MIN_USER_LEVEL)
                    {
                        return string.Format(Translations.GetString("IDS_LEVEL_X_REQUIRED"), LOTTERY_MIN_USER_LEVEL);
                    }
                    else
                    {
                        if (OverviewData.FreeScratchCardAvailable)
                        {
                            return Translations.GetString("IDS_FREE_SCRATCH_CARD_AVAILABLE");
                        }
                        else
                        {
                            return Translations.GetString("IDS_OVERVIEW_BUTTON_DESCRIPTION_LOTTERY");
                        }
                    }
                case Enums.Buttons.OVERVIEW_OPTIONS:
                    return Translations.GetString("IDS_OVERVIEW_BUTTON_DESCRIPTION_OPTIONS");
                case Enums.Buttons.OVERVIEW_PAYMENT:
                    return Translations.GetString("IDS_OVERVIEW_BUTTON_DESCRIPTION_PAYMENT");
                case Enums.Buttons.OVERVIEW_WHEEL_OF_FORTUNE:
                    if (OverviewData.FreeWheelOfFortuneTry)
                    {
                        return Translations.GetString("IDS_FREE_WHEEL_OF_FORTUNE_TRY_AVAILABLE");
                    }
                    else
                    {
                        return Translations.GetString("IDS_OVERVIEW_BUTTON_DESCRIPTION_WHEEL_OF_FORTUNE");
                    }
                case Enums.Buttons.OVERVIEW_ASSISTANT_WORK:
                    // Zero or negative remaining time shows the generic description. Otherwise the
                    // remaining time is shown as hours, minutes and seconds.
                    if (OverviewData.AssistantWorkDurationLeft <= 0)
                    {
                        return Translations.GetString("IDS_OVERVIEW_BUTTON_DESCRIPTION_ASSISTANT_WORK");
                    }
                    else
                    {
                        TimeSpan timeLeft = TimeSpan.FromSeconds(OverviewData.AssistantWorkDurationLeft);
                        return string.Format(Translations.GetString("IDS_REMAINING_ASSISTANT_WORK_TIME"),
                        timeLeft.Hours.ToString("D2"),
                        timeLeft.Minutes.ToString("D2"),
                        timeLeft.Seconds.ToString("D2"));
                    }
                case Enums.Buttons.OVERVIEW_COLLECT_MUSHROOMS:
                    // Cases are checked in order. Free collection with both counts positive comes
                    // first, then both counts positive, then nothing available, then the daily cap
                    // reached. For example, available 3 with collectable 0 gives the max-collected
                    // text. Negative counts match no branch and reach "<Undefined>".
                    bool isFreeCollect = OverviewData.HarvestMushroomsForFree;
                    int available = OverviewData.AvailableMushrooms;
                    int collectable = OverviewData.CollectableMushroomsToday;
                    if (isFreeCollect && available > 0 && collectable > 0)
                    {
                        return Translations.GetString("IDS_COLLECT_MUSHROOMS_FOR_FREE");
                    }
                    else if (available > 0 && collectable > 0)
                    {
                        return Translations.GetString("IDS_COLLECT_MUSHROOMS_AT_LEAST_ONE");
                    }
                    else if (available == 0)
                    {
                        return Translations.GetString("IDS_COLLECT_MUSHROOMS_NO_ONE");
                    }
                    else if (collectable == 0)
                    {
                        return Translations.GetString("IDS_COLLECT_MUSHROOMS_MAX_COLLECTED");
                    }
                    break;
                case Enums.Buttons.OVERVIEW_BUILDINGS:
                    return Translations.GetString("IDS_OVERVIEW_BUTTON_DESCRIPTION_BUILDINGS");
            }
            return "<Undefined>";
        }


        #endregion
        #region Callback
		/// <summary>
		/// Clears the field of whichever panel closed, so it can be opened again. Three senders
		/// trigger follow-ups: the exit box quits on Yes, the first-login bonus opens the welcome
		/// screen, and the holiday box runs InitOverview. Every call, matched or not, ends by
		/// refreshing the header, footer and info box.
		/// </summary>
		public void OnClosePanel(BF_GUI.ControlPanel clSender, BF_GUI.ControlPanel.ECloseCode eCloseCode)
		{
            if (m_clOptionsScreen == clSender)
            {
                m_clOptionsScreen = null;
            }
            else if (m_clPaymentScreen == clSender)
            {
                m_clPaymentScreen = null;
            }
            else if (m_clAssistantWorkScreen == clSender)
            {
                m_clAssistantWorkScreen = null;
            }
            else if (m_clWheelOfFortuneScreen == clSender)
            {
                m_clWheelOfFortuneScreen = null;
            }
            else if (m_clFortuneTellerScreen == clSender)
            {
                m_clFortuneTellerScreen = null;
            }
            else if (m_clVillageTreeScreen == clSender)
            {
                m_clVillageTreeScreen = null;
            }
            else if (m_clLotteryScreen == clSender)
            {
                m_clLotteryScreen = null;
            }
            else if (m_clExitAppMsgBox == clSender)
            {
                m_clExitAppMsgBox = null;
                // Any close code other than Yes, such as No, just dismisses the box.
                if (eCloseCode == ControlPanel.ECloseCode.CLOSE_CODE_YES)
                {
                    MiramagiaGame.Instance.ExitApp();
                }
            }
            else if (m_clCollectMushroomsScreen == clSender)
            {
                m_clCollectMushroomsScreen = null;
            }
            else if (m_clFirstLoginBonusScreen == clSender)
            {
                m_clFirstLoginBonusScreen = null;
                CreateWelcomeScreen();
            }
            else if (m_clHolidayActiveMsgBox == clSender)
            {
                m_clHolidayActiveMsgBox = null;
                InitOverview();
            }

            UpdateHeader();
            UpdateFooter();
            UpdateSelectedButtonInfo();
		}
		#endregion
        #region Update
	    /// <summary>
	    /// OverviewData.Update runs on every frame, even before initialisation. The info refresh
	    /// waits for m_bInitialized.
	    /// </summary>
	    public override void Update(float fElapsedTime)
		{
            base.Update(fElapsedTime);
            OverviewData.Update(fElapsedTime);

            if (m_bInitialized)
            {
                m_fButtonInfoUpdateTimer += fElapsedTime;
                if (m_fButtonInfoUpdateTimer >= 1f)
                {
                    UpdateSelectedButtonInfo();
                    m_fButtonInfoUpdateTimer = 0f;
                }
            }
		}

        /// <summary>
        /// Fills the header, info box and footer once the panel exists. It then enables
        /// notification processing with a value of 3f. When the welcome flag is set, it asks the
        /// server for holiday status before starting the first-login or welcome flow.
        /// </summary>
        public override void OnCreationFinished()
        {						
            base.OnCreationFinished();

            UpdateHeader();
            UpdateSelectedButtonInfo();
            UpdateFooter();
            
            NotificationManager.EnableNotificationProcessing(3f);
            
            if (CUser.Instance.DisplayWelcomeScreen)
            {
                // The result flags are read straight after construction, with no further call on
                // the object.
                get_holiday_left clCall = new get_holiday_left();
                bool bDisplayTimeoutMsgBox = true;
                if (!clCall.ConnectionTimeOut && !clCall.CallFailed)
                {
                    // An active holiday shows a message box, and InitOverview then runs from
                    // OnClosePanel when it closes. Otherwise InitOverview runs at once.
                    if (clCall.holiday_active == (int)Enums.HolidayActiveStatus.HOLIDAY_ACTIVE)
                    {
                        m_clHolidayActiveMsgBox = HolidayActiveMsgBox.ShowHolidayActiveMsgBox(this, OnClosePanel);
                    }
                    else
                    {
                        InitOverview();
                    }
                }
                else
                {
                    // A timeout is checked before a general failure, so only one error box is
                    // shown.
                    if (clCall.ConnectionTimeOut)
                    {
                        StateManager.DisplayConnectionTimeoutMsgBox(bDisplayTimeoutMsgBox);
                    }
                    else if (clCall.CallFailed)
                    {
                        StateManager.DisplayServerCallErrorMsgBox(bDisplayTimeoutMsgBox);
                    }
                }
            }
        }
        #endregion
        
        #region Keypress
        /// <summary>
        /// Reacts only to the first key-down of the Back key, ignoring repeats. The null check on
        /// m_clExitAppMsgBox stops a second confirmation box from opening while one is shown.
        /// </summary>
        public override void OnKeyPress(object clSender, View.KeyEventArgs clArgs)
        {
            if (clArgs.Event.Action == KeyEventActions.Down && clArgs.Event.RepeatCount == 0 && clArgs.KeyCode == Keycode.Back)
            {
                if (m_clExitAppMsgBox == null)
                {
                    m_clExitAppMsgBox = MessageBox.ShowMsgBox(this, Translations.GetString("IDS_EXIT_APP_MSG_BOX_TEXT"),
                        Translations.GetString("IDS_EXIT_APP_MSG_BOX_CAPTION"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_YES_NO, OnClosePanel);
                }
            }
        }
        #endregion


        #region Activity
        public void OnActivityResume()
        {
            // Because the handler is subscribed for the lifetime of the activity, it acts only
            // while the overview state is current.
            if (StateManager.CurrentState == States.OVERVIEW_MODE)
            {
                OverviewData.RetrieveFromServer();
                UpdateSelectedButtonInfo();
            }
        }
        #endregion
	
        /// <summary>
        /// Processes pending purchases first. A first mobile login opens the bonus screen, whose
        /// close then opens the welcome screen. Otherwise the welcome screen opens directly if the
        /// user flag asks for it.
        /// </summary>
        private void InitOverview()
        {
            BillingManager.ProcessAllPendingPurchases();

            if (CUser.Instance.IsFirstMobileLogin())
            {
                CreateFirstLoginBonusScreen();
            }
            else if (CUser.Instance.DisplayWelcomeScreen)
            {
                CreateWelcomeScreen();
            }
        }

        /// <summary>
        /// Re-translates the level label only when its text differs from the current translation,
        /// then re-fits and re-aligns the header with scaled offsets. The logo texture is swapped
        /// for the active language on every call.
        /// </summary>
        public override void TranslateControls()
        {
            base.TranslateControls();
            string sTranslatedLvl = Translations.GetString("IDS_LEVEL");
            
            TextBox clTb = (TextBox)m_clLblLevel.LabelControl;
            if (clTb != null && clTb.Text.CompareTo(sTranslatedLvl) != 0)
            {
                clTb.SetTextAndFitSizeToContents(sTranslatedLvl);
                m_clLblLevel.FitSizeToContents(0, 0);
                m_clLytHeader.FitSizeToContents();
                m_clLytHeader.RecalcLayout();
                Rectangle clTmpRect = m_clLytHeader.Rect;
                // Y is preset to the scaled offset before AlignInRect applies its own top
                // alignment.
                clTmpRect.Y = (int)Math.Round(GUI.ScaleY * HEADER_LAYOUT_OFFSET_Y, MidpointRounding.AwayFromZero);
                Graphic.AlignInRect(ref clTmpRect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_TOP, Graphic.EAlignmentH.ALIGN_RIGHT, (int)Math.Round(GUI.ScaleY * HEADER_LAYOUT_OFFSET_Y, MidpointRounding.AwayFromZero), -(int)Math.Round(GUI.ScaleX * HEADER_LAYOUT_OFFSET_X, MidpointRounding.AwayFromZero));
                m_clLytHeader.Rect = clTmpRect;
            }

            // Only the texture is replaced. The logo rect keeps the size computed in InitPanel.
            TileTexture clTile = TextureManager.GetMiramagiaSmallLogo(Translations.ActiveLanguage);
            m_clImgSmallLogo.SetTexture(clTile);
        }
    }
}
