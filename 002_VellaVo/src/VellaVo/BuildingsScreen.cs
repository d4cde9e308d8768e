/*
 * Shows the player's four building slots as a 2×2 grid of tiles and lets the player inspect,
 * build, upgrade-watch and swap buildings. InitPanel loads the building data through CUser and
 * builds one tile per slot with CreateBuildingInfo. Each tile's controls and state go into an
 * SBuildingControls entry in m_arBuildingControls; these entries are structs, so edits must go
 * through the array index or be written back. Update counts construction timers down once a second
 * and refreshes a tile from the server when its timer hits zero. Dragging one building image onto
 * another tile asks for confirmation, and OnClosePanel then calls SwapBuildings, which updates the
 * server before moving the tiles.
 */
using System;
using System.Linq;
using System.Text;
using GameStates;
using BF_GUI;
using Microsoft.Xna.Framework;
using BF_Graphic;
//using BF_Network.Network.Types;

namespace VellaVo
{
    class BuildingsScreen : MainMenuPanel
    {
        //Variables
        const float IMAGE_SCALE = 0.25f;
        const int MAX_BUILDING_IMAGE_HEIGHT = 306;


        //Structures
        struct SBuildingControls
        {
            /// <summary>
            /// One tile's controls plus its building type, slot and countdown. The array holds
            /// copies, so changing a copied entry's value fields (building, position, timer) does
            /// not change the stored entry. Changing the controls it refers to does change the
            /// shared on-screen objects.
            /// </summary>
            public TableLayout m_clLytBuildingInfo;
            public TextBox m_clTbName;
            public TextBox m_clTbLevel;
            public Image m_clImgBuilding;            

            /// <summary>
            /// Label and value segments of the info strip; the value text is recoloured black,
            /// green or red by cost and construction state.
            /// </summary>
            public TextBox m_clTbInfoLabel;
            public TextBox m_clTbInfoValue;
            /// <summary>
            /// Icon segment of the info strip; it stays null when CreateInfoControl adds no icon,
            /// and UpdateInfoControl then adds one.
            /// </summary>
            public Image m_clImgInfo;
            public SegmentedControl m_clScInfo;

            /// <summary>
            /// Right-hand column of the image row that stacks the info strip above the
            /// Details/Build button; OnCreationFinished shifts it sideways.
            /// </summary>
            public LinearLayout m_clLytRegion;
            public TextButton m_clBtDetailsOrBuild;
	        public Enums.BuildingTypes	m_eBuilding;
            public Enums.BuildingPositions m_eBuildingPosition;
            /// <summary>
            /// Construction seconds still to count down; Update decrements it once per second and a
            /// value of 0 means idle.
            /// </summary>
            public long m_lUpgradeTimer;
        }

        //Variables
        SBuildingControls[] m_arBuildingControls;
        
        /// <summary>
        /// Outer 2×2 table whose four cells are the tile layouts; SwapBuildings exchanges its
        /// cells.
        /// </summary>
        TableLayout m_clLytBuildings;
        /// <summary>
        /// Tile layouts indexed by (int)BuildingPositions, unlike m_arBuildingControls, whose order
        /// is creation order; each position's int value must be 0..3.
        /// </summary>
        TableLayout[] m_clLytBuildingInfo;
        TextBox m_clTbDragAndDropInfo;
        
        /// <summary>
        /// Kept so OnClosePanel can tell the swap confirmation apart from other panels that close.
        /// </summary>
        MessageBox m_clSwapBuildingsMsgBox;
        /// <summary>
        /// Seconds collected since the last one-second countdown tick.
        /// </summary>
        float m_fUpdateTimer;
        
        /// <summary>
        /// Pending swap pair saved by OnDrop and read by OnClosePanel once the player answers the
        /// message box.
        /// </summary>
        Enums.BuildingTypes? m_eDraggedBuilding;
        Enums.BuildingTypes? m_eDropTargetBuilding;
        /// <summary>
        /// The open details screen, if any; Update refreshes it when its building finishes, and
        /// OnClosePanel clears it.
        /// </summary>
        BuildingDetailsScreen m_clBuildingDetailsScreen;
        

        //Methods
        public BuildingsScreen(Microsoft.Xna.Framework.Content.ContentManager clContent, BF_GUI.Panel clParent)
            : base(clContent, clParent, Translations.GetString("IDS_OVERVIEW_BUTTON_TITLE_BUILDINGS"))
        {
        }

