using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using BF_Graphic;
using BF_GUI;

namespace VellaVo
{
	/// <summary>
	/// VellaVo spell help screen: the garden spells to slide through, with the help text of the one in the middle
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

		const int ICON_SIZE = 64;

		SlideSelection m_clSrSpells;
		TextBox m_clTbHelp;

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

			// Spell icons, starting at the selected spell
			m_clSrSpells = new SlideSelection();
			m_clSrSpells.Init(new Rectangle(0, 0, (int)(0.9f * m_clMasterTransform.Width), ICON_SIZE), 128.0f, 0.6f, 128.0f, 0.6f, 5);
			foreach (Enums.SpellTypes eSpell in HELP_SPELLS)
			{
				m_clSrSpells.AddChild(new Image(TextureManager.GetSpellButtonIconTexture(eSpell, Button.EVisualStates.VsInactive), new Rectangle(0, 0, ICON_SIZE, ICON_SIZE)));
			}
			m_clSrSpells.Entry = Math.Max(0, Array.IndexOf(HELP_SPELLS, CUser.Instance.SelectedSpell));
			m_clSrSpells.OnSelect += OnSelectSpell;
			m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(m_clSrSpells));

			// Help text
			m_clTbHelp = new TextBox();
			m_clTbHelp.Init("", m_sTextFont, Color.Black, Color.Transparent, 13, 4, 13, 4, ETextAlignmentV.ALIGN_TOP, ETextAlignmentH.ALIGN_LEFT, true);
			m_clTbHelp.Rect = new Rectangle(0, 0, m_clMasterTransform.Width, m_clMasterTransform.Height - m_clLytCaption.Height - ICON_SIZE);
			LinearLayout.SCell sCellHelp = LinearLayout.CreateDefaultCell(m_clTbHelp);
			sCellHelp.m_fWeight = 1.0f;
			m_clLytMain.AddCell(sCellHelp);

			UpdateHelpText();
		}

		/// <summary>
		/// Callback when another spell slid into the middle.
		/// </summary>
		private void OnSelectSpell(SlideSelection clSender)
		{
			UpdateHelpText();
		}

		/// <summary>
		/// Shows name and help of the spell in the middle: {0} its bonus, {1} its duration, {2} the withering aura's harvest bonus.
		/// </summary>
		private void UpdateHelpText()
		{
			Enums.SpellTypes eSpell = HELP_SPELLS[m_clSrSpells.Entry];
			CUser clUser = CUser.Instance;
			int iAuraBonus = (eSpell == Enums.SpellTypes.SPELL_AURA && clUser[eSpell] != null) ? clUser.GetPlantWitheringAuraBonus() : 0;

			m_clTbHelp.Text = Translations.GetString("IDS_SPELL_" + (int)eSpell) + "\n" +
				string.Format(Translations.Culture, Translations.GetString("IDS_SPELL_HELP_" + (int)eSpell),
					clUser.GetSpellBonus(eSpell), Utilities.ConvertSecondsToHoursString((long)clUser.GetSpellDuration(eSpell)), iAuraBonus);
		}
	}
}
