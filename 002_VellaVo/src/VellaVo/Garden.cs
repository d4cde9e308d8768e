/*
 * Holds the player's garden as a single shared 9x9 grid of tile containers stored row-major in one
 * array, along with its zone, aura end time, yard id, fairy timers and ad-playback countdown.
 * Initialize resets the local grid, putting payment tiles on the bottom row, and then overwrites
 * it with tile data from the get_garden server call. Later partial updates from spell casts arrive
 * through UpdateField, and zone changes arrive through UpdateZone. Each server method builds a
 * call object, reads its results at once, and on timeout or failure can show a message box and
 * return false. Update runs every frame: it counts down the ad timer once per second, updates
 * every tile, and ticks the fairy timers.
 */
using System;
using System.Collections.Generic;

//using MiramagiaLibrary;

//using BF_Sound;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

using GameStates;
using ServerCall.AcademyInterface;
using ServerCall.GardenInterface;

namespace VellaVo
{
    /// <summary>
    /// There is one instance only, reached through Instance, because the constructor is private.
    /// </summary>
    class Garden
	{
        //************************************************************************
        public class Zone
        {
            //************************************************************************
            public Enums.ZoneTypes  m_eZoneTypeID;
            public int              m_iLevel;
            public int              m_iRemainingTime;
            /// <summary>
            /// This is an absolute end time, fixed when the zone is built from a remaining time in
            /// seconds.
            /// </summary>
            public DateTime         m_sDateTimeUntil;

            //************************************************************************
            public Zone()
            {
                // The default zone has no type and ends now; it is used until the server supplies
                // a real one.
                m_eZoneTypeID = Enums.ZoneTypes.NONE;
                m_iLevel = 0;
                m_iRemainingTime = 0;
                m_sDateTimeUntil = DateTime.Now;
            }

            //************************************************************************
            public Zone(Enums.ZoneTypes eZoneTypeID, int iLevel, int iRemainingTime)
            {
                m_eZoneTypeID = eZoneTypeID;
                m_iLevel = iLevel;
                m_iRemainingTime = iRemainingTime;
                // The remaining time is taken as seconds from construction. For example, 90 gives
                // now plus 90 seconds.
                m_sDateTimeUntil = DateTime.Now.AddSeconds(m_iRemainingTime);
            }
        }

        //************************************************************************
        public const int NUM_TILES_X = 9;
        public const int NUM_TILES_Y = 9;

        private static Garden		instance;

        GardenTileContainer[]       m_arMap;

        Zone                        m_clZone;

        /// <summary>
        /// Update latches this flag to true when a plant reports it finished. After that, only the
        /// setter or Reset clears it.
        /// </summary>
        bool                        m_bPlantFinishedLastUpdate;

        DateTime                    m_sAuraEndTime;

        int                         m_iYardID;

        /// <summary>
        /// Each entry is one fairy's remaining time. Each entry is lowered by one per elapsed
        /// second, and it is dropped once it is at or below zero.
        /// </summary>
        List<long>                  m_listRemainingFairyTimes;
        int                         m_iCurrentFairies;
        int                         m_iTimeToWither;
        /// <summary>
        /// Update lowers this by one per second while it is positive.
        /// </summary>
        int                         m_iTimeToNextAdPlayback;
        int                         m_iAdPlaybackInterval;
        float                       m_fAddPlaybackBonus;
        float                       m_fAddPlaybackBonusReduced;


        /// <summary>
        /// These two fields hold accumulated seconds for Update and UpdateFairies. Each reaching 1
        /// triggers a once-per-second step.
        /// </summary>
        float                       m_fUpdateTimer;
        float                       m_fFairyUpdateTimer;
        
