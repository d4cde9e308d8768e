/*
 * Builds a panel that offers to revive the player's plants for rubies. InitPanel first asks the
 * server for the revive cost; only if that succeeds does it add a table of two images with texts
 * and a button labelled with that cost. A click sends the revive spell with the cost and a
 * callback, and RevivePlantsCB then deducts the rubies locally, passes the reply to the garden and
 * closes the panel with OK. A timeout or failed call at either step shows a message box instead.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using BF_GUI;


namespace VellaVo
{
    class RevivePlantsScreen : MainMenuPanel
    {
        /// <summary>
        /// Horizontal margin kept on each side of the table, subtracted twice from the panel width.
        /// </summary>
        private const int TABLE_H_BORDER = 15;
        /// <summary>
        /// The plant images are drawn at half the size of their first texture rectangle.
        /// </summary>
        private const float IMAGE_SCALE = 0.5f;

        private TableLayout m_clLytTable;
        private ImageTextButton m_clBtRescuePlants;

        /// <summary>
        /// Ruby cost reported by the server in UpdateDataFromServer, shown on the button and
        /// deducted after a successful revive.
        /// </summary>
        private int m_iRescuePlantsRubyCosts;

        public RevivePlantsScreen(ContentManager clContent, Panel clParent)
            : base(clContent, clParent, Translations.GetString("IDS_REVIVE_PLANTS_SCREEN_CAPTION"))
        {
        }

        protected override void InitPanel()
        {
            base.InitPanel();

            BF_Graphic.FontID sFontID = new BF_Graphic.FontID(Font.GAME_12_BOLD);

            // If the cost query fails, the panel keeps only what base.InitPanel built: no table,
            // no button, and m_clBtRescuePlants left null.
            if (!UpdateDataFromServer())
            {
                return;
            }

            m_clLytTable = CreateTableLayout();
            m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(m_clLytTable));

            m_clBtRescuePlants = new ImageTextButton();
            // The cost comes first, in parentheses: a cost of 25 gives "( 25 ) " followed by the
            // translated label.
            string strText = string.Format("( {0} ) {1}", m_iRescuePlantsRubyCosts, Translations.GetString("IDS_RESCUE_PLANTS"));

            m_clBtRescuePlants.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
            m_clBtRescuePlants.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
            m_clBtRescuePlants.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));

            m_clBtRescuePlants.Init(TextureManager.GetResourceIconTexture(Enums.ResourceTypes.PAYMENT), sFontID, strText, Color.White, 0, 1.0f);

            // This is checked once, here: with 30 rubies and a cost of 25 the button is enabled,
            // and with 20 it is disabled.
            m_clBtRescuePlants.Enabled = CUser.Instance.Rubies >= m_iRescuePlantsRubyCosts;
            m_clBtRescuePlants.OnClick += OnButtonClick;

            LinearLayout.SCell sCellButton = LinearLayout.CreateDefaultCell(m_clBtRescuePlants);
            // A weight of 1 lets the cell take the leftover height, while the button keeps its own
            // size and sits at the bottom, 10 pixels above the edge.
            sCellButton.m_fWeight = 1.0f;
            sCellButton.m_bControlFillCell = false;
            sCellButton.m_eVAlignment = BF_Graphic.Graphic.EAlignmentV.ALIGN_BOTTOM;
            sCellButton.m_iBorderBottom = 10;
            m_clLytMain.AddCell(sCellButton);
        }

        private TableLayout CreateTableLayout()
        {
            // Width shared by both rows, e.g. a 400-pixel panel gives 370. Each text box is fitted
            // to this width minus its image's width, so the text wraps beside the image.
            int iTextBoxWidth = m_clMasterTransform.Width - TABLE_H_BORDER * 2;

            // create sad plant image
            Image clSadImage = new Image();

            BF_Graphic.TileTexture clSadTexture = TextureManager.GetRevivePlantsSad();

            clSadImage.SetTexture(clSadTexture);
            // Scaled from the first tile rectangle, e.g. 200 by 160 becomes 100 by 80; the int
            // cast truncates fractional results.
            clSadImage.Rect = new Rectangle(0, 0, (int)(clSadTexture.m_sRects[0].Width * IMAGE_SCALE), (int)(clSadTexture.m_sRects[0].Height * IMAGE_SCALE));

            // create info text 
            TextBox clSadTextBox = new TextBox();
            clSadTextBox.Init(Translations.GetString("IDS_REVIVE_PLANTS_SCREEN_INFO_TOP"), m_sTextFont, Color.Black, Color.Transparent, 10, 0, 10, 0, BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_LEFT, true);
            clSadTextBox.FitHeightToContents(iTextBoxWidth - clSadImage.Rect.Width);

            // create happy plant image
            Image clHappyImage = new Image();

            BF_Graphic.TileTexture clHappyTexture = TextureManager.GetRevivePlantsHappy();

            clHappyImage.SetTexture(clHappyTexture);
            clHappyImage.Rect = new Rectangle(0, 0, (int)(clHappyTexture.m_sRects[0].Width * IMAGE_SCALE), (int)(clHappyTexture.m_sRects[0].Height * IMAGE_SCALE));

            // create after text
            TextBox clHappyTextBox = new TextBox();
            clHappyTextBox.Init(Translations.GetString("IDS_REVIVE_PLANTS_SCREEN_INFO_BOTTOM"), m_sTextFont, Color.Black, Color.Transparent, 0, 0, 0, 0, BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_LEFT, true);
            clHappyTextBox.FitHeightToContents(iTextBoxWidth - clHappyImage.Rect.Width);

            // create table
            TableLayout clLytTable = new TableLayout();

            // Each row is as tall as its image; the first row puts the image before its text, and
            // the second reverses that order.
            clLytTable.AddRow(iTextBoxWidth, clSadImage.Height, 0, 0, 0, 0, -1.0f);
            clLytTable.AddCell(0, LinearLayout.CreateDefaultCell(clSadImage));
            clLytTable.AddCell(0, LinearLayout.CreateDefaultCell(clSadTextBox));

            clLytTable.AddRow(iTextBoxWidth, clHappyImage.Height, 0, -10, 0, 0, -1.0f);
            clLytTable.AddCell(1, LinearLayout.CreateDefaultCell(clHappyTextBox));
            clLytTable.AddCell(1, LinearLayout.CreateDefaultCell(clHappyImage));

            return clLytTable;
        }

        private bool UpdateDataFromServer()
        {
            // Queried with the revive spell type, the text "null" and -1. The reply's fields are
            // read right after construction, and only unwither_costs is kept.
            ServerCall.AcademyInterface.cast_spell clCastSpell = new ServerCall.AcademyInterface.cast_spell(
                new string[] { ((int)Enums.SpellTypes.SPELL_REVIVE).ToString(), "null", (-1).ToString() });

            if (clCastSpell.ConnectionTimeOut)
            {
                GameStates.StateManager.DisplayConnectionTimeoutMsgBox(false);
                return false;
            }

            if (clCastSpell.CallFailed)
            {
                GameStates.StateManager.DisplayServerCallErrorMsgBox(false);
                return false;
            }

            m_iRescuePlantsRubyCosts = clCastSpell.unwither_costs;
            return true;
        }

        // event handler
        private void OnButtonClick(Button clSender)
        {
            if (clSender == m_clBtRescuePlants)
            {
                // Disabled while the revive request runs; RevivePlantsCB enables it again.
                m_clBtRescuePlants.Enabled = false;

                new ServerCall.AcademyInterface.cast_spell(RevivePlantsCB, Enums.SpellTypes.SPELL_REVIVE, "null", m_iRescuePlantsRubyCosts);
            }
        }

        private void RevivePlantsCB(ServerCall.AcademyInterface.cast_spell clCastSpell)
        {
            // Re-enabled before the outcome checks, so the button works again after a timeout or a
            // failed call.
            m_clBtRescuePlants.Enabled = true;

            if (clCastSpell.ConnectionTimeOut)
            {
                GameStates.StateManager.DisplayConnectionTimeoutMsgBox(false);
                return;
            }

            if (clCastSpell.CallFailed)
            {
                GameStates.StateManager.DisplayServerCallErrorMsgBox(false);
                return;
            }

            // Rubies are deducted locally, using the cost fetched when the panel opened, rather
            // than read again from the server.
            CUser.Instance.Rubies -= m_iRescuePlantsRubyCosts;
            Garden.Instance.UpdateField(clCastSpell);

            Close(ControlPanel.ECloseCode.CLOSE_CODE_OK);
        }
    }
}
