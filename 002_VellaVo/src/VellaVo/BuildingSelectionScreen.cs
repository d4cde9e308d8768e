/*
 * A panel for choosing which building to place at one building position; it shows the price and
 * build time, and asks the server to build it. InitPanel first fetches the unused-building data;
 * if that call times out or fails, it sets the panel's flag and returns without creating any
 * controls. Otherwise it builds a caption, a row of radio buttons for three building types, a
 * header, a price and time table and an OK button. Picking a radio button refreshes the info and
 * enables OK only when the user's Gold covers the price. Clicking OK sends the build request,
 * reports the building to the parent screen and closes the panel.
 */
using System.Text;
using BF_Graphic;
using BF_GUI;
using BF_OS;
using GameStates;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
//using BF_GameEngine;
//using BF_Sound;
//using BF_Input;

namespace VellaVo
{
    class BuildingSelectionScreen : MainMenuPanel
    {
        /// <summary>
        /// Fixed height of each row in the price and time table.
        /// </summary>
        const int ROW_HEIGHT = 26;
        const int BUILDING_IMAGE_WIDTH = 120;
        const int BUILDING_IMAGE_HEIGHT = 100;
        /// <summary>
        /// Scale for the gold icon only; for example, a 32×32 icon would become 24×24.
        /// </summary>
        const float IMAGE_SCALE = 0.75f;
        
        SlideSelection m_clSlideSelection;
        LinearLayout m_clLytBuildings;
        RadioButtonGroup m_clButtonGroup;
        LinearLayout m_clLytBuildingButtons;
        TextBox m_clTbBuildingPrice;
        LabelledControl m_clLblBuildingPrice;
        TextBox m_clTbBuildingDuration;
        LabelledControl m_clLblBuildingDuration;
        TableLayout m_clLytBuildingInfo;
        TextButton m_clBtBuild;
        TextBox m_clTbBuildingInfoHeader;

        BuildingsScreen m_clBuildingsScreen;

        /// <summary>
        /// Both fonts are set in InitPanel before the info table is built, because AddLabelValueRow
        /// and the value boxes use them.
        /// </summary>
        FontID m_sLabelFont;
        FontID m_sValueFont;

        /// <summary>
        /// The server reply, fetched once per InitPanel. Its m_clUnusedBuildingsData is keyed by
        /// building type cast to int, and only types present in it can be selected, priced or
        /// enabled.
        /// </summary>
        ServerCall.BuildingInterface.get_unused_buildings m_clGetUnusedBuildings;

        /// <summary>
        /// Sent with the build call and passed back to the parent after it succeeds.
        /// </summary>
        Enums.BuildingPositions m_eBuildingPosition;
        
        /// <summary>
        /// The parent is kept as a BuildingsScreen so this panel can ask it for building names and
        /// report new buildings.
        /// </summary>
        public BuildingSelectionScreen(ContentManager clContent, BuildingsScreen clParent, Enums.BuildingPositions eBuildingPosition) 
            : base(clContent, clParent, Translations.GetString("IDS_BUILD_SELECTION"))
        {
            m_eBuildingPosition = eBuildingPosition;
            m_clBuildingsScreen = clParent;
        }

        protected override void InitPanel()
        {
            // base.InitPanel runs first; the cells below are added to m_clLytMain, which this
            // class does not create.
            base.InitPanel();

            // On timeout or failure, UpdateDataFromServer has already set m_bConnectionTimeout or
            // m_bServerCallFailed, and no controls are built.
            if (!UpdateDataFromServer())
            {
                return;
            }

            m_sLabelFont = new FontID(Font.GAME_10, 1);
            m_sValueFont = new FontID(Font.GAME_10, 1);
            
            m_clSlideSelection = new SlideSelection();
            m_clSlideSelection.Init(m_clMasterTransform.Rect, 100, 0.6f, 100, 0.5f, 0);

            m_clLytBuildings = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, 0, 0);

            TextBox clTbCaption = new TextBox();
            clTbCaption.Init(Translations.GetString("IDS_BUILDINGS"), new FontID(Font.GAME_10_BOLD, 1.0f), Color.Black, Color.White * 0.5f, 4, 2, 2, 2, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_LEFT, true);
            clTbCaption.FitSizeToContents();
            LinearLayout.SCell sCell = LinearLayout.CreateDefaultCell(clTbCaption);

