/*
 * Shows a panel where the player chooses a server region from a sliding row of region buttons. It
 * falls back to a message box text when no region button can be created. InitPanel builds either
 * the selection or the text and adds it to the main layout. CreateRegionSelection makes one button
 * per region that initializes, sizes them all the same, and preselects the saved region or, if
 * none is saved, the one matching the OS culture. A click on any button saves the region of the
 * entry currently selected and closes the panel with OK.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Timers;
using BF_GUI;
using BF_Graphic;
//using BF_Sound;
//using MiramagiaLibrary;

namespace VellaVo
{
    class SelectServerRegionScreen : MainMenuPanel
    {
	    /// <summary>
	    /// This value is also used for all four inner paddings of the no-servers text box.
	    /// </summary>
	    private const int BUTTONS_BOTTOM_OFFSET = 10;

        private FontID				m_sButtonFont;
        private SlideSelection      m_clRegions;
        private BF_GUI.TextBox      m_clTbNoServersFound;

        public SelectServerRegionScreen(ContentManager clContent, Panel clParent) : base(clContent, clParent, Translations.GetString("IDS_SELECT_SERVER_REGION"))
	    {
	    }

        protected override void InitPanel() {
		    base.InitPanel();

		    m_sButtonFont = new FontID((int)EFont.FONT_MOON_FLOWER_16PT, 1);

		    // The realms are collected before CreateRegionSelection builds the region buttons.
		    CUser.Instance.CollectAllRealms();
		    m_clRegions = CreateRegionSelection();
		    // A null selection means that no region button initialized.
		    if (m_clRegions != null)
		    {
			    LinearLayout.SCell clRegionSelectionCell = LinearLayout.CreateDefaultCell(m_clRegions);
			    // The space below the selection is half the caption height.
			    clRegionSelectionCell.m_iBorderBottom = m_clLytCaption.Height / 2;
			    clRegionSelectionCell.m_fWeight = 1.0f;
			    clRegionSelectionCell.m_bControlFillCell = false;
			    m_clLytMain.AddCell(clRegionSelectionCell);
		    }
		    else
		    {
                FontID clFontID = new FontID((int)EFont.FONT_MOON_FLOWER_16PT, 1);
			    m_clTbNoServersFound = new BF_GUI.TextBox();
			    string sNoServerFoundText = Translations.GetString("IDS_NO_SERVERS_FOUND");
			    m_clTbNoServersFound.Init(sNoServerFoundText, clFontID, Color.White, Color.Transparent, BUTTONS_BOTTOM_OFFSET, BUTTONS_BOTTOM_OFFSET, BUTTONS_BOTTOM_OFFSET, BUTTONS_BOTTOM_OFFSET, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
			    m_clTbNoServersFound.SetTexture(TextureManager.GetBackground());
			    m_clTbNoServersFound.Color = Color.Black;
			    // The text is wrapped to 75% of the panel width, and its height grows to fit.
			    m_clTbNoServersFound.FitHeightToContents((int)((float)m_clMasterTransform.Width * 0.75f));
			    LinearLayout.SCell clTbCell = LinearLayout.CreateDefaultCell(m_clTbNoServersFound);
			    clTbCell.m_fWeight = 1.0f;
			    m_clLytMain.AddCell(clTbCell);
		    }

		    m_clLytMain.RecalcLayout();
	    }

	    SlideSelection CreateRegionSelection()
	    {
            SlideSelection clRegionSelection = null;
            List<ServerRegionButton> clRegionIconList = new List<ServerRegionButton>();
            int iMaxHeight = 0;
		    int iMaxWidth = 0;
		    // Every region enum value is tried. Regions whose button Init returns false are left
		    // out.
		    for (int i=0; i<(int)Translations.ERegion.REGION_NUM_REALMS; ++i)
		    {
			    ServerRegionButton clCurBtn = new ServerRegionButton();
			    if (clCurBtn.Init((Translations.ERegion)i))
			    {
				    clCurBtn.OnClick	+= OnButtonClick;
				    if (clCurBtn.Rect.Width > iMaxWidth) { iMaxWidth = clCurBtn.Rect.Width; }
				    if (clCurBtn.Rect.Height > iMaxHeight) { iMaxHeight = clCurBtn.Height; }
				    clRegionIconList.Add(clCurBtn);
			    }
		    }
		
		    if (clRegionIconList.Count > 0)
		    {
			    //	The pages use the same width/height. (Icons have to be adapted.)
			    clRegionSelection = new SlideSelection();
			    clRegionSelection.Init(new Rectangle(0,0, (int)(0.9f * m_clMasterTransform.Rect.Width), m_clMasterTransform.Rect.Height), 128.0f, 0.6f, 128.0f, 0.6f, 5);
			    foreach (ServerRegionButton clBtn in clRegionIconList)
			    {
				    //	Set same size
				    clBtn.Rect	= new Rectangle(0,0, iMaxWidth + 5, iMaxHeight);
				    //	Add page to slide selection
				    clRegionSelection.AddChild(clBtn);
			    }
			    {
				    string sCurServerRegion = GameSettings.GetServerRegionISO3166();
				    ServerRegionButton clCurBtn;
				    // An empty saved region means no choice has been made yet, so the entry whose
				    // region code matches the OS culture's two-letter region is preselected. With
				    // no match, the selection keeps its default entry.
				    if (GameSettings.GetServerRegionISO3166() == "")
				    {
					    //	Auto select based on the current language
					    for (int i=0; i<clRegionSelection.GetEntryCount(); ++i)
					    {
						    clCurBtn	= clRegionSelection.GetEntryCtrl(i) as ServerRegionButton;
						    if (clCurBtn != null && Translations.ToRegionISO3166(clCurBtn.Region) == Translations.CalcTwoLetterISO3166RegionName(Translations.OSCulture))
						    {
							    clRegionSelection.Entry	= i;
							    break;
						    }
					    }
				    }
				    else
				    {
					    // A saved region code selects the first entry with the same code.
					    sCurServerRegion	= GameSettings.GetServerRegionISO3166();
					    for (int i=0; i<clRegionSelection.GetEntryCount(); ++i)
					    {
						    clCurBtn	= clRegionSelection.GetEntryCtrl(i) as ServerRegionButton;
						    if (clCurBtn != null && sCurServerRegion == Translations.ToRegionISO3166(clCurBtn.Region))
						    {
							    clRegionSelection.Entry	= i;
							    break;
						    }
					    }
				    }
			    }
		    }
    		
		    return clRegionSelection;
	    }

        void OnButtonClick(Button clSender)
	    {
		    // The saved region comes from the selection's current entry, not from the sender.
		    // m_clRegions is non-null here, because buttons exist only when the selection was
		    // created.
		    ServerRegionButton	clSelectedRegion	= m_clRegions.GetEntryCtrl(m_clRegions.Entry) as ServerRegionButton;
		    if (clSelectedRegion != null)
		    {
			    GameSettings.SetServerRegionISO3166(Translations.ToRegionISO3166(clSelectedRegion.Region));
		    }
			
		    // The panel closes with OK even if no region could be read.
		    Close(ControlPanel.ECloseCode.CLOSE_CODE_OK);
	    }
    }
}