        //************************************************************************
        public static int GetTileIndex(int iTileX, int iTileY)
        {
            // Any coordinate outside the grid maps to index 0, so bad input reaches the tile at
            // (0,0) instead of throwing.
            if (iTileX < 0 || iTileX >= NUM_TILES_X ||
                iTileY < 0 || iTileY >= NUM_TILES_Y)
            {
                return 0;
            }
            else
            {
                // Worked example: (2,3) becomes 3 * 9 + 2 = 29.
                return (iTileY * NUM_TILES_X + iTileX);
            }
        }

        //************************************************************************
        public static void GetTileCoords(int iIndex, ref int iTileX, ref int iTileY)
        {
            // This is the inverse of GetTileIndex: 29 gives x = 29 % 9 = 2 and y = 29 / 9 = 3.
            iTileX = iIndex % NUM_TILES_X;
            iTileY = iIndex / NUM_TILES_X;
        }
        
        //************************************************************************
        public static Garden Instance
        {
            get
            {
                if (instance == null)
                {
                    // The instance is created on first access; the private constructor fills the
                    // map.
                    instance = new Garden();
                }

                return instance;
            }
        }

        //************************************************************************
        public bool IsTileInGarden(int iTileX, int iTileY)
        {
            return (iTileX >= 0 &&
                    iTileX < NUM_TILES_X &&
                    iTileY >= 0 &&
                    iTileY < NUM_TILES_Y);
        }

        //************************************************************************
        public int CalcEmptyTiles()
        {
            int iEmptyTiles = 0;
            for (int iTileY = 0; iTileY < NUM_TILES_Y; ++iTileY)
            {
                for (int iTileX = 0; iTileX < NUM_TILES_X; ++iTileX)
                {
                    // This counts by runtime type (EmptyTile), while GetNumberOfEmptyTiles counts
                    // by the Type enum value.
                    EmptyTile clEmptyTile = GetTileContainer(iTileX, iTileY).GardenTile as EmptyTile;
                    if (clEmptyTile != null)
                    {
                        iEmptyTiles++;
                    }
                }
            }

            return iEmptyTiles;
        }

        //************************************************************************
        public Zone GardenZone
        {
            get
            {
                return m_clZone;
            }
        }

        //************************************************************************
        public bool PlantFinishedLastUpdate
        {
            get
            {
                return m_bPlantFinishedLastUpdate;
            }
            set
            {
                m_bPlantFinishedLastUpdate = value;
            }
        }

        //************************************************************************
        public DateTime AuraEndTime
        {
            get
            {
                return m_sAuraEndTime;
            }
            set
            {
                m_sAuraEndTime = value;
            }
        }

        //************************************************************************
        public int YardID
        {
            get
            {
                return m_iYardID;
            }
            set
            {
                m_iYardID = value;
            }
        }
        
        //************************************************************************
        public int ExpiringFairies
        {
            // This is the number of fairy timers that have not yet run out.
            get { return m_listRemainingFairyTimes.Count; }
        }

        //************************************************************************
        public int CurrentFaires
        {
            get { return m_iCurrentFairies; }
        }

        //************************************************************************
        public int TimeToWither
        {
            get { return m_iTimeToWither; }
        }

        //************************************************************************
        public int TimeToNextAdPlayback
        {
	        get { return m_iTimeToNextAdPlayback; }
	        set { m_iTimeToNextAdPlayback = value; }
        }

        //************************************************************************
        public int NextAdPlaybackInterval
        {
	        get { return m_iAdPlaybackInterval; }
        }

        //************************************************************************
        public float AdPlaybackBonus
        {
            get { return m_fAddPlaybackBonus; }
        }

        //************************************************************************
        public float AdPlaybackBonusReduced
        {
	        get { return m_fAddPlaybackBonusReduced; }
        }

        //************************************************************************
        public void Initialize()
        {
            // Reset runs first, so the payment tiles and cleared animations are in place before
            // server data overwrites the tiles it reports.
            Reset();
            UpdateFieldFromServer();
        }

        //************************************************************************
        public GardenTileContainer GetTileContainer(int iTileX, int iTileY)
        {
            // Coordinates outside the grid return the container at index 0, through GetTileIndex.
            return m_arMap[Garden.GetTileIndex(iTileX, iTileY)];
        }

