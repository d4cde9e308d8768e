using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using BF_Graphic;
using BF_GUI;
using GameStates;
//using ServerCall.ShopInterface;
//using ServerCall.DropInterface;

namespace VellaVo
{
	/// <summary>
	/// VellaVo spell screen
	/// </summary>
	internal class SpellScreen : MainMenuPanel
	{
		/// <summary>
		/// How many spells to show
		/// </summary>
		const int DISPLAYED_SPELLS = 19;

		/// <summary>
		/// How many rows to show per-column, ideally
		/// </summary>
		const int DESIRED_SPELLS_PER_COLUMN = 4;

		int m_iRows;
		int m_iColumns;
		int m_iIconSize = 64;
		int m_iNumActualColumns;
		const int BUTTON_SPACING_X = 6;
		const int BUTTON_SPACING_Y = 4;
		Rectangle m_clSpellRect;
		SpellHelpScreen m_clHelpScreen;

		/// <summary>
		/// Additional spell button class
		/// </summary>
		private class SpellButton : Button
		{
			private Enums.SpellTypes m_eSpellType;

			public Enums.SpellTypes Spell
			{
				set { m_eSpellType = value; }
				get { return m_eSpellType; }
			}
		}
		
		/// <summary>
		/// List of buttons
		/// </summary>
		private List<SpellButton> m_lButtons = new List<SpellButton>();

		/// <summary>
		/// Constructor
		/// </summary>
		public SpellScreen(ContentManager clContent, Panel clParent) :
			base(clContent, clParent, Translations.GetString("IDS_SPELL_SELECTION"))
		{
			// Initialize
			m_clHelpScreen = null;
		}

		/// <summary>
		/// Overloaded init panel
		/// </summary>
		protected override void InitPanel()
		{
			// Init first
			base.InitPanel();

			// Calculate the actual number of columns...
			m_iNumActualColumns = (int)Math.Ceiling((float)(DISPLAYED_SPELLS) / (float)DESIRED_SPELLS_PER_COLUMN);

			// Calculate spell area
			m_clSpellRect = m_clMasterTransform.Rect;
			m_clSpellRect.Height -= m_clLytCaption.Height;
			m_clSpellRect.Inflate(-16, -8);
			m_clSpellRect.Y = m_clLytCaption.Rect.Bottom;

			// Calculate icon size
			m_iIconSize = m_clSpellRect.Height / DESIRED_SPELLS_PER_COLUMN;

			// Calculate rows for this container
			m_iRows = (m_clSpellRect.Height / m_iIconSize);
			m_iColumns = (m_clSpellRect.Width / m_iIconSize);
			
			// Add spells (don't forget to adjust DISPLAYED_SPELLS constant
			// when needed)
			AddSpell(Enums.SpellTypes.SPELL_SEED);
			AddSpell(Enums.SpellTypes.SPELL_SEED_ALL);
			AddSpell(Enums.SpellTypes.SPELL_HARVEST);
			AddSpell(Enums.SpellTypes.SPELL_HARVEST_ALL);
			AddSpell(Enums.SpellTypes.SPELL_WATER);
			AddSpell(Enums.SpellTypes.SPELL_WATER_ALL);
			AddSpell(Enums.SpellTypes.SPELL_DUNG_FIELD);
			AddSpell(Enums.SpellTypes.SPELL_DUNG_FIELD_XXL);
			AddSpell(Enums.SpellTypes.SPELL_INCREASE_CROP_3);
			AddSpell(Enums.SpellTypes.SPELL_INCREASE_CROP_2);
			AddSpell(Enums.SpellTypes.SPELL_INCREASE_CROP_0);
			AddSpell(Enums.SpellTypes.SPELL_INCREASE_CROP_1);
			AddSpell(Enums.SpellTypes.SPELL_CANCEL);
			AddSpell(Enums.SpellTypes.SPELL_CLEAN_FIELD);
			AddSpell(Enums.SpellTypes.SPELL_CLEAN_FIELD_MANA);
			if (Garden.Instance.GetRemainingAuraTime() > 0)
				AddSpell(Enums.SpellTypes.SPELL_AURA_DELETE);
			else
				AddSpell(Enums.SpellTypes.SPELL_AURA);
			AddSpell(Enums.SpellTypes.SPELL_REVIVE);
			AddSpell(Enums.SpellTypes.SPELL_MANA_INCREASE_PRODUCTION);
			AddSpell(Enums.SpellTypes.SPELL_MOVE_FIELD);
			AddSpell(Enums.SpellTypes.SPELL_INFO);
		}

		/// <summary>
		/// Updates the panel and all its children.
		/// </summary>
		public override void Update(float fElapsedTime)
		{
			// Call parent
			base.Update(fElapsedTime);
		}

