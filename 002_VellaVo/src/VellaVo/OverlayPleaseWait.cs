/*
 * Shows a full-panel "please wait" overlay: a black, textured vertical layout that holds an
 * activity indicator above a translated message, shrunk to fit its contents and centered in the
 * panel. InitPanel builds and centers the layout. OnCreationFinished centers it again once base
 * creation is done. SetText swaps the message and repeats the fit-and-center steps, so the box
 * stays centered whatever the text length. The first Render call draws nothing, and later calls
 * draw through the base panel.
 */
namespace VellaVo
{
    using BF_Graphic;
    using BF_GUI;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;

    class OverlayPleaseWait : Panel
    {
        // Text
        private TextBox m_clTbText = null;

        // Layout
        private LinearLayout m_clLytMain = null;

        private ActivityIndicator m_clAiActivity;

        /// <summary>
        /// Set in the constructor and cleared by the first Render call, which then returns without
        /// drawing.
        /// </summary>
        private bool m_bFirstFrame;

        public OverlayPleaseWait(ContentManager clContent, Panel clParent)
            : base(clContent, clParent, true)
	    {
            m_bFirstFrame = true;
	    }

        public override void OnCreationFinished()
        {
            base.OnCreationFinished();
            Rectangle sRect = m_clLytMain.Rect;
            // Re-centers the already built layout inside the master transform after base creation,
            // passing 8 as the first offset argument where InitPanel and SetText pass 0.
            Graphic.AlignInRect(ref sRect, m_clMasterTransform.Rect,
                Graphic.EAlignmentV.ALIGN_CENTERED,
                Graphic.EAlignmentH.ALIGN_CENTERED,
                8, 0);
            m_clLytMain.Rect = sRect;
            m_clLytMain.RecalcLayout();
        }

        /********************************/
        /******    Layout              ******/
        /********************************/

        protected override void InitPanel()
        {
            base.InitPanel();

            // Starts at the full panel size; FitSizeToContents below shrinks it to the indicator
            // and text before it is centered.
            m_clLytMain = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, m_clMasterTransform.Width, m_clMasterTransform.Height);
            m_clLytMain.Color = Color.Black;
            m_clLytMain.SetTexture(TextureManager.GetBackground());
            AddControl(m_clLytMain, false);

            m_clAiActivity = new ActivityIndicator();
            LinearLayout.SCell sCell = LinearLayout.CreateDefaultCell(m_clAiActivity);
            sCell.m_iBorderTop = 10;
            sCell.m_iBorderBottom = 5;
            m_clLytMain.AddCell(sCell);

            FontID sFont = new FontID((int)Enums.FontTypes.FAT_BUTTON_FONT, 1.0f);
            m_clTbText = new TextBox();
            m_clTbText.Init(Translations.GetString("IDS_PLEASE_WAIT"),
                        sFont,
                        Color.White,
                        Color.Transparent,
                        10, 0, 10, 0,
                        ETextAlignmentV.ALIGN_CENTERED,
                        ETextAlignmentH.ALIGN_CENTERED,
                        false);
            // The box is given a starting width from WIDTH_REZ before it is fitted to its text.
            Rectangle rRect = m_clTbText.Rect;
            rRect.Width = ((int)Enums.Misc.WIDTH_REZ);
            m_clTbText.Rect = rRect;
            m_clTbText.FitSizeToContents();

            LinearLayout.SCell sCell1 = LinearLayout.CreateDefaultCell(m_clTbText);
            sCell1.m_iBorderBottom = 10;
            m_clLytMain.AddCell(sCell1);
            
            m_clLytMain.FitSizeToContents();

            Rectangle rRect2 = m_clLytMain.Rect;
            Graphic.AlignInRect(ref rRect2, m_clMasterTransform.Rect,
                Graphic.EAlignmentV.ALIGN_CENTERED,
                Graphic.EAlignmentH.ALIGN_CENTERED,
                0, 0);
            m_clLytMain.Rect = rRect2;
            m_clLytMain.RecalcLayout();
        }

        /// <summary>
        /// Needs InitPanel to have run, since it uses the text box and layout created there; the
        /// layout is refitted and recentered because new text can change its size.
        /// </summary>
        public void SetText(string strText)
        {
            m_clTbText.SetTextAndFitSizeToContents(strText);
            m_clLytMain.FitSizeToContents();

            Rectangle rRect2 = m_clLytMain.Rect;
            Graphic.AlignInRect(ref rRect2, m_clMasterTransform.Rect,
                Graphic.EAlignmentV.ALIGN_CENTERED,
                Graphic.EAlignmentH.ALIGN_CENTERED,
                0, 0);
            m_clLytMain.Rect = rRect2;
            m_clLytMain.RecalcLayout();
        }

        public override void Render(SpriteBatch clSpriteBatch)
        {
            if (m_bFirstFrame)
            {
                m_bFirstFrame = false;
                return;
            }
            base.Render(clSpriteBatch);
        }
    }
}