        //************************************************************************
        public bool UpdateFairiesFromServer(bool bDisplayMsgBoxOnError = true)
        {
            // The call's results are read right after construction.
            confirm_fairy_count clCall = new confirm_fairy_count(-1);
            
            if (!clCall.ConnectionTimeOut && !clCall.CallFailed)
            {
                // If fairy_info is null, the old fairy list and count are kept, but the bonus is
                // still taken and the method still reports success.
                if (clCall.fairy_info != null)
                {
                    m_listRemainingFairyTimes.Clear();
            
                    for (int iIndex = 0; iIndex < clCall.fairy_info.Length; iIndex++)
                    {
                        m_listRemainingFairyTimes.Add(clCall.fairy_info[iIndex]);
                    }

                    m_iCurrentFairies = clCall.current_fairies;
                }

                CUser.Instance.FairyBonus = clCall.fairy_bonus;

                return true;
            }
            else
            {
                if (bDisplayMsgBoxOnError)
                {
                    // A timeout is checked before a general failure, so at most one message box is
                    // shown.
                    if (clCall.ConnectionTimeOut)
                    {
                        StateManager.DisplayConnectionTimeoutMsgBox(false);
                    }
                    else if (clCall.CallFailed)
                    {
                        StateManager.DisplayServerCallErrorMsgBox(false);
                    }
                }

                return false;
            }  
        }
        
        //************************************************************************
        public bool UpdateTimeToNextAdPlaybackFromServer(bool bDisplayMsgBoxOnError = true)
        {
	        // This follows the same pattern as the other server methods: the results are read
	        // right after construction, and the four ad values are replaced together only on
	        // success.
	        ServerCall.ProfileInterface.get_time_to_next_ad_playback clCall = new ServerCall.ProfileInterface.get_time_to_next_ad_playback();

	        if (!clCall.ConnectionTimeOut && !clCall.CallFailed)
	        {
		        m_iTimeToNextAdPlayback		        = clCall.next_pb;
		        m_fAddPlaybackBonus			        = clCall.grow_bonus;
		        m_fAddPlaybackBonusReduced	        = clCall.grow_bonus_reduced;
		        m_iAdPlaybackInterval		        = clCall.interval;

		        return true;
	        }
	        else
	        {
		        if (bDisplayMsgBoxOnError)
		        {
			        if (clCall.ConnectionTimeOut)
			        {
				        GameStates.StateManager.DisplayConnectionTimeoutMsgBox(false);
			        }
			        else if (clCall.CallFailed)
			        {
				        GameStates.StateManager.DisplayServerCallErrorMsgBox(false);
			        }
		        }

		        return false;
	        }  
        }

        //************************************************************************
        public void UpdateFairies(GameTime clGameTime)
        {
            // Milliseconds is the millisecond component of the TimeSpan (0–999), not the total, so
            // whole seconds within one frame are not added.
            float fTimeDelta = clGameTime.ElapsedGameTime.Milliseconds / 1000.0f;

            m_fFairyUpdateTimer += fTimeDelta;
            if (m_fFairyUpdateTimer >= 1.0f)
            {
                // The timer resets to zero rather than subtracting one second, so any fraction
                // over one second is dropped.
                m_fFairyUpdateTimer = 0.0f;

                for (int iFairy = 0; iFairy < m_listRemainingFairyTimes.Count; ++iFairy)
                {
                    m_listRemainingFairyTimes[iFairy] = m_listRemainingFairyTimes[iFairy] - 1;
                }

                // Expired entries are removed only here, so ExpiringFairies falls at most once per
                // tick.
                m_listRemainingFairyTimes.RemoveAll(x => x <= 0);
            }
        }

