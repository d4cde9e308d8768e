/*
 * Shows one building's level, bonus, upgrade cost and upgrade time, and lets the player start,
 * instantly finish or cancel an upgrade. InitPanel builds the layout tree: a horizontal row
 * holding the image and the info table, stacked with a construction notice in a vertical layout,
 * and a button row at the bottom of the main layout. SetState switches which buttons and notice
 * are visible. UpdateBuildingInfo re-reads the building from CUser and rewrites the value boxes.
 * OnButtonClick makes a server call, starts a background resource refresh, then updates the parent
 * BuildingsScreen and this panel; a cancel opens a message box whose close callback may close the
 * panel.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using BF_GUI;
using BF_Graphic;

namespace VellaVo
{
	class BuildingDetailsScreen : MainMenuPanel
	{
		/// <summary>
		/// Price of finishing an upgrade at once: shown in the instant button's label and compared
		/// with CUser.Instance.Rubies in UpdateButtons.
		/// </summary>
		private const int INSTANT_EXTENSION_COSTS	= 5;

		/// <summary>
		/// Size passed to TableLayout.AddRow for every row of the info table, the header row
		/// included.
		/// </summary>
		private const int ROW_WIDTH = 230;
		private const int ROW_HEIGHT = 22;

		/// <summary>
		/// Used twice: as the bottom border under the button row and as the top and bottom padding
		/// inside the text buttons.
		/// </summary>
		private const int BUTTONS_BOTTOM_OFFSET = 10;
		private const int BUTTON_SPACING = 5;

		/// <summary>
		/// InitPanel applies only this factor to the texture size, while UpdateBuildingInfo also
		/// multiplies by GUI.ScaleX and GUI.ScaleY.
		/// </summary>
		private const float IMAGE_SCALE = 0.4f;


		/// <summary>
		/// NORMAL shows the extend button; EXTENSION_IN_PROGRESS shows the instant-finish and
		/// cancel buttons and the construction notice.
		/// </summary>
		public enum EState
		{
			NORMAL = 0,
			EXTENSION_IN_PROGRESS
		}


		BF_GUI.Image				m_clImgBuilding;

		LinearLayout				m_clLytContentsV;
		LinearLayout				m_clLytContentsH;

		TableLayout					m_clLytBuildingInfo;
		TextBox						m_clTbBuildingInfoLevel;
		/// <summary>
		/// Its layout cell starts hidden and is only made visible by
		/// SetState(EXTENSION_IN_PROGRESS), which also writes its end time.
		/// </summary>
		TextBox						m_clTbExtensionInProgress;

		TextButton					m_clBtExtend;
		ImageTextButton				m_clBtInstantExtension;
		TextButton					m_clBtCancelExtension;

		LinearLayout				m_clLytButtons;

		/// <summary>
		/// Created only when the building is not MAGIC_LABORATORY, so it stays null otherwise;
		/// UpdateBuildingInfo skips it under the same check.
		/// </summary>
		TextBox						m_clTbBonus;
		TextBox						m_clTbNextBonus;
		TextBox						m_clTbUpgradeCosts;
		/// <summary>
		/// Wraps m_clTbUpgradeCosts with a coin icon; it must be refitted whenever the wrapped text
		/// changes width.
		/// </summary>
		LabelledControl				m_clLblUpgradeCosts;
		TextBox						m_clTbUpgradeDuration;
		LabelledControl				m_clLblUpgradeDuration;

		BuildingsScreen				m_clBuildingsScreen;

		/// <summary>
		/// Set in CreateBuildingInfoLayout before any AddLabelValueRow call reads them.
		/// </summary>
		FontID						m_sLabelFont;
		FontID						m_sValueFont;
		Enums.BuildingTypes			m_eBuilding;
		Enums.BuildingPositions		m_eBuildingPosition;
		
		MessageBox					m_clCancelUpgradeMsgBox;
		/// <summary>
		/// Set by the cancel branch of OnButtonClick and read in OnClosePanel once the cancel
		/// message box closes.
		/// </summary>
		bool						m_bCloseScreenAfterCancelUpgradeMsgBox;

		public Enums.BuildingTypes Building
		{
			get { return m_eBuilding; }
		}

		/// <summary>
		/// Only stores the building and its parent screen; the controls that SetState and
		/// UpdateBuildingInfo use are created in InitPanel.
		/// </summary>
		public BuildingDetailsScreen(ContentManager clContent, BuildingsScreen clParent, Enums.BuildingTypes eBuilding, Enums.BuildingPositions eBuildingPosition)
			: base(clContent, clParent, Translations.GetString("IDS_BUILDING_DETAILS"))
		{
			m_eBuilding = eBuilding;
			m_eBuildingPosition = eBuildingPosition;

			m_clBuildingsScreen = clParent;
		}


		/// <summary>
		/// Changes visibility of cells rather than adding or removing controls, then refits the
		/// affected layouts and re-enables buttons through UpdateButtons.
		/// </summary>
		public void SetState(EState eState)
		{
			switch (eState)
			{
				case EState.EXTENSION_IN_PROGRESS:
				{
					// the buildings screen counts the running construction down; one just started takes the full duration
					long lRemaining = m_clBuildingsScreen.GetBuildingControlsUpgradeTimer(m_eBuilding);
					// Example: if the timer returns 0 and the upgrade duration is 3600, the end
					// point shown is one hour from now.
					DateTime sEndpoint = DateTime.Now.AddSeconds(lRemaining > 0 ? lRemaining : CUser.Instance.GetBuilding(m_eBuilding).m_iCurrentUpgradeDuration);
					m_clTbExtensionInProgress.SetTextAndFitSizeToContents(string.Format(Translations.GetString("IDS_CONSTRUCTION_IN_PROCESS"), sEndpoint.ToShortDateString() + " " + sEndpoint.ToLongTimeString()));

					m_clLytButtons.MakeCellVisible(m_clBtExtend, false);
					m_clLytButtons.MakeCellVisible(m_clBtInstantExtension, true);
					m_clLytButtons.MakeCellVisible(m_clBtCancelExtension, true);
					m_clLytButtons.FitSizeToContents();

					m_clLytContentsV.MakeCellVisible(m_clTbExtensionInProgress, true);
					m_clLytContentsV.FitSizeToContents();

					// Only this branch recalculates the info table before the main layout; the
					// NORMAL branch recalculates the main layout alone.
					m_clLytBuildingInfo.RecalcLayout();
					m_clLytMain.RecalcLayout();										
					UpdateButtons();
					break;
				}

				case EState.NORMAL:
				{
					m_clLytButtons.MakeCellVisible(m_clBtExtend, true);
					m_clLytButtons.MakeCellVisible(m_clBtInstantExtension, false);
					m_clLytButtons.MakeCellVisible(m_clBtCancelExtension, false);
					m_clLytButtons.FitSizeToContents();

					m_clLytContentsV.MakeCellVisible(m_clTbExtensionInProgress, false);
					m_clLytContentsV.FitSizeToContents();
		
					m_clLytMain.RecalcLayout();					
					UpdateButtons();
					break;
				}
			}	
		}
		
		/// <summary>
		/// Call after the user's building data changes, such as after an instant upgrade, so the
		/// image, level, bonus, cost and time match CUser again.
		/// </summary>
		public void UpdateBuildingInfo()
		{
			CUser.SBuildingInfo sInfo = CUser.Instance.GetBuilding(m_eBuilding);

			TileTexture sTexture = TextureManager.GetBuilding(m_eBuilding, CUser.Instance.GetBuildingArtLevel(m_eBuilding));
			m_clImgBuilding.SetTexture(sTexture);
			// Rounds away from zero: a texture 301 wide at GUI.ScaleX 1.0 gives 301 * 0.4 = 120.4,
			// so 120 pixels.
			m_clImgBuilding.Rect = new Rectangle(0, 0, (int)Math.Round(sTexture.m_sRects[0].Width * IMAGE_SCALE * GUI.ScaleX, MidpointRounding.AwayFromZero), (int)Math.Round(sTexture.m_sRects[0].Height * IMAGE_SCALE * GUI.ScaleY, MidpointRounding.AwayFromZero));

			// Level m_iMaxLevel - 1 is treated as the last level here and throughout: level 3 with
			// m_iMaxLevel 6 shows "3 / 5".
			m_clTbBuildingInfoLevel.SetTextAndFitSizeToContents(string.Format("{0} / {1}", sInfo.m_iLevel, sInfo.m_iMaxLevel - 1));

			if (m_eBuilding != Enums.BuildingTypes.MAGIC_LABORATORY)
			{
				m_clTbBonus.SetTextAndFitSizeToContents(sInfo.m_iCurrentBonus.ToString("n0", Translations.Culture));

				string strCurNextBonus = "-";
				// At the last level there is no next bonus, so a dash is shown.
				if (sInfo.m_iLevel != (sInfo.m_iMaxLevel - 1))
				{
					strCurNextBonus = sInfo.m_iNextBonus.ToString("n0", Translations.Culture);
				}

				m_clTbNextBonus.SetTextAndFitSizeToContents(strCurNextBonus);
			}

			string strCurCosts = "-";
			Color clCurrentColor = Color.Black;
			if (sInfo.m_iLevel != (sInfo.m_iMaxLevel - 1))
			{
				strCurCosts = string.Format("{0} {1}", sInfo.m_iCurrentUpgradeCosts.ToString("n0", Translations.Culture), Translations.GetString("IDS_ITEM_1"));
				// Green when gold covers the cost, since the test is >=: 500 gold against a cost
				// of 500 is green, 499 is red.
				clCurrentColor = CUser.Instance.Gold >= sInfo.m_iCurrentUpgradeCosts ? Color.Green : Color.Red;
			}
			m_clTbUpgradeCosts.SetTextAndFitSizeToContents(strCurCosts);
			m_clTbUpgradeCosts.TextColor = clCurrentColor;
			// Refit the wrapper after the value box changed size, then recalculate the table and
			// the row holding it, in that order.
			m_clLblUpgradeCosts.FitSizeToContents();

			string strCurTime = "-";
			if (sInfo.m_iLevel != (sInfo.m_iMaxLevel - 1))
			{
				strCurTime = Utilities.ConvertSecondsToHoursString(sInfo.m_iCurrentUpgradeDuration);
			}
			m_clTbUpgradeDuration.SetTextAndFitSizeToContents(strCurTime);
			m_clLblUpgradeDuration.FitSizeToContents();
			
			m_clLytBuildingInfo.RecalcLayout();
			m_clLytContentsH.RecalcLayout();
		}

		/// <summary>
		/// Builds every control before calling SetState, because SetState and UpdateButtons touch
		/// the buttons, the notice box and the layouts made here.
		/// </summary>
		protected override void InitPanel()
		{
			base.InitPanel();

			m_clLytContentsV = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, 0, 0);
			m_clLytContentsH = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);

			CUser.SBuildingInfo sInfo = CUser.Instance.GetBuilding(m_eBuilding);

			m_clImgBuilding = new BF_GUI.Image();
			TileTexture sTexture = TextureManager.GetBuilding(m_eBuilding, CUser.Instance.GetBuildingArtLevel(m_eBuilding));
			m_clImgBuilding.SetTexture(sTexture);
			// Unlike UpdateBuildingInfo, this size is truncated and not multiplied by GUI.ScaleX
			// or GUI.ScaleY.
			m_clImgBuilding.Rect = new Rectangle(0, 0, (int)(sTexture.m_sRects[0].Width * IMAGE_SCALE), (int)(sTexture.m_sRects[0].Height * IMAGE_SCALE));
			LinearLayout.SCell sImgCell = LinearLayout.CreateDefaultCell(m_clImgBuilding);
			sImgCell.m_iBorderRight = 20;
			m_clLytContentsH.AddCell(sImgCell);

			// Also sets the two fonts and creates the value boxes and labelled controls that
			// UpdateBuildingInfo later writes to.
			m_clLytBuildingInfo = CreateBuildingInfoLayout(sInfo);
			LinearLayout.SCell sInfoCell = LinearLayout.CreateDefaultCell(m_clLytBuildingInfo);
			m_clLytContentsH.AddCell(sInfoCell);

			m_clLytContentsH.FitSizeToContents();

			LinearLayout.SCell	sLytHCell = LinearLayout.CreateDefaultCell(m_clLytContentsH);
			m_clLytContentsV.AddCell(sLytHCell);

			m_clTbExtensionInProgress = new TextBox();
			m_clTbExtensionInProgress.Init("", new FontID(Font.GAME_10,1.0f), Color.Black, Color.White, 4, 4, 4, 4, BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_CENTERED, true);
			m_clTbExtensionInProgress.SetTexture(TextureManager.GetBackground());
			LinearLayout.SCell sInProgressCell = LinearLayout.CreateDefaultCell(m_clTbExtensionInProgress);
			sInProgressCell.m_iBorderTop = 4;
			sInProgressCell.m_bVisible = false;
			m_clLytContentsV.AddCell(sInProgressCell);

			m_clLytContentsV.FitSizeToContents();


			LinearLayout.SCell sLytVCell = LinearLayout.CreateDefaultCell(m_clLytContentsV);
			// Weight 1.0 gives this cell the spare vertical space, which leaves the button row at
			// the bottom of the panel.
			sLytVCell.m_bControlFillCell = false;
			sLytVCell.m_fWeight = 1.0f;
			m_clLytMain.AddCell(sLytVCell);
            
			
			m_clLytButtons = CreateButtonsLayout();
			LinearLayout.SCell sLytButtonsCell = LinearLayout.CreateDefaultCell(m_clLytButtons);
			sLytButtonsCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_BOTTOM;
			sLytButtonsCell.m_iBorderBottom = BUTTONS_BOTTOM_OFFSET;
			m_clLytMain.AddCell(sLytButtonsCell);

			// A positive completion value means a construction is running, so the panel opens in
			// the in-progress state.
			if (sInfo.m_lConstructionComplete > 0)
			{
				SetState(EState.EXTENSION_IN_PROGRESS);
			}
			else
			{
				SetState(EState.NORMAL);
			}

			UpdateButtons();
			
			m_clLytMain.RecalcLayout();
		}

		public override void OnCreationFinished()
		{
			base.OnCreationFinished();
		}

		/// <summary>
		/// Appends a row, fills its left half with a label and its right half with a new value box,
		/// and hands that box back through the ref parameter so the caller's field holds it. The
		/// new row's index is the last one, GetNumRows() - 1.
		/// </summary>
		void AddLabelValueRow(TableLayout clLytTable, string strLabel, string strValue, ref TextBox clTbValue)
		{	
			clLytTable.AddRow(ROW_WIDTH, ROW_HEIGHT, 0, 0, 0, 0, -1);
			int iRow = clLytTable.GetNumRows() - 1;

			TextBox clTbLabel = new TextBox();
			clTbLabel.Init(strLabel, m_sLabelFont, Color.Black, Color.Transparent, 4, 2, 2, 2, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_LEFT, false);
			clTbLabel.FitSizeToContents();
			LinearLayout.SCell sLabelCell = LinearLayout.CreateDefaultCell(clTbLabel);
			sLabelCell.m_fWeight = 0.5f;
			sLabelCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_LEFT;
			clLytTable.AddCell(iRow, sLabelCell);

			clTbValue = new TextBox();
			clTbValue.Init(strValue, m_sValueFont, Color.Black, Color.Transparent, 2, 2, 4, 2, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
			clTbValue.FitSizeToContents();
			LinearLayout.SCell sValueCell = LinearLayout.CreateDefaultCell(clTbValue);
			sValueCell.m_fWeight = 0.5f;
			sValueCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;
			clLytTable.AddCell(iRow, sValueCell);

		}

		/// <summary>
		/// Overload for a value control the caller already built, such as a LabelledControl; it
		/// adds a 6-pixel right border to the value cell.
		/// </summary>
		void AddLabelValueRow(TableLayout clLytTable, string strLabel, Control clValue)
		{	
			clLytTable.AddRow(ROW_WIDTH, ROW_HEIGHT, 0, 0, 0, 0, -1);
			int iRow = clLytTable.GetNumRows() - 1;

			TextBox clTbLabel = new TextBox();
			clTbLabel.Init(strLabel, m_sLabelFont, Color.Black, Color.Transparent, 4, 2, 2, 2, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_LEFT, true);
			clTbLabel.FitSizeToContents();
			LinearLayout.SCell sLabelCell = LinearLayout.CreateDefaultCell(clTbLabel);
			sLabelCell.m_fWeight = 0.5f;
			sLabelCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_LEFT;
			clLytTable.AddCell(iRow, sLabelCell);

			LinearLayout.SCell sValueCell = LinearLayout.CreateDefaultCell(clValue);
			sValueCell.m_fWeight = 0.5f;
			sValueCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;
			sValueCell.m_iBorderRight = 6;
			clLytTable.AddCell(iRow, sValueCell);
		}

		/// <summary>
		/// Row 0 is a full-width header, then the level row, two bonus rows for any building but
		/// MAGIC_LABORATORY, then cost and time rows. Each value box is also kept in a field so
		/// UpdateBuildingInfo can rewrite it.
		/// </summary>
		private TableLayout CreateBuildingInfoLayout(CUser.SBuildingInfo sBuildingInfo)
		{
			TableLayout clLayout = new TableLayout();

			m_sLabelFont = new FontID(Font.GAME_10,1.0f);

			m_sValueFont = new FontID(Font.GAME_10, 1.0f);

			TextBox clLblBuildingInfo = new TextBox();
			clLblBuildingInfo.Init(Translations.GetString("IDS_BUILDING_LVL"), new FontID(Font.GAME_10_BOLD, 1.0f), Color.Black, Color.White * 0.5f, 4, 2, 2, 2, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_LEFT, true);
			clLblBuildingInfo.FitSizeToContents();
			clLayout.AddRow(ROW_WIDTH, ROW_HEIGHT, 0, 0, 0, 0, -1);
			LinearLayout.SCell sCellBuildingInfo = LinearLayout.CreateDefaultCell(clLblBuildingInfo);
			sCellBuildingInfo.m_bControlFillCell = true;
			sCellBuildingInfo.m_fWeight = 1.0f;
			// Index 0 is valid because this is the first row added to the new table.
			clLayout.AddCell(0, sCellBuildingInfo);

			AddLabelValueRow(clLayout, Translations.GetString("IDS_BUILDING_LVL"), string.Format("{0} / {1}", sBuildingInfo.m_iLevel, (sBuildingInfo.m_iMaxLevel - 1)) , ref m_clTbBuildingInfoLevel);
			
			if (m_eBuilding != Enums.BuildingTypes.MAGIC_LABORATORY)
			{
				// Building types not handled by the switch keep "?" as their bonus labels.
				string strCurrentBonus = "?";
				string strNextBonus = "?";
				switch(m_eBuilding)
				{
					case Enums.BuildingTypes.DEPOT:
					{
						strCurrentBonus    = Translations.GetString("IDS_CAPACITY");
						strNextBonus       = Translations.GetString("IDS_CAPACITY_NEXT_LVL");
						break;
					}
					case Enums.BuildingTypes.DRAGON_HOME:
					{
						strCurrentBonus    = Translations.GetString("IDS_BONUS_TYPE_2");
						strNextBonus       = Translations.GetString("IDS_NEXT_BONUS_TYPE_2");
						break;
					}
					case Enums.BuildingTypes.LIBRARY:
					{
						strCurrentBonus    = Translations.GetString("IDS_BONUS_TYPE_5");
						strNextBonus       = Translations.GetString("IDS_NEXT_BONUS_TYPE_5"); 
						break;
					}
				}

				AddLabelValueRow(clLayout, strCurrentBonus, sBuildingInfo.m_iCurrentBonus.ToString("n0", Translations.Culture), ref m_clTbBonus);
				string strCurNextBonus = "-";
				if (sBuildingInfo.m_iLevel != (sBuildingInfo.m_iMaxLevel - 1))
				{
					strCurNextBonus = sBuildingInfo.m_iNextBonus.ToString("n0", Translations.Culture);
				}

				AddLabelValueRow(clLayout, strNextBonus, strCurNextBonus, ref m_clTbNextBonus); 				
			}
			
			string strCurCosts = "-";
			Color clCurrentColor = Color.Black;
			if (sBuildingInfo.m_iLevel != (sBuildingInfo.m_iMaxLevel - 1))
			{
				strCurCosts = string.Format("{0} {1}", sBuildingInfo.m_iCurrentUpgradeCosts.ToString("n0", Translations.Culture), Translations.GetString("IDS_ITEM_1"));
				clCurrentColor = CUser.Instance.Gold >= sBuildingInfo.m_iCurrentUpgradeCosts ? Color.Green : Color.Red;
			}
			m_clTbUpgradeCosts = new TextBox();
			m_clTbUpgradeCosts.Init(strCurCosts, m_sValueFont, clCurrentColor, Color.Transparent, 2, 2, 2, 2, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
			m_clTbUpgradeCosts.FitSizeToContents();

			m_clLblUpgradeCosts = new LabelledControl();
			TileTexture clCoinTexture = TextureManager.GetGoldIcon();	
			// The coin icon is drawn at 75 percent of its texture size; the clock icon below uses
			// full size.
			Rectangle sCoinIconSize = new Rectangle(0, 0, (int)(clCoinTexture.m_sRects[0].Width * 0.75f), (int)(clCoinTexture.m_sRects[0].Height * 0.75f));
			m_clLblUpgradeCosts.Init(clCoinTexture, sCoinIconSize, m_clTbUpgradeCosts, 5, LabelledControl.ELabelPosition.RIGHT);
			AddLabelValueRow(clLayout, Translations.GetString("IDS_BUILD_COST"), m_clLblUpgradeCosts);

			string strCurTime = "-";
			if (sBuildingInfo.m_iLevel != (sBuildingInfo.m_iMaxLevel - 1))
			{
				strCurTime = Utilities.ConvertSecondsToHoursString(sBuildingInfo.m_iCurrentUpgradeDuration);
			}
			m_clTbUpgradeDuration = new TextBox();
			m_clTbUpgradeDuration.Init(strCurTime, m_sValueFont, Color.Black, Color.Transparent, 2, 2, 2, 2, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, true);
			m_clTbUpgradeDuration.FitSizeToContents();

			m_clLblUpgradeDuration = new LabelledControl();
			TileTexture clHourglassTexture = TextureManager.GetClockIcon();
			Rectangle sHourglassIconSize = new Rectangle(0, 0, (int)(clHourglassTexture.m_sRects[0].Width * 1.0f), (int)(clHourglassTexture.m_sRects[0].Height * 1.0f));
			m_clLblUpgradeDuration.Init(clHourglassTexture, sHourglassIconSize, m_clTbUpgradeDuration, 5, LabelledControl.ELabelPosition.RIGHT);
			AddLabelValueRow(clLayout, Translations.GetString("IDS_BUILD_TIME"), m_clLblUpgradeDuration);

			clLayout.FitSizeToContents();

			return clLayout;
		}

		/// <summary>
		/// Creates the three buttons in one horizontal row, all routed to OnButtonClick. The
		/// instant and cancel cells start hidden and SetState then sets their visibility.
		/// </summary>
		private LinearLayout CreateButtonsLayout()
		{
			LinearLayout clLayout = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);
			FontID sBtEventFont = new FontID(Font.GAME_12_BOLD, 1.0f);
			
			m_clBtExtend = new TextButton();
			m_clBtExtend.Init(Translations.GetString("IDS_EXTEND"), sBtEventFont, Color.White, Color.White, 20, BUTTONS_BOTTOM_OFFSET, 20, BUTTONS_BOTTOM_OFFSET, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
			m_clBtExtend.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
			m_clBtExtend.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
			m_clBtExtend.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));
			m_clBtExtend.FitSizeToContents();
			m_clBtExtend.OnClick += new Button.OnClickEvent(OnButtonClick);
			
			LinearLayout.SCell sCell = LinearLayout.CreateDefaultCell(m_clBtExtend);

			clLayout.AddCell(sCell);

			m_clBtInstantExtension = new ImageTextButton();
			// The label puts the cost in brackets before the translated text, e.g. "( 5 ) "
			// followed by that text.
			m_clBtInstantExtension.Init(TextureManager.GetResourceIconTexture(Enums.ResourceTypes.PAYMENT), sBtEventFont, string.Format("( {0} ) {1}", INSTANT_EXTENSION_COSTS, Translations.GetString("IDS_FINISH_NOW")),  Color.White, 0, 1.0f);
			m_clBtInstantExtension.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
			m_clBtInstantExtension.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
			m_clBtInstantExtension.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));
			m_clBtInstantExtension.FitSizeToContents();
			m_clBtInstantExtension.OnClick += new Button.OnClickEvent(OnButtonClick);

			LinearLayout.SCell	sCellExtension = LinearLayout.CreateDefaultCell(m_clBtInstantExtension);
			sCellExtension.m_bVisible = false;
			sCellExtension.m_iBorderRight = 5;
			clLayout.AddCell(sCellExtension);

			m_clBtCancelExtension = new TextButton();
			m_clBtCancelExtension.Init(Translations.GetString("IDS_CANCEL_BUILD"), sBtEventFont, Color.White, Color.White, 20, BUTTONS_BOTTOM_OFFSET, 20, BUTTONS_BOTTOM_OFFSET, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false);
			m_clBtCancelExtension.SetTexture(Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsInactive));
			m_clBtCancelExtension.SetTexture(Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsActive));
			m_clBtCancelExtension.SetTexture(Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground(Button.EVisualStates.VsDisabled));
			m_clBtCancelExtension.FitSizeToContents();
			m_clBtCancelExtension.OnClick += new Button.OnClickEvent(OnButtonClick);

			LinearLayout.SCell	sCellBtCancelExtension = LinearLayout.CreateDefaultCell(m_clBtCancelExtension);
			sCellBtCancelExtension.m_bVisible = false;
			clLayout.AddCell(sCellBtCancelExtension);

			clLayout.FitSizeToContents();

			return clLayout;
		}
		
		/// <summary>
		/// Tells the buttons apart by sender. Each branch builds its server call and reads its
		/// timeout and failure flags; on either it shows an error box and returns without changing
		/// local state.
		/// </summary>
		private void OnButtonClick(Button clSender)
		{	
			if (clSender == m_clBtExtend)
			{		      
				ServerCall.BuildingInterface.build_or_upgrade sCall = new ServerCall.BuildingInterface.build_or_upgrade((int)m_eBuilding, (int)m_eBuildingPosition);
				if (sCall.ConnectionTimeOut)
				{
					GameStates.StateManager.DisplayConnectionTimeoutMsgBox(false);
					return;
				}
				else if (sCall.CallFailed)
				{
					GameStates.StateManager.DisplayServerCallErrorMsgBox(false);
					return;
				}
				// The resource refresh runs on a task that is not awaited, so the lines below run
				// right away.
				System.Threading.Tasks.Task.Factory.StartNew(() =>
				{
					// Update resources
					CUser.Instance.UpdateResourcesFromServerLight(true);
				});

				// The notice's end time comes from the parent's timer or, when that is zero, from
				// the full upgrade duration.
				SetState(EState.EXTENSION_IN_PROGRESS);
				m_clBuildingsScreen.UpdateBuilding(m_eBuilding);
			}
			else if (clSender == m_clBtInstantExtension)
			{
				ServerCall.BuildingInterface.instant_upgrade sCall = new ServerCall.BuildingInterface.instant_upgrade((int)m_eBuilding);
				if (sCall.ConnectionTimeOut)
				{
					GameStates.StateManager.DisplayConnectionTimeoutMsgBox(false);
					return;
				}
				else if (sCall.CallFailed)
				{
					GameStates.StateManager.DisplayServerCallErrorMsgBox(false);
					return;
				}
				System.Threading.Tasks.Task.Factory.StartNew(() =>
				{
					// Update resources
					CUser.Instance.UpdateResourcesFromServerLight(true);
				});

				m_clBuildingsScreen.UpdateBuilding(m_eBuilding);
				// Refresh the values before SetState(NORMAL), which hides the instant and cancel
				// buttons and recalculates the main layout.
				UpdateBuildingInfo();
				SetState(EState.NORMAL);
			}
			else if (clSender == m_clBtCancelExtension)
			{
				ServerCall.BuildingInterface.cancel_build sCall = new ServerCall.BuildingInterface.cancel_build((int)m_eBuilding);
				if (sCall.ConnectionTimeOut)
				{
					GameStates.StateManager.DisplayConnectionTimeoutMsgBox(false);
					return;
				}
				else if (sCall.CallFailed)
				{
					GameStates.StateManager.DisplayServerCallErrorMsgBox(false);
					return;
				}
				System.Threading.Tasks.Task.Factory.StartNew(() =>
				{
					// Update resources
					CUser.Instance.UpdateResourcesFromServerLight(true);
				});

				// Level above 0 means an upgrade of an existing building was cancelled, so it
				// stays and the panel remains open. At level 0 the first construction was
				// cancelled, so the building is removed and the panel closes after the message.
				if (CUser.Instance.GetBuilding(m_eBuilding).m_iLevel > 0)
				{
					m_clBuildingsScreen.UpdateBuilding(m_eBuilding);
					SetState(EState.NORMAL);
					m_bCloseScreenAfterCancelUpgradeMsgBox = false;
				}
				else
				{
					// Remove building
					CUser.Instance.RemoveBuilding(m_eBuilding);
					// This overload takes the position, not the type, since the building at that
					// position has just been removed.
					m_clBuildingsScreen.UpdateBuilding(m_eBuildingPosition);
					m_bCloseScreenAfterCancelUpgradeMsgBox = true;
					// Both buttons stay disabled until the panel closes; UpdateButtons never
					// re-enables the cancel button.
					m_clBtInstantExtension.Enabled = false;
					m_clBtCancelExtension.Enabled = false;
				}

				// OnClosePanel receives the close event and checks the flag set above.
				m_clCancelUpgradeMsgBox = MessageBox.ShowMsgBox(this, Translations.GetString("IDS_CONSTRUCTION_CANCELED_DESC"), Translations.GetString("IDS_CONSTRUCTION_CANCELED_HEADER"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnClosePanel);
			}
		}

		/// <summary>
		/// Reacts only to the cancel message box: it clears the stored reference and, if the
		/// building was removed, closes this panel with CLOSE_CODE_OK.
		/// </summary>
		public void OnClosePanel(ControlPanel clSender, ControlPanel.ECloseCode eCloseCode)
		{
			if (m_clCancelUpgradeMsgBox == clSender)
			{
				m_clCancelUpgradeMsgBox = null;
				if (m_bCloseScreenAfterCancelUpgradeMsgBox)
				{
					Close(ControlPanel.ECloseCode.CLOSE_CODE_OK);
				}
				
			}
		}

		/// <summary>
		/// Recomputes the extend and instant-finish buttons from current gold and rubies; the
		/// cancel button is left as it is.
		/// </summary>
		private void UpdateButtons()
		{
			m_clBtExtend.Enabled = IsExtensionAllowed();
			m_clBtInstantExtension.Enabled = (CUser.Instance.Rubies >= INSTANT_EXTENSION_COSTS);
		}
		
		/// <summary>
		/// Both checks must pass: level 5 of m_iMaxLevel 6 is the last level and fails, and a cost
		/// of 1000 against 999 gold also fails.
		/// </summary>
		private bool IsExtensionAllowed()
		{
			CUser.SBuildingInfo sInfo = CUser.Instance.GetBuilding(m_eBuilding);

			bool bAllowed = true;

			bAllowed &= (sInfo.m_iLevel != (sInfo.m_iMaxLevel - 1));
			bAllowed &= (sInfo.m_iCurrentUpgradeCosts <= CUser.Instance.Gold);

			return bAllowed;
		}
	}
}
