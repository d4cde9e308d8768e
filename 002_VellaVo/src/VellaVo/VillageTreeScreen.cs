/*
 * Builds the village tree screen and keeps it in step with the server. It loads the tree state and
 * shows the tree image, the growth, mana and experience bonuses, who watered last and the time
 * until the next watering, with buttons to water the tree or spend rubies. InitPanel fetches the
 * data first and builds the layouts only if that call succeeds. Update counts the local timers
 * down about once per second and enables watering when the phase countdown runs out. Each button
 * click makes a server call, then reloads the tree data and refreshes the texts and button states.
 */
namespace VellaVo
{
    using System;
    using System.Text;
    using BF_GUI;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;

    using BF_Graphic;
    using GameStates;

    class VillageTreeScreen : MainMenuPanel
    {
        private const int INFO_BORDER_H = 15;
        private const int INFO_IMAGE_TEXT_SPACING = 10;
        private const int BONUS_LABEL_SPACING = 25;
        private const int BUTTONS_BOTTOM_OFFSET = 10;
        private const int BUTTON_SPACING = 5;

        /// <summary>
        /// Ruby price of the use-rubies action: shown on the button label, compared against the
        /// user's rubies in UpdateButton, and sent as the event value after payment.
        /// </summary>
        private const int USE_RUBIES_COSTS = 10;

        private FontID m_sButtonFont;

        // Controls
        private Image m_clImgTree = null;
        private TextBox m_clTbInfoTop = null;
        private LinearLayout m_clLytBonus = null;
        private TextBox m_clTbManaBonus = null;
        private LabelledControl m_clLblManaBonus = null;
        private TextBox m_clTbExperienceBonus = null;
        private LabelledControl m_clLblExperienceBonus = null;
        private TextBox m_clTbInfoBottom = null;
        private ImageTextButton m_clBtUseRubies = null;
        private TextButton m_clBtWaterTree = null;
        private TableLayout m_clLytWaterPowerUp = null;
        private Image m_clImgWaterPowerUp = null;
        private TextBox m_clTbWaterPowerUpRemaining = null;

        // Layouts
        private LinearLayout m_clLytContent = null;
        private LinearLayout m_clLytInfo = null;
        private LinearLayout m_clLytInfoSub = null;
        private LinearLayout m_clLytButtons = null;

        // Bools
        private bool m_bWaterTreePossible = false;

        /// <summary>
        /// Accumulates frame time in seconds until it passes one; Update then ticks the countdowns
        /// and resets it to zero, discarding any remainder.
        /// </summary>
        private float m_fElapsedTime = 0.0f;
        /// <summary>
        /// Seconds left in the current phase, loaded from the server and decremented once per tick;
        /// crossing from zero or above to below zero makes watering possible again.
        /// </summary>
        private int m_iSecondsUntilNext = 0;
        /// <summary>
        /// Remaining seconds of the water power-up; the power-up box is visible only while this is
        /// above zero.
        /// </summary>
        private int m_iWaterPowerUpUntil = 0;

        private string m_strLastWater = "";
        /// <summary>
        /// Local time of the last watering, computed in UpdateDataFromServer from the server's
        /// offset in seconds.
        /// </summary>
        private DateTime m_cDateLastWater;
        private int m_iGrowthBonus = 0;
        private int m_iMaxGrowthBonus = 0;
        private int m_iManaBonus = 0;
        private int m_iMaxManaBonus = 0;
        private int m_iExperienceBonus = 0;
        private int m_iMaxExperienceBonus = 0;

        public VillageTreeScreen(ContentManager clContent, Panel clParent)
            : base(clContent, clParent, Translations.GetString("IDS_VILLAGE_TREE_SCREEN_CAPTION"))
	    {
            m_sTextFont = new FontID((int)Enums.FontTypes.FAT_GAME_FONT, 1.0f);
            m_sButtonFont = new FontID((int)Enums.FontTypes.FAT_BUTTON_FONT, 1.0f);
	    }

