/*
 * Seed picker. InitPanel adds a sliding selection with one SeedButton per eligible seed, starting
 * at the seed that CUser has selected. A click on a seed button stores that seed as
 * CUser.SelectedSeed and closes the screen with OK.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

using BF_GUI;

namespace VellaVo
{
    class SeedsScreen : MainMenuPanel
    {
        #region METHODS
        public SeedsScreen(ContentManager clContent, Panel clParent)
            : base(clContent, clParent, Translations.GetString("IDS_SEED_SELECTION"))
        {
        }

        protected override void InitPanel()
        {
            base.InitPanel();

            m_clSrSeeds = CreateSeedsRegion();
            LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(m_clSrSeeds);
            clCell.m_iBorderBottom = m_clLytCaption.Height / 2;
            clCell.m_fWeight = 1.0f;
            clCell.m_bControlFillCell = false;
            m_clLytMain.AddCell(clCell);

            m_clLytMain.RecalcLayout();
        }

        private SlideSelection CreateSeedsRegion()
        {
            Rectangle sRect = new Rectangle(0, 0, (int)(0.9f * m_clMasterTransform.Rect.Width), m_clMasterTransform.Rect.Height);
            SlideSelection clSr = new SlideSelection();
            clSr.Init(sRect, 128.0f, 0.6f, 128.0f, 0.6f, 5);

            // the seeds of the player's level; premium seeds only while he has some
            CUser clUser = CUser.Instance;
            int iEntry = 0;
            foreach (Enums.ResourceTypes eSeed in clUser.SeedIDs)
            {
                // A seed is listed only if it has plant constants and the player's level reaches
                // their character_level. A premium seed with none owned is skipped, while an
                // ordinary seed with none owned is listed but disabled below.
                if (clUser.PlantConstants.ContainsKey((int)eSeed) && clUser.PlantConstants[(int)eSeed].character_level <= clUser.Level &&
                    (!Enums.IsPremiumPlant(eSeed) || clUser[eSeed] > 0))
                {
                    if (eSeed == clUser.SelectedSeed)
                    {
                        // Read before AddChild, so it is the index the new button gets; if the
                        // selected seed is not listed, the selection starts at entry 0.
                        iEntry = clSr.GetEntryCount();
                    }

                    SeedButton clBtSeed = new SeedButton(eSeed);
                    clBtSeed.Enabled = (clUser[eSeed] > 0);
                    clBtSeed.OnClick += new Button.OnClickEvent(OnButtonClick);
                    clSr.AddChild(clBtSeed);
                }
            }

            clSr.Entry = iEntry;

            return clSr;
        }

        private void OnButtonClick(Button clSender)
        {
            // Senders that are not SeedButtons are ignored.
            SeedButton clBtSeed = clSender as SeedButton;
            if (clBtSeed != null)
            {
                CUser.Instance.SelectedSeed = clBtSeed.Seed;
                Close(ECloseCode.CLOSE_CODE_OK);
            }
        }

        #endregion
        #region VARIABLES
        private SlideSelection m_clSrSeeds;
        #endregion
    }
}