            m_clLytBuildings.AddCell(sCell);

            // The buttons row is built before the info table because its width sets the table's
            // row width and the widths of the caption and header.
            m_clLytBuildingButtons = CreateBuildingButtonsLayout();
            sCell = LinearLayout.CreateDefaultCell(m_clLytBuildingButtons);
            m_clLytBuildings.AddCell(sCell);

            m_clTbBuildingInfoHeader = new TextBox();
            m_clTbBuildingInfoHeader.Init("", new FontID(Font.GAME_10_BOLD, 1.0f), Color.Black, Color.White * 0.5f, 4, 2, 2, 2, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_LEFT, true);
            m_clTbBuildingInfoHeader.FitSizeToContents();
            sCell = LinearLayout.CreateDefaultCell(m_clTbBuildingInfoHeader);
            m_clLytBuildings.AddCell(sCell);

            m_clLytBuildingInfo = CreateBuildingInfoLayout(m_clLytBuildingButtons.Width);
            sCell = LinearLayout.CreateDefaultCell(m_clLytBuildingInfo);
            m_clLytBuildings.AddCell(sCell);

            // Caption and header are stretched to the width of the buttons row after being fitted
            // to their text, so the three blocks line up. This has to happen before
            // m_clLytBuildings is fitted.
            Rectangle r = clTbCaption.Rect;
            r.Width = m_clLytBuildingButtons.Width;
            clTbCaption.Rect = r;

            r = m_clTbBuildingInfoHeader.Rect;
            r.Width = m_clLytBuildingButtons.Width;
            m_clTbBuildingInfoHeader.Rect = r;
            
            // adjust sizes
            m_clLytBuildings.FitSizeToContents();

            // Create a cell for it and insert it into our main layout.
            sCell = LinearLayout.CreateDefaultCell(m_clLytBuildings);
            // Weight 1 lets this cell take the spare space in m_clLytMain, while turning off fill
            // keeps the block at its fitted size.
            sCell.m_fWeight = 1.0f;
            sCell.m_bControlFillCell = false;
            m_clLytMain.AddCell(sCell);

            // add ok button
            m_clBtBuild = new TextButton();
            m_clBtBuild.Init(Translations.GetString("IDS_OK"), new FontID(Font.GAME_12_BOLD, 1.0f), Color.White, Color.White, 20, 10, 20, 10, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
            // The OK button gets a background texture for each of its inactive, active and
            // disabled states.
            m_clBtBuild.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
            m_clBtBuild.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
            m_clBtBuild.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));
            m_clBtBuild.FitSizeToContents();
            m_clBtBuild.OnClick += OnClickButton;

            sCell = LinearLayout.CreateDefaultCell(m_clBtBuild);
            sCell.m_iBorderBottom = 10;
            m_clLytMain.AddCell(sCell);

            // Runs once, after every control exists, so the info and the OK state match the radio
            // button preselected in AddBuildingRadioButton.
            UpdateSelectedBuildingInfo();
            UpdateButtons();