        //************************************************************************
        public void UpdateTiles(get_garden.GardenTileData[] arTiles)
        {
            foreach (get_garden.GardenTileData clCurTile in arTiles)
            {
                // Each server tile is routed to its container by coordinates. Tiles the server
                // omits keep their current state.
                m_arMap[GetTileIndex(clCurTile.m_iX, clCurTile.m_iY)].SyncTileWithServer(clCurTile);
            }
        }

        //************************************************************************
        public bool UpdateFieldFromServer(bool bDisplayMsgBoxOnError = true)
        {
            get_garden clCall = new get_garden();
            
            if (!clCall.ConnectionTimeOut && !clCall.CallFailed)
            {
                foreach (get_garden.GardenTileData clCurTile in clCall.m_cTileData)
                {
                    // This applies the tiles in the same way as UpdateTiles, but from the full
                    // garden response.
                    m_arMap[GetTileIndex(clCurTile.m_iX, clCurTile.m_iY)].SyncTileWithServer(clCurTile);
                }

                get_garden.Zone clZone 	    = clCall.zone;
                // The zone is replaced before GardenView is notified, so the view reads the new
                // zone.
                m_clZone 				    = new Garden.Zone((Enums.ZoneTypes)clZone.zone_type_id, clZone.level, clZone.remaining_time);
                GardenView.Instance.UpdateZone();

                m_iYardID                   = clCall.yard_id;
                // withering_until is taken as seconds from now and turned into an absolute time;
                // GetRemainingAuraTime then measures against it.
                m_sAuraEndTime              = DateTime.Now.AddSeconds(clCall.withering_until);
                m_iTimeToWither	            = clCall.time_to_wither;

                return true;
            }
            else
            {
                if (bDisplayMsgBoxOnError)
                {
                    if (clCall.ConnectionTimeOut)
                    {
                        StateManager.DisplayConnectionTimeoutMsgBox(false);
                    }
                    else if (clCall.CallFailed)
                    {
                        StateManager.DisplayServerCallErrorMsgBox(false);
                    }
                }

                return false;
            }
        }

        //************************************************************************
        public void UpdateField(cast_spell clCastSpell)
        {
            // garden_map is preferred over garden_data. If both are null, the garden is left
            // unchanged.
            cast_spell.GardenMap clMap = null;
            if (clCastSpell.garden_map != null)
            {
                clMap = clCastSpell.garden_map;
            }
            else if (clCastSpell.garden_data != null)
            {
                clMap = clCastSpell.garden_data;
            }

            if (clMap != null)
            {
                // Each spell-map tile is converted into the get_garden tile form, so that the same
                // sync path as UpdateTiles applies.
                get_garden.GardenTileData[] arTiles = new get_garden.GardenTileData[clMap.GetNumTiles()];
                for (int i = 0; i < arTiles.Length; ++i)
                {
                    arTiles[i] = new get_garden.GardenTileData(clMap.GetTileData(i));
                }
                UpdateTiles(arTiles);
            }
        }

        //************************************************************************
        public void UpdateZone(Enums.ZoneTypes eZoneType, int iZoneLevel, int iZoneRemainingTime)
        {
            // Like the server sync, this builds a fresh zone whose end time counts from now, then
            // tells the view.
            m_clZone = new Garden.Zone(eZoneType, iZoneLevel, iZoneRemainingTime);
            GardenView.Instance.UpdateZone();
        }

        //************************************************************************
        public void Update(GameTime clGameTime)
        {
            float fTimeDelta = clGameTime.ElapsedGameTime.Milliseconds / 1000.0f;
            
            m_fUpdateTimer += fTimeDelta;
            // The timer resets only when the countdown is lowered. Once the countdown is at zero,
            // the timer keeps accumulating.
            if (m_fUpdateTimer > 1.0f)
            {
                if (m_iTimeToNextAdPlayback > 0)
                {
                    --m_iTimeToNextAdPlayback;
                    m_fUpdateTimer = 0.0f;
                }
            }

            foreach (GardenTileContainer clCur in m_arMap)
            {
                clCur.Update(clGameTime);

                // The flag is rechecked only while it is false, so it becomes true as soon as any
                // plant, in array order, reports it finished, and later plants are skipped.
                if (!m_bPlantFinishedLastUpdate && Enums.IsPlantTile(clCur.GardenTile.Type))
                {
                    // The cast relies on IsPlantTile types always being PlantTile instances.
                    PlantTile clTileAsPlant = clCur.GardenTile as PlantTile;
                    m_bPlantFinishedLastUpdate = clTileAsPlant.m_bFinishedLastUpdate;
                }
            }

            UpdateFairies(clGameTime);
        }