        protected override void InitPanel()
        {
            base.InitPanel();

            // If the building data cannot be loaded, no tiles are built and m_arBuildingControls
            // stays null; Update and OnCreationFinished both handle that case.
            if (!UpdateDataFromServer())
                return;

            // The 45 pixels taken from the main width leave a margin beside the grid; the height
            // figure is not used by the code below.
            int iContentWidth = m_clLytMain.Width - 45;
            int iContentHeight = m_clLytMain.Height - m_clLytCaption.Height - SIZE_SMALL - 2 * SPACE_SMALL;            

            // Entries 0..3 are filled in order TL, TR, BL, BR below, but swaps later change each
            // entry's position, so callers must not rely on this order.
            m_arBuildingControls = new SBuildingControls[4];

            m_clLytBuildings = new TableLayout();            
            // Two rows of building height plus 30 (76 + 30 = 106) make the grid; a weight of 0.5
            // for each cell below splits each row's width evenly.
            m_clLytBuildings.AddRow(iContentWidth, GetMaxBuildingHeight() + 30, 0, 0, 0, 0, -1f);
            m_clLytBuildings.AddRow(iContentWidth, GetMaxBuildingHeight() + 30, 0, 0, 0, 0, -1f);

            m_clLytBuildingInfo = new TableLayout[4];

            //top-left
            Enums.BuildingTypes eBuilding = CUser.Instance.GetBuildingByPositionID((int)Enums.BuildingPositions.TOP_LEFT);
            // The entry is passed by ref so CreateBuildingInfo fills the array slot itself and not
            // a copy.
            m_clLytBuildingInfo[(int)Enums.BuildingPositions.TOP_LEFT] = CreateBuildingInfo(eBuilding, Enums.BuildingPositions.TOP_LEFT, ref m_arBuildingControls[0]);
            LinearLayout.SCell cellTL = LinearLayout.CreateDefaultCell(m_clLytBuildingInfo[(int)Enums.BuildingPositions.TOP_LEFT]);
            cellTL.m_fWeight = 0.5f;
            m_clLytBuildings.AddCell(0, cellTL);

            //top-right
            eBuilding = CUser.Instance.GetBuildingByPositionID((int)Enums.BuildingPositions.TOP_RIGHT);
            m_clLytBuildingInfo[(int)Enums.BuildingPositions.TOP_RIGHT] = CreateBuildingInfo(eBuilding, Enums.BuildingPositions.TOP_RIGHT, ref m_arBuildingControls[1]);
            LinearLayout.SCell cellTR = LinearLayout.CreateDefaultCell(m_clLytBuildingInfo[(int)Enums.BuildingPositions.TOP_RIGHT]);
            cellTR.m_fWeight = 0.5f;
            m_clLytBuildings.AddCell(0, cellTR);

            //bottom-left
            eBuilding = CUser.Instance.GetBuildingByPositionID((int)Enums.BuildingPositions.BOTTOM_LEFT);
            m_clLytBuildingInfo[(int)Enums.BuildingPositions.BOTTOM_LEFT] = CreateBuildingInfo(eBuilding, Enums.BuildingPositions.BOTTOM_LEFT, ref m_arBuildingControls[2]);
            LinearLayout.SCell cellBL = LinearLayout.CreateDefaultCell(m_clLytBuildingInfo[(int)Enums.BuildingPositions.BOTTOM_LEFT]);
            cellBL.m_fWeight = 0.5f;
            m_clLytBuildings.AddCell(1, cellBL);

            //bottom-right
            eBuilding = CUser.Instance.GetBuildingByPositionID((int)Enums.BuildingPositions.BOTTOM_RIGHT);
            m_clLytBuildingInfo[(int)Enums.BuildingPositions.BOTTOM_RIGHT] = CreateBuildingInfo(eBuilding, Enums.BuildingPositions.BOTTOM_RIGHT, ref m_arBuildingControls[3]);
            LinearLayout.SCell cellBR = LinearLayout.CreateDefaultCell(m_clLytBuildingInfo[(int)Enums.BuildingPositions.BOTTOM_RIGHT]);
            cellBR.m_fWeight = 0.5f;
            m_clLytBuildings.AddCell(1, cellBR);

            // The grid is sized before being added to the main layout so that the main layout gets
            // its real size.
            m_clLytBuildings.FitSizeToContents();
            LinearLayout.SCell cell = LinearLayout.CreateDefaultCell(m_clLytBuildings);
            m_clLytMain.AddCell(cell); 

            m_clTbDragAndDropInfo = new TextBox();
            // Hint bar under the grid that tells the player images can be dragged to swap
            // buildings.
            m_clTbDragAndDropInfo.Init("", g_FontSmall, Color.Black, Color.White * 0.75f, SPACE_SMALL, SPACE_TINY, SPACE_SMALL, SPACE_TINY, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);            
            m_clTbDragAndDropInfo.SetTextAndFitSizeToContents(Translations.GetString("IDS_BUILDING_SWAP_DRAG_AND_DROP"));
            m_clTbDragAndDropInfo.SetTexture(TextureManager.GetBackground());
            LinearLayout.SCell cell1 = LinearLayout.CreateDefaultCell(m_clTbDragAndDropInfo);
            m_clLytMain.AddCell(cell1);

            // Positions every added control; OnCreationFinished later relies on the rectangles
            // worked out here.
            m_clLytMain.RecalcLayout();
        }

        

        public override void OnCreationFinished()
        {
            base.OnCreationFinished();

            // m_arBuildingControls is null after a failed load, so the loop is skipped in that
            // case.
            if (!m_bConnectionTimeout  && !m_bServerCallFailed)
            {
                foreach (SBuildingControls sBuildingControls in m_arBuildingControls)
                {
                    // Sizes the info strip to its segment contents now that creation is done.
                    sBuildingControls.m_clScInfo.FitSizeToContents();

                    // Moves the region so its right edge lines up with the tile's right edge. For
                    // example, a region Right of 310 against a tile Right of 290 gives X -= 20; a
                    // negative difference moves the region to the right.
                    Rectangle rect = sBuildingControls.m_clLytRegion.Rect;
                    rect.X -= rect.Right - sBuildingControls.m_clLytBuildingInfo.Rect.Right;
                    sBuildingControls.m_clLytRegion.Rect = rect;
                    sBuildingControls.m_clLytRegion.RecalcLayout();
                }
            }
        }


        /// <summary>
        /// Recolours the dragged image every drag step to show whether dropping at LastDragPos
        /// would swap.
        /// </summary>
        public override void OnDrag(Control clSender, Vector2 sDragOffset)
        {
            base.OnDrag(clSender, sDragOffset);

            //determine dragged building
            Enums.BuildingTypes? eBuildingDragged = null;
            // The sender is the image being dragged; it is matched by reference against each
            // tile's image.
            foreach (SBuildingControls sBuildingControls in m_arBuildingControls)
            {
                if (sBuildingControls.m_clImgBuilding == clSender)
                {
                    eBuildingDragged = sBuildingControls.m_eBuilding;
                    break;
                }
            }

            //determine potential drop target

            Enums.BuildingTypes? eBuildingDropTarget = null;
            // The first tile whose rectangle contains the pointer counts as the target; null means
            // the pointer is outside all four tiles.
            foreach (SBuildingControls sBuildingControls in m_arBuildingControls)
            {
                if (sBuildingControls.m_clLytBuildingInfo.Rect.Contains(LastDragPos))
                {
                    eBuildingDropTarget = sBuildingControls.m_eBuilding;
                    break;
                }
            }

            // Neutral white outside the tiles or over the tile it came from, red over an empty
            // slot or the depot (they cannot be swapped), and green over any other building.
            if (eBuildingDropTarget == null)
                DraggedControlBlendColor = Color.White * 0.5f;
            else if (eBuildingDropTarget == Enums.BuildingTypes.FREE || eBuildingDropTarget == Enums.BuildingTypes.DEPOT)
            {
                DraggedControlBlendColor = Color.Red * 0.5f;
            }
            else if (eBuildingDropTarget == eBuildingDragged)
            {
                DraggedControlBlendColor = Color.White * 0.5f;
            }
            else
            {
                DraggedControlBlendColor = Color.Green * 0.5f;
            }
        }