        /// <summary>
        /// Per-frame tick: once more than one second has built up, both countdowns drop by one. For
        /// example, with m_iSecondsUntilNext at 0 the next tick makes it -1, which passes the check
        /// below, sets watering possible and enables the button; later ticks keep it negative, so
        /// the check fires only once.
        /// </summary>
        public override void Update(float fElapsedTime)
        {
            base.Update(fElapsedTime);

            bool bUpdateTimeText = false;
            int iColdTimeOld = m_iSecondsUntilNext;

            m_fElapsedTime += fElapsedTime;
            if (m_fElapsedTime > 1.0f)
            {
                m_iWaterPowerUpUntil--;
                // The counter keeps going below zero, so the box stays hidden after the power-up
                // ends.
                m_clLytWaterPowerUp.Visible = (m_iWaterPowerUpUntil > 0);
                UpdateWaterPowerUpText();

                m_iSecondsUntilNext--;
                bUpdateTimeText = true;
                m_fElapsedTime = 0.0f;
            }

            // iColdTimeOld holds the value from before this tick, so the condition is true only on
            // the tick that crosses from 0 to -1; a countdown that arrives from the server already
            // negative never triggers it.
            if (iColdTimeOld >= 0 && m_iSecondsUntilNext < 0)
            {
                m_bWaterTreePossible = true;
                bUpdateTimeText = true;
                UpdateButton();
            }

            // Texts are rebuilt only on a tick or a state change, not every frame.
            if (bUpdateTimeText == true)
            {
                UpdateText();
            }
        }

        /********************************/
        /******    Layout              ******/
        /********************************/

        protected override void InitPanel()
        {
            base.InitPanel();

            // If loading the tree data fails, the screen builds none of its own controls;
            // UpdateDataFromServer has already set the base panel's timeout or failure flag.
            if (!UpdateDataFromServer())
            {
                return;
            }

            // The content column spans the full width with zero height and is added to the base
            // layout with weight 1 and fill on; it must exist before CreateInfoLayout, which reads
            // its width.
            m_clLytContent = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL,
                m_clMasterTransform.Width,
                0);
            LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(m_clLytContent);
            clCell.m_bControlFillCell = true;
            clCell.m_fWeight = 1.0f;
            m_clLytMain.AddCell(clCell);

            m_clLytInfo = CreateInfoLayout();
            LinearLayout.SCell clInfoCell = LinearLayout.CreateDefaultCell(m_clLytInfo);
            clInfoCell.m_iBorderLeft = INFO_BORDER_H;
            clInfoCell.m_iBorderRight = INFO_BORDER_H;
            m_clLytContent.AddCell(clInfoCell);

            // The button row gets weight 1 with fill off and bottom alignment, so it keeps its own
            // size and sits at the bottom of its cell above the bottom border.
            m_clLytButtons = CreateButtonsLayout();
            LinearLayout.SCell clButtonsCell = LinearLayout.CreateDefaultCell(m_clLytButtons);
            clButtonsCell.m_fWeight = 1.0f;
            clButtonsCell.m_iBorderBottom = BUTTONS_BOTTOM_OFFSET;
            clButtonsCell.m_bControlFillCell = false;
            clButtonsCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_BOTTOM;
            m_clLytContent.AddCell(clButtonsCell);

            // Sets the initial enabled states from the loaded data, then lays out the whole screen
            // so the tree image has its final position before the power-up box is placed against
            // it.
            UpdateButton();
            m_clLytMain.RecalcLayout();

            // Water Power Up.
            m_clLytWaterPowerUp = CreateWaterPowerUpLayout();
            m_clLytWaterPowerUp.Visible = (m_iWaterPowerUpUntil > 0);
            // Added to the panel directly rather than to a layout, so its position is set by hand
            // below.
            AddControl(m_clLytWaterPowerUp, false);

            // Centering on the tree image fixes the horizontal position; the vertical position is
            // then replaced with 7 pixels below the tree's bottom edge.
            Rectangle rRect = m_clLytWaterPowerUp.Rect;
            Graphic.AlignInRect(ref rRect, m_clImgTree.Rect, Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED, 0, 0);
            rRect.Y = m_clImgTree.Rect.Bottom + 7;
            m_clLytWaterPowerUp.Rect = rRect;
        }