        //************************************************************************
        public long GetRemainingFairyTime(int iFairyIndex)
        {
            // An index at or past the number of live fairies returns 0.
            if (iFairyIndex < m_listRemainingFairyTimes.Count)
            {
                return m_listRemainingFairyTimes[iFairyIndex];
            }

            return 0;
        }

        //************************************************************************
        public long GetRemainingAuraTime()
        {
            // The result is the whole seconds until the aura ends. It goes negative once the end
            // time has passed.
            return (long)(m_sAuraEndTime - DateTime.Now).TotalSeconds;
        }

        //************************************************************************
        public long GetNextHarvestTime()
        {
            // -1 marks that no plant has been seen yet.
            long lNextTime = -1;

            foreach (GardenTileContainer clCur in m_arMap)
            {
                if (Enums.IsPlantTile(clCur.GardenTile.Type))
                {
                    PlantTile clTileAsPlant = clCur.GardenTile as PlantTile;

                    if (clTileAsPlant.m_iGrowthUntil <= 0)
                    {
                        // A plant whose growth time is at or below zero is ready now, so the
                        // answer is 0, and the scan stops.
                        lNextTime = 0;
                        break;
                    }
                    else if (lNextTime == -1 || clTileAsPlant.m_iGrowthUntil < lNextTime)
                    {
                        lNextTime = clTileAsPlant.m_iGrowthUntil;
                    }
                }
            }

            // With no plants, or with a minimum at or above int.MaxValue, the result is 0.
            if (lNextTime == -1 || lNextTime >= int.MaxValue)
            {
                lNextTime = 0;
            }

            return lNextTime;
        }

        //************************************************************************
        public string GetNextHarvestTimeString()
        {
            // The harvest time is read as milliseconds. Days are folded into hours, so 90,061,000
            // ms (1 day, 1 h, 1 min, 1 s) prints as "25:01:01".
            TimeSpan clTimeSpan = TimeSpan.FromMilliseconds(GetNextHarvestTime());

            return string.Format("{0:D2}:{1:D2}:{2:D2}", clTimeSpan.Hours + clTimeSpan.Days * 24, clTimeSpan.Minutes, clTimeSpan.Seconds);
        }

        //************************************************************************
        public int GetNumberOfEmptyTiles()
        {
            int iNumber = 0;

            foreach (GardenTileContainer clCur in m_arMap)
            {
                // This counts by the Type enum value, unlike CalcEmptyTiles, which tests the
                // runtime type.
                if (clCur.GardenTile.Type == Enums.ResourceTypes.EMPTY_TILE)
                {
                    iNumber++;
                }
            }

            return iNumber;
        }

        //************************************************************************
        public int GetNumberOfRipePlants()
        {
            int iNumber = 0;

            foreach (GardenTileContainer clCur in m_arMap)
            {
                if (Enums.IsPlantTile(clCur.GardenTile.Type))
                {
                    PlantTile clTileAsPlant = clCur.GardenTile as PlantTile;

                    // Only plant tiles are checked; other tile types are never counted.
                    if (clTileAsPlant.IsRipe())
                    {
                        iNumber++;
                    }
                }
            }

            return iNumber;
        }

