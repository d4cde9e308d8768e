/*
 * Shows the assistant's work state, fetched from the server, and lets the player start a job,
 * abort it, or pay rubies to finish it early. InitPanel first calls UpdateDataFromServer, which
 * sets m_bIsWorking along with the duration range, salary and countdown. That flag decides what
 * gets built: an idle assistant gets an hours picker, a salary row and a start button, while a
 * working one gets a countdown line plus finish and abort buttons. Gold from completed work is
 * collected during InitPanel and reported once the opening animation ends. Update counts the
 * countdown down roughly once per second, and each button handler makes its server calls, writes
 * OverviewData.AssistantWorkDurationLeft and closes the panel.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BF_GUI;
using BF_Graphic;
using GameStates;

namespace VellaVo
{
    class AssistantWorkScreen : MainMenuPanel
    {
        /// <summary>
        /// Left and right border of the info cell; CreateInfoLayout subtracts it twice from the
        /// content width so the info layout fits exactly between both borders.
        /// </summary>
        private const int INFO_BORDER_H = 15;
        private const int INFO_IMAGE_TEXT_SPACING = 10;
        private const int BUTTONS_BOTTOM_OFFSET = 10;
        private const int BUTTON_SPACING = 5;
        /// <summary>
        /// Ruby price of finishing early; it appears in the finish button's label and is checked
        /// both when enabling that button and again when it is clicked.
        /// </summary>
        private const int FINISH_WORK_RUBY_COSTS = 2;

        private FontID m_sContentFont;
        private FontID m_sButtonFont;

        private BF_GUI.Image m_clImgAssistant;
        private BF_GUI.TextBox m_clContentText;
        private BF_GUI.TextButton m_clBtAbortWork;
        private BF_GUI.ImageTextButton m_clBtFinishWork;
        private BF_GUI.TextButton m_clBtStartWork;

        private BF_GUI.LinearLayout m_clLytContent;
        private BF_GUI.LinearLayout m_clLytInfo;
        private BF_GUI.LinearLayout m_clLytInfoSub;
        private BF_GUI.LinearLayout m_clLytButtons;

        private BF_GUI.TableLayout m_clLytWorkDuration;
        private BF_GUI.LabelledControl m_clLblSalary;
        private BF_GUI.TextBox m_clTbSalaryValue;
        private BF_GUI.ValueControl m_clVcWorkDuration;
        private BF_GUI.TextBox m_clTbRemainingWorkDuration;

        /// <summary>
        /// Accumulates frame time for Update; it is reset to 0 on each one-second tick, so any
        /// overshoot past 1.0 is dropped rather than carried over.
        /// </summary>
        private float m_fElapsedTime = 0.0f;
        /// <summary>
        /// Total job length in seconds as reported by the server; UpdateControls subtracts the
        /// remaining seconds from it to get how long the assistant has already worked.
        /// </summary>
        private float m_fWorkDuration = 0.0f;
        /// <summary>
        /// Remaining seconds from the server, then decremented locally by one per tick; a value
        /// above 0 at load time is what marks the assistant as working.
        /// </summary>
        private float m_fSecondsUntilFinished = 0.0f;
        /// <summary>
        /// Set from the server's work_done flag; when true, InitPanel collects the gold and keeps
        /// the amount in m_iCollectedGold for the message shown after opening.
        /// </summary>
        private bool m_bIsWorkDone = false;
        private int m_iCollectedGold = 0;

        /// <summary>
        /// Overwritten by UpdateDataFromServer before any layout is built; only the buttons of the
        /// matching branch are created, so the other button fields stay null.
        /// </summary>
        private bool m_bIsWorking = true;
        private int m_iSalary = 0;
        /// <summary>
        /// Minimum and maximum job length in whole hours, derived by integer division of the
        /// server's seconds; they become the picker's range.
        /// </summary>
        private int m_iMinDuration = 0;
        private int m_iMaxDuration = 0;

        // -------------------------------------------------------------------------------------------------------
        public AssistantWorkScreen(Microsoft.Xna.Framework.Content.ContentManager clContent, BF_GUI.Panel clParent)
            : base(clContent, clParent, Translations.GetString("IDS_ASSISTANT_WORK_SCREEN_CAPTION"))
        {
        }

        /// <summary>
        /// Countdown driver: the tick only runs while time remains and more than a second has
        /// accumulated, so an idle assistant (remaining 0) never triggers it.
        /// </summary>
        public override void Update(float fElapsedTime)
        {
            base.Update(fElapsedTime);

            m_fElapsedTime += fElapsedTime;
            // Example: with 5 seconds remaining, five ticks bring it to 0 and the block stops
            // running; each tick refreshes the countdown text and the finish button's enabled
            // state.
            if ((m_fSecondsUntilFinished > 0) && (m_fElapsedTime > 1.0f))
            {
                m_fSecondsUntilFinished -= 1;
                m_fElapsedTime = 0;
                UpdateRemainingTime();
                UpdateControls();
            }
        }

        public override void OnCreationFinished()
        {
            base.OnCreationFinished();
            // When the server fetch in InitPanel failed, the controls were never created, so
            // returning here avoids touching null fields.
            if (m_bConnectionTimeout || m_bServerCallFailed)
                return;

            // The salary label is refitted and the table re-laid out once creation has finished;
            // the table is built in both states, so these fields exist whether or not the
            // assistant works.
            m_clLblSalary.FitSizeToContents(0, 0);
            m_clLytWorkDuration.RecalcLayout();
        }

        protected override void OnAnimOpenFinished()
        {
            // Only non-zero when InitPanel collected finished work; the message box is shown once
            // the opening animation has completed.
            if (m_iCollectedGold > 0)
            {
                DisplayCollectAssistantGoldMsgBox(m_iCollectedGold);
            }
        }

        // -------------------------------------------------------------------------------------------------------
        protected override void InitPanel()
        {
            base.InitPanel();

            // Fonts must be assigned before the layout builders run, because every text control
            // below is created with them.
            m_sContentFont = new FontID((int)GameFonts.FONT_SPECIAL_14_REGULAR_PRICE_FONT, 1);
            m_sButtonFont = new FontID((int)GameFonts.FONT_SPECIAL_16_REGULAR_BUTTON_FONT, 1);

            // The server fetch must come first: it sets m_bIsWorking, the duration range and the
            // salary that the builders read; on failure the panel stays empty and the error flags
            // are set.
            if (!UpdateDataFromServer())
                return;

            // content box
            m_clLytContent = new BF_GUI.LinearLayout(BF_GUI.LinearLayout.EType.TYPE_VERTICAL, m_clMasterTransform.Width, 0);
            // The content layout fills the main layout and takes all of its spare space through
            // weight 1.
            BF_GUI.LinearLayout.SCell sCell = BF_GUI.LinearLayout.CreateDefaultCell(m_clLytContent);
            sCell.m_bControlFillCell = true;
            sCell.m_fWeight = 1.0f;
            m_clLytMain.AddCell(sCell);

            // info layout
            m_clLytInfo = CreateInfoLayout();
            sCell = BF_GUI.LinearLayout.CreateDefaultCell(m_clLytInfo);
            sCell.m_iBorderLeft = INFO_BORDER_H;
            sCell.m_iBorderRight = INFO_BORDER_H;
            m_clLytContent.AddCell(sCell);

            // bottom alignment layout
            m_clLytButtons = CreateButtonsLayout();
            // Weight 1 lets this cell absorb the leftover vertical space; with the control not
            // filling the cell and bottom alignment, the buttons sit at the bottom, 10 px up.
            sCell = BF_GUI.LinearLayout.CreateDefaultCell(m_clLytButtons);
            sCell.m_fWeight = 1.0f;
            sCell.m_iBorderBottom = BUTTONS_BOTTOM_OFFSET;
            sCell.m_bControlFillCell = false;
            sCell.m_eVAlignment = BF_Graphic.Graphic.EAlignmentV.ALIGN_BOTTOM;
            m_clLytContent.AddCell(sCell);

            // Finished work is cashed in before the controls are refreshed; a timeout or failure
            // sets the matching flag and returns, skipping UpdateControls and the final layout
            // pass.
            if (m_bIsWorkDone)
            {
                ServerCall.ProfileInterface.collect_assistant_gold collectAssistantGoldCall = new ServerCall.ProfileInterface.collect_assistant_gold();
                if (collectAssistantGoldCall.ConnectionTimeOut)
                {
                    m_bConnectionTimeout = true;
                    return;
                }
                else if (collectAssistantGoldCall.CallFailed)
                {
                    m_bServerCallFailed = true;
                    return;
                }
                else
                {
                    m_iCollectedGold = collectAssistantGoldCall.gold_collected;
                }
            }

            // User resources are refreshed from the server before UpdateControls reads
            // CUser.Instance.Rubies for the finish button.
            CUser.Instance.UpdateResourcesFromServerLight(true);
            UpdateControls();
            // The countdown text is only filled when working, since only then is that text box
            // placed in the layout.
            if (m_bIsWorking)
            {
                UpdateRemainingTime();
            }

            m_clLytMain.RecalcLayout();
        }

        private BF_GUI.LinearLayout CreateInfoLayout()
        {
            // The width equals the content width minus both cell borders, matching the
            // INFO_BORDER_H borders set on this layout's cell in InitPanel.
            BF_GUI.LinearLayout clLytInfo = new BF_GUI.LinearLayout(BF_GUI.LinearLayout.EType.TYPE_HORIZONTAL, m_clLytContent.Width - 2 * INFO_BORDER_H, 0);

            m_clImgAssistant = new BF_GUI.Image(TextureManager.GetOverviewMenuButtonTexture(Enums.Buttons.OVERVIEW_ASSISTANT_WORK, Button.EVisualStates.VsInactive), new Microsoft.Xna.Framework.Rectangle(0, 0, 96, 96));
            BF_GUI.LinearLayout.SCell imgCell = BF_GUI.LinearLayout.CreateDefaultCell(m_clImgAssistant);
            imgCell.m_iBorderRight = INFO_IMAGE_TEXT_SPACING;
            clLytInfo.AddCell(imgCell);

            m_clLytInfoSub = new BF_GUI.LinearLayout(BF_GUI.LinearLayout.EType.TYPE_VERTICAL, 0, 0);

            m_clContentText = new BF_GUI.TextBox();
            m_clContentText.Init(Translations.GetString("IDS_ASSISTANT_WORK_SCREEN_INFO") + "\n", m_sContentFont, Microsoft.Xna.Framework.Color.Black, Microsoft.Xna.Framework.Color.White * 0.0f,
                0, 0, 0, 0, BF_Graphic.ETextAlignmentV.ALIGN_TOP, BF_Graphic.ETextAlignmentH.ALIGN_LEFT, true);
            // The text height is fitted to the width left beside the image: the info width minus
            // the 96 px image minus the spacing.
            m_clContentText.FitHeightToContents(clLytInfo.Width - m_clImgAssistant.Width - INFO_IMAGE_TEXT_SPACING);

            BF_GUI.LinearLayout.SCell clTextCell = BF_GUI.LinearLayout.CreateDefaultCell(m_clContentText);
            m_clLytInfoSub.AddCell(clTextCell);

            // The duration table is always built, even while working, but it is only added to the
            // layout in the idle branch below.
            m_clLytWorkDuration = CreateWorkDurationLayout();

            // Starts empty; UpdateRemainingTime fills it after the layouts exist and on every
            // countdown tick.
            m_clTbRemainingWorkDuration = new BF_GUI.TextBox();
            m_clTbRemainingWorkDuration.Init("", m_sContentFont, Microsoft.Xna.Framework.Color.Black, Microsoft.Xna.Framework.Color.Transparent, 0, 0, 0, 0
                , BF_Graphic.ETextAlignmentV.ALIGN_TOP, BF_Graphic.ETextAlignmentH.ALIGN_LEFT, true);
            m_clTbRemainingWorkDuration.FitHeightToContents(clLytInfo.Width - m_clImgAssistant.Width - INFO_IMAGE_TEXT_SPACING);

            // Idle shows the duration and salary table; working shows the remaining-time line
            // instead.
            if (!m_bIsWorking)
            {
                BF_GUI.LinearLayout.SCell clCell = BF_GUI.LinearLayout.CreateDefaultCell(m_clLytWorkDuration);
                m_clLytInfoSub.AddCell(clCell);
            }
            else
            {
                BF_GUI.LinearLayout.SCell clCell = BF_GUI.LinearLayout.CreateDefaultCell(m_clTbRemainingWorkDuration);
                clCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_LEFT;
                m_clLytInfoSub.AddCell(clCell);
            }

            // The sub-layout is sized to whichever of the two children was added.
            m_clLytInfoSub.FitSizeToContents();

            clLytInfo.AddCell(BF_GUI.LinearLayout.CreateDefaultCell(m_clLytInfoSub));
            clLytInfo.FitHeightToContents();
            return clLytInfo;
        }

        private BF_GUI.TableLayout CreateWorkDurationLayout()
        {
            BF_GUI.TableLayout clLytWorkDuration = new TableLayout();

            // Two rows: row 0 holds the duration label and picker, row 1 holds the salary label
            // and value.
            clLytWorkDuration.AddRow(250, 40, 0, 0, 0, 0, -1);
            clLytWorkDuration.AddRow(250, 40, 0, 0, 0, 0, -1);

            BF_GUI.TextBox clTbWorkDuration = new BF_GUI.TextBox(Translations.GetString("IDS_WORK_DURATION"), m_sContentFont
                , Microsoft.Xna.Framework.Color.Black, Microsoft.Xna.Framework.Color.Transparent,
                false, BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_RIGHT, 10, 10, 10, 10);
            clTbWorkDuration.FitSizeToContents();

            // The picker's range is m_iMinDuration to m_iMaxDuration hours, as computed in
            // UpdateDataFromServer.
            m_clVcWorkDuration = new BF_GUI.ValueControl(m_sContentFont, Microsoft.Xna.Framework.Color.Black, m_iMinDuration, m_iMaxDuration, 1);
            m_clVcWorkDuration.SetButtonDecTexture(Button.EVisualStates.VsInactive, TextureManager.GetValueDecButton(Button.EVisualStates.VsInactive));
            m_clVcWorkDuration.SetButtonDecTexture(Button.EVisualStates.VsActive, TextureManager.GetValueDecButton(Button.EVisualStates.VsActive));
            m_clVcWorkDuration.SetButtonDecTexture(Button.EVisualStates.VsDisabled, TextureManager.GetValueDecButton(Button.EVisualStates.VsDisabled));

            m_clVcWorkDuration.SetButtonIncTexture(Button.EVisualStates.VsInactive, TextureManager.GetValueIncButton(Button.EVisualStates.VsInactive));
            m_clVcWorkDuration.SetButtonIncTexture(Button.EVisualStates.VsActive, TextureManager.GetValueIncButton(Button.EVisualStates.VsActive));
            m_clVcWorkDuration.SetButtonIncTexture(Button.EVisualStates.VsDisabled, TextureManager.GetValueIncButton(Button.EVisualStates.VsDisabled));

            m_clVcWorkDuration.SetValueBackgroundTexture(TextureManager.GetBackground());

            m_clVcWorkDuration.SetValueUnit(Translations.GetString("IDS_HOUR"), Translations.GetString("IDS_HOURS"));

            m_clVcWorkDuration.FitSizeToContents();
            // Each change of the picker recalculates the displayed total salary in OnValueChanged.
            m_clVcWorkDuration.OnValueChanged += new ValueControl.OnValueChangedEvent(OnValueChanged);

            BF_GUI.TextBox clTbSalary = new BF_GUI.TextBox(Translations.GetString("IDS_SALARY"), m_sContentFont
                , Microsoft.Xna.Framework.Color.Black, Microsoft.Xna.Framework.Color.Transparent,
                false, BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_LEFT, 10, 10, 10, 10);
            clTbSalary.FitSizeToContents();

            // The text starts as m_iSalary formatted with n0 group separators (e.g. 1500 becomes
            // "1,500" under an English culture); OnValueChanged later replaces it with the picker
            // value times m_iSalary.
            m_clTbSalaryValue = new BF_GUI.TextBox(String.Format("{0:n0} {1}", m_iSalary, Translations.GetString("IDS_ITEM_1")), m_sContentFont
                , Microsoft.Xna.Framework.Color.Black, Microsoft.Xna.Framework.Color.Transparent,
                false, BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_RIGHT, 5, 10, 0, 10);
            m_clTbSalaryValue.FitSizeToContents();

            m_clLblSalary = new BF_GUI.LabelledControl();
            m_clLblSalary.Init(TextureManager.GetGoldIcon(), null, m_clTbSalaryValue, 5, LabelledControl.ELabelPosition.RIGHT);

            // Each row has two cells of weight 0.5: the caption aligned left and the value aligned
            // right with a 10 px right border.
            BF_GUI.LinearLayout.SCell cell = BF_GUI.LinearLayout.CreateDefaultCell(clTbWorkDuration);
            cell.m_fWeight = 0.5f;
            cell.m_bControlFillCell = false;
            cell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_LEFT;
            clLytWorkDuration.AddCell(0, cell);

            cell = BF_GUI.LinearLayout.CreateDefaultCell(m_clVcWorkDuration);
            cell.m_fWeight = 0.5f;
            cell.m_bControlFillCell = false;
            cell.m_iBorderRight = 10;
            cell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;
            clLytWorkDuration.AddCell(0, cell);

            cell = BF_GUI.LinearLayout.CreateDefaultCell(clTbSalary);
            cell.m_fWeight = 0.5f;
            cell.m_bControlFillCell = false;
            cell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_LEFT;
            clLytWorkDuration.AddCell(1, cell);

            cell = BF_GUI.LinearLayout.CreateDefaultCell(m_clLblSalary);
            cell.m_fWeight = 0.5f;
            cell.m_bControlFillCell = false;
            cell.m_iBorderRight = 10;
            cell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;
            clLytWorkDuration.AddCell(1, cell);

            clLytWorkDuration.FitSizeToContents();

            return clLytWorkDuration;
        }

        private BF_GUI.LinearLayout CreateButtonsLayout()
        {
            BF_GUI.LinearLayout clLytButtons = new BF_GUI.LinearLayout(BF_GUI.LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);

            TileTexture clButtonBGTexture = TextureManager.GetTile9X();

            // The buttons follow the mode: finish and abort while working, start only when idle;
            // OnButtonClick compares the sender against these fields, so the uncreated ones never
            // match.
            if (m_bIsWorking)
            {
                m_clBtFinishWork = new BF_GUI.ImageTextButton();
                m_clBtFinishWork.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
                m_clBtFinishWork.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
                m_clBtFinishWork.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));
                // The label is built from the cost constant, producing "( 2 ) " followed by the
                // translated finish text.
                m_clBtFinishWork.Init(TextureManager.GetResourceIconTexture(Enums.ResourceTypes.PAYMENT), m_sButtonFont, String.Format("( {0} ) {1}", FINISH_WORK_RUBY_COSTS, Translations.GetString("IDS_FINISH_WORK"))
                    , Microsoft.Xna.Framework.Color.White, 0, 1.0f);
                m_clBtFinishWork.OnClick += new BF_GUI.Button.OnClickEvent(OnButtonClick);
                m_clBtFinishWork.FitSizeToContents();
                BF_GUI.LinearLayout.SCell clButtonCell = BF_GUI.LinearLayout.CreateDefaultCell(m_clBtFinishWork);
                // Gap between the finish and abort buttons.
                clButtonCell.m_iBorderRight = BUTTON_SPACING;
                clLytButtons.AddCell(clButtonCell);

                m_clBtAbortWork = new BF_GUI.TextButton();
                m_clBtAbortWork.Init(Translations.GetString("IDS_ABORT_WORK"), m_sButtonFont, Microsoft.Xna.Framework.Color.White,
                    m_clButtonColor, 20, 10, 20, 10, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
                m_clBtAbortWork.SetTexture(BF_GUI.Button.EVisualStates.VsInactive, m_clButtonTextureInactive);
                m_clBtAbortWork.SetTexture(BF_GUI.Button.EVisualStates.VsActive, m_clButtonTextureActive);
                m_clBtAbortWork.SetTexture(BF_GUI.Button.EVisualStates.VsDisabled, m_clButtonTextureDisabled);
                m_clBtAbortWork.OnClick += new BF_GUI.Button.OnClickEvent(OnButtonClick);
                m_clBtAbortWork.FitSizeToContents();
                BF_GUI.LinearLayout.SCell clButtonCancelCell = BF_GUI.LinearLayout.CreateDefaultCell(m_clBtAbortWork);
                clLytButtons.AddCell(clButtonCancelCell);
            }
            else
            {
                m_clBtStartWork = new BF_GUI.TextButton();
                m_clBtStartWork.Init(Translations.GetString("IDS_ACCEPT_WORK"), m_sButtonFont, Microsoft.Xna.Framework.Color.White,
                    m_clButtonColor, 20, 10, 20, 10, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
                m_clBtStartWork.SetTexture(BF_GUI.Button.EVisualStates.VsInactive, m_clButtonTextureInactive);
                m_clBtStartWork.SetTexture(BF_GUI.Button.EVisualStates.VsActive, m_clButtonTextureActive);
                m_clBtStartWork.SetTexture(BF_GUI.Button.EVisualStates.VsDisabled, m_clButtonTextureDisabled);
                m_clBtStartWork.OnClick += new BF_GUI.Button.OnClickEvent(OnButtonClick);
                m_clBtStartWork.FitSizeToContents();
                BF_GUI.LinearLayout.SCell clButtonCell = BF_GUI.LinearLayout.CreateDefaultCell(m_clBtStartWork);
                clLytButtons.AddCell(clButtonCell);
            }

            clLytButtons.FitSizeToContents();
            return clLytButtons;
        }

        // -------------------------------------------------------------------------------------------------------
        private void UpdateControls()
        {
            // Finishing is allowed only after more than an hour of work and with enough rubies.
            // Example: duration 7200, remaining 3000 gives 4200 > 3600, so it is enabled;
            // remaining 3700 gives 3500, so it is disabled; exactly 3600 is disabled too.
            if (m_bIsWorking)
            {
                if (((m_fWorkDuration - m_fSecondsUntilFinished) > 3600) && (CUser.Instance.Rubies >= FINISH_WORK_RUBY_COSTS))
                {
                    m_clBtFinishWork.Enabled = true;
                }
                else
                {
                    m_clBtFinishWork.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Splits seconds into hours, minutes and seconds with two-digit padding, e.g. 3725 becomes
        /// 1 h, then 125 gives 2 min, leaving 5 s, so the result is "01:02:05"; hours above 99
        /// print more digits.
        /// </summary>
        private string ConvertSecondsToHoursString(int iSeconds)
        {
            int iHours = iSeconds / (3600);
            iSeconds = iSeconds - (iHours * 3600);
            int iMinutes = iSeconds / 60;
            iSeconds = iSeconds - (iMinutes * 60);

            return String.Format("{0:00}:{1:00}:{2:00}", iHours, iMinutes, iSeconds);
        }

        private bool UpdateDataFromServer()
        {
            // The call's results are read right after it is constructed; a timeout or failure sets
            // the panel's error flag and returns false so InitPanel builds nothing.
            ServerCall.ProfileInterface.get_assistant_info assistantInfoCall = new ServerCall.ProfileInterface.get_assistant_info();
            if (assistantInfoCall.ConnectionTimeOut)
            {
                m_bConnectionTimeout = true;
                return false;
            }
            else if (assistantInfoCall.CallFailed)
            {
                m_bServerCallFailed = true;
                return false;
            }

            // Integer division truncates, so for example 5400 seconds becomes 1 hour.
            m_iMinDuration = assistantInfoCall.min_duration / 3600;
            m_iMaxDuration = assistantInfoCall.max_duration / 3600;
            m_fWorkDuration = (float)assistantInfoCall.assistant_duration;
            m_fSecondsUntilFinished = (float)assistantInfoCall.assistant_until;
            m_iSalary = assistantInfoCall.gold_per_hour;
            // Only a value of exactly 1 counts as finished work.
            m_bIsWorkDone = (assistantInfoCall.work_done == 1);

            // Working is derived purely from the remaining seconds; the remaining value is also
            // stored in the shared OverviewData field, which each button handler later overwrites.
            m_bIsWorking = (m_fSecondsUntilFinished > 0);
            OverviewData.AssistantWorkDurationLeft = m_fSecondsUntilFinished;

            return true;
        }

        private void UpdateRemainingTime()
        {
            if (m_bIsWorking)
            {
                // The float countdown is truncated to whole seconds before formatting.
                m_clTbRemainingWorkDuration.Text = String.Format("{0}: {1}", Translations.GetString("IDS_REMAINING_WORK_DURATION"), ConvertSecondsToHoursString((int)m_fSecondsUntilFinished));
            }
        }

        // -------------------------------------------------------------------------------------------------------
        private void OnButtonClick(Button clSender)
        {
            // Abort sends the abort call, clears the shared remaining duration and closes with OK.
            if (m_clBtAbortWork == clSender)
            {
                new ServerCall.ProfileInterface.abort_assistant_work();
                OverviewData.AssistantWorkDurationLeft = 0;
                Close(BF_GUI.ControlPanel.ECloseCode.CLOSE_CODE_OK);
            }
            else if (m_clBtStartWork == clSender)
            {
                // The picker counts in hours, so 3 becomes 10800 seconds, which is sent to the
                // server and also stored as the remaining duration.
                int iDurationInSeconds = m_clVcWorkDuration.Value * 3600;
                ServerCall.ProfileInterface.start_assistant_work startWorkCall = new ServerCall.ProfileInterface.start_assistant_work(iDurationInSeconds);
                if (startWorkCall.ConnectionTimeOut)
                {
                    StateManager.DisplayConnectionTimeoutMsgBox(false);
                    return;
                }
                else if (startWorkCall.CallFailed)
                {
                    StateManager.DisplayServerCallErrorMsgBox(false);
                    return;
                }

                // A custom event is recorded only after the start call succeeded.
                RenvarioManager.CustomEvent("Android", "Village", "VillageAssistant", "SupportedVillage", "");

                OverviewData.AssistantWorkDurationLeft = iDurationInSeconds;
                Close(BF_GUI.ControlPanel.ECloseCode.CLOSE_CODE_OK);
            }
            else if (m_clBtFinishWork == clSender)
            {
                // Rubies are checked again at click time, because the button state is refreshed
                // only in InitPanel and on countdown ticks.
                if (CUser.Instance.Rubies >= FINISH_WORK_RUBY_COSTS)
                {
                    // Order matters: the gold is collected and its message box shown first, then
                    // the paid abort call is made; if either call fails the handler returns
                    // without closing, and after the second call fails the gold message has
                    // already appeared.
                    ServerCall.ProfileInterface.collect_assistant_gold collectAssistantGoldCall = new ServerCall.ProfileInterface.collect_assistant_gold();
                    if (collectAssistantGoldCall.ConnectionTimeOut)
                    {
                        StateManager.DisplayConnectionTimeoutMsgBox(false);
                        return;
                    }
                    else if (collectAssistantGoldCall.CallFailed)
                    {
                        StateManager.DisplayServerCallErrorMsgBox(false);
                        return;
                    }
                    else
                    {
                        DisplayCollectAssistantGoldMsgBox(collectAssistantGoldCall.gold_collected);
                    }

                    ServerCall.ProfileInterface.abort_assistant_work_mana abortJobCall = new ServerCall.ProfileInterface.abort_assistant_work_mana();
                    if (abortJobCall.ConnectionTimeOut)
                    {
                        StateManager.DisplayConnectionTimeoutMsgBox(false);
                        return;
                    }
                    else if (abortJobCall.CallFailed)
                    {
                        StateManager.DisplayServerCallErrorMsgBox(false);
                        return;
                    }

                    // After both calls succeed, resources are refreshed fully from the server, the
                    // shared duration is cleared and the panel closes.
                    CUser.Instance.UpdateResourcesFromServer(true);
                    OverviewData.AssistantWorkDurationLeft = 0;
                    Close(BF_GUI.ControlPanel.ECloseCode.CLOSE_CODE_OK);
                }
            }
        }

        /// <summary>
        /// Only reacts to the duration picker; it rewrites the salary total and refits the label
        /// and table in that order.
        /// </summary>
        private void OnValueChanged(ValueControl clValueControl)
        {
            if (m_clVcWorkDuration == clValueControl)
            {
                // The box is widened to GUI.NATIVE_RESOLUTION_X before the new text is set, so its
                // previous narrower width does not limit the text before FitSizeToContents sizes
                // it again.
                Microsoft.Xna.Framework.Rectangle clRect = m_clTbSalaryValue.Rect;
                clRect.Width = GUI.NATIVE_RESOLUTION_X;
                m_clTbSalaryValue.Rect = clRect;

                // The total is the picker's hours times the hourly salary, e.g. 3 × 250 = 750.
                m_clTbSalaryValue.Text = String.Format("{0:n0} {1}", m_clVcWorkDuration.Value * m_iSalary, Translations.GetString("IDS_ITEM_1"));
                m_clTbSalaryValue.FitSizeToContents();
                m_clLblSalary.FitSizeToContents(0, 0);
                m_clLytWorkDuration.RecalcLayout();
            }
        }

        private void DisplayCollectAssistantGoldMsgBox(int iGoldCollected)
        {
            // display message box to inform user about his gold
            TileTexture clTexture = TextureManager.GetGoldIconBig();
            // The icon offset is half the width and half the height of the texture's first
            // rectangle.
            Vector2 vTileOffset = new Vector2(clTexture.m_sRects[0].Width * 0.5f, clTexture.m_sRects[0].Height * 0.5f);
            MessageBox.ShowMsgBox(this, String.Format(Translations.GetString("IDS_COLLECT_GOLD_MSG_BOX_TEXT")
                , iGoldCollected.ToString("n0")), Translations.GetString("IDS_COLLECT_GOLD_MSG_BOX_CAPTION")
                , MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, clTexture, vTileOffset, null);
        }
    }
}
