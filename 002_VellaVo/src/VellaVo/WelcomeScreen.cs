/*
 * Builds the welcome panel from login-bonus data that it fetches from the server once, in
 * InitPanel. The panel shows today's reward, tiles for up to four bonus days starting at the
 * current login count, a middle row with either a running experience-bonus countdown or the
 * login-day count, and four milestone tiles, all in a five-row table. UpdateDataFromServer must
 * run before the Create… helpers, because they read the day and milestone arrays, m_iLoginCount
 * and the crown flag that the fetch fills. Update counts the bonus down once per second. When the
 * open animation finishes, a check mark pops in on a tracked animation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Text;
using Microsoft.Xna.Framework.Content;
using BF_GUI;
using BF_Graphic;
//using Ollivander;

namespace VellaVo
{
    // Klasse zum Anzeigen des Welcome-Screens
    class WelcomeScreen : MainMenuPanel
    {
        /// <summary>
        /// One bonus-day slot, copied field by field from a server bonus_list entry. A slot with no
        /// server entry stays default, so its m_iDay of 0 marks it as empty and the layout hides
        /// its tile.
        /// </summary>
        private struct SLoginBonusDay
        {
            /// <summary>
            /// Cast to Enums.WelcomeItemTypes to pick the day texture and the optional crown, and
            /// checked for the special and seedling types that clear the crown flag.
            /// </summary>
            public int m_iWelcomeItemType;
            public int m_iResourceGroup;
            public int m_iResourceType;
            /// <summary>
            /// Appended to the reward text only when it is above 1 and the type is not
            /// XP_BONUS_WITH_DURATION.
            /// </summary>
            public int m_iAmount;
            /// <summary>
            /// Taken from the entry's login_day. When it equals m_iLoginCount, the tile gets the
            /// tinted overlay frame and the final texture flag.
            /// </summary>
            public int m_iDay;

            public SLoginBonusDay(int iWelcomeItemType, int iResourceGroup, int iResourceType, int iAmount, int iDay)
            {
                m_iWelcomeItemType = iWelcomeItemType;
                m_iResourceGroup = iResourceGroup;
                m_iResourceType = iResourceType;
                m_iAmount = iAmount;
                m_iDay = iDay;
            }
        }

        /// <summary>
        /// One milestone. m_iDays is the login count at which it is shown as reached (m_iLoginCount
        /// &gt;= m_iDays), and the item type selects both its texture and its crown image.
        /// </summary>
        private struct SLoginBonusMilestone
        {
            public int m_iWelcomeItemType;
            public int m_iDays;

            public SLoginBonusMilestone(int iWelcomeType, int iDays)
            {
                m_iWelcomeItemType = iWelcomeType;
                m_iDays = iDays;
            }
        }

        /// <summary>
        /// Track index passed to StartTrack for the pop-in animation. InitPanel adds that animation
        /// as the only track on m_clTrfmDone.
        /// </summary>
        private const int DONE_ANIM_TRACK = 0;

        // LoginBonus-Daten
        private int m_iLoginCount;
        /// <summary>
        /// Number of day slots shown, starting at the current login. For example, a login count of
        /// 7 fills slots for keys 7, 8, 9 and 10.
        /// </summary>
        private const int NUM_DISPLAYED_LOGIN_BONUS_DAYS = 4;
        /// <summary>
        /// Slot i holds the bonus stored under key m_iLoginCount + i, so slot 0 is today's reward
        /// that the header text shows.
        /// </summary>
        private SLoginBonusDay[] m_arLoginBonusDays;
        /// <summary>
        /// Number of milestones read from the server list, which is indexed 0 to 3 directly.
        /// </summary>
        private const int NUM_LOGIN_BONUS_MILESTONES = 4;
        private SLoginBonusMilestone[] m_arLoginBonusMilestones;
        /// <summary>
        /// Compared with Enums.ResourceTypes.XP to decide whether the experience countdown row is
        /// shown.
        /// </summary>
        private int m_iBonusResourceType;
        /// <summary>
        /// Remaining bonus time in seconds. Update lowers it by one per elapsed second while the
        /// bonus is active.
        /// </summary>
        private int m_iRemainingBonusDuration;

        // GUI
        private TableLayout m_clTableLayout;
        /// <summary>
        /// Horizontal pair of the "today's reward" label and the reward text.
        /// </summary>
        private LinearLayout m_clLytLoginBonus;
        private TextBox m_clTbLoginBonus;
        private TextBox m_clTbLoginBonusValue;
        private LinearLayout m_clLytLoginBonusDays;
        /// <summary>
        /// One tile per day slot. After the main layout is recalculated, each tile gets
        /// UpdatePositions.
        /// </summary>
        private LayeredControl[] m_arLoginBonusImages;
        private TextBox m_clTbLoginDays;
        /// <summary>
        /// Created only when the experience bonus is active. Otherwise m_clTbLoginDays fills the
        /// same table row.
        /// </summary>
        private LinearLayout m_clLytActiveBonus;
        private TextBox m_clTbActiveBonus;
        private TextBox m_clTbActiveBonusValue;
        private TextBox m_clTbMilestones;
        private LinearLayout m_clLytLoginBonusDaysMilestones;
        private LayeredControl[] m_arMilestonesImages;
        /// <summary>
        /// Placed at a fixed x of 145, at a height taken from the day row after layout.
        /// </summary>
        private BF_GUI.Image m_clImgNextDayArrow;

        /// <summary>
        /// Parent transform of m_clImgDone. It carries the scale and fade track that makes the
        /// check mark pop in.
        /// </summary>
        private BF_GUI.Transform m_clTrfmDone;
        private TrackedAnimation m_clAnimDone;
        private BF_GUI.Image m_clImgDone;

        // Hilfsvariablen
        private bool m_bNoLoginBonusDayCrown;
        /// <summary>
        /// Vertical shift applied to the day frames, the next-day arrow and the done check mark
        /// when no displayed day has a crown type. With it, a frame offset of 21 becomes 16.
        /// </summary>
        private const int NO_LOGIN_BONUS_DAY_CROWN_OFFSET_Y = -5;

        /// <summary>
        /// Collects elapsed seconds between countdown ticks and is reset to 0 after each tick.
        /// </summary>
        private float m_fRemainingActiveBonusTimeUpdateTimer;

        /// <summary>
        /// The crown flag starts true, and only UpdateDataFromServer clears it, so this constructor
        /// must run before the fetch.
        /// </summary>
        public WelcomeScreen(ContentManager clContent, Panel clParent)
            : base(clContent, clParent, Translations.GetString("IDS_WELCOME_SCREEN_CAPTION"))
        {
            m_bNoLoginBonusDayCrown = true;
            m_fRemainingActiveBonusTimeUpdateTimer = 0;
        }

        /// <summary>
        /// Builds a translation key from the resource group plus the type number. For example,
        /// group SPELLS with type 12 looks up "IDS_SPELL_12", and any group other than accessory,
        /// spells or dye falls back to the IDS_ITEM_ prefix.
        /// </summary>
        private string GetLoginBonusDayText(SLoginBonusDay sLoginBonusDay)
        {
            string sText = string.Empty;

            Enums.ResourceGroups eResourceGroup = (Enums.ResourceGroups)sLoginBonusDay.m_iResourceGroup;
            if (eResourceGroup == Enums.ResourceGroups.ACCESSORY)
            {
                sText = Translations.GetString("IDS_DRESS_" + sLoginBonusDay.m_iResourceType);
            }
            else if (eResourceGroup == Enums.ResourceGroups.SPELLS)
            {
                sText = Translations.GetString("IDS_SPELL_" + sLoginBonusDay.m_iResourceType);
            }
            else if (eResourceGroup == Enums.ResourceGroups.DYE)
            {
                sText = Translations.GetString("IDS_DYE_" + sLoginBonusDay.m_iResourceType);
            }
            else
            {
                sText = Translations.GetString("IDS_ITEM_" + sLoginBonusDay.m_iResourceType);
            }

            // The amount uses the "n0" format of the current culture. For example, 1500 becomes "
            // (1,500)" in an English culture, while an amount of 1 adds nothing.
            if (sLoginBonusDay.m_iAmount > 1 && sLoginBonusDay.m_iResourceType != (int)Enums.ResourceTypes.XP_BONUS_WITH_DURATION)
            {
                sText += string.Format(" ({0:n0})", sLoginBonusDay.m_iAmount);
            }

            return sText;
        }

        /// <summary>
        /// Builds a 47×70 tile for one day. Controls are added in this order: frame, reward icon,
        /// grey line, day number, a tinted second frame for the current day, and the crown if one
        /// exists. All vertical positions derive from the frame offset, so the crown shift moves
        /// the whole tile content together.
        /// </summary>
        private LayeredControl CreateLoginBonusDay(WelcomeScreen.SLoginBonusDay sLoginBonusDay, FontID sFontID)
        {
            LayeredControl clLcLoginBonus = new LayeredControl(47, 70);


            // The frame starts 21 pixels down, which leaves room for a crown image placed at the
            // tile's origin above it.
            float fFrameOffsetX = 3;
            float fFrameOffsetY = 21;


            // kein Kronen-Tag?
            if (m_bNoLoginBonusDayCrown)
            {
                fFrameOffsetY += NO_LOGIN_BONUS_DAY_CROWN_OFFSET_Y;
            }

            //  ... mit Rahmen
            Image clImgFrame = new Image();

            clImgFrame.SetTexture(TextureManager.GetLoginDayFrame());
            clImgFrame.Rect = new Rectangle(0, 0, 41, 48);
            clLcLoginBonus.AddControl(clImgFrame, new Vector2(fFrameOffsetX, fFrameOffsetY));

            //  ... normales Bild
            Image clImgNormal = new Image();
            // The final flag passed to the texture lookup is true for the current day and for
            // every spell reward.
            TileTexture clTexLoginBonus = TextureManager.GetLoginBonus((Enums.WelcomeItemTypes)sLoginBonusDay.m_iWelcomeItemType, sLoginBonusDay.m_iResourceGroup, sLoginBonusDay.m_iResourceType, (m_iLoginCount == sLoginBonusDay.m_iDay) || sLoginBonusDay.m_iResourceGroup == (int)Enums.ResourceGroups.SPELLS);

            clImgNormal.SetTexture(clTexLoginBonus);
            clImgNormal.Rect = new Rectangle(0, 0, clTexLoginBonus.m_sRects[0].Width, clTexLoginBonus.m_sRects[0].Height);
            float fNormalOffsetY = 30;
            // Centers the icon in the 30-pixel band at the top of the frame. For example, with a
            // frame offset of 21 and an icon 20 high, the icon y is 21 + (30 − 20) / 2 = 26.
            float fNormalOffsetYDelta = fFrameOffsetY + (fNormalOffsetY - clImgNormal.Height) / 2;
            // Centers the icon horizontally inside the 41-wide frame. An icon 25 wide lands at (41
            // − 25) × 0.5 + 3 = 11.
            clLcLoginBonus.AddControl(clImgNormal, new Vector2((clImgFrame.Width - clImgNormal.Width) * 0.5f + fFrameOffsetX, fNormalOffsetYDelta));

            //  ... grauer Strich
            Image clImgLine = new Image();

            clImgLine.Color = new Color(168, 163, 163);
            clImgLine.Rect = new Rectangle(0, 0, 33, 1);
            // The line stays one pixel high regardless of vertical scaling.
            clImgLine.IgnoreScaleY = true;
            // The line sits at the bottom of the 30-pixel icon band, at y 51, or 46 when the crown
            // shift applies.
            float fLineOffsetY = fFrameOffsetY + fNormalOffsetY;
            clLcLoginBonus.AddControl(clImgLine, new Vector2((clImgFrame.Width - clImgLine.Width) / 2 + fFrameOffsetX, fLineOffsetY));

            //  ... Textbox mit Tagesanzahl
            float fDayTextOffsetY = fLineOffsetY - 3 + 2 * GUI.ScaleY;
            TextBox clTbLoginBonusDay = new TextBox();

            clTbLoginBonusDay.Init(
                sLoginBonusDay.m_iDay.ToString(),
                sFontID,
                Color.Black,
                Color.Transparent,
                0, 0, 0, 0,
                BF_Graphic.ETextAlignmentV.ALIGN_CENTERED,
                BF_Graphic.ETextAlignmentH.ALIGN_RIGHT,
                false);
            clTbLoginBonusDay.FitSizeToContents();

            Rectangle clRcLoginBonusDay = clTbLoginBonusDay.Rect;
            // The box width is fixed at 33, the same as the line, so the right-aligned number ends
            // at the line's right edge. Both are centered at x (41 − 33) / 2 + 3 = 7.
            clRcLoginBonusDay.Width = 33;
            clTbLoginBonusDay.Rect = clRcLoginBonusDay;

            clLcLoginBonus.AddControl(clTbLoginBonusDay, new Vector2((clImgFrame.Width - clTbLoginBonusDay.Width) / 2 + fFrameOffsetX, fDayTextOffsetY));


            // bereits abgeholt ?
            if (m_iLoginCount == sLoginBonusDay.m_iDay)
            {
                //  ... mit Rahmen
                Image clImgFrameRed = new Image();

                clImgFrameRed.SetTexture(TextureManager.GetLoginDayFrame());
                clImgFrameRed.Rect = new Rectangle(0, 0, 41, 48);
                clImgFrameRed.Color = Color.White * 0.6f;
                clLcLoginBonus.AddControl(clImgFrameRed, new Vector2(fFrameOffsetX, fFrameOffsetY));
            }

            // gibt es für diesen Tag ein Kronen-Tag?  
            TileTexture clTexLoginBonusCrown = TextureManager.GetLoginBonusCrown((Enums.WelcomeItemTypes)sLoginBonusDay.m_iWelcomeItemType);

            // The crown is optional and depends only on the item type. It is placed at the tile's
            // top-left corner.
            if (clTexLoginBonusCrown != null)
            {
                Image clImgLoginBonusCrown = new Image();
                clImgLoginBonusCrown.SetTexture(clTexLoginBonusCrown);
                clImgLoginBonusCrown.Rect = new Rectangle(0, 0, clTexLoginBonusCrown.m_sRects[0].Width, clTexLoginBonusCrown.m_sRects[0].Height);
                clLcLoginBonus.AddControl(clImgLoginBonusCrown, Vector2.Zero);
            }


            return clLcLoginBonus;
        }

        /// <summary>
        /// Lays out the day tiles horizontally, with 15 pixels before every tile except the first.
        /// The tile array is sized to NUM_DISPLAYED_LOGIN_BONUS_DAYS and the loop runs over the day
        /// array, which UpdateDataFromServer creates with that same length.
        /// </summary>
        private LinearLayout CreateLoginBonusDaysLayout()
        {
            FontID sFont = new FontID(Font.GAME_10_BOLD, 1.0f);
            LinearLayout clLoginBonusDays = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);

            m_arLoginBonusImages = new LayeredControl[NUM_DISPLAYED_LOGIN_BONUS_DAYS];

            for (int i = 0; i < m_arLoginBonusDays.Length; i++)
            {
                m_arLoginBonusImages[i] = CreateLoginBonusDay(m_arLoginBonusDays[i], sFont);
                // ungueltige Boni ausblenden
                m_arLoginBonusImages[i].Visible = (m_arLoginBonusDays[i].m_iDay != 0);

                LinearLayout.SCell clDayCell = LinearLayout.CreateDefaultCell(m_arLoginBonusImages[i]);
                clDayCell.m_iBorderLeft = (i > 0) ? 15 : 0;
                clLoginBonusDays.AddCell(clDayCell);
            }

            clLoginBonusDays.FitSizeToContents();

            return clLoginBonusDays;
        }

        /// <summary>
        /// Builds a 57×70 milestone tile with the same frame, icon, line and number stack as a day
        /// tile, but the frame starts 8 pixels in. A milestone counts as reached once the login
        /// count is at least its day count, not only on the exact day. Reached milestones get the
        /// tinted frame plus the 25×23 green check.
        /// </summary>
        private LayeredControl CreateLoginBonusMilestone(WelcomeScreen.SLoginBonusMilestone sLoginBonusMilestone, FontID sFontID)
        {

            float fOffsetX = 8;
            float fOffsetY = 21;

            LayeredControl clLcLoginBonusMilestones = new LayeredControl(57, 70);

            //  ... mit Rahmen
            Image clImgFrame = new Image();

            clImgFrame.SetTexture(TextureManager.GetLoginDayFrame());
            clImgFrame.Rect = new Rectangle(0, 0, 41, 48);
            clLcLoginBonusMilestones.AddControl(clImgFrame, new Vector2(fOffsetX, fOffsetY));

            //  ... normales Bild
            Image clImgNormal = new Image();
            TileTexture clTexLoginBonus = TextureManager.GetLoginBonusMilestone((Enums.WelcomeItemTypes)sLoginBonusMilestone.m_iWelcomeItemType);

            clImgNormal.SetTexture(clTexLoginBonus);
            clImgNormal.Rect = new Rectangle(0, 0, clTexLoginBonus.m_sRects[0].Width, clTexLoginBonus.m_sRects[0].Height);
            float fNormalOffsetY = 30;
            float fNormalOffsetYDelta = fOffsetY + (fNormalOffsetY - clImgNormal.Height) / 2;
            clLcLoginBonusMilestones.AddControl(clImgNormal, new Vector2((clImgFrame.Width - clImgNormal.Width) * 0.5f + fOffsetX, fNormalOffsetYDelta));

            //  ... grauer Strich
            Image clImgLine = new Image();

            clImgLine.Color = new Color(168, 163, 163);
            clImgLine.Rect = new Rectangle(0, 0, 33, 1);
            clImgLine.IgnoreScaleY = true;
            float fLineOffsetY = fOffsetY + fNormalOffsetY;
            clLcLoginBonusMilestones.AddControl(clImgLine, new Vector2((clImgFrame.Width - clImgLine.Width) / 2 + fOffsetX, fLineOffsetY));

            //  ... Textbox mit Tagesanzahl
            float fDayTextOffsetY = fLineOffsetY - 3 + 2 * GUI.ScaleY;
            TextBox clTbLoginBonusDay = new TextBox();

            clTbLoginBonusDay.Init(
                sLoginBonusMilestone.m_iDays.ToString(),
                sFontID,
                Color.Black,
                Color.Transparent,
                0, 0, 0, 0,
                BF_Graphic.ETextAlignmentV.ALIGN_CENTERED,
                BF_Graphic.ETextAlignmentH.ALIGN_RIGHT,
                false);
            clTbLoginBonusDay.FitSizeToContents();

            Rectangle clRcLoginBonusDay = clTbLoginBonusDay.Rect;
            clRcLoginBonusDay.Width = 33;
            clTbLoginBonusDay.Rect = clRcLoginBonusDay;

            clLcLoginBonusMilestones.AddControl(clTbLoginBonusDay, new Vector2((clImgFrame.Width - clTbLoginBonusDay.Width) / 2 + fOffsetX, fDayTextOffsetY));



            // bereits abgeholt ?
            if (m_iLoginCount >= sLoginBonusMilestone.m_iDays)
            {
                //  ... mit Rahmen
                Image clImgFrameRed = new Image();

                clImgFrameRed.SetTexture(TextureManager.GetLoginDayFrame());
                clImgFrameRed.Rect = new Rectangle(0, 0, 41, 48);
                clImgFrameRed.Color = Color.White * 0.6f;
                clLcLoginBonusMilestones.AddControl(clImgFrameRed, new Vector2(fOffsetX, fOffsetY));

                //  ... grüner Haken
                Image clImgGreen = new Image();

                clImgGreen.SetTexture(TextureManager.GetDoneIcon());
                clImgGreen.Rect = new Rectangle(0, 0, 25, 23);
                clLcLoginBonusMilestones.AddControl(clImgGreen, new Vector2(fOffsetX + 7, fOffsetY + 23));
            }

            // Bonus-Kette in jedem Falle darstellen
            //  ... Sonderzeichen
            Image clImgMilestone = new Image();
            // The milestone crown image is added for every milestone, with no null test, unlike
            // the day tiles.
            TileTexture clTexLoginBonusMilestone = TextureManager.GetLoginBonusCrown((Enums.WelcomeItemTypes)sLoginBonusMilestone.m_iWelcomeItemType);

            clImgMilestone.SetTexture(clTexLoginBonusMilestone);
            clImgMilestone.Rect = new Rectangle(0, 0, clTexLoginBonusMilestone.m_sRects[0].Width, clTexLoginBonusMilestone.m_sRects[0].Height);
            Vector2 vclImgMilestoneOffset = Vector2.Zero;
            // The seedling milestone's crown is nudged 1 pixel right and 6 pixels up. Every other
            // type sits at the tile origin.
            if ((int)Enums.WelcomeItemTypes.LOGIN_BONUS_MILESTONE_SEEDLING == sLoginBonusMilestone.m_iWelcomeItemType)
            {
                vclImgMilestoneOffset.X += 1;
                vclImgMilestoneOffset.Y += -6;
            }
            clLcLoginBonusMilestones.AddControl(clImgMilestone, vclImgMilestoneOffset);


            return clLcLoginBonusMilestones;
        }

        /// <summary>
        /// Same row building as for the days, but with 5 pixels between tiles. No milestone tile is
        /// hidden.
        /// </summary>
        private LinearLayout CreateLoginBonusMilestonesLayout()
        {
            FontID sFont = new FontID(Font.GAME_10_BOLD, 1.0f);
            LinearLayout clLoginBonusMilestones = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);

            m_arMilestonesImages = new LayeredControl[NUM_LOGIN_BONUS_MILESTONES];

            for (int i = 0; i < m_arLoginBonusMilestones.Length; i++)
            {
                m_arMilestonesImages[i] = CreateLoginBonusMilestone(m_arLoginBonusMilestones[i], sFont);

                LinearLayout.SCell clDayCell = LinearLayout.CreateDefaultCell(m_arMilestonesImages[i]);
                clDayCell.m_iBorderLeft = (i > 0) ? 5 : 0;
                clLoginBonusMilestones.AddCell(clDayCell);
            }

            clLoginBonusMilestones.FitSizeToContents();

            return clLoginBonusMilestones;
        }

        /// <summary>
        /// The get_login_bonus result flags are read right after construction. A timeout or failure
        /// sets the matching base-class flag and returns false, leaving every array unset, so
        /// InitPanel must stop at that point.
        /// </summary>
        private bool UpdateDataFromServer()
        {
            ServerCall.WelcomeInterface.get_login_bonus clGetLoginBonus = new ServerCall.WelcomeInterface.get_login_bonus();
            if (clGetLoginBonus.ConnectionTimeOut)
            {
                m_bConnectionTimeout = true;
                return false;
            }
            else if (clGetLoginBonus.CallFailed)
            {
                m_bServerCallFailed = true;
                return false;
            }
            else
            {
                m_iLoginCount = clGetLoginBonus.m_sData.login_count;
                m_iBonusResourceType = clGetLoginBonus.m_sData.bonus_resource_type;
                m_iRemainingBonusDuration = clGetLoginBonus.m_sData.bonus_remaining_duration;

                // Login Bonus holen
                m_arLoginBonusDays = new SLoginBonusDay[NUM_DISPLAYED_LOGIN_BONUS_DAYS];
                // Walks the keys from the login count to login count + 3 and stores each found key
                // in slot key − login count. For example, login count 5 with entries for 5 and 6
                // fills slots 0 and 1 and leaves slots 2 and 3 at m_iDay 0.
                for (int i = m_iLoginCount; i < m_iLoginCount + NUM_DISPLAYED_LOGIN_BONUS_DAYS; i++)
                {
                    if (clGetLoginBonus.m_sData.bonus_list.ContainsKey(i))
                    {
                        int iIndex = i - m_iLoginCount;

                        this.m_arLoginBonusDays[iIndex] = new SLoginBonusDay();
                        this.m_arLoginBonusDays[iIndex].m_iDay = clGetLoginBonus.m_sData.bonus_list[i].login_day;
                        this.m_arLoginBonusDays[iIndex].m_iWelcomeItemType = clGetLoginBonus.m_sData.bonus_list[i].welcome_item_type_id;
                        this.m_arLoginBonusDays[iIndex].m_iResourceGroup = clGetLoginBonus.m_sData.bonus_list[i].resource_group_id;
                        this.m_arLoginBonusDays[iIndex].m_iResourceType = clGetLoginBonus.m_sData.bonus_list[i].resource_type_id;
                        this.m_arLoginBonusDays[iIndex].m_iAmount = clGetLoginBonus.m_sData.bonus_list[i].amount;

                        // Any displayed day of the special or first-time seedling type clears the
                        // crown flag. Nothing in this class sets it back to true.
                        if (m_arLoginBonusDays[iIndex].m_iWelcomeItemType == (int)Enums.WelcomeItemTypes.LOGIN_BONUS_DAY_SPECIAL ||
                            m_arLoginBonusDays[iIndex].m_iWelcomeItemType == (int)Enums.WelcomeItemTypes.LOGIN_BONUS_DAY_SEEDLING_FIRST_TIME)
                        {
                            m_bNoLoginBonusDayCrown = false;
                        }
                    }
                }

                m_arLoginBonusMilestones = new SLoginBonusMilestone[NUM_LOGIN_BONUS_MILESTONES];
                // Milestones are copied by position 0 to 3, regardless of their login days.
                for (int i = 0; i < NUM_LOGIN_BONUS_MILESTONES; i++)
                {
                    this.m_arLoginBonusMilestones[i] = new SLoginBonusMilestone();
                    this.m_arLoginBonusMilestones[i].m_iDays = clGetLoginBonus.m_sData.milestones[i].login_day;
                    this.m_arLoginBonusMilestones[i].m_iWelcomeItemType = clGetLoginBonus.m_sData.milestones[i].welcome_item_type_id;
                }
            }

            return true;
        }

        /// <summary>
        /// First fetches the data, then builds the text boxes, the five-row table, the day and
        /// milestone rows, the next-day arrow and the hidden done icon with its animation. The
        /// arrow and icon positions read m_clLytLoginBonusDays.Rect, so they are computed only
        /// after m_clLytMain.RecalcLayout.
        /// </summary>
        protected override void InitPanel()
        {
            base.InitPanel();

            FontID sFontSmall = new FontID(Font.GAME_10_BOLD, 1.0f);
            FontID sFontBig = new FontID(Font.GAME_10, 1.0f);
            LinearLayout.SCell clCell;

            // kann nicht auf Server zugreifen?
            if (!UpdateDataFromServer())
                return;


            m_clTbLoginBonus = new TextBox();
            m_clTbLoginBonus.Init(
                Translations.GetString("IDS_TODAYS_REWARD"),
                sFontSmall,
                Color.Black,
                Color.Transparent,
                0, 0, 2, 0,
                BF_Graphic.ETextAlignmentV.ALIGN_CENTERED,
                BF_Graphic.ETextAlignmentH.ALIGN_RIGHT,
                false);
            m_clTbLoginBonus.FitSizeToContents();

            m_clTbLoginBonusValue = new TextBox();
            m_clTbLoginBonusValue.Init(
                GetLoginBonusDayText(m_arLoginBonusDays[0]),
                sFontBig,
                Color.Black,
                Color.Transparent,
                2, 0, 0, 0,
                BF_Graphic.ETextAlignmentV.ALIGN_CENTERED,
                BF_Graphic.ETextAlignmentH.ALIGN_LEFT,
                false);
            m_clTbLoginBonusValue.FitSizeToContents();

            // The experience countdown replaces the login-day text in table row 2. The same check
            // is repeated when the cells are added, so both places must stay in agreement.
            if (IsExperienceBonusActive())
            {
                m_clTbActiveBonus = new TextBox();
                m_clTbActiveBonus.Init(
                    Translations.GetString("IDS_ACTIVE_BONUS") + ":",
                    sFontSmall,
                    Color.Black,
                    Color.Transparent,
                    0, 0, 2, 0,
                    BF_Graphic.ETextAlignmentV.ALIGN_CENTERED,
                    BF_Graphic.ETextAlignmentH.ALIGN_RIGHT,
                    false);
                m_clTbActiveBonus.FitSizeToContents();

                m_clTbActiveBonusValue = new TextBox();
                m_clTbActiveBonusValue.Init(
                    "",    // Text wird im Update gesetzt!
                    sFontBig,
                    Color.Black,
                    Color.Transparent,
                    2, 0, 0, 0,
                    BF_Graphic.ETextAlignmentV.ALIGN_CENTERED,
                    BF_Graphic.ETextAlignmentH.ALIGN_LEFT,
                    false);
                // The countdown text is set before FitSizeToContents, so the box is sized to the
                // full "hh:mm:ss" string.
                UpdateRemainingBonusTimeValueTextBox();
                m_clTbActiveBonusValue.FitSizeToContents();

                m_clLytActiveBonus = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);
                m_clLytActiveBonus.AddCell(LinearLayout.CreateDefaultCell(m_clTbActiveBonus));
                m_clLytActiveBonus.AddCell(LinearLayout.CreateDefaultCell(m_clTbActiveBonusValue));
                m_clLytActiveBonus.FitSizeToContents();
            }
            else
            {
                string sText = null;
                // A login count of 1 gets its own first-day text. Any other count fills the
                // placeholder of the "day X" format string.
                if (m_iLoginCount == 1)
                {
                    sText = Translations.GetString("IDS_LOGIN_BONUS_FIRST_DAY");
                }
                else
                {
                    sText = string.Format(Translations.GetString("IDS_LOGIN_BONUS_DAY_X"), m_iLoginCount);
                }
                m_clTbLoginDays = new TextBox();
                m_clTbLoginDays.Init(
                    sText,
                    sFontBig,
                    Color.Black,
                    Color.Transparent,
                    0, 0, 0, 0,
                    BF_Graphic.ETextAlignmentV.ALIGN_CENTERED,
                    BF_Graphic.ETextAlignmentH.ALIGN_CENTERED,
                    false);
            }

            m_clLytLoginBonus = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);
            m_clLytLoginBonus.AddCell(LinearLayout.CreateDefaultCell(m_clTbLoginBonus));
            m_clLytLoginBonus.AddCell(LinearLayout.CreateDefaultCell(m_clTbLoginBonusValue));
            m_clLytLoginBonus.FitSizeToContents();

            m_clTbMilestones = new TextBox();
            m_clTbMilestones.Init(
                Translations.GetString("IDS_MILESTONES"),
                sFontSmall,
                Color.Black,
                Color.Transparent,
                10, 0, 0, 0,
                BF_Graphic.ETextAlignmentV.ALIGN_CENTERED,
                BF_Graphic.ETextAlignmentH.ALIGN_CENTERED,
                false);

            // Five rows, each 340 wide: the reward heading, the day tiles, the bonus or login-day
            // text, the milestones heading and the milestone tiles. Headings use 50 percent white
            // and content rows 25 percent white.
            m_clTableLayout = new TableLayout();
            m_clTableLayout.AddRow(340, 24, 0, 0, 0, 0, -1.0f);
            m_clTableLayout.SetRowColor(0, Color.White * 0.5f);
            m_clTableLayout.AddRow(340, 74, 0, 0, 0, 0, -1.0f);
            m_clTableLayout.SetRowColor(1, Color.White * 0.25f);
            m_clTableLayout.AddRow(340, 24, 0, 0, 0, 0, -1.0f);
            m_clTableLayout.SetRowColor(2, Color.White * 0.25f);
            m_clTableLayout.AddRow(340, 24, 0, 10, 0, 0, -1.0f);
            m_clTableLayout.SetRowColor(3, Color.White * 0.5f);
            m_clTableLayout.AddRow(340, 74, 0, 0, 0, 0, -1.0f);
            m_clTableLayout.SetRowColor(4, Color.White * 0.25f);

            clCell = LinearLayout.CreateDefaultCell(m_clLytLoginBonus);
            clCell.m_fWeight = 1.0f;
            // Layouts keep their fitted size (fill off), while the single text boxes in rows 2 and
            // 3 fill their cell so their centered text spans the row.
            clCell.m_bControlFillCell = false;
            m_clTableLayout.AddCell(0, clCell);

            m_clLytLoginBonusDays = CreateLoginBonusDaysLayout();
            clCell = LinearLayout.CreateDefaultCell(m_clLytLoginBonusDays);
            clCell.m_fWeight = 1.0f;
            clCell.m_bControlFillCell = false;
            m_clTableLayout.AddCell(1, clCell);

            if (IsExperienceBonusActive())
            {
                clCell = LinearLayout.CreateDefaultCell(m_clLytActiveBonus);
                clCell.m_fWeight = 1.0f;
                clCell.m_bControlFillCell = false;
                m_clTableLayout.AddCell(2, clCell);
            }
            else
            {
                clCell = LinearLayout.CreateDefaultCell(m_clTbLoginDays);
                clCell.m_fWeight = 1.0f;
                clCell.m_bControlFillCell = true;
                m_clTableLayout.AddCell(2, clCell);
            }

            clCell = LinearLayout.CreateDefaultCell(m_clTbMilestones);
            clCell.m_fWeight = 1.0f;
            clCell.m_bControlFillCell = true;
            m_clTableLayout.AddCell(3, clCell);

            m_clLytLoginBonusDaysMilestones = CreateLoginBonusMilestonesLayout();
            clCell = LinearLayout.CreateDefaultCell(m_clLytLoginBonusDaysMilestones);
            clCell.m_fWeight = 1.0f;
            clCell.m_bControlFillCell = false;
            m_clTableLayout.AddCell(4, clCell);

            m_clTableLayout.FitSizeToContents();

            // The table goes into the base panel's main layout, aligned to the top with a −3 top
            // border.
            clCell = LinearLayout.CreateDefaultCell(m_clTableLayout);
            clCell.m_bControlFillCell = false;
            clCell.m_fWeight = 1.0f;
            clCell.m_iBorderTop = -3;
            clCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_TOP;
            m_clLytMain.AddCell(clCell);

            // Recalculates the layout first, so UpdatePositions places each tile's children
            // against the tile's final position.
            m_clLytMain.RecalcLayout();

            foreach (LayeredControl clLcLoginDay in m_arLoginBonusImages)
            {
                clLcLoginDay.UpdatePositions();
            }

            foreach (LayeredControl clLcMilestone in m_arMilestonesImages)
            {
                clLcMilestone.UpdatePositions();
            }

            //  ... Pfeil zeigt auf "nächsten Tag"
            m_clImgNextDayArrow = new BF_GUI.Image();
            TileTexture clTexNextDayArrow = TextureManager.GetLoginNextDayArrow();

            m_clImgNextDayArrow.SetTexture(clTexNextDayArrow);
            // Derived from the day row's position after layout: 2 below its top edge, or 3 above
            // it when the crown shift applies.
            int iImgNextDayArrowOffsetY = m_clLytLoginBonusDays.Rect.Y + 2;
            // kein Tag mit Krone => Pfeil höher
            if (m_bNoLoginBonusDayCrown)
            {
                iImgNextDayArrowOffsetY += NO_LOGIN_BONUS_DAY_CROWN_OFFSET_Y;
            }
            m_clImgNextDayArrow.Rect = new Rectangle(145, iImgNextDayArrowOffsetY, clTexNextDayArrow.m_sRects[0].Width, clTexNextDayArrow.m_sRects[0].Height);
            // The arrow is shown only while the login count is below 50.
            m_clImgNextDayArrow.Visible = (m_iLoginCount < 50);
            AddControl(m_clImgNextDayArrow, false);



            // "Done"-Haken, ist nur externer Background fuer die Button Animationen
            m_clImgDone = new BF_GUI.Image();
            m_clImgDone.SetTexture(TextureManager.GetDoneIcon());
            int iImgDoneOffsetY = m_clLytLoginBonusDays.Rect.Y + 44;
            // kein Tag mit Krone => Haken höher
            if (m_bNoLoginBonusDayCrown)
            {
                iImgDoneOffsetY += NO_LOGIN_BONUS_DAY_CROWN_OFFSET_Y;
            }

            m_clImgDone.Rect = new Rectangle(134, iImgDoneOffsetY, 25, 23);
            m_clImgDone.Visible = false;

            m_clTrfmDone = new BF_GUI.Transform();
            m_clTrfmDone.AddChild(m_clImgDone);
            AddControl(m_clTrfmDone, false);

            // > Animation: aufpoppen
            m_clAnimDone = new TrackedAnimation();

            // Width/2, Height/2
            Vector2 vecCenter = new Vector2(m_clImgDone.Rect.Center.X * GUI.ScaleX, m_clImgDone.Rect.Center.Y * GUI.ScaleY);

            // Origin
            m_clAnimDone.SetOriginChannel(vecCenter, vecCenter, TrackedAnimation.EInterpolation.EASE_OUT_BACK);

            // Translation
            m_clAnimDone.SetTranslationChannel(vecCenter, vecCenter, TrackedAnimation.EInterpolation.EASE_OUT_BACK);

            // Scale
            m_clAnimDone.SetScaleChannel(new Vector2(0, 0), new Vector2(1, 1), TrackedAnimation.EInterpolation.EASE_OUT_BACK);

            // Farbe
            m_clAnimDone.SetColorChannel(Color.White * 0, Color.White, TrackedAnimation.EInterpolation.EASE_OUT_BACK);


            m_clAnimDone.SetTiming(2.0f, 0.0f);
            m_clTrfmDone.AddTrack(m_clAnimDone);

            // Clears the user's flag once the panel has been built, so the screen is not requested
            // again.
            if (CUser.Instance.DisplayWelcomeScreen)
                CUser.Instance.DisplayWelcomeScreen = false;
        }

        /// <summary>
        /// While the experience bonus is active, it subtracts one second each time at least one
        /// second has gathered. The timer resets to 0 instead of keeping the remainder, so 0.6 +
        /// 0.6 counts as one tick and the extra 0.2 is dropped. When the duration reaches 0, the
        /// text shows "00:00:00" and ticking stops, because IsExperienceBonusActive turns false.
        /// </summary>
        public override void Update(float fElapsedTime)
        {
            base.Update(fElapsedTime);

            if (IsExperienceBonusActive())
            {
                m_fRemainingActiveBonusTimeUpdateTimer += fElapsedTime;
                if (m_fRemainingActiveBonusTimeUpdateTimer >= 1.0f)
                {
                    m_iRemainingBonusDuration--;
                    UpdateRemainingBonusTimeValueTextBox();
                    m_fRemainingActiveBonusTimeUpdateTimer = 0;
                }
            }
        }

        //-----------------------------------------------------------------------------------------
        private void UpdateRemainingBonusTimeValueTextBox()
        {
            // Days are folded into the hour figure. For example, 90061 seconds is 1 day, 1 hour, 1
            // minute and 1 second and shows as "25:01:01". The "+20%" part is fixed text.
            TimeSpan sTimeSpan = TimeSpan.FromSeconds(m_iRemainingBonusDuration);

            m_clTbActiveBonusValue.Text = string.Format("{0} (+20%) - {1:D2}:{2:D2}:{3:D2}",
                Translations.GetString("IDS_EXPERIENCE"),
                sTimeSpan.Hours + (sTimeSpan.Days * 24),
                sTimeSpan.Minutes,
                sTimeSpan.Seconds);
        }

        //-----------------------------------------------------------------------------------------
        private bool IsExperienceBonusActive()
        {
            // Requires both remaining seconds above 0 and the XP resource type. Because the
            // duration only decreases, a bonus that is inactive at init never becomes active
            // later, so m_clTbActiveBonusValue is only touched when it was created.
            return (m_iRemainingBonusDuration > 0 && m_iBonusResourceType == (int)Enums.ResourceTypes.XP);
        }

        // Zeigt den "Done"-Haken an, sobald das Panel geoeffnet ist.
        protected override void OnAnimOpenFinished()
        {
            // Makes the hidden check mark visible and starts its pop-in track once the panel has
            // finished opening.
            base.OnAnimOpenFinished();
            m_clImgDone.Visible = true;
            m_clTrfmDone.StartTrack(DONE_ANIM_TRACK);
        }
    }
}
