/*
 * Builds a help panel with one page per spell in HELP_SPELLS, set in a SlideSelection that opens
 * at the spell selected in CUser. Each page stacks the spell's button icon over a text box with
 * the spell's translated name and help text. The help text is filled with bonus, duration and aura
 * figures from CUser. All of it is built in InitPanel, after the base panel has set up its caption
 * and main layouts.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using BF_Graphic;
using BF_GUI;

namespace VellaVo
{
	/// <summary>
	/// VellaVo spell help screen: one page per garden spell to slide through
	/// </summary>
	internal class SpellHelpScreen : MainMenuPanel
	{
		/// <summary>
		/// The spells explained, in the order of the spell screen
		/// </summary>
		static readonly Enums.SpellTypes[] HELP_SPELLS = {
			Enums.SpellTypes.SPELL_SEED, Enums.SpellTypes.SPELL_SEED_ALL, Enums.SpellTypes.SPELL_HARVEST, Enums.SpellTypes.SPELL_HARVEST_ALL,
			Enums.SpellTypes.SPELL_WATER, Enums.SpellTypes.SPELL_WATER_ALL, Enums.SpellTypes.SPELL_DUNG_FIELD, Enums.SpellTypes.SPELL_DUNG_FIELD_XXL,
			Enums.SpellTypes.SPELL_INCREASE_CROP_3, Enums.SpellTypes.SPELL_INCREASE_CROP_2, Enums.SpellTypes.SPELL_INCREASE_CROP_0, Enums.SpellTypes.SPELL_INCREASE_CROP_1,
			Enums.SpellTypes.SPELL_CANCEL, Enums.SpellTypes.SPELL_CLEAN_FIELD, Enums.SpellTypes.SPELL_CLEAN_FIELD_MANA, Enums.SpellTypes.SPELL_AURA,
			Enums.SpellTypes.SPELL_REVIVE, Enums.SpellTypes.SPELL_MANA_INCREASE_PRODUCTION, Enums.SpellTypes.SPELL_MOVE_FIELD };

		/// <summary>
		/// PAGE_WIDTH is both the page width and the width the help text is wrapped to.
		/// </summary>
		const int ICON_SIZE = 64;
		const int PAGE_WIDTH = 300;

		/// <summary>
		/// Constructor
		/// </summary>
		public SpellHelpScreen(ContentManager clContent, Panel clParent) :
			base(clContent, clParent, Translations.GetString("IDS_SPELL_HELP"))
		{
		}

		/// <summary>
		/// Overloaded init panel
		/// </summary>
		protected override void InitPanel()
		{
			// Init first
			base.InitPanel();

			// Pages, starting at the selected spell
			SlideSelection clSrPages = new SlideSelection();
			// The slider is 90% of the panel's width and its full height; a 480-wide panel gives
			// 432.
			clSrPages.Init(new Rectangle(0, 0, (int)(0.9f * m_clMasterTransform.Rect.Width), m_clMasterTransform.Rect.Height), 128.0f, 0.6f, 128.0f, 0.6f, 5);
			// Pages are added in HELP_SPELLS order, so a page's index is the spell's index in the
			// array, which the Entry line relies on.
			foreach (Enums.SpellTypes eSpell in HELP_SPELLS)
			{
				clSrPages.AddChild(CreatePage(eSpell));
			}
			// A selected spell not in HELP_SPELLS gives IndexOf -1, which Math.Max turns into the
			// first page.
			clSrPages.Entry = Math.Max(0, Array.IndexOf(HELP_SPELLS, CUser.Instance.SelectedSpell));

			// The slider takes the remaining height of the main layout (weight 1) without being
			// stretched to its cell, with half the caption's height kept free below it.
			LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell(clSrPages);
			clCell.m_iBorderBottom = m_clLytCaption.Height / 2;
			clCell.m_fWeight = 1.0f;
			clCell.m_bControlFillCell = false;
			m_clLytMain.AddCell(clCell);

			// Recomputed after adding the cell, so the new cell gets its place in the layout.
			m_clLytMain.RecalcLayout();
		}

		/// <summary>
		/// Icon, name and help of a spell; the help gets {0} the spell's bonus, {1} its duration, {2} the withering aura's harvest bonus.
		/// </summary>
		private LinearLayout CreatePage(Enums.SpellTypes eSpell)
		{
			CUser clUser = CUser.Instance;
			// Only the aura spell, and only when the user has it (the indexer is not null), asks
			// for the withering aura bonus; every other spell passes 0 for {2}.
			int iAuraBonus = (eSpell == Enums.SpellTypes.SPELL_AURA && clUser[eSpell] != null) ? clUser.GetPlantWitheringAuraBonus() : 0;
			// The help id is IDS_SPELL_HELP_ plus the spell's int value, so value 5 gives
			// IDS_SPELL_HELP_5; an id missing from the table comes back as the id itself. The
			// numbers are formatted with the active language's culture.
			string strHelp = string.Format(Translations.Culture, Translations.GetString("IDS_SPELL_HELP_" + (int)eSpell),
				clUser.GetSpellBonus(eSpell), Utilities.ConvertSecondsToHoursString((long)clUser.GetSpellDuration(eSpell)), iAuraBonus);

			// Created with height 0; FitHeightToContents at the end sets the height from the
			// cells.
			LinearLayout clLytPage = new LinearLayout(LinearLayout.EType.TYPE_VERTICAL, PAGE_WIDTH, 0);
			clLytPage.SetTexture(TextureManager.GetLoginDayFrame());
			clLytPage.Color = Color.White;

			LinearLayout.SCell sCellIcon = LinearLayout.CreateDefaultCell(new Image(TextureManager.GetSpellButtonIconTexture(eSpell, Button.EVisualStates.VsInactive), new Rectangle(0, 0, ICON_SIZE, ICON_SIZE)));
			sCellIcon.m_iBorderTop = 10;
			clLytPage.AddCell(sCellIcon);

			TextBox clTbHelp = new TextBox();
			clTbHelp.Init(Translations.GetString("IDS_SPELL_" + (int)eSpell) + "\n" + strHelp, m_sTextFont, Color.Black, Color.Transparent, 10, 4, 10, 10, ETextAlignmentV.ALIGN_TOP, ETextAlignmentH.ALIGN_CENTERED, true);
			// The box's height is fitted to its text wrapped at PAGE_WIDTH before the cell is
			// added, so the page's own height fit can count it.
			clTbHelp.FitHeightToContents(PAGE_WIDTH);
			clLytPage.AddCell(LinearLayout.CreateDefaultCell(clTbHelp));

			clLytPage.FitHeightToContents();

			return clLytPage;
		}
	}
}