        //************************************************************************
        public int GetNumberOfWitheredPlants()
        {
            int iNumber = 0;

            foreach (GardenTileContainer clCur in m_arMap)
            {
                if (Enums.IsPlantTile(clCur.GardenTile.Type))
                {
                    PlantTile clTileAsPlant = clCur.GardenTile as PlantTile;

                    if (clTileAsPlant.IsWithered())
                    {
                        iNumber++;
                    }
                }
            }

            return iNumber;
        }

        //************************************************************************
        public int GetNumberOfGrowingPlants()
        {
            int iNumber = 0;

            foreach (GardenTileContainer clCur in m_arMap)
            {
                if (Enums.IsPlantTile(clCur.GardenTile.Type))
                {
                    PlantTile clTileAsPlant = clCur.GardenTile as PlantTile;

                    if (clTileAsPlant.IsGrowing())
                    {
                        iNumber++;
                    }
                }
            }

            return iNumber;
        }

        //************************************************************************
        public int GetNumberOfGrowingPlantsWithoutSpeedGrowingUsed()
        {
            int iNumber = 0;

            foreach (GardenTileContainer clCur in m_arMap)
            {
                if (Enums.IsPlantTile(clCur.GardenTile.Type))
                {
                    PlantTile clTileAsPlant = clCur.GardenTile as PlantTile;

                    // This counts growing plants that have not used speed growing.
                    if (clTileAsPlant.IsGrowing() && !clTileAsPlant.SpeedGrowingUsed())
                    {
                        iNumber++;
                    }
                }
            }

            return iNumber;
        }
        
        //************************************************************************
        private Garden()
        {
            // Each container receives its own array index.
            m_arMap = new GardenTileContainer[NUM_TILES_X * NUM_TILES_Y];
            for (int i = 0; i < (NUM_TILES_X * NUM_TILES_Y); i++)
            {
                m_arMap[i] = new GardenTileContainer(i);
            }

            // A default zone keeps GardenZone non-null before the first server sync.
            m_clZone = new Zone();

            // The fairy list starts empty; UpdateFairiesFromServer fills it.
            m_listRemainingFairyTimes = new List<long>();
        }

        //************************************************************************
        private void Reset() 
        {
			// The bottom row (y = 8, x = 0..8) is set to payment tiles. Each payment tile is built
			// with the container that holds it.
			GetTileContainer(0, NUM_TILES_Y - 1).GardenTile = new PaymentTile(GetTileContainer(0, NUM_TILES_Y - 1));
			GetTileContainer(1, NUM_TILES_Y - 1).GardenTile = new PaymentTile(GetTileContainer(1, NUM_TILES_Y - 1));
			GetTileContainer(2, NUM_TILES_Y - 1).GardenTile = new PaymentTile(GetTileContainer(2, NUM_TILES_Y - 1));
			GetTileContainer(3, NUM_TILES_Y - 1).GardenTile = new PaymentTile(GetTileContainer(3, NUM_TILES_Y - 1));
			GetTileContainer(4, NUM_TILES_Y - 1).GardenTile = new PaymentTile(GetTileContainer(4, NUM_TILES_Y - 1));
			GetTileContainer(5, NUM_TILES_Y - 1).GardenTile = new PaymentTile(GetTileContainer(5, NUM_TILES_Y - 1));
			GetTileContainer(6, NUM_TILES_Y - 1).GardenTile = new PaymentTile(GetTileContainer(6, NUM_TILES_Y - 1));
			GetTileContainer(7, NUM_TILES_Y - 1).GardenTile = new PaymentTile(GetTileContainer(7, NUM_TILES_Y - 1));
			GetTileContainer(8, NUM_TILES_Y - 1).GardenTile = new PaymentTile(GetTileContainer(8, NUM_TILES_Y - 1));

            foreach (GardenTileContainer clCur in m_arMap) 
            {
                // Animations are cleared on every container, not only on the bottom row.
                clCur.ClearAnim();
            }

            // The finished-plant latch is cleared, so the next Update checks the plants again.
            m_bPlantFinishedLastUpdate = false;
        }
    }
}