        /// <summary>
        /// Builds a row with the tree image on the left and, on the right, a column holding the
        /// growth text, the bonus row and the bottom text.
        /// </summary>
        private LinearLayout CreateInfoLayout()
        {
            // Width is the content width minus the left and right cell borders that InitPanel
            // gives this layout.
            LinearLayout clLytMain = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, m_clLytContent.Width - (2 * INFO_BORDER_H), 0);

            m_clLytInfoSub = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, 0, 0);

            TileTexture clTexture = TextureManager.GetOverviewMenuButtonTexture(Enums.Buttons.OVERVIEW_TREE, Button.EVisualStates.VsInactive);
            m_clImgTree = new Image(clTexture, new Rectangle(0, 0, (int)Enums.Misc.TREE_WIDTH, (int)Enums.Misc.TREE_WIDTH));

            // Text
            m_clTbInfoTop = new TextBox();
            // Starts with the raw resource text; UpdateText replaces it with the formatted growth
            // values.
            m_clTbInfoTop.Init(Translations.GetString("IDS_VILLAGE_TREE_SCREEN_INFO"),
                        m_sTextFont,
                        Color.Black,
                        Color.Transparent,
                        0, 0, 0, 10,
                        ETextAlignmentV.ALIGN_CENTERED,
                        ETextAlignmentH.ALIGN_LEFT,
                        true);

            // Bonus
            m_clLytBonus = CreateBonusLayout();

            m_clTbInfoBottom = new TextBox();
            m_clTbInfoBottom.Init("",
                        m_sTextFont,
                        Color.Black,
                        Color.Transparent,
                        0, INFO_IMAGE_TEXT_SPACING, 0, 0,
                        ETextAlignmentV.ALIGN_CENTERED,
                        ETextAlignmentH.ALIGN_LEFT,
                        true);
            // Must come after the bonus layout and the bottom text box exist, since UpdateText
            // writes to all of them and may recalculate the bonus layout.
            UpdateText();
            
                // Both text boxes wrap to the width left beside the tree image and its spacing, so
                // their height follows the final text.
                m_clTbInfoTop.FitHeightToContents(clLytMain.Width - m_clImgTree.Width - INFO_IMAGE_TEXT_SPACING);
                m_clTbInfoBottom.FitHeightToContents(clLytMain.Width - m_clImgTree.Width - INFO_IMAGE_TEXT_SPACING);

            LinearLayout.SCell clTreeCell = LinearLayout.CreateDefaultCell(m_clImgTree);
            clTreeCell.m_iBorderRight = INFO_IMAGE_TEXT_SPACING;
            clTreeCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_TOP;
            clLytMain.AddCell(clTreeCell);

            LinearLayout.SCell clInfoCell = LinearLayout.CreateDefaultCell(m_clTbInfoTop);
            m_clLytInfoSub.AddCell(clInfoCell);
            LinearLayout.SCell clBonusCell = LinearLayout.CreateDefaultCell(m_clLytBonus);
            clBonusCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_LEFT;
            m_clLytInfoSub.AddCell(clBonusCell);
            LinearLayout.SCell clInfoCell2 = LinearLayout.CreateDefaultCell(m_clTbInfoBottom);
            m_clLytInfoSub.AddCell(clInfoCell2);
            m_clLytInfoSub.FitSizeToContents();

            LinearLayout.SCell clTextCell = LinearLayout.CreateDefaultCell(m_clLytInfoSub);
            clLytMain.AddCell(clTextCell);
            // Only the height is fitted, keeping the width set at construction.
            clLytMain.FitHeightToContents();

            return clLytMain;
        }

        /// <summary>
        /// Each bonus is a value / maximum text box with an icon label on its left, and both sit in
        /// one row with a gap before the experience label.
        /// </summary>
        private LinearLayout CreateBonusLayout()
        {
            LinearLayout clLytMain = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);

            m_clTbManaBonus = new TextBox();
            m_clTbManaBonus.Init(string.Format("{0} / {1}", m_iManaBonus, m_iMaxManaBonus),
                        m_sTextFont,
                        Color.Black,
                        Color.Transparent,
                        0, 0, 0, 0,
                        ETextAlignmentV.ALIGN_CENTERED,
                        ETextAlignmentH.ALIGN_LEFT,
                        true);
            m_clTbManaBonus.FitSizeToContents();
            m_clLblManaBonus = new LabelledControl();
            m_clLblManaBonus.Init(TextureManager.GetManaIcon(), null, m_clTbManaBonus, 10, LabelledControl.ELabelPosition.LEFT);

            m_clTbExperienceBonus = new TextBox();
            m_clTbExperienceBonus.Init(string.Format("{0} / {1}", m_iExperienceBonus, m_iMaxExperienceBonus),
                        m_sTextFont,
                        Color.Black,
                        Color.Transparent,
                        0, 0, 0, 0,
                        ETextAlignmentV.ALIGN_CENTERED,
                        ETextAlignmentH.ALIGN_LEFT,
                        true);
            m_clTbExperienceBonus.FitSizeToContents();
            m_clLblExperienceBonus = new LabelledControl();
            m_clLblExperienceBonus.Init(TextureManager.GetExperienceIcon(), null, m_clTbExperienceBonus, 10, LabelledControl.ELabelPosition.LEFT);

            LinearLayout.SCell clManaCell = LinearLayout.CreateDefaultCell(m_clLblManaBonus);
            clLytMain.AddCell(clManaCell);
            LinearLayout.SCell clExpCell = LinearLayout.CreateDefaultCell(m_clLblExperienceBonus);
            clExpCell.m_iBorderLeft = BONUS_LABEL_SPACING;
            clLytMain.AddCell(clExpCell);

            clLytMain.FitHeightToContents();
            return clLytMain;
        }

        /// <summary>
        /// Builds a framed three-row table: the power-up icon, a one-pixel black line and the
        /// remaining-time text, each row as wide as the wider of icon and text plus 10.
        /// </summary>
        private TableLayout CreateWaterPowerUpLayout()
        {
            TableLayout clLytMain = new TableLayout();
            clLytMain.SetTexture(TextureManager.GetLoginDayFrame());
            clLytMain.Color = Color.White;

            m_clImgWaterPowerUp = new Image();
            TileTexture clWaterPowerUpTexture = TextureManager.GetTreeWaterPowerUpIcon();
            m_clImgWaterPowerUp.SetTexture(clWaterPowerUpTexture);
            m_clImgWaterPowerUp.Color = Color.White;
            // The icon is made square, using the width of the texture's first rectangle for both
            // sides.
            m_clImgWaterPowerUp.Rect = new Rectangle(0, 0, clWaterPowerUpTexture.m_sRects[0].Width, clWaterPowerUpTexture.m_sRects[0].Width);

            m_clTbWaterPowerUpRemaining = new TextBox();
            m_clTbWaterPowerUpRemaining.Init("",
                        m_sTextFont,
                        Color.Black,
                        Color.Transparent,
                        0, 2, 0, 4,
                        ETextAlignmentV.ALIGN_CENTERED,
                        ETextAlignmentH.ALIGN_CENTERED,
                        false);
            // The text is filled in before fitting, so the table width comes from the current
            // remaining time.
            UpdateWaterPowerUpText();
            m_clTbWaterPowerUpRemaining.FitSizeToContents();

            Image clLine = new Image();
            clLine.Color = Color.Black;
            // A one-pixel-high line as wide as the text, with IgnoreScaleY turned on.
            clLine.Rect = new Rectangle(0, 0, m_clTbWaterPowerUpRemaining.Width, 1);
            clLine.IgnoreScaleY = true;

            // Example: a 40-pixel icon and a 55-pixel text give rows 65 pixels wide.
            int iMaxWidth = m_clImgWaterPowerUp.Width;
            if (m_clTbWaterPowerUpRemaining.Width > iMaxWidth)
            {
                iMaxWidth = m_clTbWaterPowerUpRemaining.Width;
            }
            iMaxWidth += 10;

            // The icon row adds 8 to the icon height; each cell has weight 1 with fill off, so the
            // controls keep their own size inside the rows.
            clLytMain.AddRow(iMaxWidth, (m_clImgWaterPowerUp.Height + 8), 0, 0, 0, 0);
            LinearLayout.SCell clImageCell = LinearLayout.CreateDefaultCell(m_clImgWaterPowerUp);
            clImageCell.m_bControlFillCell = false;
            clImageCell.m_fWeight = 1.0f;
            clLytMain.AddCell(0, clImageCell);

            clLytMain.AddRow(iMaxWidth, (1), 0, 0, 0, 0);
            LinearLayout.SCell clLineCell = LinearLayout.CreateDefaultCell(clLine);
            clLineCell.m_bControlFillCell = false;
            clLineCell.m_fWeight = 1.0f;
            clLytMain.AddCell(1, clLineCell);

            clLytMain.AddRow(iMaxWidth, m_clTbWaterPowerUpRemaining.Height, 0, 0, 0, 0);
            LinearLayout.SCell clTextCell = LinearLayout.CreateDefaultCell(m_clTbWaterPowerUpRemaining);
            clTextCell.m_bControlFillCell = false;
            clTextCell.m_fWeight = 1.0f;
            clLytMain.AddCell(2, clTextCell);

            clLytMain.FitSizeToContents();
            return clLytMain;
        }

        /// <summary>
        /// Both buttons share OnButtonClick, which tells them apart by reference.
        /// </summary>
        private LinearLayout CreateButtonsLayout()
        {
            // Use rubies button:
            m_clBtUseRubies = new ImageTextButton();
            m_clBtUseRubies.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
            m_clBtUseRubies.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
            m_clBtUseRubies.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));
            // The label shows the price in parentheses, then the translated use text, next to the
            // payment resource icon.
            m_clBtUseRubies.Init(TextureManager.GetResourceIconTexture(Enums.ResourceTypes.PAYMENT), m_sButtonFont,
                string.Format("( {0} ) {1}", USE_RUBIES_COSTS, Translations.GetString("IDS_USE")), 
                Color.White, 0, 1.0f);
            m_clBtUseRubies.OnClick += new Button.OnClickEvent(OnButtonClick);

            // Water tree button.
            m_clBtWaterTree = new TextButton();
            m_clBtWaterTree.Init(Translations.GetString("IDS_WATER_TREE"), m_sButtonFont, Color.White, m_clButtonColor, 20, 10, 20, 10,
                ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
            m_clBtWaterTree.SetTexture(Button.EVisualStates.VsInactive, m_clButtonTextureInactive);
            m_clBtWaterTree.SetTexture(Button.EVisualStates.VsActive, m_clButtonTextureActive);
            m_clBtWaterTree.SetTexture(Button.EVisualStates.VsDisabled, m_clButtonTextureDisabled);
            m_clBtWaterTree.OnClick += new Button.OnClickEvent(OnButtonClick);
            m_clBtWaterTree.FitSizeToContents();

            // The main layout (2 buttons next to each other):
            LinearLayout clMainLay = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);

            LinearLayout.SCell clRubyCell = LinearLayout.CreateDefaultCell(m_clBtUseRubies);
            clRubyCell.m_iBorderRight = BUTTON_SPACING;
            clMainLay.AddCell(clRubyCell);

            LinearLayout.SCell clWaterCell = LinearLayout.CreateDefaultCell(m_clBtWaterTree);
            clMainLay.AddCell(clWaterCell);

            clMainLay.FitSizeToContents();

            return clMainLay;
        }

        /// <summary>
        /// The rubies button is enabled only when the user has at least USE_RUBIES_COSTS rubies and
        /// the growth bonus is below 30; for example, 12 rubies with growth 29 enable it, while
        /// growth 30 or only 9 rubies disable it. The water button simply mirrors
        /// m_bWaterTreePossible.
        /// </summary>
        private void UpdateButton()
        {
            if ((CUser.Instance.Rubies >= USE_RUBIES_COSTS) &&
                (m_iGrowthBonus < 30))
            {
                m_clBtUseRubies.Enabled = true;
            }
            else
            {
                m_clBtUseRubies.Enabled = false;
            }

            if (m_bWaterTreePossible)
            {
                m_clBtWaterTree.Enabled = true;
            }
            else
            {
                m_clBtWaterTree.Enabled = false;
            }
        }

        /// <summary>
        /// Rebuilds the growth text and the bottom text from the current fields; a bonus text is
        /// reset and refitted only when its string has changed, and the bonus row is recalculated
        /// once if either one changed.
        /// </summary>
        private void UpdateText()
        {
            // Update text:
            m_clTbInfoTop.Text = string.Format(Translations.GetString("IDS_VILLAGE_TREE_SCREEN_INFO"), m_iGrowthBonus, m_iMaxGrowthBonus);

            // The bottom text always starts with the last waterer's name and the local date and
            // time of the last watering.
            StringBuilder clBuilder = new StringBuilder();

            // Last user who waterd it.
            clBuilder.Append(string.Format(Translations.GetString("IDS_LAST_WATER_TREE_USER_TIME"), m_strLastWater, m_cDateLastWater.ToShortDateString(), m_cDateLastWater.ToShortTimeString()));

            bool bResizeBonusLayout = false;
            string strNewManaBonus = string.Format(string.Format("{0} / {1}", m_iManaBonus, m_iMaxManaBonus));
            if (m_clTbManaBonus.Text.CompareTo(strNewManaBonus) != 0)
            {
                m_clTbManaBonus.SetTextAndFitSizeToContents(strNewManaBonus);
                m_clLblManaBonus.FitSizeToContents();
                bResizeBonusLayout = true;
            }
            string strNewExperienceBonus = string.Format(string.Format("{0} / {1}", m_iExperienceBonus, m_iMaxExperienceBonus));
            if (m_clTbExperienceBonus.Text.CompareTo(strNewExperienceBonus) != 0)
            {
                m_clTbExperienceBonus.SetTextAndFitSizeToContents(strNewExperienceBonus);
                m_clLblExperienceBonus.FitSizeToContents();
                bResizeBonusLayout = true;
            }
            if (bResizeBonusLayout)
            {
                m_clLytBonus.RecalcLayout();
            }

            // Time until next time tree can be watered.
            if (!m_bWaterTreePossible)
            {
                // While watering is not possible, the countdown line is appended; otherwise three
                // line breaks take its place.
                clBuilder.Append("\n\n");
                clBuilder.Append(string.Format(Translations.GetString("IDS_NEXT_WATER_TREE_TIME"), Utilities.ConvertSecondsToHoursString(m_iSecondsUntilNext)));
            }
            else
            {
                clBuilder.Append("\n\n\n");
            }

            m_clTbInfoBottom.Text = clBuilder.ToString();
        }

        /// <summary>
        /// Shows the remaining power-up time as an hours string; Update calls it on each tick even
        /// while the box is hidden.
        /// </summary>
        private void UpdateWaterPowerUpText()
        {
            m_clTbWaterPowerUpRemaining.Text = Utilities.ConvertSecondsToHoursString(m_iWaterPowerUpUntil);
        }

        /// <summary>
        /// Fetches the tree state, reading the server call's results straight after constructing
        /// it. A timeout or failure sets the matching base panel flag and returns false, leaving
        /// every field unchanged; on success all the fields are overwritten and true is returned.
        /// </summary>
        private bool UpdateDataFromServer()
        {
            ServerCall.VillageTreeInterface.get_village_tree clTree = new ServerCall.VillageTreeInterface.get_village_tree();
            if (clTree.m_bConnectionTimeOut)
            {
                m_bConnectionTimeout = true;
                return false;
            }
            if (clTree.CallFailed)
            {
                m_bServerCallFailed = true;
                return false;
            }

            // Watering is possible unless the server reports exactly 1 for this phase.
            m_bWaterTreePossible = (clTree.watered_in_this_phase != 1);
            m_iSecondsUntilNext = clTree.phase_until;
            m_iWaterPowerUpUntil = clTree.water_power_up_until;
            m_strLastWater = clTree.last_water_username;
            m_iGrowthBonus = clTree.growth_bonus;
            m_iMaxGrowthBonus = clTree.max_growth_bonus;
            m_iManaBonus = clTree.mana_for_watering;
            m_iMaxManaBonus = clTree.mana_for_max_watering;
            m_iExperienceBonus = clTree.xp_for_watering;
            m_iMaxExperienceBonus = clTree.xp_for_max_watering;

            // Also publishes the watering state and countdown to OverviewData for use outside this
            // screen.
            OverviewData.WaterTreePossible = m_bWaterTreePossible;
            OverviewData.TimeUntilNextWaterTreePossible = m_iSecondsUntilNext;
            // last_water_time is added as seconds to the current local time, so the stored date
            // depends on the client clock at load time.
            m_cDateLastWater = DateTime.Now.AddSeconds(clTree.last_water_time);

            return true;
        }

        /********************************/
        /******    Event handling      ******/
        /********************************/

        private void OnButtonClick(Button clSender)
        {
            // Tree button.
            if (m_clBtWaterTree == clSender)
            {
                // The watering call is sent only when the local state allows it; otherwise an info
                // message box is shown and no server call is made.
                if (m_bWaterTreePossible)
                {
                    SoundManager.PlaySound("cast_spell_general");
                    // A timeout or failed call shows the matching message box and leaves the
                    // screen state unchanged.
                    ServerCall.VillageTreeInterface.water_tree clServerCall = new ServerCall.VillageTreeInterface.water_tree();
                    if (clServerCall.ConnectionTimeOut)
                    {
                        StateManager.DisplayConnectionTimeoutMsgBox(false);
                        return;
                    }
                    if (clServerCall.CallFailed)
                    {
                        StateManager.DisplayServerCallErrorMsgBox(false);
                        return;
                    }

                    // Update inhabitants.
                    if (clServerCall.inhabitant_list != null)
                    {
                        // The returned inhabitant list and tree level are passed on only when the
                        // server sent a list.
                        CommServerBridge.RequestTreeUpdate(clServerCall.inhabitant_list, clServerCall.tree_level);
                    }
                    // After a successful call the tree data is fetched again, and the texts,
                    // buttons and whole layout are refreshed from it.
                    UpdateDataFromServer();
                    UpdateText();
                    UpdateButton();
                    
                    // Update the Layout
                    m_clLytMain.RecalcLayout();

                    // Reports a custom event for the watering.
                    RenvarioManager.CustomEvent("Android", "Village", "Tree", "WateredTree", "");
                }
                else
                {
                    MessageBox.ShowMsgBox(this, Translations.GetString("IDS_TREE_ALREADY_WATERED"),
                        Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, null);
                }
            }
            else if (m_clBtUseRubies == clSender)
            {
                // Spends rubies through the server; on success the user's resources are reloaded
                // first, so UpdateButton below compares against the new ruby count.
                ServerCall.VillageTreeInterface.apply_payment clServerCall = new ServerCall.VillageTreeInterface.apply_payment();
                if (clServerCall.ConnectionTimeOut)
                {
                    StateManager.DisplayConnectionTimeoutMsgBox(false);
                    return;
                }
                if (clServerCall.CallFailed)
                {
                    StateManager.DisplayServerCallErrorMsgBox(false);
                    return;
                }

                // Update user.
                CUser.Instance.UpdateResourcesFromServer(true);

                UpdateDataFromServer();
                UpdateText();
                UpdateButton();

                // Reports the payment event with the ruby price as its value.
                RenvarioManager.CustomEvent("Android", "Monetization", "Village", "WateredTree", USE_RUBIES_COSTS.ToString());
            }
        }
    }
}
