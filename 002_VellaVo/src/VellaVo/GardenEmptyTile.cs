/*
 * An empty garden tile. The seed spell sows CUser's selected seed and passes its type to
 * CastSpell, but only when no spell runs on the container, the seed is a plant and at least one is
 * owned; the tile always returns itself.
 */
namespace VellaVo
{
    internal class EmptyTile : GardenTile
    {
        public EmptyTile( GardenTileContainer clContainer )
        {
            m_clContainer   = clContainer;
            Type            = Enums.ResourceTypes.EMPTY_TILE;
        }

        public override GardenTile ApplyMagic( Enums.SpellTypes eSpellType )
        {
            Enums.ResourceTypes eSeed = CUser.Instance.SelectedSeed;

            if (Enums.SpellTypes.SPELL_SEED == eSpellType && !m_clContainer.SpellInProgress && Enums.IsPlantTile(eSeed) && CUser.Instance[eSeed] > 0)
            {
                SoundManager.PlaySound("field_sow_single");
                m_clContainer.StartAnim(Enums.Animation.SEED, false);
                CastSpell(eSpellType, (int)eSeed);
            }

            return this;
        }
    }
}
