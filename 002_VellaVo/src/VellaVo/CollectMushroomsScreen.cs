/*
 * Shows a village map of growing mushrooms and lets the player harvest all of them at once for a
 * ruby cost, which may be zero. OnCreationFinished fetches the mushroom data through
 * UpdateDataFromServer, and GetMushroomDataCB turns that reply into a MushroomData array sorted by
 * map height, the counters, the text boxes and one jump animation per mushroom. A
 * System.Timers.Timer then asks for fresh data again after the number of seconds the server
 * returns. The collect button plays the bag and jump animations and sends a harvest call, and
 * HarvestAllMushroomsCB applies the resource changes and the new cost. Update plays an idle
 * animation on one random village mushroom at random intervals.
 */
using System;
using System.Collections.Generic;
using BF_GUI;
using BF_Graphic;
using static VellaVo.Enums;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace VellaVo
{
    /// <summary>
    /// Panel for the mushroom screen. Counters, controls and animation arrays are shared fields,
    /// written by the server callbacks and read by the layout, text and animation code.
    /// </summary>
    class CollectMushroomsScreen : MainMenuPanel
    {
        /* Animation variables */
        private const int MIN_ANIM_TIME_VALUE = 5;              /* The minimum time for the animation, the higher the value the lower the probability of the animation to appear */
        /// <summary>
        /// Random.Next treats its upper bound as exclusive, so callers pass MAX_ANIM_TIME_VALUE + 1
        /// and the idle gap is drawn from 5 to 10 inclusive.
        /// </summary>
        private const int MAX_ANIM_TIME_VALUE = 10;             /* The maximum time for the animation, the higher the value the lower the probability of the animation to appear */
        /// <summary>
        /// Used as the bottom border of the collect button cell in InitPanel.
        /// </summary>
        private const int BUTTONS_BOTTOM_OFFSET = 10;

        #region Private class MushroomData
        /// <summary>
        /// Encapsulates mushroom data
        /// </summary>
        private class MushroomData
        {
            /// <summary>
            /// Index of the magic mushroom map position
            /// </summary>
            public int      position_index;

            /// <summary>
            /// Mushroom asset type, sell cost of the npc, used as an index into the mushroom arrays
            /// </summary>
            public int      gather_item_type_id;

            /// <summary>
            /// Mushroom growth state, if 8 then a mushroom is at the position
            /// </summary>
            public int      current_growth_state;
        }
        #endregion

        /// <summary>
        /// Controls the bag animation state, double clicking the bag should not cause to visible changes
        /// </summary>
        private enum EBagAnimState
        {
            /// <summary>
            /// Initial state, set in the constructor before any collect click.
            /// </summary>
            BAG_CLOSED,
            /// <summary>
            /// Set in OnFinishedCB once the bag's opening animation has finished.
            /// </summary>
            BAG_OPENED
        }

        /// <summary>
        /// Indexed by MushroomData.position_index, which is the key of the server's mushroom map.
        /// Entry 0 is (0, 0). CalcMushroomPosition divides each point by 3840 and 1950 to get a
        /// fraction of the map image, so these coordinates must stay in that space.
        /// </summary>
        private static Point[] m_clMushroomPositions = new Point[]                          /* The mushroom map positions -> POINT(x, y) with a resolution of 3840x1950, magic number included */
        {
            new Point(0, 0),
            new Point(441, 231),
            new Point(491, 199),
            new Point(584, 639),
            new Point(478, 223),
            new Point(425, 262),
            new Point(616, 659),
            new Point(663, 661),
            new Point(720, 633),
            new Point(364, 279),
            new Point(898, 256),
            new Point(692, 642),
            new Point(841, 210),
            new Point(868, 232),
            new Point(1151, 506),
            new Point(1170, 529),
            new Point(1194, 546),
            new Point(3221, 656),
            new Point(3094, 613),
            new Point(3242, 640),
            new Point(3448, 263),
            new Point(3193, 667),
            new Point(3155, 642),
            new Point(2992, 251),
            new Point(2960, 270),
            new Point(3035, 233),
            new Point(3273, 630),
            new Point(3400, 210),
            new Point(3427, 232),
            new Point(2715, 390),
            new Point(3120, 622),
            new Point(2684, 523),
            new Point(2619, 590),
            new Point(2587, 680),
            new Point(440, 881),
            new Point(490, 849),
            new Point(536, 823),
            new Point(584, 802),
            new Point(620, 787),
            new Point(660, 774),
            new Point(720, 797),
            new Point(762, 821),
            new Point(803, 845),
            new Point(835, 865),
            new Point(416, 898),
            new Point(1136, 1036),
            new Point(3000, 881),
            new Point(3050,	849),
            new Point(3096, 823),
            new Point(3144,	802),
            new Point(3180, 787),
            new Point(3169, 1299),
            new Point(3110, 1274),
            new Point(3065, 1244),
            new Point(3254, 1291),
            new Point(3305, 1262),
            new Point(3359, 1229),
            new Point(2966, 915),
            new Point(3658, 1040),
            new Point(3451, 907),
            new Point(3220, 774),
            new Point(3254, 775),
            new Point(3285, 792),
            new Point(3313, 809),
            new Point(3343, 826),
            new Point(3373, 843),
            new Point(3400, 860),
            new Point(3427, 882),
            new Point(2648, 1058),
            new Point(2696, 1210),
            new Point(2660, 1236),
            new Point(395, 1551),
            new Point(436, 1533),
            new Point(486, 1502),
            new Point(524, 1481),
            new Point(563, 1461),
            new Point(619, 1440),
            new Point(674, 1427),
            new Point(730, 1448),
            new Point(782, 1479),
            new Point(836, 1524),
            new Point(905, 1502),
            new Point(909, 1446),
            new Point(969, 1443),
            new Point(1720, 1531),
            new Point(1770, 1499),
            new Point(1816, 1473),
            new Point(1675, 1555),
            new Point(1911, 1429),
            new Point(1917, 1393),
            new Point(1980, 1426),
            new Point(2026, 1450),
            new Point(2061, 1469),
            new Point(2095, 1495),
            new Point(2917, 1486),
            new Point(2898, 1463),
            new Point(2941, 1503),
            new Point(3077, 1482),
            new Point(3042, 1501),
            new Point(3109, 1470),
            new Point(3144, 1452),
            new Point(3220, 1424),
            new Point(3268, 1442),
            new Point(3305, 1460),
            new Point(3349, 1483),
            new Point(3406, 1513),
            new Point(3462, 1549),
            new Point(1914, 726),
            new Point(1970, 688),
            new Point(1657, 501),
            new Point(1790, 569),
            new Point(1904, 656),
            new Point(1884, 580),
            new Point(1966, 530),
            new Point(1984, 444),
            new Point(2053, 447),
            new Point(2056, 552),
            new Point(2131, 506),
            new Point(2234, 444),
            new Point(2246, 411),
            new Point(2295, 369),
            new Point(1750, 1099),
            new Point(1942, 1379),
            new Point(2174, 1090),
            new Point(2158, 1078),
            new Point(2089, 1016),
            new Point(2127, 990)
        };


        /// <summary>
        /// Sets up fonts, the disabled polling timer and the idle animation timing. No server data
        /// is loaded here, so every counter starts at zero.
        /// </summary>
        public CollectMushroomsScreen(ContentManager clContent, Panel clParent) : base(clContent, clParent, Translations.GetString("IDS_COLLECT_MUSHROOMS")) 
		{			
            /* Initialize all required text fonts (resolution of 800x480 (magic number included)) */
            m_sTextFont = new FontID(Font.GAME_10, 1.0F);
            // Both small fonts are built from the font IDs given here. InitPanel uses them for the
            // headlines and every count text box.
            m_sTextFont12 = new FontID(Font.GAME_10, 1.0F);
            m_sTextFont12Bold = new FontID(Font.GAME_10_BOLD, 1.0F);

            /* The village keeps no connection to the server, poll for the mushroom data */
            m_clTimerGetMushroomData = new System.Timers.Timer();
            // Each elapsed event issues a new get_mushroom_data call. System.Timers.Timer raises
            // Elapsed on a thread-pool thread.
            m_clTimerGetMushroomData.Elapsed += new System.Timers.ElapsedEventHandler(TimerGetMushroomDataCB);
            // The timer stays off until a successful GetMushroomDataCB or HarvestAllMushroomsCB
            // sets its Interval and enables it.
            m_clTimerGetMushroomData.Enabled = false;

            /* Init the mushroom animation parameters */
            m_clRandom                  = new Random((int) DateTime.Now.Ticks);
            // The first idle animation fires once m_fMushroomAnimTime exceeds this gap of 5 to 10.
            m_fNextMushroomAnimTime     = m_clRandom.Next(MIN_ANIM_TIME_VALUE, MAX_ANIM_TIME_VALUE + 1);
            // Update adds the frame time here until the gap is passed.
            m_fMushroomAnimTime         = 0.0F;

            /* No mushrooms collected yet, bag is closed */
            m_eBagAnimState             = EBagAnimState.BAG_CLOSED;
        }


        /// <summary>
        /// Loads the mushroom data before the base class finishes creation. The return value of
        /// UpdateDataFromServer is not used, so a failed load only leaves the counters and map
        /// empty.
        /// </summary>
        public override void OnCreationFinished()
        {
            /* Query the mushroom data from the server */
            UpdateDataFromServer();

            // Runs after the data load, so the base creation logic sees the counters and village
            // animations already set.
            base.OnCreationFinished();
        }


        /// <summary>
        /// The closed screen polls the mushroom data no more.
        /// </summary>
        protected override bool OnCloseRequest(ControlPanel.ECloseCode eCloseCode)
        {
            // Stops further get_mushroom_data calls once the screen closes. The method returns
            // true in every case.
            m_clTimerGetMushroomData.Stop();
            return true;
        }


        /// <summary>
        /// Builds one horizontal row (map with info text, village/stock count table, bag animation)
        /// and places the collect button below it, both appended to m_clLytMain. Text values come
        /// from the counters as they are at this moment, so they show zero until a server reply has
        /// been applied.
        /// </summary>
        protected override void InitPanel()
        {
            // The base setup runs first. Every cell built below is added to m_clLytMain
            // afterwards.
            base.InitPanel();

            /* Resource icons */
            TileTexture     clTxrMana           = TextureManager.GetResourceIconTexture(ResourceTypes.MANA_MUSHROOM);
            TileTexture     clTxrSeed           = TextureManager.GetResourceIconTexture(ResourceTypes.PLANT_MUSHROOM);
            TileTexture     clTxrGold           = TextureManager.GetResourceIconTexture(ResourceTypes.GOLD_MUSHROOM);
            TileTexture     clTxrKingdomPoints  = TextureManager.GetResourceIconTexture(ResourceTypes.XP_MUSHROOM);
            TileTexture     clTxrUnique         = TextureManager.GetResourceIconTexture(ResourceTypes.UNIQUE_MUSHROOM);
            // One 27x18 icon rectangle shared by all five mushroom icons.
            Rectangle       sIconRect           = new Rectangle(0, 0, 27, 18);              /* magic number included */

            LinearLayout.SCell      sCell;

            /* Panel container */
            LinearLayout            clLytInfoContainer                  = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL);

            /* Magic mushroom map */
            LinearLayout            clLytMagicMushroom                  = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL);
            // 50x32 rectangle used as the size of every count text box in the table.
            Rectangle               sRectIcon                           = new Rectangle(0, 0, 50, 32);

            /* Gathered mushrooms */
            LinearLayout            clLytGatheredMushrooms              = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL);
            // The headline row starts at 194x32 and is later fitted to its two headline cells.
            LinearLayout            clLytMushroomHeadlines              = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 194, 32);
            LinearLayout            clLytManaMushrooms                  = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL);
            LinearLayout            clLytSeedMushrooms                  = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL);
            LinearLayout            clLytGoldMushrooms                  = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL);
            LinearLayout            clLytKingdomPointMushrooms          = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL);
            LinearLayout            clLytUniqueMushrooms                = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL);

            // The map image is 206x124 before layout. Its final rectangle is copied into
            // m_sRectMushroomMap at the end of InitPanel and drives all mushroom positions.
            m_clImgMap = new Image(TextureManager.GetTexture(TileTextureID.MUSHROOM_MAP, 0), new Rectangle(0, 0, 206, 124));
            sCell = LinearLayout.CreateDefaultCell(m_clImgMap);
            // Two units of space between the map and the info text under it.
            sCell.m_iBorderBottom = 2;
            clLytMagicMushroom.AddCell(sCell);

            // Shows the number of harvests left today, max minus done. For example, a maximum of 3
            // with 1 done gives 2.
            m_clTbCollectInfo = new TextBox(string.Format(Translations.GetString("IDS_COLLECT_MUSHROOMS_INFO_COUNT"), (m_iMaxHarvestPerDay - m_iHarvestToday)), m_sTextFont, Color.Black, Color.Transparent, true, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, 0, 0, 0, 0);
            // The info text height is fitted for the map's width, so the text wraps to the map
            // column.
            m_clTbCollectInfo.FitHeightToContents(m_clImgMap.Width);
            clLytMagicMushroom.AddCell(LinearLayout.CreateDefaultCell(m_clTbCollectInfo));

            // The map column is sized to its two cells before it goes into the row.
            clLytMagicMushroom.FitSizeToContents();
            sCell = LinearLayout.CreateDefaultCell(clLytMagicMushroom);
            sCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_BOTTOM;
            // Negative border. Together with -38 on the bag cell's left, it changes the spacing
            // between the neighbouring cells of the row.
            sCell.m_iBorderRight = -36; /* magic number included */
            clLytInfoContainer.AddCell(sCell);

            /* Gathered mushrooms */
            m_clTbVillage = new TextBox(Translations.GetString("IDS_VILLAGE"), m_sTextFont12, Color.Black, Color.Transparent);
            // Width 0 is left to the cell. Weight 0.5 with fill lets the two headlines share the
            // row width equally.
            m_clTbVillage.Rect = new Rectangle(0, 0, 0, 32);
            sCell = LinearLayout.CreateDefaultCell(m_clTbVillage);
            // Same weight as the stock headline, so each takes half of the row.
            sCell.m_fWeight = 0.5f;
            sCell.m_bControlFillCell = true;
            clLytMushroomHeadlines.AddCell(sCell);

            m_clTbStock = new TextBox(Translations.GetString("IDS_STOCK"), m_sTextFont12, Color.Black, Color.Transparent);
            m_clTbStock.Rect = new Rectangle(0, 0, 0, 32);
            sCell = LinearLayout.CreateDefaultCell(m_clTbStock);
            sCell.m_fWeight = 0.5f;
            sCell.m_bControlFillCell = true;            
            clLytMushroomHeadlines.AddCell(sCell);

            // The headline row is sized to its cells before it is added as the table's first line.
            clLytMushroomHeadlines.FitSizeToContents();
            sCell = LinearLayout.CreateDefaultCell(clLytMushroomHeadlines);
            clLytGatheredMushrooms.AddCell(sCell);

            /* Mana mushroom */
            m_clTbAvailableManaMushrooms = new TextBox(m_iManaMushrooms.ToString("n0", Translations.Culture), m_sTextFont12Bold, Color.Black, Color.Transparent);
            m_clTbAvailableManaMushrooms.Rect = sRectIcon;
            clLytManaMushrooms.AddCell(LinearLayout.CreateDefaultCell(m_clTbAvailableManaMushrooms));
            m_clImgManaMushroom = new Image(clTxrMana, sIconRect);
            sCell = LinearLayout.CreateDefaultCell(m_clImgManaMushroom);
            sCell.m_iBorderLeft = 5;
            sCell.m_iBorderRight = 5;
            clLytManaMushrooms.AddCell(sCell);
            // Stock for this type is read from the user's resource values. UpdateTextData
            // refreshes it after each harvest or poll.
            m_clTbStockManaMushrooms = new TextBox(CUser.Instance[ResourceTypes.MANA_MUSHROOM].ToString("n0", Translations.Culture), m_sTextFont12Bold, Color.Black, Color.Transparent);
            m_clTbStockManaMushrooms.Rect = sRectIcon;
            clLytManaMushrooms.AddCell(LinearLayout.CreateDefaultCell(m_clTbStockManaMushrooms));

            // Each row is fitted to its three cells before it is stacked into the table column.
            clLytManaMushrooms.FitSizeToContents();
            sCell = LinearLayout.CreateDefaultCell(clLytManaMushrooms);
            clLytGatheredMushrooms.AddCell(sCell);

            /* Seed mushrooms */
            m_clTbAvailableSeedMushrooms = new TextBox(m_iPlantMushrooms.ToString("n0", Translations.Culture), m_sTextFont12Bold, Color.Black, Color.Transparent);
            m_clTbAvailableSeedMushrooms.Rect = sRectIcon;
            clLytSeedMushrooms.AddCell(LinearLayout.CreateDefaultCell(m_clTbAvailableSeedMushrooms));
            m_clImgSeedMushroom = new Image(clTxrSeed, sIconRect);
            sCell = LinearLayout.CreateDefaultCell(m_clImgSeedMushroom);
            sCell.m_iBorderLeft = 5;
            sCell.m_iBorderRight = 5;
            clLytSeedMushrooms.AddCell(sCell);
            m_clTbStockSeedMushrooms = new TextBox(CUser.Instance[ResourceTypes.PLANT_MUSHROOM].ToString("n0", Translations.Culture), m_sTextFont12Bold, Color.Black, Color.Transparent);
            m_clTbStockSeedMushrooms.Rect = sRectIcon;
            clLytSeedMushrooms.AddCell(LinearLayout.CreateDefaultCell(m_clTbStockSeedMushrooms));

            clLytSeedMushrooms.FitSizeToContents();
            sCell = LinearLayout.CreateDefaultCell(clLytSeedMushrooms);
            clLytGatheredMushrooms.AddCell(sCell);

            /* Gold mushrooms */
            m_clTbAvailableGoldMushrooms = new TextBox(m_iGoldMushrooms.ToString("n0", Translations.Culture), m_sTextFont12Bold, Color.Black, Color.Transparent);
            m_clTbAvailableGoldMushrooms.Rect = sRectIcon;
            clLytGoldMushrooms.AddCell(LinearLayout.CreateDefaultCell(m_clTbAvailableGoldMushrooms));
            m_clImgGoldMushroom = new Image(clTxrGold, sIconRect);
            sCell = LinearLayout.CreateDefaultCell(m_clImgGoldMushroom);
            sCell.m_iBorderLeft = 5;
            sCell.m_iBorderRight = 5;
            clLytGoldMushrooms.AddCell(sCell);
            m_clTbStockGoldMushrooms = new TextBox(CUser.Instance[ResourceTypes.GOLD_MUSHROOM].ToString("n0", Translations.Culture), m_sTextFont12Bold, Color.Black, Color.Transparent);
            m_clTbStockGoldMushrooms.Rect = sRectIcon;
            clLytGoldMushrooms.AddCell(LinearLayout.CreateDefaultCell(m_clTbStockGoldMushrooms));

            clLytGoldMushrooms.FitSizeToContents();
            sCell = LinearLayout.CreateDefaultCell(clLytGoldMushrooms);
            clLytGatheredMushrooms.AddCell(sCell);

            /* Kingdom point mushrooms */
            m_clTbAvailableEPMushrooms = new TextBox(m_iXPMushrooms.ToString("n0", Translations.Culture), m_sTextFont12Bold, Color.Black, Color.Transparent);
            m_clTbAvailableEPMushrooms.Rect = sRectIcon;
            clLytKingdomPointMushrooms.AddCell(LinearLayout.CreateDefaultCell(m_clTbAvailableEPMushrooms));
            m_clImgEPMushroom = new Image(clTxrKingdomPoints, sIconRect);
            sCell = LinearLayout.CreateDefaultCell(m_clImgEPMushroom);
            sCell.m_iBorderLeft = 5;
            sCell.m_iBorderRight = 5;
            clLytKingdomPointMushrooms.AddCell(sCell);
            m_clTbStockEPMushrooms = new TextBox(CUser.Instance[ResourceTypes.XP_MUSHROOM].ToString("n0", Translations.Culture), m_sTextFont12Bold, Color.Black, Color.Transparent);
            m_clTbStockEPMushrooms.Rect = sRectIcon;
            clLytKingdomPointMushrooms.AddCell(LinearLayout.CreateDefaultCell(m_clTbStockEPMushrooms));

            clLytKingdomPointMushrooms.FitSizeToContents();
            sCell = LinearLayout.CreateDefaultCell(clLytKingdomPointMushrooms);
            clLytGatheredMushrooms.AddCell(sCell);

            /* Unique mushrooms */
            m_clTbAvailableUniqueMushrooms = new TextBox(m_iUniqueMushrooms.ToString("n0", Translations.Culture), m_sTextFont12Bold, Color.Black, Color.Transparent);
            m_clTbAvailableUniqueMushrooms.Rect = sRectIcon;
            clLytUniqueMushrooms.AddCell(LinearLayout.CreateDefaultCell(m_clTbAvailableUniqueMushrooms));
            m_clImgUniqueMushroom = new Image(clTxrUnique, sIconRect);
            sCell = LinearLayout.CreateDefaultCell(m_clImgUniqueMushroom);
            sCell.m_iBorderLeft = 5;
            sCell.m_iBorderRight = 5;
            clLytUniqueMushrooms.AddCell(sCell);
            // Unlike the other rows, the unique stock comes from m_iCollectedUniqueMushrooms
            // rather than from a user resource.
            m_clTbStockUniqueMushrooms = new TextBox(m_iCollectedUniqueMushrooms.ToString("n0", Translations.Culture), m_sTextFont12Bold, Color.Black, Color.Transparent);
            m_clTbStockUniqueMushrooms.Rect = sRectIcon;
            clLytUniqueMushrooms.AddCell(LinearLayout.CreateDefaultCell(m_clTbStockUniqueMushrooms));

            clLytUniqueMushrooms.FitSizeToContents();
            sCell = LinearLayout.CreateDefaultCell(clLytUniqueMushrooms);
            clLytGatheredMushrooms.AddCell(sCell);
            
            // The table column is sized after all six lines (headlines plus five rows) have been
            // added.
            clLytGatheredMushrooms.FitSizeToContents();
            sCell = LinearLayout.CreateDefaultCell(clLytGatheredMushrooms);
            clLytInfoContainer.AddCell(sCell);

            /* Magic mushroom bag */
            STexture        sTxrBag = TextureManager.GetTexture(Animation.MUSHROOM_BAG);

            // The bag animation has 112x132 frames. Its rectangle centre is the target point of
            // every mushroom jump.
            m_clImgAnimBag = new ImageAnimation();
            m_clImgAnimBag.Init(new Rectangle(0, 0, 112, 132), sTxrBag.m_clTexture, sTxrBag.m_sRect, 112, 132, 0, 11, 20, BF_Graphic.TextureAnimation.EType.LINEAR, -1.0F);
            // The bag and every village mushroom share OnFinishedCB. The handler tells them apart
            // by comparing references.
            m_clImgAnimBag.OnFinished += new ImageAnimation.OnFinishedEvent(OnFinishedCB);
            sCell = LinearLayout.CreateDefaultCell(m_clImgAnimBag);
            // Bottom-aligned so the bag sits on the same baseline as the map column.
            sCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_BOTTOM;
            sCell.m_iBorderLeft = -38;
            sCell.m_iBorderBottom = 5;
            clLytInfoContainer.AddCell(sCell);

            // The whole row is fitted after the bag, its last cell, has been added.
            clLytInfoContainer.FitSizeToContents();
            sCell = LinearLayout.CreateDefaultCell(clLytInfoContainer);
            sCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_CENTERED;
            sCell.m_iBorderTop = -10;   /* Set the border to have the same distance from the rectangle as the buttons */
            m_clLytMain.AddCell(sCell);

            /* Collect button */
            m_clBtCollect = new ImageTextButton();
            // The button gets one background texture for each of the three visual states it uses.
            m_clBtCollect.SetTexture(BF_GUI.Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(BF_GUI.Button.EVisualStates.VsInactive));
            m_clBtCollect.SetTexture(BF_GUI.Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(BF_GUI.Button.EVisualStates.VsActive));
            m_clBtCollect.SetTexture(BF_GUI.Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(BF_GUI.Button.EVisualStates.VsDisabled));
            // Label format is "( cost ) text". For example, a cost of 0 produces "( 0 ) " followed
            // by the translated collect text. UpdateTextData rebuilds it in the same format.
            m_clBtCollect.Init(TextureManager.GetResourceIconTexture(ResourceTypes.PAYMENT),
                                new FontID(Font.GAME_12_BOLD, 1.0F),
                                String.Format("( {0} ) {1}", m_iHarvestRubyCosts, Translations.GetString("IDS_COLLECT_MUSHROOMS_COLLECT")),
                                Color.White, 0, 1.0F);
            // OnButtonClick checks the sender, so this handler reacts only to this button.
            m_clBtCollect.OnClick += new ImageTextButton.OnClickEvent(OnButtonClick);
            // Starts disabled unless the daily limit, ruby balance and village counts allow a
            // harvest (see MushroomsCollectable).
            m_clBtCollect.Enabled = MushroomsCollectable();
            sCell = LinearLayout.CreateDefaultCell(m_clBtCollect);
            sCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_BOTTOM;
            // Weight 1.0 gives the button cell the space left in the main layout. Bottom alignment
            // keeps the button at the lower edge.
            sCell.m_fWeight = 1.0F;
            sCell.m_bControlFillCell = false;           /* Don't fill the cell otherwise, the control won't be centered */
            sCell.m_iBorderBottom = BUTTONS_BOTTOM_OFFSET;
            m_clLytMain.AddCell(sCell);

            // The layout must be recalculated before the map rectangle is read below. Otherwise
            // CalcMushroomPosition would work from the map's pre-layout rectangle.
            m_clLytMain.RecalcLayout();

            /* Get the magic mushroom map rectangle */
            m_sRectMushroomMap = m_clImgMap.Rect;
        }


        /// <summary>
        /// Rebuilds one Transform, ImageAnimation and TrackedAnimation per entry of
        /// m_clMushroomData, in the same order. If the data is null or empty, nothing is touched
        /// and any existing animations stay as they were.
        /// </summary>
        private void UpdateMushroomsInVillage()
        {
            /* Hide all unused magic mushrooms */         
            if (m_clMushroomData != null && m_clMushroomData.Length > 0)
            {
                // Slot counter. It increments once per entry, so slot i always belongs to
                // m_clMushroomData[i], which Update relies on.
                int     iNextFreeField  = 0;
                Point   sBagCenter      = m_clImgAnimBag.Rect.Center;
                Vector2 sCenter         = new Vector2(sBagCenter.X, sBagCenter.Y);

                /* Delete all mushroom animations */
                if (m_clMushroomTransforms != null)
                {
                    // The old arrays were allocated together with the same length, so index i is
                    // valid in all three.
                    for (int i = 0; i < m_clMushroomTransforms.Length; i++)
                    {
                        RemoveControl(m_clMushroomTransforms[i]);
                        m_clMushroomTransforms[i]   = null;
                        m_clMushroomsInVillage[i]   = null;
                        m_clMushroomJumps[i]        = null;
                    }
                }

                // The new arrays match the data length. Any earlier arrays of a different length
                // are replaced, not reused.
                m_clMushroomTransforms  = new Transform[m_clMushroomData.Length];
                m_clMushroomsInVillage  = new ImageAnimation[m_clMushroomData.Length];
                m_clMushroomJumps       = new TrackedAnimation[m_clMushroomData.Length];

                /* Get all mushrooms in the village */
                foreach (MushroomData clData in m_clMushroomData)
                {
                    // The type id is cast to ResourceTypes. Every value other than the four listed
                    // cases, unique mushrooms included, gets the unique village animation.
                    switch ((ResourceTypes) clData.gather_item_type_id)
                    {
                        /* Mana mushroom */
                        case ResourceTypes.MANA_MUSHROOM:
                            /* Update the data */
                            UpdateMushroom(iNextFreeField, Animation.MANA_MUSHROOM_VILLAGE, CalcMushroomPosition(clData.position_index));
                            
                            // Each case advances the slot the same way, so no slot is skipped.
                            iNextFreeField++;
                            break;

                        /* Plant mushroom */
                        case ResourceTypes.PLANT_MUSHROOM:
                            /* Update the data */
                            UpdateMushroom(iNextFreeField, Animation.PLANT_MUSHROOM_VILLAGE, CalcMushroomPosition(clData.position_index));

                            iNextFreeField++;
                            break;

                        /* Gold mushroom */
                        case ResourceTypes.GOLD_MUSHROOM:
                            /* Update the data */
                            UpdateMushroom(iNextFreeField, Animation.GOLD_MUSHROOM_VILLAGE, CalcMushroomPosition(clData.position_index));

                            iNextFreeField++;
                            break;

                        /* XP mushroom */
                        case ResourceTypes.XP_MUSHROOM:
                            /* Update the data */
                            UpdateMushroom(iNextFreeField, Animation.XP_MUSHROOM_VILLAGE, CalcMushroomPosition(clData.position_index));

                            iNextFreeField++;
                            break;

                        /* Unique mushroom */
                        default:
                            /* Update the data */
                            UpdateMushroom(iNextFreeField, Animation.UNIQUE_MUSHROOM_VILLAGE, CalcMushroomPosition(clData.position_index));
                            
                            iNextFreeField++;
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Fills slot iIdx with an idle animation placed at the mushroom's map position, plus a
        /// jump track that carries it to the bag centre. The track is only attached here;
        /// OnButtonClick starts it with StartTrack(0).
        /// </summary>
        private void UpdateMushroom(int iIdx, Animation eAnim, Vector2 sMushroomPosition)
        {
            /* Get the texture */
            STexture    sTxrMushroom        = TextureManager.GetTexture(eAnim);
            // Base mushroom size 40x30, scaled to the resolution below.
            Rectangle   sRectMushroom       = new Rectangle(0, 0, 40, 30);
            Point       sBagCenter          = m_clImgAnimBag.Rect.Center;
            Vector2     sCenter             = new Vector2(sBagCenter.X, sBagCenter.Y);
            Vector2     sMiddle;
            Spline      mCurve;
            Vector2[]   pathControls;

            m_clMushroomsInVillage[iIdx]    = new ImageAnimation();
            m_clMushroomTransforms[iIdx]    = new Transform();
            m_clMushroomJumps[iIdx]         = new TrackedAnimation();

            /* Scale to the resolution */
            sRectMushroom.Width     = (int) Math.Round(sRectMushroom.Width * GUI.ScaleX, MidpointRounding.AwayFromZero);
            sRectMushroom.Height    = (int) Math.Round(sRectMushroom.Height * GUI.ScaleY, MidpointRounding.AwayFromZero);

            // The position from CalcMushroomPosition is also multiplied by the GUI scale and
            // rounded to whole pixels.
            sMushroomPosition.X     = (int) Math.Round(sMushroomPosition.X * GUI.ScaleX, MidpointRounding.AwayFromZero);
            sMushroomPosition.Y     = (int) Math.Round(sMushroomPosition.Y * GUI.ScaleY, MidpointRounding.AwayFromZero);

            // The texture frames are 40x30, the unscaled size of the mushroom rectangle.
            m_clMushroomsInVillage[iIdx].Init(sRectMushroom, sTxrMushroom.m_clTexture, sTxrMushroom.m_sRect, 40, 30, 0, 3, 4, BF_Graphic.TextureAnimation.EType.LINEAR, -1.0F);
            // When this animation ends, OnFinishedCB restarts it, so the mushroom keeps playing
            // while it sits in the village.
            m_clMushroomsInVillage[iIdx].OnFinished += new ImageAnimation.OnFinishedEvent(OnFinishedCB);
            m_clMushroomTransforms[iIdx].AddChild(m_clMushroomsInVillage[iIdx]);

            /* Start the jump animation */
            m_clMushroomTransforms[iIdx].Origin     = new Vector2(sRectMushroom.Width / 2, sRectMushroom.Height / 2);
            // The transform starts at the mushroom's map spot, which is also the first spline
            // control point.
            m_clMushroomTransforms[iIdx].Position   = sMushroomPosition;
            // Drawn at half size in the village and grown to 2.0 by the jump track.
            m_clMushroomTransforms[iIdx].Scale      = new Vector2(0.5F, 0.5F);

            /* Calc the middle and control points of the spline */
            sMiddle     = ((sCenter - m_clMushroomTransforms[iIdx].Position)/2.0F) + m_clMushroomTransforms[iIdx].Position;
            sMiddle.Y   = sMiddle.Y - 100.0F * GUI.ScaleY;          /* magic number included */

            // The spline runs from the map spot through the lifted midpoint to the bag centre.
            pathControls    = new Vector2[3] { m_clMushroomTransforms[iIdx].Position,
                                                sMiddle,
                                                sCenter };
                    
            mCurve = new Spline(pathControls);
            m_clMushroomJumps[iIdx].SetTiming(0.5f, 0.0f);
            // Translation follows the spline. The origin channel keeps the centre pivot unchanged
            // during the jump.
            m_clMushroomJumps[iIdx].SetTranslationChannel(mCurve, TrackedAnimation.EInterpolation.SQUARE);
            m_clMushroomJumps[iIdx].SetOriginChannel(m_clMushroomTransforms[iIdx].Origin, m_clMushroomTransforms[iIdx].Origin, TrackedAnimation.EInterpolation.SQUARE);
            // During the jump the sprite grows from 0.5 to 2.0 and fades from opaque white to
            // transparent.
            m_clMushroomJumps[iIdx].SetScaleChannel(m_clMushroomTransforms[iIdx].Scale, new Vector2(2.0F, 2.0F), TrackedAnimation.EInterpolation.EASE_OUT_BACK);
            m_clMushroomJumps[iIdx].SetColorChannel(Color.White, Color.Transparent, TrackedAnimation.EInterpolation.EASE_IN_EXPO);
            m_clMushroomTransforms[iIdx].AddTrack(m_clMushroomJumps[iIdx]);

            // The transform is added as a child control, which is why UpdateMushroomsInVillage
            // removes it before rebuilding.
            AddControl(m_clMushroomTransforms[iIdx], false);
        }


        /// <summary>
        /// Maps a position index to panel coordinates inside the map image, keeping 10 units clear
        /// on each edge. For example, (1920, 975) gives fractions 0.5 and 0.5; with a map rectangle
        /// left 100, width 206, top 50, height 124, the result is (100 + 10 + 186 * 0.5, 50 + 10 +
        /// 104 * 0.5) = (203, 112).
        /// </summary>
        private Vector2 CalcMushroomPosition(int iPositionIdx)
        {
            float       fX = 0.0F, fY = 0.0F;           

            // Indices at or past the end of the table return (0, 0).
            if (iPositionIdx < m_clMushroomPositions.Length)
            {
                /* Calc the relative position */
                fX = (float) m_clMushroomPositions[iPositionIdx].X / 3840.0F;
                fY = (float) m_clMushroomPositions[iPositionIdx].Y / 1950.0F;

                /* Calc the absolute position on the map, the alignment must be added */
                fX = m_sRectMushroomMap.Left + 10.0F + ((float) m_sRectMushroomMap.Width - 20.0F) * fX;
                fY = m_sRectMushroomMap.Top + 10.0F + ((float) m_sRectMushroomMap.Height - 20.0F) * fY;
            }

            return new Vector2(fX, fY);
        }


        /// <summary>
        /// Finish handler for both the bag and the village mushrooms, told apart by reference.
        /// </summary>
        public void OnFinishedCB(ImageAnimation clAnimation)
        {
            /* Is it the magic mushroom bag animation ? */
            if (m_clImgAnimBag == clAnimation)
            {
                /* The bag stays in the opened state */
                m_clImgAnimBag.Start(3, 0);

                /* Update the memory to be sure that the mushrooms are now in the village */
                m_eBagAnimState = EBagAnimState.BAG_OPENED;
            }
            /* A mushroom in the village ? */
            else if (m_clMushroomsInVillage != null && m_clMushroomsInVillage.Length > 0)
            {
                /* Update all mushrooms that are still sitting in the village */
                foreach (ImageAnimation clMushroom in m_clMushroomsInVillage)
                {
                    // Only the mushroom whose animation just ended is restarted. The loop stops at
                    // the first match.
                    if (clMushroom == clAnimation)
                    {
                        // Start(0, 0) restarts the finished mushroom animation.
                        clMushroom.Start(0, 0);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Adds the frame time until it passes the random gap, then resets the time, draws a new 5
        /// to 10 gap and plays an idle animation on one random mushroom. The frame that triggers
        /// does not add its own time.
        /// </summary>
        public override void Update(float fElapsedTime)
        {
            base.Update(fElapsedTime);

            /* Animation time reached ? */
            if (m_fMushroomAnimTime > m_fNextMushroomAnimTime)
            {
                /* Reset timer */
                m_fMushroomAnimTime         = 0.0F;
                // A new gap is drawn on every trigger, even when no mushrooms are present.
                m_fNextMushroomAnimTime     = m_clRandom.Next(MIN_ANIM_TIME_VALUE, MAX_ANIM_TIME_VALUE + 1);

                /* Get the mushroom data and start the animation */
                if (m_clMushroomData != null && m_clMushroomsInVillage != null && m_clMushroomsInVillage.Length > 0)
                {
                    // Random.Next(n) returns 0 to n - 1. The same index is read from
                    // m_clMushroomData, which matches slot order after UpdateMushroomsInVillage.
                    int iIdx = m_clRandom.Next(m_clMushroomsInVillage.Length);

                    /* Start the right animation */
                    switch ((ResourceTypes) m_clMushroomData[iIdx].gather_item_type_id)
                    {
                        // Mana, plant and gold mushrooms use Start(0, 7). XP uses Start(0, 3). The
                        // default case starts nothing.
                        case ResourceTypes.MANA_MUSHROOM:
                            m_clMushroomsInVillage[iIdx].Start(0, 7);
                            break;

                        case ResourceTypes.PLANT_MUSHROOM:
                            m_clMushroomsInVillage[iIdx].Start(0, 7);
                            break;

                        case ResourceTypes.GOLD_MUSHROOM:
                            m_clMushroomsInVillage[iIdx].Start(0, 7);
                            break;

                        case ResourceTypes.XP_MUSHROOM:
                            // XP mushrooms use a different end argument than the three types
                            // above.
                            m_clMushroomsInVillage[iIdx].Start(0, 3);
                            break;

                        // Unique and unknown types get no idle animation.
                        default:
                            break;
                    }
                }
            }
            else
            {
                m_fMushroomAnimTime += fElapsedTime;
            }
        }


        /// <summary>
        /// Only delegates to the base, which draws the child controls, the mushroom transforms
        /// included.
        /// </summary>
        public override void Render(SpriteBatch clSpriteBatch)
        {
            base.Render(clSpriteBatch);            
        }


        #region Networking stuff

        /// <summary>
        /// True only if harvests remain today, the user's rubies cover the current cost, and at
        /// least one mushroom of any of the five kinds is in the village. For example, 3 of 3
        /// harvests done gives false whatever the counts.
        /// </summary>
        private bool MushroomsCollectable()
        {
            return  m_iHarvestToday < m_iMaxHarvestPerDay && 
                    CUser.Instance.Rubies >= m_iHarvestRubyCosts &&
                    (m_iManaMushrooms > 0 || m_iPlantMushrooms > 0 || m_iGoldMushrooms > 0 || m_iXPMushrooms > 0 || m_iUniqueMushrooms > 0);
        }


        /// <summary>
        /// Plays the bag opening and every mushroom's jump together, then sends the harvest
        /// request. The button stays disabled until HarvestAllMushroomsCB re-evaluates it.
        /// </summary>
        private void OnButtonClick(Button clSender)
        {
            // Only the collect button is handled.
            if (m_clBtCollect == clSender)
            {
                /* Open the bag */
                m_clImgAnimBag.Start(0, 11);

                /* Start the animation for all mushrooms in the village */
                if (m_clMushroomTransforms != null)
                {
                    // Each transform has one track, added in UpdateMushroom, so track 0 is the
                    // jump.
                    foreach (Transform clAnim in m_clMushroomTransforms)
                    {
                        // The jump sends the mushroom to the bag centre and fades it out.
                        clAnim.StartTrack(0);
                    }
                }

                /* Query the mushrooms from the server */
                new ServerCall.GatherItemInterface.harvest_all_mushrooms(HarvestAllMushroomsCB);

                /* Disable the button for some time */
                m_clBtCollect.Enabled = false;
            }
        }


        /// <summary>
        /// Handles the harvest reply. A capacity-limit failure opens an info box. Only a reply
        /// without timeout or failure changes counters, resources, the cost, analytics and the
        /// polling timer. The button state is re-evaluated on every path.
        /// </summary>
        private void HarvestAllMushroomsCB(ServerCall.GatherItemInterface.harvest_all_mushrooms cl)
        {
            /* Depot is full */
            if (cl.CallFailed && cl.ErrorCode == (int)Enums.ErrorCodes.ERROR_CODE_RESOURCE_CAPACITY_LIMIT_REACHED)
            {
                /* Show the message box */
                m_clDepotFullMsgBox = MessageBox.ShowMsgBox(this,
                                                            Translations.GetString("IDS_RESOURCE_CAPACITY_LIMIT_REACHED_MSG_BOX_TEXT"),
                                                            Translations.GetString("IDS_ACTION_NOT_POSSIBLE"),
                                                            MessageBox.EType.TYPE_INFO,
                                                            MessageBox.EButtons.BUTTONS_OK,
                                                            OnClosePanel);
            }

            // A capacity-limit failure also has CallFailed set, so it skips this block and leaves
            // the counters unchanged.
            if (!cl.ConnectionTimeOut && !cl.CallFailed)
            {
                // Village counts are replaced with the server's values after the harvest.
                m_iHarvestToday     = cl.harvest_today;
                m_iManaMushrooms    = cl.m_iManaMushroomCount;
                m_iPlantMushrooms   = cl.m_iPlantMushroomCount;
                m_iGoldMushrooms    = cl.m_iGoldMushroomCount;
                m_iXPMushrooms      = cl.m_iXPMushroomCount;
                m_iUniqueMushrooms  = cl.m_iUniqueMushroomCount;

                #region Update the lands
                if (cl.resource_change != null)
                {
                    // Each entry adds a signed amount to the user's resource with that key.
                    foreach (KeyValuePair<int, int> asset in cl.resource_change)
                    {
                        CUser.Instance[(ResourceTypes)asset.Key] += asset.Value;
                    }
                }
                CUser.Instance[ResourceTypes.PAYMENT] -= m_iHarvestRubyCosts;
                #endregion

                #region Renvario
                // The analytics event also uses the cost that was just charged: a free harvest and
                // a paid one send different events.
                if (0 == m_iHarvestRubyCosts)
                {
                    RenvarioManager.CustomEvent("Android", "Village", "Mushrooms", "GatherMushrooms", "");
                }
                else
                {
                    RenvarioManager.CustomEvent("Android", "Monetization", "Village", "GatherMushrooms", m_iHarvestRubyCosts.ToString());
                }
                #endregion

                // A nonzero free flag makes the next harvest cost 0. Otherwise the user's
                // configured harvest-all cost applies.
                m_iHarvestRubyCosts = cl.harvest_all_for_free == 0 ? CUser.Instance.MagicMushroomsHarvestAllCosts : 0;
                // Unique mushrooms harvested now are added to the unique stock shown in the table.
                m_iCollectedUniqueMushrooms += cl.collectable_harvested;

                /* Get updated mushroom data next time */
                m_clTimerGetMushroomData.Interval   = Math.Max(cl.next_change, 1) * 1000;
                m_clTimerGetMushroomData.Enabled    = true;

                // Only the texts and button are refreshed here. The village animations are rebuilt
                // later, by a poll reply or by OnClosePanel.
                UpdateTextData();

                OverviewData.HarvestMushroomsForFree    = 0 == m_iHarvestRubyCosts;
                // Unique mushrooms are not part of this total.
                OverviewData.AvailableMushrooms         = m_iManaMushrooms + m_iPlantMushrooms + m_iGoldMushrooms + m_iXPMushrooms;
                // Same remaining-harvest value as the info text, e.g. max 3 with 1 done gives 2.
                OverviewData.CollectableMushroomsToday  = m_iMaxHarvestPerDay - m_iHarvestToday;
            }

            // Runs for failed replies too, so the button is enabled again whenever
            // MushroomsCollectable allows it.
            m_clBtCollect.Enabled = MushroomsCollectable();
        }


        /// <summary>
        /// Applies a get_mushroom_data reply. On timeout or failure nothing changes, and the timer
        /// keeps its previous state and interval.
        /// </summary>
        private void GetMushroomDataCB(ServerCall.GatherItemInterface.get_mushroom_data cl)
        {
            if (!cl.ConnectionTimeOut && !cl.CallFailed)
            {
                // A missing or empty map clears the data. UpdateMushroomsInVillage then returns
                // without rebuilding.
                if (cl.mushroom_map != null && cl.mushroom_map.Count > 0)
                {
                    int                                                 iIdx = 0;

                    // One entry per map key, and each key is the entry's position index.
                    m_clMushroomData = new MushroomData[cl.mushroom_map.Count];

                    foreach (KeyValuePair<int, ServerCall.GatherItemInterface.get_mushroom_data.mushroom_data> clMap in cl.mushroom_map)
                    {
                        m_clMushroomData[iIdx] = new MushroomData();
                        m_clMushroomData[iIdx].position_index       = clMap.Key;
                        m_clMushroomData[iIdx].gather_item_type_id  = clMap.Value.gather_item_type_id;
                        m_clMushroomData[iIdx].current_growth_state = clMap.Value.current_growth_state;

                        iIdx++;
                    }

                    /* Sort the array, the mushrooms later in the list must hide the mushrooms earlier in the list */
                    Array.Sort(m_clMushroomData, (value1, value2) =>
                        {
                            Vector2 val1 = CalcMushroomPosition(value1.position_index);
                            Vector2 val2 = CalcMushroomPosition(value2.position_index);
                            if (val1.Y < val2.Y)
                            {
                                return -1;
                            }
                            else if (val1.Y > val2.Y)
                            {
                                return 1;
                            }
                            else return 0;
                        });
                }
                else
                {
                    m_clMushroomData = null;
                }

                // The daily limit and counters are applied even when the map is empty.
                m_iHarvestToday         = cl.harvest_data.harvest_today;
                m_iMaxHarvestPerDay     = cl.harvest_data.max_harvest_per_day;
                // Same cost rule as in HarvestAllMushroomsCB: a nonzero free flag means cost 0.
                m_iHarvestRubyCosts     = cl.harvest_data.harvest_all_for_free == 0 ? CUser.Instance.MagicMushroomsHarvestAllCosts : 0;
                m_iManaMushrooms        = cl.m_iManaMushroomCount;
                m_iPlantMushrooms       = cl.m_iPlantMushroomCount;
                m_iGoldMushrooms        = cl.m_iGoldMushroomCount;
                m_iXPMushrooms          = cl.m_iXPMushroomCount;
                m_iUniqueMushrooms      = cl.m_iUniqueMushroomCount;
                // The unique stock is replaced here, not added to as after a harvest.
                m_iCollectedUniqueMushrooms = cl.m_iCollectedUniqueMushrooms;

                /* Get updated mushroom data next time */
                m_clTimerGetMushroomData.Interval   = Math.Max(cl.next_change, 1) * 1000;
                m_clTimerGetMushroomData.Enabled    = true;

                UpdateTextData();
                // Texts are refreshed first, then the village animations are rebuilt from the new,
                // sorted data.
                UpdateMushroomsInVillage();

                // The overview totals use the same formulas as in HarvestAllMushroomsCB.
                OverviewData.HarvestMushroomsForFree    = 0 == m_iHarvestRubyCosts;
                OverviewData.AvailableMushrooms         = m_iManaMushrooms + m_iPlantMushrooms + m_iGoldMushrooms + m_iXPMushrooms;
                OverviewData.CollectableMushroomsToday  = m_iMaxHarvestPerDay - m_iHarvestToday;
            }
        }


        /// <summary>
        /// Copies the counters and user resources into the text boxes and re-evaluates the button.
        /// Each control is null-checked, so controls that InitPanel has not created yet are
        /// skipped.
        /// </summary>
        private void UpdateTextData()
        {
            if (m_clTbCollectInfo != null)
            {
                // Same remaining-harvest formula as the text built in InitPanel.
                m_clTbCollectInfo.Text = String.Format(Translations.GetString("IDS_COLLECT_MUSHROOMS_INFO_COUNT"), (m_iMaxHarvestPerDay - m_iHarvestToday));
            }

            if (m_clBtCollect != null)
            {
                // Rebuilt in the same "( cost ) text" format as in InitPanel, so a new cost shows
                // at once.
                m_clBtCollect.Text = String.Format("( {0} ) {1}", m_iHarvestRubyCosts, Translations.GetString("IDS_COLLECT_MUSHROOMS_COLLECT"));
                m_clBtCollect.Enabled = MushroomsCollectable();
            }

            /* Update the stock amounts */
            if (m_clTbStockManaMushrooms != null)
            {
                // Stock values are read from the user's resources, which HarvestAllMushroomsCB
                // changes just before calling this method.
                m_clTbStockManaMushrooms.Text = CUser.Instance[ResourceTypes.MANA_MUSHROOM].ToString("n0", Translations.Culture);
            }

            if (m_clTbStockSeedMushrooms != null)
            {
                m_clTbStockSeedMushrooms.Text = CUser.Instance[ResourceTypes.PLANT_MUSHROOM].ToString("n0", Translations.Culture);
            }

            if (m_clTbStockGoldMushrooms != null)
            {
                m_clTbStockGoldMushrooms.Text = CUser.Instance[ResourceTypes.GOLD_MUSHROOM].ToString("n0", Translations.Culture);
            }

            if (m_clTbStockEPMushrooms != null)
            {
                m_clTbStockEPMushrooms.Text = CUser.Instance[ResourceTypes.XP_MUSHROOM].ToString("n0", Translations.Culture);
            }

            if (m_clTbStockUniqueMushrooms != null)
            {
                // The unique stock comes from the local counter, as in InitPanel.
                m_clTbStockUniqueMushrooms.Text = m_iCollectedUniqueMushrooms.ToString("n0", Translations.Culture);
            }

            /* Update the village amounts */
            if (m_clTbAvailableManaMushrooms != null)
            {
                // Village counts come from the latest server reply.
                m_clTbAvailableManaMushrooms.Text = m_iManaMushrooms.ToString("n0", Translations.Culture);
            }

            if (m_clTbAvailableSeedMushrooms != null)
            {
                m_clTbAvailableSeedMushrooms.Text = m_iPlantMushrooms.ToString("n0", Translations.Culture);
            }

            if (m_clTbAvailableGoldMushrooms != null)
            {
                m_clTbAvailableGoldMushrooms.Text = m_iGoldMushrooms.ToString("n0", Translations.Culture);
            }

            if (m_clTbAvailableEPMushrooms != null)
            {
                m_clTbAvailableEPMushrooms.Text = m_iXPMushrooms.ToString("n0", Translations.Culture);
            }

            if (m_clTbAvailableUniqueMushrooms != null)
            {
                m_clTbAvailableUniqueMushrooms.Text = m_iUniqueMushrooms.ToString("n0", Translations.Culture);
            }
        }

        // ************************************************************
        ///<summary>        
        /// Is called to get the mushroom data and set the next timer time        
        /// </summary>
        /// <param name="sender">
        ///     Sender object
        /// </param>
        /// <param name="e">
        ///     Event arguments
        /// </param>
        // ************************************************************
        private void TimerGetMushroomDataCB(object sender, System.Timers.ElapsedEventArgs e)
        {            
            // The call object is not kept; its reply arrives through GetMushroomDataCB.
            new ServerCall.GatherItemInterface.get_mushroom_data(GetMushroomDataCB);
        }


        ///********************************************************************
        /// <summary>
        /// 
        /// Make the blocking server call and update the gui
        /// 
        /// </summary>
        /// <returns>true on successfull updating, false on connection error</returns>
        ///********************************************************************
        private bool UpdateDataFromServer()
        {
            // Fetches the data with a call object built without a callback. Timeout and failure
            // are recorded in fields and return false; otherwise the result is handed to
            // GetMushroomDataCB.
            ServerCall.GatherItemInterface.get_mushroom_data     clGetMushroomData;

            /* Get the mushroom map data */
            clGetMushroomData   = new ServerCall.GatherItemInterface.get_mushroom_data();
            // A timeout stops the load before any counter or control is changed.
            if (clGetMushroomData.m_bConnectionTimeOut)
            {
                m_bConnectionTimeout = true;
                return false;
            }
            if (clGetMushroomData.CallFailed)
            {
                // A failed call is recorded and likewise leaves all data unchanged.
                m_bServerCallFailed = true;
                return false;
            }

            // GetMushroomDataCB runs its own timeout and failure checks as well; both pass here.
            GetMushroomDataCB(clGetMushroomData);
            
            return true;
        }


        // ************************************************************
        ///<summary>        
        /// Is called whenever the depot is full msg box closes       
        /// </summary>
        /// <param name="clSender">
        ///     Sender object
        /// </param>
        /// <param name="eCloseCode">
        ///     The code that caused the close
        /// </param>
        // ************************************************************
        private void OnClosePanel(ControlPanel clSender, ControlPanel.ECloseCode eCloseCode)
        {
            /* Is it depot full msg box */
            if (clSender == m_clDepotFullMsgBox)
            {
                /* Set to null */
                m_clDepotFullMsgBox = null;

                // Rebuilds the village mushrooms at their map positions with fresh, unstarted jump
                // tracks, using the data currently held.
                UpdateMushroomsInVillage();
            }
        }
        #endregion

        #region Private data
        /// <summary>
        /// Stock column boxes, filled from user resources except the unique one.
        /// </summary>
        private TextBox             m_clTbStockManaMushrooms;           /* Amount of mana mushrooms in stock */
        private TextBox             m_clTbStockSeedMushrooms;           /* Amount of seed mushrooms in stock */
        private TextBox             m_clTbStockGoldMushrooms;           /* Amount of gold mushrooms in stock */
        private TextBox             m_clTbStockEPMushrooms;             /* Amount of kingdom point mushrooms in stock */
        private TextBox             m_clTbStockUniqueMushrooms;         /* Amount of unique mushrooms in stock */
        /// <summary>
        /// Village column boxes, filled from the m_i*Mushrooms counters.
        /// </summary>
        private TextBox             m_clTbAvailableManaMushrooms;       /* Amount of mana mushrooms in the village */
        private TextBox             m_clTbAvailableSeedMushrooms;       /* Amount of seed mushrooms in the village */
        private TextBox             m_clTbAvailableGoldMushrooms;       /* Amount of gold mushrooms in the village */
        private TextBox             m_clTbAvailableEPMushrooms;         /* Amount of kingdom point mushrooms in the village */
        private TextBox             m_clTbAvailableUniqueMushrooms;     /* Amount of unique mushrooms in the village */

        private FontID              m_sTextFont12;                      /* Small text font (font scaling changes with resolution) */
        private FontID              m_sTextFont12Bold;                  /* Bold small text font (font scaling changes with resolution) */

        private	TextBox             m_clTbStock;                        /* Stock column headline */
        private	TextBox             m_clTbVillage;                      /* Villagea column headline */
        
        private TextBox             m_clTbCollectInfo;                  /* Collect info text box */
        private ImageTextButton     m_clBtCollect;                      /* Collect button */
        
        private Image               m_clImgMap;                         /* Image of the magic mushroom map */
        private ImageAnimation      m_clImgAnimBag;                     /* Image of the bag with the magic mushrooms */
        
        private Image               m_clImgManaMushroom;                /* Icon mana mushroom */
        private Image               m_clImgSeedMushroom;                /* Seed mushroom */
        private Image               m_clImgGoldMushroom;                /* Gold mushroom */
        private Image               m_clImgEPMushroom;                  /* Kingdom point mushroom */
        private Image               m_clImgUniqueMushroom;              /* Unique mushroom */
        private MessageBox          m_clDepotFullMsgBox;                /* Depot full message box */
        
        /// <summary>
        /// Together with m_iMaxHarvestPerDay, gives the remaining-harvest value shown in the info
        /// text.
        /// </summary>
        private int                 m_iHarvestToday;                    /* Amount of mushrooms harvested today */
        private int                 m_iMaxHarvestPerDay;                /* Max harvest of mushrooms per day */
        /// <summary>
        /// Zero when the server marks the harvest as free. Shown in the button label and checked
        /// against the user's rubies.
        /// </summary>
        private int                 m_iHarvestRubyCosts;                /* Ruby cost to harvest all mushrooms at once */
        private int                 m_iManaMushrooms;                   /* Mana mushrooms in village */
        private int                 m_iPlantMushrooms;                  /* Seed mushrooms in village */
        private int                 m_iGoldMushrooms;                   /* Gold mushrooms in village */
        private int                 m_iXPMushrooms;                     /* Kingdom point mushrooms in village */
        /// <summary>
        /// Counted by MushroomsCollectable but not included in OverviewData.AvailableMushrooms.
        /// </summary>
        private int                 m_iUniqueMushrooms;                 /* Unique mushrooms in village */
        /// <summary>
        /// Replaced by each data poll and increased by each harvest.
        /// </summary>
        private int                 m_iCollectedUniqueMushrooms;        /* Unique mushrooms in depot */
        
        /// <summary>
        /// Elapsed repeats at the current Interval, which each successful reply sets from
        /// next_change.
        /// </summary>
        private System.Timers.Timer m_clTimerGetMushroomData;           /* The village keeps no connection to the server, poll the data */
        /// <summary>
        /// Sorted by on-screen Y. Index i matches index i of the three animation arrays below.
        /// </summary>
        private MushroomData[]      m_clMushroomData;                   /* Mushroom data as array to worker faster with it */

        /// <summary>
        /// These three arrays are allocated together with the same length, and slot i of each
        /// belongs to the same mushroom.
        /// </summary>
        private ImageAnimation[]    m_clMushroomsInVillage;             /* Magic mushrooms sitting in the village */
        private TrackedAnimation[]  m_clMushroomJumps;                  /* Jump animation track */
        private Transform[]         m_clMushroomTransforms;             /* Animation per mushroom */
        /// <summary>
        /// Random gap of 5 to 10, redrawn after each trigger.
        /// </summary>
        private float               m_fNextMushroomAnimTime;            /* Time gap to next mushroom animation start */
        /// <summary>
        /// Reset to 0 whenever it passes m_fNextMushroomAnimTime.
        /// </summary>
        private float               m_fMushroomAnimTime;                /* Time for the mushroom animation */                
        private Random              m_clRandom;                         /* Default random number generator */
        private EBagAnimState       m_eBagAnimState;                    /* State of the bag animation, double touching should look same as single touch */
        /// <summary>
        /// Copied from the map image after the layout recalculation, so CalcMushroomPosition works
        /// from the map's laid-out rectangle.
        /// </summary>
        private Rectangle           m_sRectMushroomMap;                 /* Rectangle of the magic mushroom map */
        #endregion
    }
}
