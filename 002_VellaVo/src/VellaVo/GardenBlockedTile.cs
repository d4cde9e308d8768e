/*
 * A garden tile blocked by an obstacle type. A clean-field spell can clear it once the user's
 * spell level is high enough for that type, and a mana variant then acts on the cleaned tile.
 * Casting sends a cast_spell request to the server, and the container updates the tile from the
 * reply; ApplyMagic itself returns the same tile. A pending flag blocks a second clean-field
 * request until the first reply arrives. A positive CleanFieldUntil marks an already cleaned tile,
 * which also starts a vaporize animation when the tile is created.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VellaVo
{
    internal class BlockedTile : GardenTile
    {
        /// <summary>
        /// For an already cleaned tile, one of the three vaporize animations is picked at random,
        /// seeded from the current clock ticks.
        /// </summary>
        public BlockedTile( GardenTileContainer clContainer, Enums.ResourceTypes eType, long iCleanFieldUntil )
        {
            m_clContainer   = clContainer;
            Type            = eType;
            m_iCleanFieldUntil  = iCleanFieldUntil;
            if (iCleanFieldUntil > 0)
            {
                Random rnd = new Random( (int)DateTime.Now.Ticks );
                switch (rnd.Next(3))
                {
                    case 0: m_clContainer.StartAnim(Enums.Animation.VAPORIZE_START, false, 2); break;
                    case 1: m_clContainer.StartAnim(Enums.Animation.VAPORIZE_LOOP, false, 2); break;
                    case 2: m_clContainer.StartAnim(Enums.Animation.VAPORIZE_END, false, 2); break;
                    default: break;
                }
            }
        }

        public long CleanFieldUntil { get { return m_iCleanFieldUntil; } }

        public override GardenTile ApplyMagic( Enums.SpellTypes eSpellType )
        {
            switch (eSpellType)
            {
                case Enums.SpellTypes.SPELL_CLEAN_FIELD:
                    
                    bool isCleanable = IsCleanableBySpell(eSpellType);
                    
                    // At most one clean-field request runs at a time: while one is pending,
                    // further casts on a cleanable tile are ignored. The reply goes to
                    // GatherCleanField, with -1 passed as the spell parameter.
                    if (isCleanable && !m_bCleanFieldInProgress)
                    {
                        m_bCleanFieldInProgress = true;
                        m_clContainer.SpellInProgress = true;

                        // send to server
                        new ServerCall.AcademyInterface.cast_spell( new ServerCall.AcademyInterface.cast_spell.GatherCastSpellCB( this.GatherCleanField ), eSpellType, m_clContainer.X, m_clContainer.Y, -1);
                    }
                    else if (!isCleanable)
                    {
                        // A cleaned tile gets the "already cleaned" text. Otherwise the spell
                        // level is too low or the type has no threshold, and the "not possible"
                        // text is shown.
                        if (m_iCleanFieldUntil <= 0)
                            MessageBox.ShowMsgBox( GameStates.StateManager.GetTopMostPanel(), Translations.GetString("IDS_CLEAN_FIELD_NOT_POSSIBLE_MSG_BOX_TEXT"),  Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK );
                        else
                            MessageBox.ShowMsgBox( GameStates.StateManager.GetTopMostPanel(), Translations.GetString("IDS_FIELD_IS_ALREADY_CLEANED_MSG_BOX_TEXT"),  Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK );
                    }
                    break;
                    
                // The mana variant applies only to a cleaned tile. It starts the spell animation
                // at once and hands the server reply straight to the container, with no pending
                // check.
                case Enums.SpellTypes.SPELL_CLEAN_FIELD_MANA:                        
                    if (IsCleanableBySpell(eSpellType))
                    {
                        m_clContainer.StartAnimSpell(eSpellType);
                        m_clContainer.SpellInProgress = true;
                        new ServerCall.AcademyInterface.cast_spell(new ServerCall.AcademyInterface.cast_spell.GatherCastSpellCB(m_clContainer.UpdateTile), eSpellType, m_clContainer.X, m_clContainer.Y, -1);
                    }
                    break;
            }
            
            return this;
        }

        /// <summary>
        /// Clean-field needs an uncleaned tile and a spell level that rises with the obstacle: B2
        /// needs 1, B 2, C2 3, C 4 and the plain blocked tile 5; any other type is never cleanable.
        /// E.g. level 3 clears B2, B and C2 but not C. The mana spell instead needs a cleaned tile,
        /// and every other spell returns false.
        /// </summary>
        public bool IsCleanableBySpell( Enums.SpellTypes eSpellType )
        {
            switch (eSpellType)
            {
                case Enums.SpellTypes.SPELL_CLEAN_FIELD:
                    if (m_iCleanFieldUntil <= 0)
                    {
                        switch (Type)
                        {
                            case Enums.ResourceTypes.BLOCKED_TILE_B2:       { return (CUser.Instance[Enums.SpellTypes.SPELL_CLEAN_FIELD].spell_level >= 1); }
                            case Enums.ResourceTypes.BLOCKED_TILE_B:        { return (CUser.Instance[Enums.SpellTypes.SPELL_CLEAN_FIELD].spell_level >= 2); }
                            case Enums.ResourceTypes.BLOCKED_TILE_C2:       { return (CUser.Instance[Enums.SpellTypes.SPELL_CLEAN_FIELD].spell_level >= 3); }
                            case Enums.ResourceTypes.BLOCKED_TILE_C:        { return (CUser.Instance[Enums.SpellTypes.SPELL_CLEAN_FIELD].spell_level >= 4); }
                            case Enums.ResourceTypes.BLOCKED_TILE:          { return (CUser.Instance[Enums.SpellTypes.SPELL_CLEAN_FIELD].spell_level >= 5); }
                        }
                    }
                    break;
                    
                case Enums.SpellTypes.SPELL_CLEAN_FIELD_MANA: 
                    { return (m_iCleanFieldUntil > 0); }
            }
            
            return false;
        }

        /// <summary>
        /// On success the container updates the tile from the reply, the user's spells are
        /// refreshed from the server and a custom event is reported. The pending flag is cleared
        /// even after a timeout or failure, so the cast can be tried again.
        /// </summary>
        private void GatherCleanField( ServerCall.AcademyInterface.cast_spell clCastSpell )
        {
            if (!clCastSpell.ConnectionTimeOut && !clCastSpell.CallFailed)
            {
                m_clContainer.UpdateTile(clCastSpell);
                CUser.Instance.UpdateSpellsFromServer(false);
                RenvarioManager.CustomEvent("Android", "Gardening", "SeedHarvest", "VaporizedTile", "");
            }

            m_bCleanFieldInProgress = false;
        }

        /// <summary>
        /// Positive once the tile has been cleaned; zero or less means the tile is still blocked.
        /// </summary>
        private long m_iCleanFieldUntil;
        /// <summary>
        /// True from sending a clean-field request until its reply arrives.
        /// </summary>
        private bool m_bCleanFieldInProgress;
    }
}