        /// <summary>
        /// Repeats OnDrag's lookups at the drop point but only opens a confirmation; the swap
        /// itself happens in OnClosePanel on Yes.
        /// </summary>
        public override void OnDrop(Control clSender, Vector2 sDragOffset)
        {
            base.OnDrop(clSender, sDragOffset);

            //determine dragged building
            Enums.BuildingTypes? eBuildingDragged = null;
            foreach (SBuildingControls sBuildingControls in m_arBuildingControls)
            {
                if (sBuildingControls.m_clImgBuilding == clSender)
                {
                    eBuildingDragged = sBuildingControls.m_eBuilding;
                    break;
                }
            }

            //determine drop target

            Enums.BuildingTypes? eBuildingDropTarget = null;
            foreach (SBuildingControls sBuildingControls in m_arBuildingControls)
            {
                if (sBuildingControls.m_clLytBuildingInfo.Rect.Contains(LastDragPos))
                {
                    eBuildingDropTarget = sBuildingControls.m_eBuilding;
                    break;
                }
            }

            // A swap needs two different buildings, and neither may be FREE or DEPOT; any other
            // drop does nothing and leaves the pending pair untouched.
            if ((eBuildingDragged != null) &&
                (eBuildingDropTarget != null) &&
                (eBuildingDragged != eBuildingDropTarget) &&
                (eBuildingDragged != Enums.BuildingTypes.FREE) &&
                (eBuildingDropTarget != Enums.BuildingTypes.FREE) &&
                (eBuildingDropTarget != Enums.BuildingTypes.DEPOT) &&
                (eBuildingDragged != Enums.BuildingTypes.DEPOT))
            {
                // The pair is saved because the message box answers later through its callback and
                // not as a return value.
                m_eDraggedBuilding = eBuildingDragged;
                m_eDropTargetBuilding = eBuildingDropTarget;

                string strMsg = string.Format(Translations.GetString("IDS_CONFIRM_SWAP_BUILDINGS_MSG_BOX_TEXT"), GetBuildingName((Enums.BuildingTypes)eBuildingDragged), GetBuildingName((Enums.BuildingTypes)eBuildingDropTarget));
                // OnClosePanel is passed as the close callback and checks the sender against this
                // field.
                m_clSwapBuildingsMsgBox = MessageBox.ShowMsgBox(this, strMsg, Translations.GetString("IDS_SWAP_BUILDINGS"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_YES_NO, OnClosePanel);
            }
        }

        

        public override void Update(float fElapsedTime)
        {
            base.Update(fElapsedTime);

            // Countdown ticks are taken from the frame time. Resetting to 0 rather than
            // subtracting 1 drops any extra, so 1.03 s collected counts as one tick.
            m_fUpdateTimer += fElapsedTime;

            if (m_fUpdateTimer >= 1f)   //check upgrade timer every second
            {
                m_fUpdateTimer = 0f;

                // The null check in the loop condition covers a panel whose InitPanel stopped
                // after a failed load.
                for (int i = 0; m_arBuildingControls != null && i < m_arBuildingControls.Length; i++)
                {
                    if (m_arBuildingControls[i].m_lUpgradeTimer > 0)
                    {
                        // The entry is changed through the array index because the entries are
                        // structs; a foreach copy would lose the decrement.
                        m_arBuildingControls[i].m_lUpgradeTimer--;
                        m_arBuildingControls[i].m_clTbInfoValue.Text = Utilities.ConvertSecondsToHoursString(m_arBuildingControls[i].m_lUpgradeTimer);

                        if (m_arBuildingControls[i].m_lUpgradeTimer == 0)   //upgrade complete
                        {
                            // At zero the building is reloaded from the server. If it is still
                            // under construction, UpdateBuilding sets a new timer so the countdown
                            // goes on.
                            UpdateBuilding(m_arBuildingControls[i].m_eBuilding);
                            
                            //if upgraded building is shown in building details screen
                            if (m_clBuildingDetailsScreen != null)
                                if (m_arBuildingControls[i].m_eBuilding == m_clBuildingDetailsScreen.Building)
                                {
                                    // Only a details screen showing this same building is switched
                                    // back to normal and refreshed.
                                    m_clBuildingDetailsScreen.SetState(BuildingDetailsScreen.EState.NORMAL);
                                    m_clBuildingDetailsScreen.UpdateBuildingInfo();
                                }
                        }
                    }
                }
            }
        }
        
        bool UpdateDataFromServer()
        {
            // A false result is recorded as a connection timeout, which OnCreationFinished checks
            // before touching the tiles.
            if (!CUser.Instance.UpdateBuildingsFromServer(false))
            {
                m_bConnectionTimeout = true;
                return false;
            }

            return true;
        }

        int GetMaxBuildingHeight()
        {
            // Fixed height of the image row and of each region; the grid rows add 30 to it.
            return 76;
        }

        /// <summary>
        /// Builds one tile as a two-row table: row 0 holds the name and level on a 0.75 white band,
        /// and row 1 holds the building image plus a right-aligned region with the info strip and
        /// Details/Build button. Fills the given entry by ref and returns the tile layout.
        /// </summary>
        TableLayout CreateBuildingInfo(Enums.BuildingTypes eBuilding, Enums.BuildingPositions eBuildingPosition, ref SBuildingControls sBuildingControls)
        {
            sBuildingControls.m_eBuilding = eBuilding;
            sBuildingControls.m_eBuildingPosition = eBuildingPosition;

            sBuildingControls.m_clLytBuildingInfo = new TableLayout();
            sBuildingControls.m_clLytBuildingInfo.AddRow(200, 50, 0, 0, 0, 0, -1f);
            sBuildingControls.m_clLytBuildingInfo.SetRowColor(0, Color.White * 0.75f);
            sBuildingControls.m_clLytBuildingInfo.AddRow(200, GetMaxBuildingHeight(), 0, 0, 0, 0, -1f);

            

            // Row 1 is tinted with IMAGE_SCALE as its alpha, so it is a 25% white tint.
            sBuildingControls.m_clLytBuildingInfo.SetRowColor(1, Color.White * IMAGE_SCALE);

            sBuildingControls.m_clTbName = new TextBox();
            sBuildingControls.m_clTbName.Init(GetBuildingName(eBuilding), g_FontDefaultLarge, Color.Black, Color.Transparent, SPACE_TINY, SPACE_TINY, SPACE_TINY, SPACE_TINY, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
            sBuildingControls.m_clTbName.FitSizeToContents();
            sBuildingControls.m_clLytBuildingInfo.AddCell(0, LinearLayout.CreateDefaultCell(sBuildingControls.m_clTbName));

            CUser.SBuildingInfo sBuilding = CUser.Instance.GetBuilding(eBuilding);
            TileTexture texBuilding = TextureManager.GetBuilding(eBuilding, CUser.Instance.GetBuildingArtLevel(eBuilding));
            string strLevel = "";
            // An empty slot shows no level text. Otherwise the top level shown is max minus one,
            // so m_iLevel 3 with m_iMaxLevel 6 gives "<Level> 3 / 5".
            if (eBuilding != Enums.BuildingTypes.FREE)
                strLevel = string.Format("{0} {1} / {2}", Translations.GetString("IDS_LEVEL"), sBuilding.m_iLevel, sBuilding.m_iMaxLevel - 1);

            sBuildingControls.m_clTbLevel = new TextBox();      
            sBuildingControls.m_clTbLevel.Init(strLevel, g_FontSmall, Color.Black, Color.Transparent, SPACE_TINY, SPACE_TINY, SPACE_SMALL, SPACE_TINY, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
            sBuildingControls.m_clTbLevel.FitSizeToContents();

            LinearLayout.SCell cellTbLevel = LinearLayout.CreateDefaultCell(sBuildingControls.m_clTbLevel);
            cellTbLevel.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;
            cellTbLevel.m_fWeight = 1f;
            cellTbLevel.m_bControlFillCell = false;

            // Weight 1 with no fill lets this cell take the rest of row 0 while the text keeps its
            // size and sits on the right.
            sBuildingControls.m_clLytBuildingInfo.AddCell(0, cellTbLevel);
            sBuildingControls.m_clLytBuildingInfo.FitRowHeightToContents(0);

            //image
            float fScale = IMAGE_SCALE;   
            // The empty-slot art is drawn a little larger (0.3) than buildings (0.25) and without
            // a left border.
            if (eBuilding == Enums.BuildingTypes.FREE) //FREE
                fScale = 0.3f;

            sBuildingControls.m_clImgBuilding = new Image();
            sBuildingControls.m_clImgBuilding.SetTexture(texBuilding);
            // The size comes from the texture's first tile rectangle; a 400×300 tile at 0.25
            // becomes 100×75.
            sBuildingControls.m_clImgBuilding.Rect = new Rectangle(0, 0, (int)(texBuilding.m_sRects[0].Width * fScale), (int)(texBuilding.m_sRects[0].Height * fScale));
            // Only real, movable buildings can be dragged; empty slots and the depot stay where
            // they are.
            sBuildingControls.m_clImgBuilding.AllowDragAndDrop = (eBuilding != Enums.BuildingTypes.FREE && eBuilding != Enums.BuildingTypes.DEPOT);

            LinearLayout.SCell cellImgBuilding = LinearLayout.CreateDefaultCell(sBuildingControls.m_clImgBuilding);

            if (eBuilding == Enums.BuildingTypes.FREE) //FREE
            {
                cellImgBuilding.m_iBorderLeft = 0;
            }
            else
            {
                cellImgBuilding.m_iBorderLeft = SPACE_SMALL;
            }
            cellImgBuilding.m_iBorderBottom = SPACE_TINY;
            cellImgBuilding.m_eVAlignment = Graphic.EAlignmentV.ALIGN_BOTTOM;


            sBuildingControls.m_clLytBuildingInfo.AddCell(1, cellImgBuilding);

            sBuildingControls.m_clLytRegion = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, 0, GetMaxBuildingHeight());
            sBuildingControls.m_clLytRegion.Hitable = false;
            // The info strip gets the entry by ref so its label, value and icon segments are
            // stored in the entry.
            sBuildingControls.m_clScInfo = CreateInfoControl(eBuilding, sBuilding, ref sBuildingControls);

            LinearLayout.SCell cellScBuildingInfo = LinearLayout.CreateDefaultCell(sBuildingControls.m_clScInfo);
            cellScBuildingInfo.m_fWeight = 1f;
            cellScBuildingInfo.m_bControlFillCell = false;
            cellScBuildingInfo.m_eVAlignment = Graphic.EAlignmentV.ALIGN_TOP;
            cellScBuildingInfo.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;    
            sBuildingControls.m_clLytRegion.AddCell(cellScBuildingInfo);     
      
            string strBuildButtonTitle = Translations.GetString("IDS_DETAILS");
            // An empty slot's button reads Build and opens the building selection; every other
            // slot reads Details.
            if (eBuilding == Enums.BuildingTypes.FREE)
                strBuildButtonTitle = Translations.GetString("IDS_BUILD");

            sBuildingControls.m_clBtDetailsOrBuild = new TextButton();
            sBuildingControls.m_clBtDetailsOrBuild.Init(strBuildButtonTitle, g_FontDefaultLarge, Color.White, Color.White, 8, 8, 8, 8, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
            sBuildingControls.m_clBtDetailsOrBuild.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
            sBuildingControls.m_clBtDetailsOrBuild.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
            sBuildingControls.m_clBtDetailsOrBuild.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));
            sBuildingControls.m_clBtDetailsOrBuild.FitSizeToContents();
            // Each tile's button uses the same handler, which tells them apart by comparing the
            // sender with each entry's button.
            sBuildingControls.m_clBtDetailsOrBuild.OnClick += new Button.OnClickEvent(OnButtonClick);

            LinearLayout.SCell cellBtDetailsOrBuild = LinearLayout.CreateDefaultCell(sBuildingControls.m_clBtDetailsOrBuild);
            cellBtDetailsOrBuild.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;
            cellBtDetailsOrBuild.m_iBorderBottom = SPACE_SMALL;
            cellBtDetailsOrBuild.m_iBorderRight = SPACE_TINY;
            sBuildingControls.m_clLytRegion.AddCell(cellBtDetailsOrBuild);
            sBuildingControls.m_clLytRegion.FitWidthToContents();

            LinearLayout.SCell cellRegion = LinearLayout.CreateDefaultCell(sBuildingControls.m_clLytRegion);
            cellRegion.m_fWeight = 1f;
            cellRegion.m_bControlFillCell = false;
            cellRegion.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;
            cellRegion.m_eVAlignment = Graphic.EAlignmentV.ALIGN_BOTTOM;
            sBuildingControls.m_clLytBuildingInfo.AddCell(1, cellRegion);

            sBuildingControls.m_clLytBuildingInfo.FitSizeToContents();

            // The countdown starts from the server's remaining construction seconds; 0 means the
            // building is not under construction.
            sBuildingControls.m_lUpgradeTimer = sBuilding.m_lConstructionComplete;

            return sBuildingControls.m_clLytBuildingInfo;
        }

        /// <summary>
        /// Builds the info strip as label, value and an optional icon. Under construction it shows
        /// the time left with a build icon at 0.25. Otherwise it shows the upgrade cost with a gold
        /// icon at 0.5. The label and value segments are stored in the entry so later updates can
        /// change their text.
        /// </summary>
        SegmentedControl CreateInfoControl(Enums.BuildingTypes eBuilding, CUser.SBuildingInfo sBuildingInfo, ref SBuildingControls sBuildingControls)
        {
            string strLabel = "";
            string strValue = "";
            TileTexture icon = null;
            float iconScale = 1;

            if (sBuildingInfo.m_lConstructionComplete > 0) //under construction
            {
                strLabel = Translations.GetString("IDS_UNDER_CONSTRUCTION") + ":";
                icon = TextureManager.GetBuildIcon();
                iconScale = IMAGE_SCALE;

                strValue = Utilities.ConvertSecondsToHoursString(sBuildingInfo.m_lConstructionComplete);
            }
            else //upgradeable
            {
                strLabel = Translations.GetString("IDS_BUILD_COST") +  ":";
                // The cost is shown with group separators in the translation culture, for example
                // 12500 as "12,500" in English, followed by the translated item name.
                strValue = String.Format("{0} {1}", sBuildingInfo.m_iCurrentUpgradeCosts.ToString("n0", Translations.Culture), Translations.GetString("IDS_ITEM_1"));

                icon = TextureManager.GetGoldIcon();
                iconScale = 0.5f;
            }

            SegmentedControl scInfo = new SegmentedControl(g_FontSmall, Color.Black, SPACE_SMALL, SPACE_SMALL, SPACE_SMALL, SPACE_SMALL);
            sBuildingControls.m_clTbInfoLabel = scInfo.AddSegment(strLabel);
            sBuildingControls.m_clTbInfoValue = scInfo.AddSegment(strValue);
            if (sBuildingInfo.m_lConstructionComplete > 0)
            {
                sBuildingControls.m_clTbInfoValue.TextColor = Color.Black;
            }
            else
            {
                // Green when the player's gold covers the cost and red otherwise, so exactly equal
                // gold counts as affordable.
                sBuildingControls.m_clTbInfoValue.TextColor = (CUser.Instance.Gold >= sBuildingInfo.m_iCurrentUpgradeCosts) ? Color.Green : Color.Red;                
            }            

            if (icon != null)
                sBuildingControls.m_clImgInfo = scInfo.AddSegment(icon, iconScale);

            scInfo.FitSizeToContents();
            scInfo.Color = Color.White * 0.5f;
            // Hidden for empty slots and for buildings at their top level (level equal to max
            // minus one), since there is nothing to build there.
            scInfo.Visible = ((eBuilding != Enums.BuildingTypes.FREE) && (sBuildingInfo.m_iLevel != (sBuildingInfo.m_iMaxLevel - 1)));

            return scInfo;
        }

        /// <summary>
        /// Updates an existing info strip in place with the same rules as CreateInfoControl. It
        /// reuses the icon segment if one exists and adds it otherwise. The icon size is multiplied
        /// by the GUI scale factors.
        /// </summary>
        void UpdateInfoControl(Enums.BuildingTypes eBuilding, CUser.SBuildingInfo sBuildingInfo, ref SBuildingControls sBuildingControls)
        {
            string strLabel = "";
            string strValue = "";
            TileTexture icon = null;            

            if (sBuildingInfo.m_lConstructionComplete > 0) //under construction
            {
                strLabel = Translations.GetString("IDS_UNDER_CONSTRUCTION") + ":";
                icon = TextureManager.GetBuildIcon();

                strValue = Utilities.ConvertSecondsToHoursString(sBuildingInfo.m_lConstructionComplete);
                sBuildingControls.m_clTbInfoValue.TextColor = Color.Black;

                if (sBuildingControls.m_clImgInfo != null)    //update icon
                {
                    // The icon is made visible again before its texture and size are reset for the
                    // current state.
                    sBuildingControls.m_clScInfo.MakeSegmentVisible(sBuildingControls.m_clImgInfo, true);
                    sBuildingControls.m_clImgInfo.SetTexture(icon);
                    // Build icon size: the texture's first rectangle times 0.25 times the GUI
                    // scale on each axis.
                    sBuildingControls.m_clImgInfo.Rect = new Rectangle(0, 0, (int)(icon.m_sRects[0].Width * IMAGE_SCALE  * BF_GUI.GUI.ScaleX), (int)(icon.m_sRects[0].Height * IMAGE_SCALE  * BF_GUI.GUI.ScaleY));
                    
                }
                else //add icon
                {
                    sBuildingControls.m_clImgInfo = sBuildingControls.m_clScInfo.AddSegment(icon, IMAGE_SCALE);
                }
            }
            else //upgradeable
            {
                strLabel = Translations.GetString("IDS_BUILD_COST") +  ":";
                strValue = String.Format("{0} {1}", sBuildingInfo.m_iCurrentUpgradeCosts.ToString("n0", Translations.Culture), Translations.GetString("IDS_ITEM_1"));

                icon = TextureManager.GetGoldIcon();

                sBuildingControls.m_clTbInfoValue.TextColor = (CUser.Instance.Gold >= sBuildingInfo.m_iCurrentUpgradeCosts) ? Color.Green : Color.Red;
                if (sBuildingControls.m_clImgInfo != null)    //update icon
                {   
                    sBuildingControls.m_clScInfo.MakeSegmentVisible(sBuildingControls.m_clImgInfo, true);
                    sBuildingControls.m_clImgInfo.SetTexture(icon);
                    // Gold icon size: the same sum as above, at half size instead of 0.25.
                    sBuildingControls.m_clImgInfo.Rect = new Rectangle(0, 0, (int)(icon.m_sRects[0].Width * 0.5f * BF_GUI.GUI.ScaleX), (int)(icon.m_sRects[0].Height * 0.5f * BF_GUI.GUI.ScaleY));
                }
                else     //add icon
                {
                    sBuildingControls.m_clImgInfo = sBuildingControls.m_clScInfo.AddSegment(icon, 0.5f);  
                }
               
            }

            sBuildingControls.m_clTbInfoLabel.SetTextAndFitSizeToContents(strLabel);
            sBuildingControls.m_clTbInfoValue.SetTextAndFitSizeToContents(strValue);        
            // Same visibility rule as at creation, checked again because the building or level may
            // have changed.
            sBuildingControls.m_clScInfo.Visible = ((eBuilding != Enums.BuildingTypes.FREE) && (sBuildingInfo.m_iLevel != (sBuildingInfo.m_iMaxLevel - 1)));

            // The strip is re-sized last so the new text and icon widths are included.
            sBuildingControls.m_clScInfo.FitSizeToContents();
        }

        
        /// <summary>
        /// Looks for the tile that owns the clicked button. A built slot opens its details screen
        /// and stores it for Update and OnClosePanel. An empty slot opens the building selection
        /// for that position.
        /// </summary>
        void OnButtonClick(Button clSender)
        {
            foreach (SBuildingControls sBuildingControls in m_arBuildingControls)
            {
                if (clSender == sBuildingControls.m_clBtDetailsOrBuild)
                {
                    if (sBuildingControls.m_eBuilding != Enums.BuildingTypes.FREE)
                    {
                        m_clBuildingDetailsScreen = new BuildingDetailsScreen(StateManager.m_clContent, this, sBuildingControls.m_eBuilding, sBuildingControls.m_eBuildingPosition);
                        // The details screen closes through OnClosePanel so this panel can clear
                        // m_clBuildingDetailsScreen.
                        m_clBuildingDetailsScreen.Create(new Rectangle(10, 10, 460, 300));
                        m_clBuildingDetailsScreen.Caption = sBuildingControls.m_clTbName.Text;
                        m_clBuildingDetailsScreen.OnClose += OnClosePanel;
                    }
                    else
                    {
                        // The selection screen gets the slot position, not a building type,
                        // because the slot has no building yet.
                        BuildingSelectionScreen clBuildingSelectionScreen = new BuildingSelectionScreen(StateManager.m_clContent, this, sBuildingControls.m_eBuildingPosition);
                        clBuildingSelectionScreen.Create(new Rectangle(10, 10, 460, 300));
                    }
                }
            }
        }

        /// <summary>
        /// Puts a newly built type into the tile at the given position. The type is stored first
        /// because UpdateBuilding(BuildingTypes) finds its tile by type. If no tile has that
        /// position, nothing happens.
        /// </summary>
        public void HandleBuildingCreation(Enums.BuildingTypes eBuilding, Enums.BuildingPositions eBuildingPosition)
        {
            for (int i = 0; i < m_arBuildingControls.Length; i++)
            {
                if (m_arBuildingControls[i].m_eBuildingPosition == eBuildingPosition)
                {
                    m_arBuildingControls[i].m_eBuilding = eBuilding;
                    // Changed through the array index so the stored entry keeps the new type.
                    m_arBuildingControls[i].m_clBtDetailsOrBuild.SetTextAndFitSizeToContents(Translations.GetString("IDS_DETAILS"));
                    
                    UpdateBuilding(eBuilding);
                    return;
                }
            }
        }

        /// <summary>
        /// Redraws the tile at a position from the data CUser already holds, without a server call.
        /// FindIndex gives -1 if no tile has that position, and the index then throws, so the
        /// position must exist.
        /// </summary>
        public void UpdateBuilding(Enums.BuildingPositions eBuildingPosition)
        {
            int iIndex = Array.FindIndex(m_arBuildingControls, s => s.m_eBuildingPosition == eBuildingPosition);
            // Works on a copy; the value fields changed below reach the array only through the
            // write-back at the end.
            SBuildingControls sBuildingControls = m_arBuildingControls[iIndex];
            Enums.BuildingTypes eBuilding = CUser.Instance.GetBuildingByPositionID((int)eBuildingPosition);
            CUser.SBuildingInfo sBuildingInfo = CUser.Instance.GetBuilding(eBuilding);

            sBuildingControls.m_eBuilding = eBuilding;

            //update name
            sBuildingControls.m_clTbName.SetTextAndFitSizeToContents(GetBuildingName(eBuilding));

            //update level
            sBuildingControls.m_clTbLevel.SetTextAndFitSizeToContents(String.Format("{0} {1} / {2}", Translations.GetString("IDS_LEVEL"), sBuildingInfo.m_iLevel, sBuildingInfo.m_iMaxLevel - 1));
            // The level text is always rebuilt but hidden for an empty slot.
            sBuildingControls.m_clTbLevel.Visible = (eBuilding != Enums.BuildingTypes.FREE);               
            
            //update upgrade info
            UpdateInfoControl(eBuilding, sBuildingInfo, ref sBuildingControls);
            
            //update image
            TileTexture texBuilding = TextureManager.GetBuilding(eBuilding, CUser.Instance.GetBuildingArtLevel(eBuilding));
            sBuildingControls.m_clImgBuilding.SetTexture(texBuilding);
            // Building size here includes the GUI scale factors, with IMAGE_SCALE used for every
            // type.
            sBuildingControls.m_clImgBuilding.Rect = new Rectangle(0, 0, (int)(texBuilding.m_sRects[0].Width * IMAGE_SCALE  * BF_GUI.GUI.ScaleX), (int)(texBuilding.m_sRects[0].Height * IMAGE_SCALE  * BF_GUI.GUI.ScaleY));
            sBuildingControls.m_clImgBuilding.AllowDragAndDrop = (eBuilding != Enums.BuildingTypes.FREE && eBuilding != Enums.BuildingTypes.DEPOT);

            //update button text
            string strBuildButtonTitle = Translations.GetString("IDS_DETAILS");
            if (eBuilding == Enums.BuildingTypes.FREE)
                strBuildButtonTitle = Translations.GetString("IDS_BUILD");
            sBuildingControls.m_clBtDetailsOrBuild.SetTextAndFitSizeToContents(strBuildButtonTitle);

            // update layout
            sBuildingControls.m_clLytRegion.RecalcLayout();
            // The tile layout is found through the entry's current position, which SwapBuildings
            // keeps in step.
            m_clLytBuildingInfo[(int)sBuildingControls.m_eBuildingPosition].RecalcLayout();            

            // Writes the copy back so m_eBuilding and any icon segment added by UpdateInfoControl
            // are kept.
            m_arBuildingControls[iIndex] = sBuildingControls;

            // All tiles are recoloured because any change to the player's gold can change which
            // upgrades are affordable.
            UpdateInfoTextColors();
        }

        /// <summary>
        /// Reloads one building from the server and redraws its tile. It does nothing if no tile
        /// shows this type or the server call fails. It changes the controls through a copied
        /// entry, but sets the countdown through the array.
        /// </summary>
        public void UpdateBuilding(Enums.BuildingTypes eBuilding)
        {
            SBuildingControls sBuildingControls = new SBuildingControls();

            if (GetBuildingControls(eBuilding, ref sBuildingControls))
            {
                if (CUser.Instance.UpdateBuildingFromServer(eBuilding, false))
                {
                    CUser.SBuildingInfo sBuildingInfo = CUser.Instance.GetBuilding(eBuilding);

                    //update name
                    sBuildingControls.m_clTbName.SetTextAndFitSizeToContents(GetBuildingName(eBuilding));

                    //update level
                    sBuildingControls.m_clTbLevel.SetTextAndFitSizeToContents(String.Format("{0} {1} / {2}", Translations.GetString("IDS_LEVEL"), sBuildingInfo.m_iLevel, sBuildingInfo.m_iMaxLevel - 1));

                    //update upgrade info
                    UpdateInfoControl(eBuilding, sBuildingInfo, ref sBuildingControls);

                    //update image
                    TileTexture texBuilding = TextureManager.GetBuilding(eBuilding, CUser.Instance.GetBuildingArtLevel(eBuilding));
                    sBuildingControls.m_clImgBuilding.SetTexture(texBuilding);
                    sBuildingControls.m_clImgBuilding.Rect = new Rectangle(0, 0, (int)(texBuilding.m_sRects[0].Width * IMAGE_SCALE  * BF_GUI.GUI.ScaleX), (int)(texBuilding.m_sRects[0].Height * IMAGE_SCALE  * BF_GUI.GUI.ScaleY));
                    sBuildingControls.m_clImgBuilding.AllowDragAndDrop = (eBuilding != Enums.BuildingTypes.FREE  && eBuilding != Enums.BuildingTypes.DEPOT);

                    //update layout
                    sBuildingControls.m_clLytRegion.RecalcLayout();
                    m_clLytBuildingInfo[(int)sBuildingControls.m_eBuildingPosition].RecalcLayout();

                    // Remaining seconds are stored plus one, because the next Update tick
                    // subtracts one before showing the value; a server value of 120 gives 121,
                    // then 120 is shown. A finished building gets 0 and stops counting.
                    SetBuildingControlsUpgradeTimer(eBuilding, sBuildingInfo.m_lConstructionComplete > 0 ? sBuildingInfo.m_lConstructionComplete + 1 : 0);                        


                    UpdateInfoTextColors();
                }
            }
        }

        public string GetBuildingName(Enums.BuildingTypes eBuilding)
        {
            // Unknown types get "?"; each known type maps to its translation key.
            switch (eBuilding)
	        {
                default:
                    return "?";

                case Enums.BuildingTypes.DEPOT:
                     return Translations.GetString("IDS_DEPOT");
                case Enums.BuildingTypes.DRAGON_HOME:                        
                    return Translations.GetString("IDS_DRAGON_HOME");
                case Enums.BuildingTypes.MAGIC_LABORATORY:                        
                    return Translations.GetString("IDS_BUILDING_MAGIC_LAB");
                case Enums.BuildingTypes.LIBRARY:                        
                    return Translations.GetString("IDS_BUILDING_LIBRARY");
                case Enums.BuildingTypes.FREE:                        
                    return Translations.GetString("IDS_EMPTY_SPACE");
	        }
        }

        /// <summary>
        /// Sets each tile's value colour: black under construction, otherwise green or red by
        /// comparing the player's gold with that building's upgrade cost.
        /// </summary>
        void UpdateInfoTextColors()
        {
            for (int i = 0; i < m_arBuildingControls.Length; i++)
            {
                CUser.SBuildingInfo sBuilding = CUser.Instance.GetBuilding(m_arBuildingControls[i].m_eBuilding);

                if (sBuilding.m_lConstructionComplete > 0)
                {
                    m_arBuildingControls[i].m_clTbInfoValue.TextColor = Color.Black;
                }
                else
                {
                    m_arBuildingControls[i].m_clTbInfoValue.TextColor = (CUser.Instance.Gold >= sBuilding.m_iCurrentUpgradeCosts) ? Color.Green : Color.Red;
                }
            }
        }

        /// <summary>
        /// Copies the first entry showing the given type into the ref argument and returns whether
        /// one was found. When not found, the argument is left as it was passed in. With two empty
        /// slots, the first FREE entry in array order wins.
        /// </summary>
        bool GetBuildingControls(Enums.BuildingTypes eBuilding, ref SBuildingControls sBuildingControls)
        {
            for (int i = 0; i < m_arBuildingControls.Length; i++)
            {
                if (m_arBuildingControls[i].m_eBuilding == eBuilding)
                {
                    sBuildingControls = m_arBuildingControls[i];
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns 0 when no tile shows the type, because the passed-in default entry is then
        /// returned unchanged.
        /// </summary>
        public long GetBuildingControlsUpgradeTimer(Enums.BuildingTypes eBuilding)
        {
            SBuildingControls sBuildingControls = new SBuildingControls();
            GetBuildingControls(eBuilding, ref sBuildingControls);
            return sBuildingControls.m_lUpgradeTimer;
        }

        /// <summary>
        /// Writes the timer straight into the array entry for the first tile of that type, since a
        /// copied entry would not keep the value.
        /// </summary>
        void SetBuildingControlsUpgradeTimer(Enums.BuildingTypes eBuilding, long lUpgradeTimer)
        {
            for (int i = 0; i < m_arBuildingControls.Length; i++)
            {
                if (m_arBuildingControls[i].m_eBuilding == eBuilding)
                {
                    m_arBuildingControls[i].m_lUpgradeTimer = lUpgradeTimer;
                    break;
                }
            }
        }

        /// <summary>
        /// Shared close handler. A Yes on the swap confirmation carries out the saved swap. Closing
        /// the details screen clears its reference so Update stops refreshing it. Other senders are
        /// ignored.
        /// </summary>
        void OnClosePanel(ControlPanel clSender, ControlPanel.ECloseCode eCloseCode)
        {
            if (clSender == m_clSwapBuildingsMsgBox)
            {
                if (eCloseCode == ControlPanel.ECloseCode.CLOSE_CODE_YES)
                {
                    // Both parts of the saved pair must be set; OnDrop only sets them together.
                    if (m_eDraggedBuilding != null && m_eDropTargetBuilding != null)
                    {
                        SwapBuildings((Enums.BuildingTypes)m_eDraggedBuilding, (Enums.BuildingTypes)m_eDropTargetBuilding);
                    }
                }
            }
            else if (clSender == m_clBuildingDetailsScreen)
            {
                m_clBuildingDetailsScreen = null;
            }
        }

        /// <summary>
        /// Swaps two buildings on the server first and changes the grid only if the call succeeds,
        /// so a timeout or error leaves the screen unchanged. The UI step swaps the two grid cells,
        /// exchanges the entries' positions and re-indexes the tile layouts by their new positions.
        /// </summary>
        void SwapBuildings(Enums.BuildingTypes eFirstBuilding, Enums.BuildingTypes eSecondBuilding)
        {
            //update server
            //---------------------------------------------
            ServerCall.BuildingInterface.swap_building_positions swapCall = new ServerCall.BuildingInterface.swap_building_positions((int)eFirstBuilding, (int)eSecondBuilding);
            // The server call runs when constructed, and its result flags are read straight away.
            if (swapCall.ConnectionTimeOut)
            {
                StateManager.DisplayConnectionTimeoutMsgBox(false);
                return;
            }
            else if (swapCall.CallFailed)
            {
                StateManager.DisplayServerCallErrorMsgBox(false);
                return;
            }
            //---------------------------------------------
            
            //update ui
            SBuildingControls sFirstBuilding = new SBuildingControls();
            GetBuildingControls(eFirstBuilding, ref sFirstBuilding);
            SBuildingControls sSecondBuilding = new SBuildingControls();
            GetBuildingControls(eSecondBuilding, ref sSecondBuilding);

            int iFirstRow, iFirstCol;
            // Each building's current grid cell is found from its tile layout, because swaps mean
            // cell order no longer matches array order.
            m_clLytBuildings.GetRowColumnOfControl(sFirstBuilding.m_clLytBuildingInfo, out iFirstRow, out iFirstCol);
            int iSecondRow, iSecondCol;
            m_clLytBuildings.GetRowColumnOfControl(sSecondBuilding.m_clLytBuildingInfo, out iSecondRow, out iSecondCol);

            m_clLytBuildings.SwapCells(iFirstRow, iFirstCol, iSecondRow, iSecondCol);
            m_clLytBuildings.RecalcLayout();

            // Positions are exchanged in the copies, so each building keeps its controls but takes
            // the other's slot.
            Enums.BuildingPositions eFirstPosition = sFirstBuilding.m_eBuildingPosition;
            sFirstBuilding.m_eBuildingPosition = sSecondBuilding.m_eBuildingPosition;
            sSecondBuilding.m_eBuildingPosition = eFirstPosition;
            // The position-indexed tile array is rebuilt so later position lookups, such as in
            // UpdateBuilding, reach the right layout.
            m_clLytBuildingInfo[(int)sFirstBuilding.m_eBuildingPosition] = sFirstBuilding.m_clLytBuildingInfo;
            m_clLytBuildingInfo[(int)sSecondBuilding.m_eBuildingPosition] = sSecondBuilding.m_clLytBuildingInfo;
            // The copies are written back by type; this is needed because they were changed as
            // values.
            m_arBuildingControls[Array.FindIndex(m_arBuildingControls, s => s.m_eBuilding == eFirstBuilding)] = sFirstBuilding;
            m_arBuildingControls[Array.FindIndex(m_arBuildingControls, s => s.m_eBuilding == eSecondBuilding)] = sSecondBuilding;

            // Each moved tile and its region are laid out again in their new cells.
            sFirstBuilding.m_clLytBuildingInfo.RecalcLayout();
            sFirstBuilding.m_clLytRegion.RecalcLayout();

            sSecondBuilding.m_clLytBuildingInfo.RecalcLayout();
            sSecondBuilding.m_clLytRegion.RecalcLayout();
        }

    }
}
