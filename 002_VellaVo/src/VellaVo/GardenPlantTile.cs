/*
 * A plant on a garden tile, whose state is one millisecond countdown, m_iGrowthUntil. Update
 * lowers it by each frame's elapsed time, and it keeps falling below zero after ripening, so the
 * same field measures both the time left to grow and the time spent ripe. Ripeness, withering and
 * the graphic layer are all derived from it. ApplyMagic uses these states to decide whether water,
 * harvest or pluck-out spells are cast.
 */
using System;

using Microsoft.Xna.Framework;

namespace VellaVo
{
    internal class PlantTile : GardenTile
    {
        // graphic layers 0..2 while growing, 3 when ripe
        private const int RIPE_LAYER = 3;

        public PlantTile( GardenTileContainer clContainer, Enums.ResourceTypes eType, float fGrowthProgress, long iGrowthUntil, bool bWatered, bool bCanWither, bool bSpeedGrowingUsed )
        {
            m_clContainer       = clContainer;
            Type                = eType;
            m_iGrowthUntil      = iGrowthUntil;
            m_bWatered          = bWatered;
            m_bCanWither        = bCanWither;
            m_bSpeedGrowingUsed = bSpeedGrowingUsed;

            // whole growth time, from the part (0..1) already grown and the time still to grow
            if (iGrowthUntil > 0 && fGrowthProgress < 1.0f)
            {
                // Example: 6000 ms still to grow at progress 0.25 gives 6000 / 0.75 = 8000 ms in
                // all. A ripe or fully grown plant keeps 0, and then no growth stage is computed.
                m_fGrowthDuration = iGrowthUntil / (1.0f - fGrowthProgress);
            }

            UpdateGraphicLayer();
        }

        public bool IsRipe()
        {
            return (m_iGrowthUntil <= 0);
        }

        public bool IsGrowing()
        {
            return (m_iGrowthUntil > 0);
        }

        // a plant under the withering aura withers once it has been ripe for longer than the garden's time to wither (seconds)
        public bool IsWithered()
        {
            // TimeToWither is in seconds and the countdown in milliseconds: with 60 s the plant
            // withers once m_iGrowthUntil drops below -60000.
            return (m_bCanWither && IsRipe() && -m_iGrowthUntil > Garden.Instance.TimeToWither * 1000L);
        }

        public bool IsWatered()
        {
            return m_bWatered;
        }

        public bool CanWither()
        {
            return m_bCanWither;
        }

        public bool SpeedGrowingUsed()
        {
            return m_bSpeedGrowingUsed;
        }

        public override void Update( GameTime clGameTime )
        {
            bool bGrowing = IsGrowing();

            m_iGrowthUntil -= (long)clGameTime.ElapsedGameTime.TotalMilliseconds;
            // True only for the frame in which the countdown crosses from above zero to zero or
            // below.
            m_bFinishedLastUpdate = (bGrowing && IsRipe());

            UpdateGraphicLayer();
        }

        public override GardenTile ApplyMagic( Enums.SpellTypes eSpellType )
        {
            // No spell is started while one is still running on the container.
            if (m_clContainer.SpellInProgress)
            {
                return this;
            }

            switch (eSpellType)
            {
                case Enums.SpellTypes.SPELL_WATER:
                    if (!IsWatered() && !IsWithered())
                    {
                        SoundManager.PlaySound("field_water_single");
                        m_clContainer.StartAnim(Enums.Animation.RAIN, false);
                        CastSpell(eSpellType, -1);
                    }
                    break;

                case Enums.SpellTypes.SPELL_HARVEST:
                    if (IsRipe() && !IsWithered())
                    {
                        SoundManager.PlaySound("field_harvest_single");
                        m_clContainer.StartAnim(Enums.Animation.HARVEST, false);
                        CastSpell(eSpellType, -1);
                    }
                    break;

                case Enums.SpellTypes.SPELL_CANCEL:
                    // Unripe or withered plants can be plucked out; a ripe, healthy plant is left
                    // as it is.
                    if (!IsRipe() || IsWithered())
                    {
                        m_clContainer.StartAnim(Enums.Animation.PLUCKOUT, false);
                        CastSpell(eSpellType, -1);
                    }
                    break;
            }

            return this;
        }

        private void UpdateGraphicLayer()
        {
            if (IsWithered())
            {
                m_iGraphicLayer = (int)Enums.BonusLayers.WITHER;
            }
            else if (IsRipe())
            {
                m_iGraphicLayer = RIPE_LAYER;
            }
            else if (m_fGrowthDuration > 0)
            {
                // With 8000 ms in all, 6000 left gives (1 - 0.75) * 3 = 0.75, which is layer 0,
                // and 2000 left gives 2.25, which is layer 2. Min keeps growing plants below the
                // ripe layer, and with no known duration the layer stays unchanged.
                m_iGraphicLayer = Math.Min(RIPE_LAYER - 1, (int)((1.0f - m_iGrowthUntil / m_fGrowthDuration) * RIPE_LAYER));
            }
        }

        // milliseconds until ripe; zero or below when ripe (then: how long it has been ripe)
        public long m_iGrowthUntil;
        public bool m_bFinishedLastUpdate;

        /// <summary>
        /// Zero when the constructor could not derive it.
        /// </summary>
        private float m_fGrowthDuration;
        private bool m_bWatered;
        private bool m_bCanWither;
        private bool m_bSpeedGrowingUsed;
    }
}