		private void OnButtonClick(Button clSender)
		{
			// Only if it is one of OUR spell buttons
			SpellButton clSpell = clSender as SpellButton;
			if (null != clSpell)
			{
				if (Enums.SpellTypes.SPELL_INFO == clSpell.Spell)
				{
					// Create spell help window
					CreateHelpScreen();
				}
				else
				{
					// Some spell
					CUser.Instance.SelectedSpell = clSpell.Spell;

					// Close myself
					Close(ControlPanel.ECloseCode.CLOSE_CODE_OK);
				}
			}
		}
		
		
		/// <summary>
		/// Creates the help screen.
		/// </summary>
		private void CreateHelpScreen()
		{
			if (null == m_clHelpScreen)
			{
				m_clHelpScreen = new SpellHelpScreen(StateManager.m_clContent, this);
				m_clHelpScreen.Create(new Rectangle(10, 10, 460, 300));
				m_clHelpScreen.OnClose += OnClosePanel;
			}
		}

		/// <summary>
		/// Callback when the panel is closed.
		/// </summary>
		private void OnClosePanel(ControlPanel clSender,
			ControlPanel.ECloseCode eCloseCode)
		{
			// Is it the help window?
			if (clSender == m_clHelpScreen)
				m_clHelpScreen = null;
		}

		/// <summary>
		/// Adds a new spell button using a specific spell
		/// type.
		/// </summary>
		private void AddSpell(Enums.SpellTypes eSpell)
		{
			// Add button if we have not reached our limit yet
			if (m_lButtons.Count < (m_iRows * m_iColumns))
			{
				// Create button instance
				SpellButton clButton = new SpellButton();

				// Set spell id
				clButton.Spell = eSpell;

				// Retrieve textures
				TileTexture clTexInactive = TextureManager.GetSpellButtonIconTexture(eSpell,
					Button.EVisualStates.VsInactive);

				TileTexture clTexActive = TextureManager.GetSpellButtonIconTexture(eSpell,
					Button.EVisualStates.VsActive);

				TileTexture clTexDisabled = TextureManager.GetSpellButtonIconTexture(eSpell,
					Button.EVisualStates.VsDisabled);

				// If this is a zone buff spell, get some alternative button
				// which we show in grey to tell the player that the spell
				// cannot be used in this zone.
				if (eSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_0
					|| eSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_1
					|| eSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_2
					|| eSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_3)
				{
					bool bDisabled = false;
					if (Garden.Instance.GardenZone.m_eZoneTypeID ==
							Enums.ZoneTypes.TEMPUS_AESTATIS &&
						eSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_0)
					{
						bDisabled = true;
					}
					else if (Garden.Instance.GardenZone.m_eZoneTypeID ==
							Enums.ZoneTypes.TEMPUS_AUTUMNI &&
						eSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_1)
					{
						bDisabled = true;
					}
					else if (Garden.Instance.GardenZone.m_eZoneTypeID ==
							Enums.ZoneTypes.TEMPUS_VERIS &&
						eSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_2)
					{
						bDisabled = true;
					}
					else if (Garden.Instance.GardenZone.m_eZoneTypeID ==
							Enums.ZoneTypes.TEMPUS_CAELUM &&
						eSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_3)
					{
						bDisabled = true;
					}
					clTexInactive = TextureManager.GetZoneSpellButtonIconTexture(eSpell,
						Button.EVisualStates.VsInactive, bDisabled);
					clTexActive = TextureManager.GetZoneSpellButtonIconTexture(eSpell,
						Button.EVisualStates.VsActive, bDisabled);
					clTexDisabled = TextureManager.GetZoneSpellButtonIconTexture(eSpell,
						Button.EVisualStates.VsDisabled, bDisabled);
				}

				// Set textures
				clButton.SetTexture(Button.EVisualStates.VsInactive, clTexInactive);
				clButton.SetTexture(Button.EVisualStates.VsActive, clTexActive);
				clButton.SetTexture(Button.EVisualStates.VsDisabled, clTexDisabled);

				// Attach button click event
				clButton.OnClick += OnButtonClick;

				// Allow usage?
				clButton.Enabled = CUser.Instance.SpellAllowed(eSpell);

				// Add to collection
				m_lButtons.Add(clButton);

				// Add as child
				AddControl(m_lButtons[m_lButtons.Count - 1],false);

				// Which column is this?
				int iColumn = (m_lButtons.Count - 1) / m_iRows;
				int iRow = (m_lButtons.Count - 1) % m_iRows;
				
				// Calculate new icon position
				Rectangle sRect = new Rectangle();
				sRect.Width = m_iIconSize;
				sRect.Height = m_iIconSize;

				// Calculate the X position of the icons. It should fit horizontally
				// which means that it has to be above the button bar.
				int iStartingX = (m_clSpellRect.Width -
					(m_iNumActualColumns * sRect.Width +
					 (m_iNumActualColumns - 1) * BUTTON_SPACING_X)) / 2;
				sRect.X = m_clSpellRect.X + m_clSpellRect.Width - sRect.Width - iColumn * sRect.Width - iStartingX - iColumn * BUTTON_SPACING_X;
				int iStartingY = (m_clSpellRect.Height - (
					DESIRED_SPELLS_PER_COLUMN * sRect.Height +
					(DESIRED_SPELLS_PER_COLUMN - 1) * BUTTON_SPACING_Y)) / 2;
				sRect.Y = m_clSpellRect.Y + m_clSpellRect.Height - sRect.Height - iRow * sRect.Height - iStartingY - iRow * BUTTON_SPACING_Y;

				// Set new position
				m_lButtons[m_lButtons.Count - 1].Rect = sRect;
			}
		}
	}
}