            // recalc layout of the main layout
            m_clLytMain.RecalcLayout();
        }

        /// <summary>
        /// Adds the three types in a fixed order, and the first one present in the server data ends
        /// up selected. For example, if DRAGON_HOME is missing but MAGIC_LABORATORY is present,
        /// DRAGON_HOME is disabled and MAGIC_LABORATORY starts selected.
        /// </summary>
        private LinearLayout CreateBuildingButtonsLayout()
        {
            LinearLayout clLytBuildingButtons = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);
            m_clButtonGroup = new RadioButtonGroup();

            AddBuildingRadioButton(clLytBuildingButtons, m_clButtonGroup, Enums.BuildingTypes.DRAGON_HOME);
            AddBuildingRadioButton(clLytBuildingButtons, m_clButtonGroup, Enums.BuildingTypes.MAGIC_LABORATORY);
            AddBuildingRadioButton(clLytBuildingButtons, m_clButtonGroup, Enums.BuildingTypes.LIBRARY);

            clLytBuildingButtons.FitSizeToContents();
            return clLytBuildingButtons;
        }

        /// <summary>
        /// Each row pairs a text label with a LabelledControl that holds a value text with its icon
        /// to the right, 5 apart. The gold icon is scaled by IMAGE_SCALE, while the clock icon
        /// keeps its size (factor 1). The value texts start empty and are filled by
        /// UpdateSelectedBuildingInfo.
        /// </summary>
        private TableLayout CreateBuildingInfoLayout(int iWidth)
        {
            TableLayout clLayout = new TableLayout();

            // price

            m_clTbBuildingPrice = new TextBox();
            m_clTbBuildingPrice.Init("", m_sValueFont, Color.Black, Color.Transparent, 2, 2, 2, 2, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);

            m_clLblBuildingPrice = new LabelledControl();
            TileTexture sTileTexture = TextureManager.GetGoldIcon();
            Rectangle sDestRect = new Rectangle(0, 0, (int)(sTileTexture.m_sRects[0].Width * IMAGE_SCALE), (int)(sTileTexture.m_sRects[0].Height * IMAGE_SCALE));
            m_clLblBuildingPrice.Init(sTileTexture, sDestRect, m_clTbBuildingPrice, 5, LabelledControl.ELabelPosition.RIGHT);
            
            AddLabelValueRow(clLayout, iWidth, Translations.GetString("IDS_PRICE"), m_clLblBuildingPrice);
            
            // time

            m_clTbBuildingDuration = new TextBox();
            m_clTbBuildingDuration.Init("", m_sValueFont, Color.Black, Color.Transparent, 2, 2, 2, 2, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);

            m_clLblBuildingDuration = new LabelledControl();

            sTileTexture = TextureManager.GetClockIcon();
            sDestRect = new Rectangle(0, 0, (int)(sTileTexture.m_sRects[0].Width * 1.0f), (int)(sTileTexture.m_sRects[0].Height * 1.0f));
            m_clLblBuildingDuration.Init(sTileTexture, sDestRect, m_clTbBuildingDuration, 5, LabelledControl.ELabelPosition.RIGHT);
            
            AddLabelValueRow(clLayout, iWidth, Translations.GetString("IDS_BUILD_TIME"), m_clLblBuildingDuration);

            // adjust sizes
            clLayout.FitSizeToContents();

            return clLayout;
        }

        /// <summary>
        /// This variant creates the value TextBox itself with the given text and hands it back
        /// through clTbValue.
        /// </summary>
        private void AddLabelValueRow(TableLayout clLytTable, int iWidth, string strLabel, string strValue, ref TextBox clTbValue)
        {
            clLytTable.AddRow(iWidth, ROW_HEIGHT, 0, 0, 0, 0);
            // The row just added is the last one, so its index is the row count minus one.
            int iRow = clLytTable.GetNumRows() - 1;

            TextBox clTbLabel = new TextBox();

            clTbLabel.Init(strLabel, m_sLabelFont, Color.Black, Color.Transparent, 4, 2, 2, 2, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_LEFT, false);
            clTbLabel.FitSizeToContents();

            LinearLayout.SCell sCell = LinearLayout.CreateDefaultCell(clTbLabel);
            // Label and value each take half of the row's weight, with the label aligned left and
            // the value aligned right.
            sCell.m_fWeight = 0.5f;
            sCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_LEFT;
            clLytTable.AddCell(iRow, sCell);

            clTbValue = new TextBox();
            clTbValue.Init(strValue, m_sValueFont, Color.Black, Color.Transparent, 2, 2, 4, 2, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
            clTbValue.FitSizeToContents();

            sCell = LinearLayout.CreateDefaultCell(clTbValue);
            sCell.m_fWeight = 0.5f;
            sCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;
            clLytTable.AddCell(iRow, sCell);
        }

        /// <summary>
        /// This variant takes a ready-made value control. Its cell gets a right border of 6, which
        /// keeps it off the row's right edge.
        /// </summary>
        private void AddLabelValueRow(TableLayout clLytTable, int iWidth, string strLabel, Control clValue)
        {
            clLytTable.AddRow(iWidth, ROW_HEIGHT, 0, 0, 0, 0);
            int iRow = clLytTable.GetNumRows() - 1;

            TextBox clTbLabel = new TextBox();

            clTbLabel.Init(strLabel, m_sLabelFont, Color.Black, Color.Transparent, 4, 2, 2, 2, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_LEFT, false);
            clTbLabel.FitSizeToContents();
                
            LinearLayout.SCell sCell = LinearLayout.CreateDefaultCell(clTbLabel);
            sCell.m_fWeight = 0.5f;
            sCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_LEFT;
            clLytTable.AddCell(iRow, sCell);

            sCell = LinearLayout.CreateDefaultCell(clValue);
            sCell.m_fWeight = 0.5f;
            sCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;
            sCell.m_iBorderRight = 6;
            clLytTable.AddCell(iRow, sCell);
        }

        /// <summary>
        /// Acts only for the OK button while a building is selected. Constructing build_or_upgrade
        /// performs the call, and its flags are read straight away. On timeout or failure, a
        /// message box is shown and the panel stays open; otherwise the parent learns of the new
        /// building before the panel closes with CLOSE_CODE_OK.
        /// </summary>
        private void OnClickButton(Button clSender)
        {
            if (clSender == m_clBtBuild && m_clButtonGroup.SelectedButton != null)
            {
                int iBuilding = (int)m_clButtonGroup.SelectedButton.UserData;
                ServerCall.BuildingInterface.build_or_upgrade clBuild = new ServerCall.BuildingInterface.build_or_upgrade(iBuilding, (int)m_eBuildingPosition);

                // Timeout is checked before CallFailed, so a timed-out call shows only the timeout
                // box.
                if (clBuild.ConnectionTimeOut)
                {
                    StateManager.DisplayConnectionTimeoutMsgBox(false);
                    return;
                }

                if (clBuild.CallFailed)
                {
                    StateManager.DisplayServerCallErrorMsgBox(false);
                    return;
                }

                m_clBuildingsScreen.HandleBuildingCreation((Enums.BuildingTypes)iBuilding, m_eBuildingPosition);

                Close(ECloseCode.CLOSE_CODE_OK);
            }
        }

        /// <summary>
        /// Price and time show "?" when the selected type has no entry in the server data. The
        /// price uses group separators in the translation culture, so 12500 becomes "12,500" in an
        /// English culture, followed by the IDS_ITEM_1 string. The time is converted from seconds
        /// by Utilities.ConvertSecondsToHoursString.
        /// </summary>
        private void UpdateSelectedBuildingInfo()
        {
            if (m_clButtonGroup.SelectedButton != null && m_clTbBuildingInfoHeader != null)
            {
                // get building info

                Enums.BuildingTypes eBuilding = (Enums.BuildingTypes)m_clButtonGroup.SelectedButton.UserData;
                
                string strPrice = "?";
                string strDuration = "?";

                if (m_clGetUnusedBuildings.m_clUnusedBuildingsData != null && m_clGetUnusedBuildings.m_clUnusedBuildingsData.ContainsKey((int)eBuilding))
                {
                    int iPrice = m_clGetUnusedBuildings.m_clUnusedBuildingsData[(int)eBuilding].costs;
                    strPrice = string.Format("{0} {1}", iPrice.ToString("n0", Translations.Culture), Translations.GetString("IDS_ITEM_1"));
                                    
                    int iSeconds = m_clGetUnusedBuildings.m_clUnusedBuildingsData[(int)eBuilding].time;
                    strDuration = Utilities.ConvertSecondsToHoursString(iSeconds);
                }

                // update UI

                m_clTbBuildingInfoHeader.Text = string.Format("{0} - {1}", Translations.GetString("IDS_BUILD_COST"), m_clBuildingsScreen.GetBuildingName(eBuilding));

                // Order matters: the value boxes are refitted to their new text first, then each
                // LabelledControl refits around its box and icon, and only then is the table
                // recalculated; any other order would lay out stale sizes.
                m_clTbBuildingPrice.SetTextAndFitSizeToContents(strPrice);
                m_clTbBuildingDuration.SetTextAndFitSizeToContents(strDuration);

                m_clLblBuildingPrice.FitSizeToContents();
                m_clLblBuildingDuration.FitSizeToContents();
                m_clLytBuildingInfo.RecalcLayout();
            }
        }

        /// <summary>
        /// OK is enabled when Gold is at least the price: a price of 500 with 499 Gold disables it.
        /// If nothing is selected, or the type has no data, Enabled is left as it was.
        /// </summary>
        private void UpdateButtons()
        {
            if (m_clButtonGroup.SelectedButton != null)
            {
                Enums.BuildingTypes eBuilding = (Enums.BuildingTypes)m_clButtonGroup.SelectedButton.UserData;

                if (m_clGetUnusedBuildings.m_clUnusedBuildingsData != null && m_clGetUnusedBuildings.m_clUnusedBuildingsData.ContainsKey((int)eBuilding))
                {
                    int iPrice = m_clGetUnusedBuildings.m_clUnusedBuildingsData[(int)eBuilding].costs;
                    m_clBtBuild.Enabled = CUser.Instance.Gold >= iPrice;
                }
            }
        }

        /// <summary>
        /// Subscribed on every building radio button; refreshes the info first, then the OK state.
        /// </summary>
        private void OnSelectionChanged(RadioButton clSender)
        {
            UpdateSelectedBuildingInfo();
            UpdateButtons();
        }

        /// <summary>
        /// Each button gets textures for its three states, a fixed 90×75 rect and its building type
        /// as UserData, which the click and update code cast back. Types missing from the server
        /// data start disabled. The first enabled button to arrive while the group has no selection
        /// is selected after AddButton, and later calls check SelectedButton so they do not select
        /// a second one.
        /// </summary>
        private RadioButton AddBuildingRadioButton(LinearLayout clLytBuildingButtons, RadioButtonGroup clButtonGroup, Enums.BuildingTypes eBuilding)
        {
            RadioButton clRadioButton = new RadioButton();

            clRadioButton.SetTexture(RadioButton.EState.SELECTED, TextureManager.GetBuildingRadioButton(eBuilding, RadioButton.EState.SELECTED));
            clRadioButton.SetTexture(RadioButton.EState.NOT_SELECTED, TextureManager.GetBuildingRadioButton(eBuilding, RadioButton.EState.NOT_SELECTED));
            clRadioButton.SetTexture(RadioButton.EState.DISABLED, TextureManager.GetBuildingRadioButton(eBuilding, RadioButton.EState.DISABLED));
            clRadioButton.SetColor(RadioButton.EState.DISABLED, Color.White * 0.5f);
            clRadioButton.Rect = new Rectangle(0, 0, 90, 75);

            // find out if this building is available
            if (!m_clGetUnusedBuildings.m_clUnusedBuildingsData.ContainsKey((int)eBuilding))
            {
                clRadioButton.State = RadioButton.EState.DISABLED;
            }
            else
            {
                clRadioButton.State = RadioButton.EState.NOT_SELECTED;
            }

            clRadioButton.UserData = eBuilding;
            clRadioButton.OnSelectedStatusChanged += OnSelectionChanged;
            clButtonGroup.AddButton(clRadioButton);
            
            if (clButtonGroup.SelectedButton == null && clRadioButton.State == RadioButton.EState.NOT_SELECTED)
            {
                clRadioButton.State = RadioButton.EState.SELECTED;
            }
               
            clLytBuildingButtons.AddCell(LinearLayout.CreateDefaultCell(clRadioButton));
            return clRadioButton;
        }

        /// <summary>
        /// Constructing get_unused_buildings performs the request. Timeout is checked first; on
        /// timeout or failure, the matching inherited flag is set and false stops InitPanel.
        /// </summary>
        private bool UpdateDataFromServer()
        {
            // get unused buildings

            m_clGetUnusedBuildings = new ServerCall.BuildingInterface.get_unused_buildings();

            if (m_clGetUnusedBuildings.ConnectionTimeOut)
            {
                m_bConnectionTimeout = true;
                return false;
            }

            if (m_clGetUnusedBuildings.CallFailed)
            {
                m_bServerCallFailed = true;
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
