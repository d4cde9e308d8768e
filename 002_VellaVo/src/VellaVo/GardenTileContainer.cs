/*
 * Holds the GardenTile at one grid position, together with that position's index and coordinates
 * and the visual effects drawn on it. Update counts down a spell cooldown and advances the tile.
 * It also drives a main TextureAnimation whose vaporize start, loop and end phases cycle on their
 * own with random pauses, and it advances three harvest-result pop-ups and one spell pop-up,
 * dropping each once it finishes. Server data enters through SyncTileWithServer and UpdateTile,
 * which decode a tile record and replace the GardenTile with a PlantTile, BlockedTile or EmptyTile
 * according to its resource type. The Start methods set up the effects, and DrawAnimations places
 * them relative to the tile's screen rectangle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BF_Graphic;

namespace VellaVo
{
    class GardenTileContainer
    {
        private int                 m_iIndex;
        private int                 m_iX;
        private int                 m_iY;
        private GardenTile          m_clGardenTile;
        /// <summary>
        /// One generator is shared by every container and seeded from the clock at type
        /// initialisation; it picks random start frames, loop lengths and vaporize pauses.
        /// </summary>
        private static Random       m_clRandom = new Random((int) DateTime.Now.Ticks);
        private TextureAnimation    m_clAnimation;
        /// <summary>
        /// Slot 0 holds the seeds pop-up, slot 1 experience and slot 2 mana or miragie, as filled
        /// by StartAnimHarvestResult.
        /// </summary>
        private AnimHarvestResult[] m_clAnimationHarvesResult;
        private AnimHarvestResult   m_clSpell;
        private Enums.Animation     m_eAnimation;
        /// <summary>
        /// DateTime.MaxValue means no vaporize restart is scheduled.
        /// </summary>
        private DateTime            m_sTimeForRestartVaporizeAnim;
        private bool                m_bSpellInProgress;
        /// <summary>
        /// Milliseconds left, counted down by Update; it can end below zero, which still reads as
        /// inactive.
        /// </summary>
        private int                 m_iSpellCooldownTimer;
        private const int           SPELL_COOLDOWN_TIME = 2000;

        public GardenTile GardenTile
        {
            get
            {
                return m_clGardenTile;
            }
            set
            {
                m_clGardenTile = value;
            }
        }

        public int Index
        {
            get
            {
                return m_iIndex;
            }
        }

        public int X
        {
            get
            {
                return m_iX;
            }
        }

        public int Y
        {
            get
            {
                return m_iY;
            }
        }

        public bool SpellInProgress
        {
            get
            {
                return m_bSpellInProgress;
            }
            set
            {
                m_bSpellInProgress = value;
            }
        }

        public bool IsSpellCooldownActive
        {
            get
            {
                return m_iSpellCooldownTimer > 0;
            }
        }

        /// <summary>
        /// Leaves GardenTile null and the index and coordinates at 0, so GardenTile must be
        /// assigned before Update is called, since Update calls into the tile.
        /// </summary>
        public GardenTileContainer()
        {
            m_clAnimation               = new TextureAnimation();
            m_clAnimationHarvesResult   = new AnimHarvestResult[3];
            m_clSpell                   = new AnimHarvestResult();
            m_clGardenTile              = null;
            m_eAnimation                = Enums.Animation.NONE;
            m_sTimeForRestartVaporizeAnim       = DateTime.MaxValue;
            m_bSpellInProgress                  = false;
            m_iSpellCooldownTimer       = 0;
            m_iIndex                    = 0;
            m_iX                        = 0;
            m_iY                        = 0;
        }

        /// <summary>
        /// Derives X and Y from the index through Garden.GetTileCoords; the starting tile is a
        /// plain GardenTile given a reference to this container.
        /// </summary>
        public GardenTileContainer(int iIndex)
        {
            m_clAnimation               = new TextureAnimation();
            m_clAnimationHarvesResult   = new AnimHarvestResult[3];
            m_clSpell                   = new AnimHarvestResult();
            m_clGardenTile              = new GardenTile(this);
            m_eAnimation                = Enums.Animation.NONE;
            m_sTimeForRestartVaporizeAnim = DateTime.MaxValue;
            m_bSpellInProgress          = false;
            m_iSpellCooldownTimer       = 0;

            m_iIndex    = iIndex;

            Garden.GetTileCoords(iIndex, ref m_iX, ref m_iY);
        }

        /// <summary>
        /// Takes coordinates and asks Garden.GetTileIndex for the matching index; the tile is set
        /// up as in the index constructor.
        /// </summary>
        public GardenTileContainer(int iX, int iY)
        {
            m_clAnimation               = new TextureAnimation();
            m_clAnimationHarvesResult   = new AnimHarvestResult[3];
            m_clSpell                   = new AnimHarvestResult();
            m_clGardenTile              = new GardenTile(this);
            m_eAnimation                = Enums.Animation.NONE;
            m_sTimeForRestartVaporizeAnim = DateTime.MaxValue;
            m_bSpellInProgress          = false;
            m_iSpellCooldownTimer       = 0;

            m_iX        = iX;
            m_iY        = iY;
            m_iIndex    = Garden.GetTileIndex(m_iX, m_iY);
        }

        public Enums.Animation AnimationType
        {
            get
            {
                return m_eAnimation;
            }
        }

        public void Update(GameTime clGameTime)
        {
            // The cooldown uses game time in whole milliseconds per frame; at 16 ms per frame the
            // 2000 ms cooldown lasts 125 updates.
            if (m_iSpellCooldownTimer > 0)
            {
                m_iSpellCooldownTimer -= clGameTime.ElapsedGameTime.Milliseconds;
            }

            m_clGardenTile.Update(clGameTime);

            // The main animation is moved on only when its current run has finished: the vaporize
            // start phase leads to its loop, the loop to its end phase, and the end phase waits
            // before starting over; any other finished animation is cleared.
            if (m_clAnimation.IsFinished())
            {
                if (m_eAnimation == Enums.Animation.VAPORIZE_START)
                {
                    m_eAnimation = Enums.Animation.VAPORIZE_LOOP;

                    STexture stTexture = TextureManager.GetTexture(m_eAnimation);

                    // The loop phase gets a random whole number of seconds from 3 to 9, because
                    // Random.Next excludes its upper bound.
                    m_clAnimation.Init(stTexture.m_clTexture, stTexture.m_sRect, 77, 79, 0, 7, 8, TextureAnimation.EType.LOOP, (float)m_clRandom.Next(3, 10));
                    m_clAnimation.Start(0);
                }
                else if (m_eAnimation == Enums.Animation.VAPORIZE_LOOP)
                {
                    m_eAnimation = Enums.Animation.VAPORIZE_END;

                    STexture stTexture = TextureManager.GetTexture(m_eAnimation);

                    m_clAnimation.Init(stTexture.m_clTexture, stTexture.m_sRect, 77, 79, 0, 4, 8, TextureAnimation.EType.LINEAR);
                    m_clAnimation.Start(0);
                }
                else if (m_eAnimation == Enums.Animation.VAPORIZE_END)
                {
                    // The first finished frame of the end phase schedules a restart 1 to 9 seconds
                    // ahead in wall-clock time; later frames wait until that moment has passed,
                    // then reset the sentinel and restart the start phase.
                    if (m_sTimeForRestartVaporizeAnim == DateTime.MaxValue)
                    {
                        m_sTimeForRestartVaporizeAnim = DateTime.Now.AddSeconds(m_clRandom.Next(1, 10));
                    }
                    else if (m_sTimeForRestartVaporizeAnim < DateTime.Now)
                    {
                        m_sTimeForRestartVaporizeAnim = DateTime.MaxValue;
                        m_eAnimation = Enums.Animation.VAPORIZE_START;

                        STexture stTexture = TextureManager.GetTexture(m_eAnimation);

                        m_clAnimation.Init(stTexture.m_clTexture, stTexture.m_sRect, 77, 79, 0, 3, 8, TextureAnimation.EType.LINEAR);
                        m_clAnimation.Start(0);
                    }
                }
                else
                {
                    m_clAnimation.Clear();
                }
            }

            // Runs after any re-initialisation above, so a newly started phase already receives
            // this frame's elapsed time.
            m_clAnimation.Update((float)clGameTime.ElapsedRealTime.TotalSeconds);

            for (int i = 0; i < m_clAnimationHarvesResult.Length; ++i)
            {
                if (m_clAnimationHarvesResult[i] != null)
                {
                    // A finished pop-up is set to null on the next Update instead of being
                    // advanced, which frees its slot for DrawAnimations and for later harvest
                    // results.
                    if (m_clAnimationHarvesResult[i].IsFinished())
                    {
                        m_clAnimationHarvesResult[i] = null;
                    }
                    else
                    {
                        m_clAnimationHarvesResult[i].Update((float)clGameTime.ElapsedRealTime.TotalSeconds);
                    }
                }
            }

            if (m_clSpell != null)
            {
                if (m_clSpell.IsFinished())
                {
                    m_clSpell = null;
                }
                else
                {
                    m_clSpell.Update((float)clGameTime.ElapsedRealTime.TotalSeconds);
                }
            }
        }

        public void DrawAnimations(SpriteBatch clSpriteBatch, int iScreenX, int iScreenY, Rectangle sRect)
        {
            // The main animation is centred horizontally on the tile and top-aligned with it: a
            // 100-pixel-wide tile and a 70-pixel-wide animation give an X offset of 15.
            m_clAnimation.Location = new Point(iScreenX + (sRect.Width - m_clAnimation.Rect.Width) / 2, iScreenY);
            m_clAnimation.Render(clSpriteBatch);

            for (int i = 0; i < m_clAnimationHarvesResult.Length; ++i)
            {
                if (m_clAnimationHarvesResult[i] != null)
                {
                    // Pop-ups are anchored at the centre of the tile rectangle, using integer
                    // halving of its width and height.
                    m_clAnimationHarvesResult[i].Render(clSpriteBatch, iScreenX + sRect.Width / 2, iScreenY + sRect.Height / 2);
                }
            }

            if (m_clSpell != null)
            {
                m_clSpell.Render(clSpriteBatch, iScreenX + (sRect.Width / 2), iScreenY + (sRect.Height / 2));
            }
        }

        public virtual void ApplyMagic(Enums.SpellTypes eSpellType)
        {
            // The tile's ApplyMagic returns the tile to keep, and that result replaces the current
            // one.
            m_clGardenTile = m_clGardenTile.ApplyMagic(eSpellType);
        }

        public void StartSpellCooldown()
        {
            // Arms the 2000 ms cooldown that IsSpellCooldownActive reports and Update counts down.
            m_iSpellCooldownTimer = SPELL_COOLDOWN_TIME;
        }

        public void SyncTileWithServer(ServerCall.GardenInterface.get_garden.GardenTileData cTile)
        {
            STileData  data;
            
            data.growth_progress = cTile.m_fGrowthProgress;
            data.growth_until = cTile.m_iGrowthUntil;
            data.resource_type_id = cTile.m_iResourceType;
            data.clean_field_until = cTile.m_iCleanFieldUntil;

            // Flag bits are unpacked into 0/1 fields: bit value 1 or 8 means watered, 2 means can
            // wither, and 256 means speed growing was used. For example, flag 9 gives watered
            // only, while flag 258 gives can_wither and speed_growing_used but not watered.
            if (1 == (cTile.m_iFlag & 1) || 8 == (cTile.m_iFlag & 8))
            {
                data.watered = 1;
            }
            else
            {
                data.watered = 0;
            }

            if (2 == (cTile.m_iFlag & 2))
            {
                data.can_wither = 1;
            }
            else
            {
                data.can_wither = 0;
            }

            if (256 == (cTile.m_iFlag & 256))
            {
                data.speed_growing_used = 1;
            }
            else
            {
                data.speed_growing_used = 0;
            }

            SyncTileWithServer(data);
        }

        public void UpdateTile(ServerCall.AcademyInterface.cast_spell clCastSpell)
        {
            // Clears the in-progress mark first, whether or not the reply carries tile data for
            // this position.
            m_bSpellInProgress = false;

            string sData = "";
            // garden_map takes precedence over garden_data when both are present; either one is
            // queried with this tile's X and Y.
            if (null != clCastSpell.garden_map)
            {
                sData = clCastSpell.garden_map.GetTileData(X, Y);
            }
            else if (null != clCastSpell.garden_data)
            {
                sData = clCastSpell.garden_data.GetTileData(X, Y);
            }

            ServerCall.GardenInterface.get_garden.GardenTileData cTile = new ServerCall.GardenInterface.get_garden.GardenTileData(sData);
            SyncTileWithServer(cTile);
        }

        private void SyncTileWithServer(STileData sData)
        {
            // The checks run in the order plant, blocked, empty, and each returns after replacing
            // the tile; a resource type matching none of them keeps the current GardenTile.
            Enums.ResourceTypes eResourceType = (Enums.ResourceTypes)sData.resource_type_id;

            if (Enums.IsPlantTile(eResourceType))
            {
                // The 0/1 fields from the flag decoding become the PlantTile's watered, can-wither
                // and speed-growing booleans.
                m_clGardenTile = new PlantTile(
                    this, 
                    eResourceType, 
                    sData.growth_progress,
                    sData.growth_until, 
                    sData.watered == 1 ? true : false, 
                    sData.can_wither == 1 ? true : false,
                    sData.speed_growing_used == 1 ? true : false);
                return;
            }

            if (Enums.IsBlockedTile(eResourceType))
            {
                // Blocked tiles take only their clean_field_until time; the growth fields are not
                // used.
                m_clGardenTile = new BlockedTile(this, eResourceType, (long)sData.clean_field_until);
                return;
            }

            if (Enums.ResourceTypes.EMPTY_TILE == eResourceType)
            {
                m_clGardenTile = new EmptyTile(this);
                return;
            }
        }

        public void ClearAnim()
        {
            // Setting the type to NONE takes the tile out of the vaporize cycle, because Update
            // branches on m_eAnimation whenever the animation reports finished.
            m_eAnimation = Enums.Animation.NONE;
            m_clAnimation.Clear();
        }

        /// <summary>
        /// Records the type, configures m_clAnimation for it and starts it. fDuration applies only
        /// to the harvest, rain, glitter, seed and pluckout cases, and bRandomStartFrame only to
        /// harvest, rain, glitter and seed.
        /// </summary>
        public void StartAnim(Enums.Animation eAnimation, bool bRandomStartFrame, float fDuration = 2)
        {
            STexture  stTexture = TextureManager.GetTexture(eAnimation);
            int iFrame = 0;
            m_eAnimation = eAnimation;

            switch (eAnimation)
            {
                case Enums.Animation.HARVEST:
                    
                    m_clAnimation.Init(stTexture.m_clTexture, stTexture.m_sRect, 70, 64, 0, 11, 15, TextureAnimation.EType.LOOP, fDuration);
                    if (bRandomStartFrame)
                    {
                        // Next(12) returns a start frame from 0 to 11.
                        iFrame = m_clRandom.Next(12);
                    }
                    break;
                case Enums.Animation.RAIN:
                    
                    m_clAnimation.Init(stTexture.m_clTexture, stTexture.m_sRect, 60, 100, 0, 6, 15, TextureAnimation.EType.LOOP, fDuration);
                    if (bRandomStartFrame)
                    {
                        iFrame = m_clRandom.Next(7);
                    }
                    break;
                case Enums.Animation.GLITTER:
                    
                    m_clAnimation.Init(stTexture.m_clTexture, stTexture.m_sRect, 67, 95, 0, 6, 20, TextureAnimation.EType.LOOP, fDuration);
                    if (bRandomStartFrame)
                    {
                        iFrame = m_clRandom.Next(7);
                    }
                    break;
                case Enums.Animation.SEED:
                    
                    m_clAnimation.Init(stTexture.m_clTexture, stTexture.m_sRect, 35, 72, 0, 39, 20, TextureAnimation.EType.LOOP, fDuration);
                    if (bRandomStartFrame)
                    {
                        // Next(7) returns a start frame from 0 to 6, as for rain and glitter.
                        iFrame = m_clRandom.Next(7);
					}
					break;
                case Enums.Animation.VAPORIZE_START:
                    
                    m_clAnimation.Init(stTexture.m_clTexture, stTexture.m_sRect, 77, 79, 0, 3, 8, TextureAnimation.EType.LINEAR);
                    // Vaporize and pluckout animations get a fixed Origin shift and always start
                    // at frame 0.
                    m_clAnimation.Origin = new Point(0, -22);
                    break;
                case Enums.Animation.VAPORIZE_LOOP:
                    
                    // Matches the loop set up in Update, including its random length of 3 to 9
                    // seconds.
                    m_clAnimation.Init(stTexture.m_clTexture, stTexture.m_sRect, 77, 79, 0, 7, 8, TextureAnimation.EType.LOOP, (float)m_clRandom.Next(3, 10));
                    m_clAnimation.Origin = new Point(0, -22);
                    break;
                case Enums.Animation.VAPORIZE_END:
                    
                    m_clAnimation.Init(stTexture.m_clTexture, stTexture.m_sRect, 77, 79, 0, 4, 8, TextureAnimation.EType.LINEAR);
                    m_clAnimation.Origin = new Point(0, -22);
                    break;
                case Enums.Animation.PLUCKOUT:

                    m_clAnimation.Init(stTexture.m_clTexture, stTexture.m_sRect, 44, 49, 0, 28, 20, TextureAnimation.EType.LOOP, fDuration);
                    m_clAnimation.Origin = new Point(0, -34);
                    break;
                // Any other animation type skips Init, so the previous configuration restarts from
                // frame 0 while m_eAnimation holds the new type.
                default:
                    break;
            }

            m_clAnimation.Start(iFrame);
        }

        public void StartAnimSpell(Enums.SpellTypes eSpellType)
        {
            // Each handled case that creates a pop-up replaces any running spell pop-up;
            // fireworks, flower donation and spell types without a case leave m_clSpell as it is.
            switch (eSpellType)
            {
                // Each of the four crop spells shows one zone icon with empty text.
                case Enums.SpellTypes.SPELL_INCREASE_CROP_0:
                    m_clSpell = new AnimHarvestResult("", TextureManager.GetTexture(Enums.TextureID.ICON_ZONE_COLD), new FontID(Font.RUBIES), new Point(0, 0), new Point(0, -100), 2);
                    m_clSpell.Start();
                    break;
                case Enums.SpellTypes.SPELL_INCREASE_CROP_1:
                    m_clSpell = new AnimHarvestResult("", TextureManager.GetTexture(Enums.TextureID.ICON_ZONE_SHADY), new FontID(Font.RUBIES), new Point(0, -0), new Point(0, -100), 2);
                    m_clSpell.Start();
                    break;
                case Enums.SpellTypes.SPELL_INCREASE_CROP_2:
                    m_clSpell = new AnimHarvestResult("", TextureManager.GetTexture(Enums.TextureID.ICON_ZONE_WARM), new FontID(Font.RUBIES), new Point(0, -0), new Point(0, -100), 2);
                    m_clSpell.Start();
                    break;
                case Enums.SpellTypes.SPELL_INCREASE_CROP_3:
                    m_clSpell = new AnimHarvestResult("", TextureManager.GetTexture(Enums.TextureID.ICON_ZONE_ISLAND), new FontID(Font.RUBIES), new Point(0, 0), new Point(0, -100), 2);
                    m_clSpell.Start();
                    break;

                case Enums.SpellTypes.SPELL_CLEAN_FIELD_MANA:

                    int iMana = 0;
                    // The rubies cost is read from the user's data for this spell; a missing entry
                    // leaves iMana at 0 and shows no pop-up, while a cost of 5 shows "-5".
                    CUser.Instance[eSpellType].cast_cost.TryGetValue((int)Enums.ResourceID.RUBIES, out iMana);
                    if (0 != iMana)
                    {
                        m_clSpell = new AnimHarvestResult((-iMana).ToString(), TextureManager.GetTexture(Enums.TextureID.RUBIES_DECREASE), new FontID(Font.RUBIES), new Point(0, 0), new Point(0, -100), 2);
                        m_clSpell.Start();
                    }
                    break;
                case Enums.SpellTypes.SPELL_MANA_INCREASE_PRODUCTION:

                    int iMana2 = 0;
                    CUser.Instance[Enums.SpellTypes.SPELL_MANA_INCREASE_PRODUCTION].cast_cost
                        .TryGetValue((int)Enums.ResourceID.RUBIES, out iMana2);

                    // This spell's pop-up shows the fairy icon without text, and only when its
                    // rubies cost is non-zero.
                    if (0 != iMana2)
                    {
                        m_clSpell = new AnimHarvestResult("", TextureManager.GetTexture(Enums.TextureID.CAST_FAIRY), new FontID(Font.RUBIES), new Point(0, 0), new Point(0, -100), 2);
                        m_clSpell.Start();
                    }
                    break;
                case Enums.SpellTypes.SPELL_FIREWORKS:
                    break;
                case Enums.SpellTypes.SPELL_DONATE_FLOWER:
                    break;
            }
        }

        public void StartAnimHarvestResult(int iSeeds, int iExperience, int iMana, int iMiragie)
        {
            // Slot 1 always gets experience; slots 0 and 2 depend on which amounts are non-zero,
            // and any slot a branch leaves untouched keeps its earlier pop-up.
            if (0 != iSeeds && 0 == iMana && 0 == iMiragie)
            {
                m_clAnimationHarvesResult[0] = new AnimHarvestResult(iSeeds.ToString(), TextureManager.GetTexture(Enums.TextureID.HARVEST_RESULT_SEEDS), new FontID(Font.SEEDS), new Point(-58, 0), new Point(-68, -100), 0);
                m_clAnimationHarvesResult[0].Start();
            }
            else if (0 == iSeeds && 0 != iMana)
            {
                m_clAnimationHarvesResult[2] = new AnimHarvestResult(iMana.ToString(), TextureManager.GetTexture(Enums.TextureID.HARVEST_RESULT_MANA), new FontID(Font.MANA), new Point(-58, 0), new Point(-68, -100), 0);
                m_clAnimationHarvesResult[2].Start();
            }
            else if (0 != iSeeds && 0 != iMana)
            {
                // With both seeds and mana, seeds keep the same Points as in the seeds-only case,
                // while mana gets different Points than in the mana-only case.
                m_clAnimationHarvesResult[0] = new AnimHarvestResult(iSeeds.ToString(), TextureManager.GetTexture(Enums.TextureID.HARVEST_RESULT_SEEDS), new FontID(Font.SEEDS), new Point(-58, 0), new Point(-68, -100), 0);
                m_clAnimationHarvesResult[0].Start();

                m_clAnimationHarvesResult[2] = new AnimHarvestResult(iMana.ToString(), TextureManager.GetTexture(Enums.TextureID.HARVEST_RESULT_MANA), new FontID(Font.MANA), new Point(0, 35), new Point(0, -65), 0);
                m_clAnimationHarvesResult[2].Start();
            }
            else if (0 != iSeeds && 0 != iMiragie)
            {
                // Miragie is shown only with non-zero seeds and zero mana; without seeds, or
                // together with mana, it falls into another branch or none and is not displayed.
                // For example, seeds 3, mana 0 and miragie 2 reach this branch.
                m_clAnimationHarvesResult[0] = new AnimHarvestResult(iSeeds.ToString(), TextureManager.GetTexture(Enums.TextureID.HARVEST_RESULT_SEEDS), new FontID(Font.SEEDS), new Point(-58, 0), new Point(-68, -100), 0);
                m_clAnimationHarvesResult[0].Start();

                m_clAnimationHarvesResult[2] = new AnimHarvestResult(iMiragie.ToString(), TextureManager.GetTexture(Enums.TextureID.HARVEST_RESULT_MIRAGIE), new FontID(Font.MIRAGIE), new Point(0, 35), new Point(0, -65), 0);
                m_clAnimationHarvesResult[2].Start();
            }

            // Experience is always shown, and a value of 0 is shown as "0".
            m_clAnimationHarvesResult[1] = new AnimHarvestResult(iExperience.ToString(), TextureManager.GetTexture(Enums.TextureID.HARVEST_RESULT_EXPERIENCE), new FontID(Font.EXPERIENCE), new Point(58, 0), new Point(68, -100), 0);
            m_clAnimationHarvesResult[1].Start();
        }

        /// <summary>
        /// Flattened form of a server tile record, with flag bits already turned into 0/1 ints,
        /// passed to the private SyncTileWithServer.
        /// </summary>
        private struct STileData
        {
            public int      resource_type_id;
            public int      watered;
            public int      can_wither;
            public int      speed_growing_used;
            public float    growth_progress;
            public long     growth_until;
            public long     clean_field_until;
        }
    }
}
