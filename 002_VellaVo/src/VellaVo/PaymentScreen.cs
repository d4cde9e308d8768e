/*
 * In-app shop for rubies packets. InitPanel fetches the products from ProductManager and, when the
 * list is not null, adds a sliding selection with one button per product. The buttons are stored
 * in the same order as the products, so a clicked button's index in m_arBtProducts selects the
 * product whose id goes to BillingManager. A purchase that starts closes the screen with OK;
 * otherwise a message box reports that billing is not available.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

using BF_GUI;
using BF_Graphic;
using GameBilling3;

namespace VellaVo
{
    /// <summary>
    /// Screen to buy rubies packets in app
    /// </summary>
    class PaymentScreen : MainMenuPanel
    {
        #region ATTRIBUTES

        private FontID m_sButtonFont;
        /// <summary>
        /// Parallel to m_arBtProducts: index i of both belongs to the same packet.
        /// </summary>
        private ProductManager.SProductInfo[] m_arProducts;
        private ImageTextButton[] m_arBtProducts;

        #endregion

        public PaymentScreen(ContentManager clContent, Panel clParent)
            : base(clContent, clParent, Translations.GetString("IDS_OVERVIEW_BUTTON_TITLE_PAYMENT"))
        {
        }

        /// <summary>
        /// Initialize the controls
        /// </summary>
        protected override void InitPanel()
        {
            base.InitPanel();

            m_sButtonFont = new FontID(Font.GAME_12_BOLD, 1f);

            m_arProducts = ProductManager.GetProducts();
            if (m_arProducts != null)
            {
                LinearLayout.SCell sCell = LinearLayout.CreateDefaultCell(CreateProductSelection());
                // Leaves half the caption's height below the selection, and weight 1 gives it the
                // layout's remaining room.
                sCell.m_iBorderBottom = m_clLytCaption.Height / 2;
                sCell.m_fWeight = 1;
                sCell.m_bControlFillCell = false;
                m_clLytMain.AddCell(sCell);
            }

            m_clLytMain.RecalcLayout();
        }

        /// <summary>
        /// Creates one button for every rubies packet
        /// </summary>
        private SlideSelection CreateProductSelection()
        {
            SlideSelection clSr = new SlideSelection();
            // The selection is 90% of the panel's width and its full height.
            clSr.Init(new Rectangle(0, 0, (int)(0.9f * m_clMasterTransform.Rect.Width), m_clMasterTransform.Rect.Height), 128.0f, 0.6f, 128.0f, 0.6f, 5);

            m_arBtProducts = new ImageTextButton[m_arProducts.Length];
            for (int i = 0; i < m_arProducts.Length; ++i)
            {
                ProductManager.SProductInfo sInfo = m_arProducts[i];

                m_arBtProducts[i] = new ImageTextButton();
                m_arBtProducts[i].SetTexture(Button.EVisualStates.VsInactive, m_clButtonTextureInactive);
                m_arBtProducts[i].SetTexture(Button.EVisualStates.VsActive, m_clButtonTextureActive);
                m_arBtProducts[i].SetTexture(Button.EVisualStates.VsDisabled, m_clButtonTextureDisabled);
                // The product id doubles as the ERubiesPacket value for the picture. The text has
                // three lines: the name, the amount grouped in the active language's culture (1500
                // gives 1,500 in en-GB), and the price.
                m_arBtProducts[i].Init(TextureManager.GetRubiesPacketTexture((Enums.ERubiesPacket)sInfo.m_iID), m_sButtonFont,
                    String.Format("{0}\n{1}\n{2}", sInfo.m_strName, sInfo.m_iAmount.ToString("n0", Translations.Culture), sInfo.m_strPrice), Color.White, 0, 1.0f);
                m_arBtProducts[i].OnClick += OnButtonClick;
                clSr.AddChild(m_arBtProducts[i]);
            }

            return clSr;
        }

        /// <summary>
        /// A rubies packet has been chosen: start the in app purchase
        /// </summary>
        private void OnButtonClick(Button clSender)
        {
            // -1 when the sender is not one of this screen's product buttons; the click is then
            // ignored.
            int iProduct = Array.IndexOf(m_arBtProducts, clSender);
            if (iProduct == -1)
                return;

            // the purchase is finished by BillingManager.OnActivityResult
            if (BillingManager.BuyProductInApp(m_arProducts[iProduct].m_iID.ToString()))
            {
                Close(ControlPanel.ECloseCode.CLOSE_CODE_OK);
            }
            else
            {
                MessageBox.ShowMsgBox(this, Translations.GetString("IDS_BILLING_NOT_AVAILABLE_MSG_BOX_TEXT"), Translations.GetString("IDS_PURCHASE_FAILED"),
                    MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK);
            }
        }
    }
}
