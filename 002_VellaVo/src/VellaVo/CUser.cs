/*
 * Keeps the client's copy of the logged-in player's state in one lazily created shared object:
 * resource amounts, learned spells, building data, premium accounts, profile values and game
 * constants. Each Update...FromServer method constructs a ServerCall object, checks its CallFailed
 * flag, and only on success copies the returned fields into the dictionaries and fields here. It
 * then returns whether the calls succeeded, so values a failed call would have set keep their
 * previous contents. The static m_clsyncRoot guards the shared state; the refresh methods take it
 * unless bLock is false, and the resource and spell indexers take it on every access. Derived
 * answers such as whether a spell may be cast, depot capacity and a building's art level are
 * computed on demand from this cache, so they reflect only the last successful refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace VellaVo
{
    /// <summary>
    /// One shared instance is reached through Instance, because the constructor is private; callers
    /// read and refresh that cached state rather than creating their own copies.
    /// </summary>
    class CUser
    {
        #region members

        /// <summary>
        /// Size of the aura bonus table; when the server's comma-separated list has more entries
        /// than this, UpdateClientPropertiesFromServer ignores the extra ones.
        /// </summary>
        private const int NUM_PLANT_WITHERING_AURA_BONUS_ENTRIES = 10;
        private bool m_bIsLoggedIn = false;
        /// <summary>
        /// Starts as true, so the welcome screen shows until a caller sets this to false.
        /// </summary>
        private bool m_bDisplayWelcomeScreen = true;

        /// <summary>
        /// Both fields at zero means there is no pending first-mobile-login data;
        /// IsFirstMobileLogin reports true only when both are nonzero.
        /// </summary>
        public struct SFirstMobileLoginData
        {
            public int m_iPaymentAmount;
            public int m_iFrontGardenItemTypeID;
        }
        /// <summary>
        /// Zeroed in the constructor and again by ClearFirstMobileLoginData; replaced as a whole
        /// through the FirstMobileLoginData setter, because the property returns a copy of the
        /// struct.
        /// </summary>
        SFirstMobileLoginData m_sFirstMobileLoginData;

        /// <summary>
        /// Amounts keyed by resource type, filled by the resource refreshes and read through the
        /// int indexer. The indexer returns 0 for an absent key, so to callers an absent entry and
        /// a zero amount look the same.
        /// </summary>
        private Dictionary<Enums.ResourceTypes, int> m_dictResources = new Dictionary<Enums.ResourceTypes, int>();
        /// <summary>
        /// Learned spell data keyed by spell type. UpdateSpellsFromServer overwrites entries but
        /// never removes any, so a spell missing from a later response keeps its earlier data.
        /// </summary>
        private Dictionary<Enums.SpellTypes, ServerCall.AcademyInterface.get_user_spells.SpellData> m_clSpells = new Dictionary<Enums.SpellTypes, ServerCall.AcademyInterface.get_user_spells.SpellData>();

        /// <summary>
        /// Level and the two XP bounds below are copied from get_common_data by
        /// UpdateCommonDataFromServer and UpdateResourcesFromServer.
        /// </summary>
        int m_iLevel = 0;
        int m_iCurLevelXP = 0;
        int m_iNextLevelXP = 0;

        /// <summary>
        /// Filled from the constants' plants.fairy_bonus in UpdateConstValuesFromServer; the setter
        /// can also overwrite it directly.
        /// </summary>
        float m_fFairyBonus = 0.0f;

        string m_strProfileName = "";
        string m_strUserID = "";

        /// <summary>
        /// Base bonus and factor taken from bonus data slot 3 of the constants, used together with
        /// the depot level in the GetDepotCapacity formula.
        /// </summary>
        int m_iDepotBonus = 0;
        float m_fDepotBonusFactor = 0.0f;

        /// <summary>
        /// Set by UpdateClientPropertiesFromServer together with the mushroom harvest-all cost.
        /// </summary>
        int m_iPlantWitheringAuraDuration = 0;
        int m_iMagicMushroomsHarvestAllCosts = 0;
        /// <summary>
        /// Indexed by aura spell level minus one; entries the server list does not reach keep their
        /// previous values, which start at zero.
        /// </summary>
        int[] m_arPlantWitheringAuraBonus = new int[NUM_PLANT_WITHERING_AURA_BONUS_ENTRIES];

        /// <summary>
        /// Holds the enum's default value until a caller sets a seed.
        /// </summary>
        Enums.ResourceTypes m_eSelectedSeed;
        /// <summary>
        /// Preselects the harvest spell so a selection exists before the user picks one.
        /// </summary>
        Enums.SpellTypes m_eSelectedSpell = Enums.SpellTypes.SPELL_HARVEST;
        Enums.Gender m_eGender;

        /// <summary>
        /// Replaced as a whole by reference in UpdateConstValuesFromServer, never merged.
        /// SortSeedIDs reads it to order the seed list.
        /// </summary>
        private Dictionary<int, ServerCall.GameGlobalInterface.get_const_data.PlantConstants> m_dictPlantConstants = new Dictionary<int, ServerCall.GameGlobalInterface.get_const_data.PlantConstants>();
        /// <summary>
        /// Null until the first successful UpdateConstValuesFromServer.
        /// </summary>
        private ServerCall.GameGlobalInterface.get_const_data.Growth_duration_factors m_clGrowDurationFactors;

        /// <summary>
        /// One building's data, merged from two sources: the constants set the max level, max art
        /// level and art level count, and get_building sets the rest. Each writer copies the
        /// existing entry first so the other source's fields survive.
        /// </summary>
        public struct SBuildingInfo
        {
            public int m_iEmpty;
            public int m_iBuildingPositionID;
            public long m_lConstructionComplete;
            public int m_iCurrentUpgradeDuration;
            public int m_iCurrentUpgradeCosts;
            public int m_iLevel;
            public int m_iMaxLevel;
            public int m_iMaxArtLevel;
            public int m_iArtLevels;
            public int m_iCurrentBonus;
            public int m_iNextBonus;
            public int m_iUpgradePossible;
        }
        /// <summary>
        /// Both the private SetBuilding... helpers and UpdateBuildingFromServer create entries here
        /// on demand, so a building type can exist here with only some of its fields set.
        /// </summary>
        private Dictionary<Enums.BuildingTypes, SBuildingInfo> m_dictBuildings = new Dictionary<Enums.BuildingTypes, SBuildingInfo>();

        public struct SAccountInfo
        {
            /// <summary>
            /// Compared against zero only: HasAccount treats any value above 0 as an active
            /// account.
            /// </summary>
            public int m_iUntil;
        }
        /// <summary>
        /// Active premium accounts, cleared and rebuilt on each successful plus-features refresh,
        /// so an account the server no longer lists disappears.
        /// </summary>
        private Dictionary<Enums.PremiumAccountTypes, SAccountInfo> m_dictAccounts = new Dictionary<Enums.PremiumAccountTypes, SAccountInfo>();

        /// <summary>
        /// Static lock shared by the indexers, the refresh methods, SpellAllowed,
        /// SpellResourcesAvailable and SortSeedIDs. C# lock is reentrant for the same thread, so
        /// the nested calls between them do not block.
        /// </summary>
        static object m_clsyncRoot = new System.Object();
        /// <summary>
        /// Created on first read of Instance and never reset.
        /// </summary>
        static CUser m_clInstance = null;

        /// <summary>
        /// Every seed type the client knows, filled in fixed order by the constructor and reordered
        /// by plant level once constants arrive.
        /// </summary>
        Enums.ResourceTypes[] m_eAllSeedIDs = null;
        public Enums.ResourceTypes[] SeedIDs
        {
            get
            {
                return m_eAllSeedIDs;
            }
        }
        #endregion

        #region properties

        /// <summary>
        /// Null until CollectAllRealms gets a successful response; GetRealms returns null while it
        /// stays null.
        /// </summary>
        ServerCall.RealmInterface.get_all_realms m_clAllRealms = null;

        public bool IsLoggedIn
        {
            get
            {
                return m_bIsLoggedIn;
            }
            set
            {
                m_bIsLoggedIn = value;
            }
        }

        public bool DisplayWelcomeScreen
        {
            get
            {
                return m_bDisplayWelcomeScreen;
            }
            set
            {
                m_bDisplayWelcomeScreen = value;
            }
        }

        public SFirstMobileLoginData FirstMobileLoginData
        {
            get
            {
                return m_sFirstMobileLoginData;
            }
            set
            {
                m_sFirstMobileLoginData = value;
            }
        }

        public int Level
        {
            get
            {
                return m_iLevel;
            }
            set
            {
                m_iLevel = value;
            }
        }

        /// <summary>
        /// Reads the XP amount from the resource dictionary, which the resource refreshes update.
        /// That amount is separate from CurLevelXP and NextLevelXP, which come from the profile
        /// call.
        /// </summary>
        public int XP
        {
            get
            {
                // Goes through the resource indexer, so the read takes m_clsyncRoot and yields 0
                // before the first resource refresh.
                return this[Enums.ResourceTypes.XP];
            }
            set
            {
                this[Enums.ResourceTypes.XP] = value;
            }
        }

        public int CurLevelXP
        {
            get
            {
                return m_iCurLevelXP;
            }
        }

        public int NextLevelXP
        {
            get
            {
                return m_iNextLevelXP;
            }
        }

        public float FairyBonus
        {
            get
            {
                return m_fFairyBonus;
            }
            set
            {
                m_fFairyBonus = value;
            }
        }

        public string ProfileName
        {
            get
            {
                return m_strProfileName;
            }
        }
        
        public string UserID
        {
            get
            {
                return m_strUserID;
            }
            set
            {
                m_strUserID = value;
            }
        }

        /// <summary>
        /// Gold, Rubies, Mana and Miragie below all go through the locked resource indexer with one
        /// fixed resource type each.
        /// </summary>
        public int Gold
        {
            get
            {
                return this[Enums.ResourceTypes.GOLD];
            }
            set
            {
                this[Enums.ResourceTypes.GOLD] = value;
            }
        }

        /// <summary>
        /// Rubies are stored under the PAYMENT resource type.
        /// </summary>
        public int Rubies
        {
            get
            {
                return this[Enums.ResourceTypes.PAYMENT];
            }
            set
            {
                this[Enums.ResourceTypes.PAYMENT] = value;
            }
        }

        /// <summary>
        /// Mana is stored under the LUMERIUM resource type.
        /// </summary>
        public int Mana
        {
            get
            {
                return this[Enums.ResourceTypes.LUMERIUM];
            }
            set
            {
                this[Enums.ResourceTypes.LUMERIUM] = value;
            }
        }

        public int Miragie
        {
            get
            {
                return this[Enums.ResourceTypes.MIRAGIE];
            }
        }

        public int PlantWitheringAuraDuration
        {
            get
            {
                return m_iPlantWitheringAuraDuration;
            }
        }

        public int MagicMushroomsHarvestAllCosts
        {
            get
            {
                return m_iMagicMushroomsHarvestAllCosts;
            }
        }

        /// <summary>
        /// Computed on each read from the aura spell's current level, not stored.
        /// </summary>
        public int PlantWitheringAuraBonus
        {
            get
            {
                return GetPlantWitheringAuraBonus();
            }
        }

        public Enums.ResourceTypes SelectedSeed
        {
            get
            {
                return m_eSelectedSeed;
            }
            set
            {
                m_eSelectedSeed = value;
            }
        }

        public Enums.SpellTypes SelectedSpell
        {
            get
            {
                return m_eSelectedSpell;
            }
            set
            {
                m_eSelectedSpell = value;
            }
        }

        /// <summary>
        /// Returns the live dictionary without copying, so changes a caller makes affect
        /// SortSeedIDs and every other reader.
        /// </summary>
        public Dictionary<int, ServerCall.GameGlobalInterface.get_const_data.PlantConstants> PlantConstants
        {
            get
            {
                return m_dictPlantConstants;
            }
        }

        /// <summary>
        /// Null until constants have loaded once.
        /// </summary>
        public ServerCall.GameGlobalInterface.get_const_data.Growth_duration_factors GrowDurationFactors
        {
            get
            {
                return m_clGrowDurationFactors;
            }
        }
        /// <summary>
        /// Only ever MALE or FEMALE after a successful profile refresh; until then it holds the
        /// enum's default value.
        /// </summary>
        public Enums.Gender Gender
        {
            get
            {
                return m_eGender;
            }
        }
        #endregion
        #region constructors

        /// <summary>
        /// Builds the seed list under the lock; the order written here lasts only until SortSeedIDs
        /// reorders it after constants load.
        /// </summary>
        private CUser()
        {
            lock (m_clsyncRoot)
            {
                // The array length must match the assignments below: 54 slots, indices 0 to 53.
                // Adding a seed means raising this size as well as adding an assignment.
                m_eAllSeedIDs = new Enums.ResourceTypes[54];

                m_eAllSeedIDs[0] = Enums.ResourceTypes.CARROT;
                m_eAllSeedIDs[1] = Enums.ResourceTypes.LION_MOUTH;
                m_eAllSeedIDs[2] = Enums.ResourceTypes.CRYSTAL_FERN;
                m_eAllSeedIDs[3] = Enums.ResourceTypes.SNOWDROP;
                m_eAllSeedIDs[4] = Enums.ResourceTypes.NATTER_NETTLE;
                m_eAllSeedIDs[5] = Enums.ResourceTypes.CONEBUSH;
                m_eAllSeedIDs[6] = Enums.ResourceTypes.STONE_GROMPF;
                m_eAllSeedIDs[7] = Enums.ResourceTypes.CYLINDER_MUSHROOM;
                m_eAllSeedIDs[8] = Enums.ResourceTypes.MORNING_DEW;
                m_eAllSeedIDs[9] = Enums.ResourceTypes.FLY_AGARIC;
                m_eAllSeedIDs[10] = Enums.ResourceTypes.PUMPKIN;
                m_eAllSeedIDs[11] = Enums.ResourceTypes.MARBLE_BUSH;
                m_eAllSeedIDs[12] = Enums.ResourceTypes.LEAFAR;
                m_eAllSeedIDs[13] = Enums.ResourceTypes.ROSE;
                m_eAllSeedIDs[14] = Enums.ResourceTypes.BALL_DOCK;
                m_eAllSeedIDs[15] = Enums.ResourceTypes.WINE;
                m_eAllSeedIDs[16] = Enums.ResourceTypes.TOUSLE_LETTUCE;
                m_eAllSeedIDs[17] = Enums.ResourceTypes.NUBSIE;
                m_eAllSeedIDs[18] = Enums.ResourceTypes.CONE_THISTLE;
                m_eAllSeedIDs[19] = Enums.ResourceTypes.BOX_HALM;
                m_eAllSeedIDs[20] = Enums.ResourceTypes.POTATOLING;
                m_eAllSeedIDs[21] = Enums.ResourceTypes.PLANT_PREMIUM;
                m_eAllSeedIDs[22] = Enums.ResourceTypes.KEY_TUBER;
                m_eAllSeedIDs[23] = Enums.ResourceTypes.TOWER_HERB;
                m_eAllSeedIDs[24] = Enums.ResourceTypes.WINKING_ROOT;
                m_eAllSeedIDs[25] = Enums.ResourceTypes.SPOTTED_CUCUMBER;
                m_eAllSeedIDs[26] = Enums.ResourceTypes.FANFARE_REED;
                m_eAllSeedIDs[27] = Enums.ResourceTypes.MIRA_FLY;
                m_eAllSeedIDs[28] = Enums.ResourceTypes.HALLOWEEN_PLANT_PREMIUM;
                m_eAllSeedIDs[29] = Enums.ResourceTypes.XMAS_PLANT_PREMIUM;
                m_eAllSeedIDs[30] = Enums.ResourceTypes.RENEWAL_PLANT_PREMIUM;
                m_eAllSeedIDs[31] = Enums.ResourceTypes.OFHEART_PLANT_PREMIUM;
                m_eAllSeedIDs[32] = Enums.ResourceTypes.AUTUMN_PLANT_PREMIUM;
                m_eAllSeedIDs[33] = Enums.ResourceTypes.MUSHROOM_PLANT_PREMIUM;
                m_eAllSeedIDs[34] = Enums.ResourceTypes.MIRAMITSU_MIRAGIE_PLANT;
                m_eAllSeedIDs[35] = Enums.ResourceTypes.TIKI_PLANT_PREMIUM;
                m_eAllSeedIDs[36] = Enums.ResourceTypes.CANDYLAND_PLANT_PREMIUM;
                m_eAllSeedIDs[37] = Enums.ResourceTypes.FAIRY_TAIL_PLANT_PREMIUM;
                m_eAllSeedIDs[38] = Enums.ResourceTypes.FAMILY_PLANT_PREMIUM;
                m_eAllSeedIDs[39] = Enums.ResourceTypes.TRAFO_PLANT_HIMBEERE;
                m_eAllSeedIDs[40] = Enums.ResourceTypes.MUMMENTANZ_PLANT_PREMIUM;
                m_eAllSeedIDs[41] = Enums.ResourceTypes.EASTER_PLANT_PREMIUM;
                m_eAllSeedIDs[42] = Enums.ResourceTypes.OLD_CULTURES_PLANT_PREMIUM;
                m_eAllSeedIDs[43] = Enums.ResourceTypes.DROOPY_FLOWER;
                m_eAllSeedIDs[44] = Enums.ResourceTypes.ICY_SUCCULENT;
                m_eAllSeedIDs[45] = Enums.ResourceTypes.PHYSALIS;
                m_eAllSeedIDs[46] = Enums.ResourceTypes.SWIRLY_HEARTS;
                m_eAllSeedIDs[47] = Enums.ResourceTypes.SCARLET_DEW;
                m_eAllSeedIDs[48] = Enums.ResourceTypes.ANTLER_REED_ISLAND_SEED;
                m_eAllSeedIDs[49] = Enums.ResourceTypes.BUNNY_TATER_ISLAND_SEED;
                m_eAllSeedIDs[50] = Enums.ResourceTypes.SWAN_FLOWER_ISLAND_SEED;
                m_eAllSeedIDs[51] = Enums.ResourceTypes.TURTLE_FUNGUS_ISLAND_SEED;
                m_eAllSeedIDs[52] = Enums.ResourceTypes.CHAOS_PLANT_PREMIUM;                
                m_eAllSeedIDs[53] = Enums.ResourceTypes.DRAGON_PREMIUM;

                // Both zero means no first-mobile-login data, matching the check in
                // IsFirstMobileLogin.
                m_sFirstMobileLoginData.m_iPaymentAmount = 0;
                m_sFirstMobileLoginData.m_iFrontGardenItemTypeID = 0;
            }
        }

        #endregion
        #region indexer

        /// <summary>
        /// Resource amount by type, locked on both get and set. TryGetValue leaves iResource at 0
        /// for an unknown key, so a resource never received reads as 0, not as an exception.
        /// </summary>
        public int this[Enums.ResourceTypes eType]
        {
            get
            {
                lock (m_clsyncRoot)
                {
                    int iResource = 0;
                    m_dictResources.TryGetValue(eType, out iResource);
                    return iResource;
                }
            }
            set
            {
                lock (m_clsyncRoot)
                {
                    // The setter inserts or overwrites, so assigning a value for a new type adds
                    // it to the dictionary.
                    m_dictResources[eType] = value;
                }
            }

        }

        /// <summary>
        /// Spell data by type, or null when the spell has not been loaded. SpellAllowed uses that
        /// null to tell an unlearned spell apart from one that is merely short of resources.
        /// </summary>
        public ServerCall.AcademyInterface.get_user_spells.SpellData this[Enums.SpellTypes eType]
        {
            get
            {
                lock (m_clsyncRoot)
                {
                    ServerCall.AcademyInterface.get_user_spells.SpellData clSpell = null;
                    if (m_clSpells.TryGetValue(eType, out clSpell))
                    {
                        return clSpell;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            set
            {
                lock (m_clsyncRoot)
                {
                    m_clSpells[eType] = value;
                }
            }
        }

        /// <summary>
        /// Returns the spell's effect_value, or 0 for a spell not in the cache. Only the water
        /// spell gets an account bonus added.
        /// </summary>
        public float GetSpellBonus(Enums.SpellTypes eType)
        {
            lock (m_clsyncRoot)
            {
                ServerCall.AcademyInterface.get_user_spells.SpellData spell;
                float value = 0.0f;
                if (m_clSpells.TryGetValue(eType, out spell))
                {
                    value = spell.effect_value;

                    // Silver is tested before gold, so a user with both gets +5. Example: effect
                    // 20 with silver gives 25, with only gold gives 30, and with no account stays
                    // 20.
                    if (eType == Enums.SpellTypes.SPELL_WATER)
                    {
                        if (Instance.HasAccount(Enums.PremiumAccountTypes.SILVER_ACCOUNT))
                        {
                            value += 5.0f;
                        }
                        else if (Instance.HasAccount(Enums.PremiumAccountTypes.GOLD_ACCOUNT))
                        {
                            value += 10.0f;
                        }
                    }
                }
                return value;
            }
        }
        /// <summary>
        /// Looks up the aura bonus for the current aura spell level. It reads spell_level directly
        /// from the spell entry, so the aura spell must already be loaded by
        /// UpdateSpellsFromServer. Unlike the other spell getters, it does not take the lock
        /// itself; the lock is taken only inside the spell indexer.
        /// </summary>
        public int GetPlantWitheringAuraBonus()
        {
            int spellLevel = this[Enums.SpellTypes.SPELL_AURA].spell_level;
            // Level 1 maps to index 0 and level 3 to index 2. Max clamps level 0 to index 0 rather
            // than letting it become -1.
            int iArrayIndex = Math.Max(0, spellLevel - 1);
            return m_arPlantWitheringAuraBonus[iArrayIndex];
        }

        /// <summary>
        /// Returns the spell's duration field, or 0 when the spell is not cached.
        /// </summary>
        public float GetSpellDuration(Enums.SpellTypes eType)
        {
            lock (m_clsyncRoot)
            {
                ServerCall.AcademyInterface.get_user_spells.SpellData spell;
                float value = 0.0f;
                if (m_clSpells.TryGetValue(eType, out spell))
                {
                    value = spell.duration;
                }
                return value;
            }
        }

        #endregion
        #region public methods

        /// <summary>
        /// Refreshes level, profile name, user id, XP bounds and gender from get_common_data,
        /// returning false with all of them unchanged when the call fails. The two branches are
        /// identical except that bLock false skips taking m_clsyncRoot.
        /// </summary>
        public bool UpdateCommonDataFromServer(bool bLock = true)
        {
            bool bResult = false;
            if (bLock)
            {
                lock (m_clsyncRoot)
                {
                    ServerCall.ProfileInterface.get_common_data clProfileDataList = new ServerCall.ProfileInterface.get_common_data();
                    bResult = !(clProfileDataList.CallFailed);
                    if (bResult == true)
                    {
                        m_iLevel = clProfileDataList.character_level;
                        m_strProfileName = clProfileDataList.profile_name;
                        m_strUserID = clProfileDataList.user_id;
                        m_iCurLevelXP = clProfileDataList.current_level_xp;
                        m_iNextLevelXP = clProfileDataList.xp_for_leveling;

                        // The server's gender value 0 maps to MALE, and any other value maps to
                        // FEMALE.
                        if (clProfileDataList.gender == 0)
                        {
                            m_eGender = Enums.Gender.MALE;
                        }
                        else
                        {
                            m_eGender = Enums.Gender.FEMALE;
                        }
                    }
                }
            }
            else
            {
                ServerCall.ProfileInterface.get_common_data clProfileDataList = new ServerCall.ProfileInterface.get_common_data();
                bResult = !(clProfileDataList.CallFailed);
                if (bResult == true)
                {
                    m_iLevel = clProfileDataList.character_level;
                    m_strProfileName = clProfileDataList.profile_name;
                    m_strUserID = clProfileDataList.user_id;
                    m_iCurLevelXP = clProfileDataList.current_level_xp;
                    m_iNextLevelXP = clProfileDataList.xp_for_leveling;

                    if (clProfileDataList.gender == 0)
                    {
                        m_eGender = Enums.Gender.MALE;
                    }
                    else
                    {
                        m_eGender = Enums.Gender.FEMALE;
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Replaces the premium account table from get_plus_features. Unlike the other refreshes,
        /// it always takes the lock. On failure the old table stays as it was.
        /// </summary>
        public bool UpdatePlusFeaturesFromServer()
        {
            bool bResult = false;
            lock (m_clsyncRoot)
            {
                ServerCall.ProfileInterface.get_plus_features clPlusFeaturesList = new ServerCall.ProfileInterface.get_plus_features();
                bResult = !(clPlusFeaturesList.CallFailed);
                if (bResult == true)
                {
                    // Clearing first means the table ends up holding exactly the server's current
                    // accounts. It also keeps Add from meeting a key left over from a previous
                    // refresh, since the keys in one response are already unique.
                    m_dictAccounts.Clear();

                    // Each server key is cast straight to PremiumAccountTypes, so the enum's
                    // values must match the server's numeric account ids.
                    foreach (int iPremiumAccountType in clPlusFeaturesList.active_accounts.Keys)
                    {
                        SAccountInfo clActiveAccount;
                        clActiveAccount.m_iUntil = clPlusFeaturesList.active_accounts[iPremiumAccountType].until;
                        m_dictAccounts.Add((Enums.PremiumAccountTypes)iPremiumAccountType, clActiveAccount);
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Refreshes resource amounts only, without the profile and account calls that
        /// UpdateResourcesFromServer adds. The -1 argument is passed through to get_resources
        /// unchanged.
        /// </summary>
        public bool UpdateResourcesFromServerLight(bool bLock = true)
        {
            bool bResult = false;
            if (bLock)
            {
                lock (m_clsyncRoot)
                {
                    ServerCall.ResourcesInterface.get_resources clResources = new ServerCall.ResourcesInterface.get_resources(-1);
                    bResult = !(clResources.CallFailed);
                    if (bResult == true)
                    {
                        // Each named resource is read from a fixed group key and resource key in
                        // the response. Any of these keys missing from the response would make the
                        // dictionary lookup throw rather than return false.
                        m_dictResources[Enums.ResourceTypes.GOLD] = clResources.resource_groups[1].resources[1].amount;
                        m_dictResources[Enums.ResourceTypes.PAYMENT] = clResources.resource_groups[2].resources[2].amount;
                        m_dictResources[Enums.ResourceTypes.LUMERIUM] = clResources.resource_groups[3].resources[3].amount;
                        m_dictResources[Enums.ResourceTypes.MIRAGIE] = clResources.resource_groups[3].resources[6].amount;
                        m_dictResources[Enums.ResourceTypes.XP] = clResources.resource_groups[3].resources[8].amount;
                        m_dictResources[Enums.ResourceTypes.DUNG_SACK] = clResources.resource_groups[11].resources[76].amount;
                        m_dictResources[Enums.ResourceTypes.DUNG_SACK_XXL] = clResources.resource_groups[11].resources[77].amount;
                        m_dictResources[Enums.ResourceTypes.GOLD_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[51].amount;
                        m_dictResources[Enums.ResourceTypes.XP_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[52].amount;
                        m_dictResources[Enums.ResourceTypes.PLANT_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[53].amount;
                        m_dictResources[Enums.ResourceTypes.MANA_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[54].amount;
                        // Every entry of group 4 is copied, with its key cast straight to
                        // ResourceTypes, so this group's resource ids must match the enum values.
                        foreach (KeyValuePair<int, ServerCall.ResourcesInterface.get_resources.ResourceGroup.Resource> clItemAmounts in clResources.resource_groups[4].resources)
                        {
                            m_dictResources[(Enums.ResourceTypes)clItemAmounts.Key] = clItemAmounts.Value.amount;
                        }
                    }
                }
            }
            else
            {
                ServerCall.ResourcesInterface.get_resources clResources = new ServerCall.ResourcesInterface.get_resources(-1);
                bResult = !(clResources.CallFailed);
                if (bResult == true)
                {
                    m_dictResources[Enums.ResourceTypes.GOLD] = clResources.resource_groups[1].resources[1].amount;
                    m_dictResources[Enums.ResourceTypes.PAYMENT] = clResources.resource_groups[2].resources[2].amount;
                    m_dictResources[Enums.ResourceTypes.LUMERIUM] = clResources.resource_groups[3].resources[3].amount;
                    m_dictResources[Enums.ResourceTypes.MIRAGIE] = clResources.resource_groups[3].resources[6].amount;
                    m_dictResources[Enums.ResourceTypes.XP] = clResources.resource_groups[3].resources[8].amount;
                    m_dictResources[Enums.ResourceTypes.DUNG_SACK] = clResources.resource_groups[11].resources[76].amount;
                    m_dictResources[Enums.ResourceTypes.DUNG_SACK_XXL] = clResources.resource_groups[11].resources[77].amount;
                    m_dictResources[Enums.ResourceTypes.GOLD_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[51].amount;
                    m_dictResources[Enums.ResourceTypes.XP_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[52].amount;
                    m_dictResources[Enums.ResourceTypes.PLANT_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[53].amount;
                    m_dictResources[Enums.ResourceTypes.MANA_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[54].amount;
                    foreach (KeyValuePair<int, ServerCall.ResourcesInterface.get_resources.ResourceGroup.Resource> clItemAmounts in clResources.resource_groups[4].resources)
                    {
                        m_dictResources[(Enums.ResourceTypes)clItemAmounts.Key] = clItemAmounts.Value.amount;
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Runs three server calls in sequence: resources, then common profile data, then plus
        /// features. Each stage runs only if the previous one succeeded.
        /// </summary>
        public bool UpdateResourcesFromServer(bool bLock = true)
        {
            bool bResult = false;
            if (bLock)
            {
                lock (m_clsyncRoot)
                {
                    ServerCall.ResourcesInterface.get_resources clResources = new ServerCall.ResourcesInterface.get_resources(-1);
                    bResult = !(clResources.CallFailed);
                    if (bResult == true)
                    {
                        m_dictResources[Enums.ResourceTypes.GOLD] = clResources.resource_groups[1].resources[1].amount;
                        m_dictResources[Enums.ResourceTypes.PAYMENT] = clResources.resource_groups[2].resources[2].amount;
                        m_dictResources[Enums.ResourceTypes.LUMERIUM] = clResources.resource_groups[3].resources[3].amount;
                        m_dictResources[Enums.ResourceTypes.MIRAGIE] = clResources.resource_groups[3].resources[6].amount;
                        m_dictResources[Enums.ResourceTypes.XP] = clResources.resource_groups[3].resources[8].amount;
                        m_dictResources[Enums.ResourceTypes.DUNG_SACK] = clResources.resource_groups[11].resources[76].amount;
                        m_dictResources[Enums.ResourceTypes.DUNG_SACK_XXL] = clResources.resource_groups[11].resources[77].amount;
                        m_dictResources[Enums.ResourceTypes.GOLD_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[51].amount;
                        m_dictResources[Enums.ResourceTypes.XP_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[52].amount;
                        m_dictResources[Enums.ResourceTypes.PLANT_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[53].amount;
                        m_dictResources[Enums.ResourceTypes.MANA_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[54].amount;
                        foreach (KeyValuePair<int, ServerCall.ResourcesInterface.get_resources.ResourceGroup.Resource> clItemAmounts in clResources.resource_groups[4].resources)
                        {
                            m_dictResources[(Enums.ResourceTypes)clItemAmounts.Key] = clItemAmounts.Value.amount;
                        }
                    }

                    // A failed stage stops the chain. Data written by earlier stages stays in
                    // place, so on false the resources may be new while the profile and accounts
                    // are old.
                    if (bResult == true)
                    {
                        ServerCall.ProfileInterface.get_common_data clProfileDataList = new ServerCall.ProfileInterface.get_common_data();
                        bResult = !(clProfileDataList.CallFailed);
                        if (bResult == true)
                        {
                            m_iLevel = clProfileDataList.character_level;
                            m_strProfileName = clProfileDataList.profile_name;
                            m_strUserID = clProfileDataList.user_id;
                            m_iCurLevelXP = clProfileDataList.current_level_xp;
                            m_iNextLevelXP = clProfileDataList.xp_for_leveling;

                            if (clProfileDataList.gender == 0)
                            {
                                m_eGender = Enums.Gender.MALE;
                            }
                            else
                            {
                                m_eGender = Enums.Gender.FEMALE;
                            }
                        }
                    }

                    if (bResult == true)
                    {
                        ServerCall.ProfileInterface.get_plus_features clPlusFeaturesList = new ServerCall.ProfileInterface.get_plus_features();
                        bResult = !(clPlusFeaturesList.CallFailed);
                        if (bResult == true)
                        {
                            // Same clear-and-rebuild as UpdatePlusFeaturesFromServer, so accounts
                            // the server no longer lists are dropped.
                            m_dictAccounts.Clear();

                            foreach (int iPremiumAccountType in clPlusFeaturesList.active_accounts.Keys)
                            {
                                SAccountInfo clActiveAccount;
                                clActiveAccount.m_iUntil = clPlusFeaturesList.active_accounts[iPremiumAccountType].until;
                                m_dictAccounts.Add((Enums.PremiumAccountTypes)iPremiumAccountType, clActiveAccount);
                            }
                        }
                    }
                }
            }
            else
            {
                ServerCall.ResourcesInterface.get_resources clResources = new ServerCall.ResourcesInterface.get_resources(-1);
                bResult = !(clResources.CallFailed);
                if (bResult == true)
                {
                    m_dictResources[Enums.ResourceTypes.GOLD] = clResources.resource_groups[1].resources[1].amount;
                    m_dictResources[Enums.ResourceTypes.PAYMENT] = clResources.resource_groups[2].resources[2].amount;
                    m_dictResources[Enums.ResourceTypes.LUMERIUM] = clResources.resource_groups[3].resources[3].amount;
                    m_dictResources[Enums.ResourceTypes.MIRAGIE] = clResources.resource_groups[3].resources[6].amount;
                    m_dictResources[Enums.ResourceTypes.XP] = clResources.resource_groups[3].resources[8].amount;
                    m_dictResources[Enums.ResourceTypes.DUNG_SACK] = clResources.resource_groups[11].resources[76].amount;
                    m_dictResources[Enums.ResourceTypes.DUNG_SACK_XXL] = clResources.resource_groups[11].resources[77].amount;
                    m_dictResources[Enums.ResourceTypes.GOLD_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[51].amount;
                    m_dictResources[Enums.ResourceTypes.XP_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[52].amount;
                    m_dictResources[Enums.ResourceTypes.PLANT_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[53].amount;
                    m_dictResources[Enums.ResourceTypes.MANA_MUSHROOM] = clResources.resource_groups[(int)Enums.ResourceGroups.GATHER_ITEMS].resources[54].amount;
                    foreach (KeyValuePair<int, ServerCall.ResourcesInterface.get_resources.ResourceGroup.Resource> clItemAmounts in clResources.resource_groups[4].resources)
                    {
                        m_dictResources[(Enums.ResourceTypes)clItemAmounts.Key] = clItemAmounts.Value.amount;
                    }
                }

                if (bResult == true)
                {
                    ServerCall.ProfileInterface.get_common_data clProfileDataList = new ServerCall.ProfileInterface.get_common_data();
                    bResult = !(clProfileDataList.CallFailed);
                    if (bResult == true)
                    {
                        m_iLevel = clProfileDataList.character_level;
                        m_strProfileName = clProfileDataList.profile_name;
                        m_strUserID = clProfileDataList.user_id;
                        m_iCurLevelXP = clProfileDataList.current_level_xp;
                        m_iNextLevelXP = clProfileDataList.xp_for_leveling;

                        if (clProfileDataList.gender == 0)
                        {
                            m_eGender = Enums.Gender.MALE;
                        }
                        else
                        {
                            m_eGender = Enums.Gender.FEMALE;
                        }
                    }
                }

                if (bResult == true)
                {
                    ServerCall.ProfileInterface.get_plus_features clPlusFeaturesList = new ServerCall.ProfileInterface.get_plus_features();
                    bResult = !(clPlusFeaturesList.CallFailed);
                    if (bResult == true)
                    {
                        m_dictAccounts.Clear();

                        foreach (int iPremiumAccountType in clPlusFeaturesList.active_accounts.Keys)
                        {
                            SAccountInfo clActiveAccount;
                            clActiveAccount.m_iUntil = clPlusFeaturesList.active_accounts[iPremiumAccountType].until;
                            m_dictAccounts.Add((Enums.PremiumAccountTypes)iPremiumAccountType, clActiveAccount);
                        }
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// SBuildingInfo is a struct, so the entry is copied out, modified and written back.
        /// Changing the copy alone would leave the dictionary untouched. A missing building gets a
        /// default entry with only the max level set.
        /// </summary>
        private void SetBuildingMaxLevel(Enums.BuildingTypes eBuilding, int iMaxLevel)
        {
            SBuildingInfo clBuildingInfo = new SBuildingInfo();
            if (m_dictBuildings.ContainsKey(eBuilding))
            {
                clBuildingInfo = m_dictBuildings[eBuilding];
                clBuildingInfo.m_iMaxLevel = iMaxLevel;
                m_dictBuildings[eBuilding] = clBuildingInfo;
            }
            else
            {
                clBuildingInfo.m_iMaxLevel = iMaxLevel;
                m_dictBuildings.Add(eBuilding, clBuildingInfo);
            }
        }

        /// <summary>
        /// Same copy, modify and write-back pattern as SetBuildingMaxLevel, for the maximum art
        /// level.
        /// </summary>
        private void SetBuildingMaxArtLevel(Enums.BuildingTypes eBuilding, int iMaxArtLevel)
        {
            SBuildingInfo clBuildingInfo = new SBuildingInfo();
            if (m_dictBuildings.ContainsKey(eBuilding))
            {
                clBuildingInfo = m_dictBuildings[eBuilding];
                clBuildingInfo.m_iMaxArtLevel = iMaxArtLevel;
                m_dictBuildings[eBuilding] = clBuildingInfo;
            }
            else
            {
                clBuildingInfo.m_iMaxArtLevel = iMaxArtLevel;
                m_dictBuildings.Add(eBuilding, clBuildingInfo);
            }
        }

        /// <summary>
        /// Same pattern for the number of art levels, which GetBuildingArtLevel uses as its cap.
        /// </summary>
        private void SetBuildingArtLevels(Enums.BuildingTypes eBuilding, int iArtLevels)
        {
            SBuildingInfo clBuildingInfo = new SBuildingInfo();
            if (m_dictBuildings.ContainsKey(eBuilding))
            {
                clBuildingInfo = m_dictBuildings[eBuilding];
                clBuildingInfo.m_iArtLevels = iArtLevels;
                m_dictBuildings[eBuilding] = clBuildingInfo;
            }
            else
            {
                clBuildingInfo.m_iArtLevels = iArtLevels;
                m_dictBuildings.Add(eBuilding, clBuildingInfo);
            }
        }

        /// <summary>
        /// Loads game constants: plant constants, growth factors, depot bonus inputs, per-building
        /// level limits and the fairy bonus. These helpers do not lock, so callers rely on the lock
        /// taken here or hold it themselves when bLock is false.
        /// </summary>
        public bool UpdateConstValuesFromServer(bool bLock = true)
        {
            bool bResult = false;
            if (bLock)
            {
                lock (m_clsyncRoot)
                {
                    ServerCall.GameGlobalInterface.get_const_data clGlobals = new ServerCall.GameGlobalInterface.get_const_data();
                    bResult = !(clGlobals.CallFailed);
                    if (bResult == true)
                    {
                        // Assigns the response's dictionary by reference, replacing the previous
                        // one rather than merging into it.
                        m_dictPlantConstants = clGlobals.plantConstants;
                        m_clGrowDurationFactors = clGlobals.plants.growth_duration_factors;
                        // Must run after m_dictPlantConstants is assigned, because the sort
                        // compares plants by the character_level stored there.
                        SortSeedIDs();
                        // Bonus data slots are fixed per building here: slot 3 feeds the depot, 1
                        // the dragon home, 2 the magic laboratory and 4 the library.
                        m_iDepotBonus = clGlobals.m_arBonusData[3].m_iBonus;
                        m_fDepotBonusFactor = clGlobals.m_arBonusData[3].m_fBonusFactor;
                        SetBuildingMaxLevel(Enums.BuildingTypes.DEPOT, clGlobals.m_arBonusData[3].m_iMaxLevel);
                        SetBuildingMaxArtLevel(Enums.BuildingTypes.DEPOT, clGlobals.m_arBonusData[3].m_iMaxArtLevel);
                        SetBuildingArtLevels(Enums.BuildingTypes.DEPOT, clGlobals.m_arBonusData[3].m_iArtLevels);
                        SetBuildingMaxLevel(Enums.BuildingTypes.DRAGON_HOME, clGlobals.m_arBonusData[1].m_iMaxLevel);
                        SetBuildingMaxArtLevel(Enums.BuildingTypes.DRAGON_HOME, clGlobals.m_arBonusData[1].m_iMaxArtLevel);
                        SetBuildingArtLevels(Enums.BuildingTypes.DRAGON_HOME, clGlobals.m_arBonusData[1].m_iArtLevels);
                        SetBuildingMaxLevel(Enums.BuildingTypes.MAGIC_LABORATORY, clGlobals.m_arBonusData[2].m_iMaxLevel);
                        SetBuildingMaxArtLevel(Enums.BuildingTypes.MAGIC_LABORATORY, clGlobals.m_arBonusData[2].m_iMaxArtLevel);
                        SetBuildingArtLevels(Enums.BuildingTypes.MAGIC_LABORATORY, clGlobals.m_arBonusData[2].m_iArtLevels);
                        SetBuildingMaxLevel(Enums.BuildingTypes.LIBRARY, clGlobals.m_arBonusData[4].m_iMaxLevel);
                        SetBuildingMaxArtLevel(Enums.BuildingTypes.LIBRARY, clGlobals.m_arBonusData[4].m_iMaxArtLevel);
                        SetBuildingArtLevels(Enums.BuildingTypes.LIBRARY, clGlobals.m_arBonusData[4].m_iArtLevels);
                        m_fFairyBonus = clGlobals.plants.fairy_bonus;
                    }
                }
            }
            else
            {
                ServerCall.GameGlobalInterface.get_const_data clGlobals = new ServerCall.GameGlobalInterface.get_const_data();
                bResult = !(clGlobals.CallFailed);
                if (bResult == true)
                {
                    m_dictPlantConstants = clGlobals.plantConstants;
                    m_clGrowDurationFactors = clGlobals.plants.growth_duration_factors;
                    SortSeedIDs();
                    m_iDepotBonus = clGlobals.m_arBonusData[3].m_iBonus;
                    m_fDepotBonusFactor = clGlobals.m_arBonusData[3].m_fBonusFactor;
                    SetBuildingMaxLevel(Enums.BuildingTypes.DEPOT, clGlobals.m_arBonusData[3].m_iMaxLevel);
                    SetBuildingMaxArtLevel(Enums.BuildingTypes.DEPOT, clGlobals.m_arBonusData[3].m_iMaxArtLevel);
                    SetBuildingArtLevels(Enums.BuildingTypes.DEPOT, clGlobals.m_arBonusData[3].m_iArtLevels);
                    SetBuildingMaxLevel(Enums.BuildingTypes.DRAGON_HOME, clGlobals.m_arBonusData[1].m_iMaxLevel);
                    SetBuildingMaxArtLevel(Enums.BuildingTypes.DRAGON_HOME, clGlobals.m_arBonusData[1].m_iMaxArtLevel);
                    SetBuildingArtLevels(Enums.BuildingTypes.DRAGON_HOME, clGlobals.m_arBonusData[1].m_iArtLevels);
                    SetBuildingMaxLevel(Enums.BuildingTypes.MAGIC_LABORATORY, clGlobals.m_arBonusData[2].m_iMaxLevel);
                    SetBuildingMaxArtLevel(Enums.BuildingTypes.MAGIC_LABORATORY, clGlobals.m_arBonusData[2].m_iMaxArtLevel);
                    SetBuildingArtLevels(Enums.BuildingTypes.MAGIC_LABORATORY, clGlobals.m_arBonusData[2].m_iArtLevels);
                    SetBuildingMaxLevel(Enums.BuildingTypes.LIBRARY, clGlobals.m_arBonusData[4].m_iMaxLevel);
                    SetBuildingMaxArtLevel(Enums.BuildingTypes.LIBRARY, clGlobals.m_arBonusData[4].m_iMaxArtLevel);
                    SetBuildingArtLevels(Enums.BuildingTypes.LIBRARY, clGlobals.m_arBonusData[4].m_iArtLevels);
                    m_fFairyBonus = clGlobals.plants.fairy_bonus;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Copies each spell from get_user_spells into m_clSpells, casting the server key straight
        /// to SpellTypes. Existing entries are overwritten, and spells not in the response are left
        /// as they were.
        /// </summary>
        public bool UpdateSpellsFromServer(bool bLock = true)
        {
            bool bResult = false;
            if (bLock)
            {
                lock (m_clsyncRoot)
                {

                    ServerCall.AcademyInterface.get_user_spells clSpells = new ServerCall.AcademyInterface.get_user_spells();
                    bResult = !(clSpells.CallFailed);
                    if (bResult == true)
                    {
                        foreach (KeyValuePair<int, ServerCall.AcademyInterface.get_user_spells.SpellData> pair in clSpells.m_dictSpellData)
                        {
                            m_clSpells[(Enums.SpellTypes)pair.Key] = pair.Value;
                        }
                    }
                }
            }
            else
            {
                ServerCall.AcademyInterface.get_user_spells clSpells = new ServerCall.AcademyInterface.get_user_spells();
                bResult = !(clSpells.CallFailed);
                if (bResult == true)
                {
                    foreach (KeyValuePair<int, ServerCall.AcademyInterface.get_user_spells.SpellData> pair in clSpells.m_dictSpellData)
                    {
                        m_clSpells[(Enums.SpellTypes)pair.Key] = pair.Value;
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Loads the aura duration, the mushroom harvest-all cost and the per-level aura bonus
        /// table from get_client_properties.
        /// </summary>
        public bool UpdateClientPropertiesFromServer(bool bLock = true)
        {
            bool bResult = false;
            if (bLock)
            {
                lock (m_clsyncRoot)
                {
                    ServerCall.GameGlobalInterface.get_client_properties clClientProperties = new ServerCall.GameGlobalInterface.get_client_properties();
                    bResult = !(clClientProperties.CallFailed);
                    if (bResult == true)
                    {
                        m_iPlantWitheringAuraDuration = clClientProperties.plant_withering_aura_duration;
                        m_iMagicMushroomsHarvestAllCosts = clClientProperties.magic_mushrooms_harvest_all_costs;
                        // The bonus arrives as one comma-separated string. Example: "5,10,15"
                        // fills entries 0 to 2, and entries 3 to 9 keep their earlier values. A
                        // token Int32.Parse cannot read throws instead of making the method return
                        // false.
                        string[] arBonus = clClientProperties.plant_withering_aura_bonus.Split(',');
                        int iCount = 0;

                        foreach (string s in arBonus)
                        {
                            // Tokens past the table's capacity are skipped; the loop keeps running
                            // but writes nothing more.
                            if (iCount < NUM_PLANT_WITHERING_AURA_BONUS_ENTRIES)
                            {
                                m_arPlantWitheringAuraBonus[iCount] = Int32.Parse(s);
                                iCount++;
                            }
                        }
                    }
                }
            }
            else
            {
                ServerCall.GameGlobalInterface.get_client_properties clClientProperties = new ServerCall.GameGlobalInterface.get_client_properties();
                bResult = !(clClientProperties.CallFailed);
                if (bResult == true)
                {
                    m_iPlantWitheringAuraDuration = clClientProperties.plant_withering_aura_duration;
                    m_iMagicMushroomsHarvestAllCosts = clClientProperties.magic_mushrooms_harvest_all_costs;
                    string[] arBonus = clClientProperties.plant_withering_aura_bonus.Split(',');
                    int iCount = 0;

                    foreach (string s in arBonus)
                    {
                        if (iCount < NUM_PLANT_WITHERING_AURA_BONUS_ENTRIES)
                        {
                            m_arPlantWitheringAuraBonus[iCount] = Int32.Parse(s);
                            iCount++;
                        }
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Drops the cached entry, including the max levels set from constants, until the next
        /// refresh adds them back. This method does not take the lock.
        /// </summary>
        public void RemoveBuilding(Enums.BuildingTypes eBuilding)
        {
            m_dictBuildings.Remove(eBuilding);
        }

        /// <summary>
        /// Returns a copy of the entry, or an all-zero SBuildingInfo for an unknown building. That
        /// means level 0, empty 0 and position 0, which callers cannot tell apart from real zero
        /// data.
        /// </summary>
        public SBuildingInfo GetBuilding(Enums.BuildingTypes eBuilding)
        {
            if (m_dictBuildings.ContainsKey(eBuilding))
            {
                return m_dictBuildings[eBuilding];
            }
            return new SBuildingInfo();
        }

        /// <summary>
        /// Returns the first building whose entry has m_iEmpty 0 and the given position id, or FREE
        /// when none matches. Entries filled only by the constant setters have both fields at zero,
        /// so they match position id 0.
        /// </summary>
        public Enums.BuildingTypes GetBuildingByPositionID(int iPositionID)
        {
            foreach (Enums.BuildingTypes eBuilding in m_dictBuildings.Keys)
            {
                SBuildingInfo bi = GetBuilding(eBuilding);
                if (bi.m_iEmpty == 0 && bi.m_iBuildingPositionID == iPositionID)
                {
                    return eBuilding;
                }
            }
            return Enums.BuildingTypes.FREE;
        }
        
        /// <summary>
        /// Maps a building's level onto its art stages, scaling by (ArtLevels - 1) / MaxArtLevel
        /// and capping at the last stage, ArtLevels - 1. It returns 0 for a building not in the
        /// cache.
        /// </summary>
        public int GetBuildingArtLevel(Enums.BuildingTypes eBuilding)
        {
            if (m_dictBuildings.ContainsKey(eBuilding))
            {
                SBuildingInfo clBuildingInfo = m_dictBuildings[eBuilding];
                // Example: ArtLevels 5, MaxArtLevel 20, level 10 gives 4/20*10 = 2.0, so stage 2;
                // level 25 gives 5, which is capped to 4. With ArtLevels 4, MaxArtLevel 12 and
                // level 2, 3/12*2 = 0.5 rounds away from zero to 1. A MaxArtLevel of 0 makes the
                // float division produce infinity or NaN rather than throw.
                int iCalculatedLevel = (int)Math.Min(clBuildingInfo.m_iArtLevels - 1, 
                    Math.Round(((float)(clBuildingInfo.m_iArtLevels - 1) / (float)(clBuildingInfo.m_iMaxArtLevel)) * clBuildingInfo.m_iLevel, MidpointRounding.AwayFromZero));
                // The dragon home ignores the scaling and uses its level directly as the stage,
                // still capped at ArtLevels - 1. Example: ArtLevels 5 and level 3 gives 3.
                if (eBuilding == Enums.BuildingTypes.DRAGON_HOME)
                {
                    iCalculatedLevel = Math.Min((clBuildingInfo.m_iArtLevels - 1), clBuildingInfo.m_iLevel);
                }
                return iCalculatedLevel;
            }
            return 0;
        }

        /// <summary>
        /// Fetches one building for the garden's current yard id, Garden.Instance.YardID, and
        /// merges the live fields into the cached entry. On failure the entry is left untouched.
        /// </summary>
        public bool UpdateBuildingFromServer(Enums.BuildingTypes eBuilding, bool bLock = true)
        {
            bool bResult = false;
            if (bLock)
            {
                lock (m_clsyncRoot)
                {
                    ServerCall.BuildingInterface.get_building clBuilding = new ServerCall.BuildingInterface.get_building(Garden.Instance.YardID, (int)eBuilding);
                    bResult = !(clBuilding.CallFailed);
                    if (bResult == true)
                    {
                        SBuildingInfo clBuildingInfo = new SBuildingInfo();
                        // Starting from the existing entry keeps the max level, max art level and
                        // art levels already set from constants; those fields are not in
                        // get_building.
                        if (m_dictBuildings.ContainsKey(eBuilding))
                        {
                            clBuildingInfo = m_dictBuildings[eBuilding];
                        }
                        clBuildingInfo.m_iEmpty = clBuilding.empty;
                        clBuildingInfo.m_iBuildingPositionID = clBuilding.building_position_id;
                        clBuildingInfo.m_lConstructionComplete = clBuilding.construction_complete;
                        clBuildingInfo.m_iCurrentUpgradeDuration = clBuilding.current_upgrade_duration;
                        clBuildingInfo.m_iCurrentUpgradeCosts = clBuilding.current_upgrade_costs;
                        clBuildingInfo.m_iLevel = clBuilding.level;
                        clBuildingInfo.m_iCurrentBonus = clBuilding.current_bonus;
                        clBuildingInfo.m_iNextBonus = clBuilding.next_bonus;
                        clBuildingInfo.m_iUpgradePossible = clBuilding.upgrade_possible;
                        if (m_dictBuildings.ContainsKey(eBuilding))
                        {
                            m_dictBuildings[eBuilding] = clBuildingInfo;
                        }
                        else
                        {
                            m_dictBuildings.Add(eBuilding, clBuildingInfo);
                        }
                    }
                }
            }
            else
            {
                ServerCall.BuildingInterface.get_building clBuilding = new ServerCall.BuildingInterface.get_building(Garden.Instance.YardID, (int)eBuilding);
                bResult = !(clBuilding.CallFailed);
                if (bResult == true)
                {
                    SBuildingInfo clBuildingInfo = new SBuildingInfo();
                    if (m_dictBuildings.ContainsKey(eBuilding))
                    {
                        clBuildingInfo = m_dictBuildings[eBuilding];
                    }
                    clBuildingInfo.m_iEmpty = clBuilding.empty;
                    clBuildingInfo.m_iBuildingPositionID = clBuilding.building_position_id;
                    clBuildingInfo.m_lConstructionComplete = clBuilding.construction_complete;
                    clBuildingInfo.m_iCurrentUpgradeDuration = clBuilding.current_upgrade_duration;
                    clBuildingInfo.m_iCurrentUpgradeCosts = clBuilding.current_upgrade_costs;
                    clBuildingInfo.m_iLevel = clBuilding.level;
                    clBuildingInfo.m_iCurrentBonus = clBuilding.current_bonus;
                    clBuildingInfo.m_iNextBonus = clBuilding.next_bonus;
                    clBuildingInfo.m_iUpgradePossible = clBuilding.upgrade_possible;
                    if (m_dictBuildings.ContainsKey(eBuilding))
                    {
                        m_dictBuildings[eBuilding] = clBuildingInfo;
                    }
                    else
                    {
                        m_dictBuildings.Add(eBuilding, clBuildingInfo);
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Refreshes the four buildings in a fixed order: depot, dragon home, magic laboratory,
        /// library. Because of short-circuit &amp;&amp;, the first failure skips the rest, and the
        /// buildings already refreshed keep their new data.
        /// </summary>
        public bool UpdateBuildingsFromServer(bool bLock = true)
        {
            bool bResult = true;
            bResult = bResult && UpdateBuildingFromServer(Enums.BuildingTypes.DEPOT, bLock);
            bResult = bResult && UpdateBuildingFromServer(Enums.BuildingTypes.DRAGON_HOME, bLock);
            bResult = bResult && UpdateBuildingFromServer(Enums.BuildingTypes.MAGIC_LABORATORY, bLock);
            bResult = bResult && UpdateBuildingFromServer(Enums.BuildingTypes.LIBRARY, bLock);
            return bResult;
        }

        /// <summary>
        /// An account counts as active only when it is in the table and its m_iUntil is above 0.
        /// This method does not take the lock.
        /// </summary>
        public bool HasAccount(Enums.PremiumAccountTypes eAccountType)
        {
            if (m_dictAccounts.ContainsKey(eAccountType) && m_dictAccounts[eAccountType].m_iUntil > 0)
            {
                return true;
            }
            return false;
        }

        public void Update(GameTime clGameTime)
        {
        }

        /// <summary>
        /// Decides whether the user may cast a spell now, given the cached spells, resources,
        /// accounts and the garden state. It returns false for any spell not learned, except the
        /// move-field and info actions, which have no spell entry requirement.
        /// </summary>
        public bool SpellAllowed(Enums.SpellTypes eSpell)
        {
            lock (m_clsyncRoot)
            {
                // Move field and info pass this check even with no spell data, so the switch below
                // allows them unconditionally.
                if ((Instance[eSpell] == null) && (eSpell != Enums.SpellTypes.SPELL_MOVE_FIELD) && (eSpell != Enums.SpellTypes.SPELL_INFO))
                {
                    return false;
                }
                bool bResult = false;
                switch (eSpell)
                {
                    case Enums.SpellTypes.SPELL_SEED:
                    case Enums.SpellTypes.SPELL_HARVEST:
                    case Enums.SpellTypes.SPELL_MOVE_FIELD:
                    case Enums.SpellTypes.SPELL_INFO:
                        bResult = true;
                        break;
                    // The all-field spells need a silver account, a gold account or the helper
                    // package. The resource cost check runs only if one of them is present.
                    case Enums.SpellTypes.SPELL_WATER_ALL:
                    case Enums.SpellTypes.SPELL_SEED_ALL:
                    case Enums.SpellTypes.SPELL_HARVEST_ALL:
                        bResult = (Instance.HasAccount(Enums.PremiumAccountTypes.SILVER_ACCOUNT) ||
                                   Instance.HasAccount(Enums.PremiumAccountTypes.GOLD_ACCOUNT) ||
                                   Instance.HasAccount(Enums.PremiumAccountTypes.HELPER_PACKAGE));
                        bResult = bResult && SpellResourcesAvailable(eSpell, false);
                        break;
                    // The four crop-increase spells and the default case share one rule: every
                    // cast cost must be covered by the cached resources.
                    case Enums.SpellTypes.SPELL_INCREASE_CROP_3:
                        bResult = SpellResourcesAvailable(eSpell, false);
                        break;
                    case Enums.SpellTypes.SPELL_INCREASE_CROP_0:
                        bResult = SpellResourcesAvailable(eSpell, false);
                        break;
                    case Enums.SpellTypes.SPELL_INCREASE_CROP_1:
                        bResult = SpellResourcesAvailable(eSpell, false);
                        break;
                    case Enums.SpellTypes.SPELL_INCREASE_CROP_2:
                        bResult = SpellResourcesAvailable(eSpell, false);
                        break;
                    case Enums.SpellTypes.SPELL_DUNG_FIELD:
                    case Enums.SpellTypes.SPELL_DUNG_FIELD_XXL:
                        // A dung field spell is only allowed to cast when there are dungs.
                        ServerCall.AcademyInterface.get_user_spells.SpellData clSpellData = Instance[eSpell];
                        // Only the spell's cast_count is checked here; its cast costs are not
                        // compared with resources. A count of 0 or below disallows the cast.
                        bResult = (clSpellData.cast_count > 0);
                        break;
                    // Revive needs both affordable costs and at least one withered plant reported
                    // by Garden.Instance.
                    case Enums.SpellTypes.SPELL_REVIVE:
                        bResult = (SpellResourcesAvailable(eSpell, false) &&
                                   (Garden.Instance.GetNumberOfWitheredPlants() > 0));
                        break;
                    default:
                        bResult = SpellResourcesAvailable(eSpell, false);
                        break;
                }
                return bResult;
            }
        }

        /// <summary>
        /// Capacity = round((DepotBonus * (level + 1) + level^2) * factor) + 1, using the cached
        /// depot level. Math.Round without a mode rounds exact halves to even.
        /// </summary>
        public int GetDepotCapacity()
        {
            int iDepotLevel = GetBuilding(Enums.BuildingTypes.DEPOT).m_iLevel;
            // Example: bonus 100, factor 1.5, level 2 gives (300 + 4) * 1.5 = 456, and adding 1
            // gives 457. At level 0 with the same inputs, (100 + 0) * 1.5 + 1 = 151.
            double fDepotCapacity = Math.Round((m_iDepotBonus * (iDepotLevel + 1) + (iDepotLevel * iDepotLevel)) * m_fDepotBonusFactor) + 1;
            return (int)fDepotCapacity;
        }

        /// <summary>
        /// Same formula with the level raised by one. With the example inputs, level 2 becomes 3:
        /// (400 + 9) * 1.5 = 613.5, which rounds to even as 614, and adding 1 gives 615.
        /// </summary>
        public int GetDepotCapacityNextLevel()
        {
            int iDepotLevel = GetBuilding(Enums.BuildingTypes.DEPOT).m_iLevel + 1;
            double fDepotCapacity = Math.Round((m_iDepotBonus * (iDepotLevel + 1) + (iDepotLevel * iDepotLevel)) * m_fDepotBonusFactor) + 1;
            return (int)fDepotCapacity;
        }

        /// <summary>
        /// Sums the cached amounts of every resource type from FIRST_PLANT to LAST_PLANT inclusive.
        /// Types with no entry add 0, and each read takes the lock separately.
        /// </summary>
        public int GetNumPlantsInDepot()
        {
            int iNumPlants = 0;
            for (int iIndex = (int)Enums.ResourceTypes.FIRST_PLANT; iIndex <= (int)Enums.ResourceTypes.LAST_PLANT; iIndex++)
            {
                iNumPlants += this[(Enums.ResourceTypes)iIndex];
            }
            return iNumPlants;
        }

        /// <summary>
        /// Example: 50 plants in a depot holding 200 gives 50/200*100 = 25. The float division
        /// means a capacity of 0 yields infinity rather than an exception.
        /// </summary>
        public int GetUsedDepotCapacityPercentage()
        {
            float fUsedPercentage = ((float)GetNumPlantsInDepot()) / ((float)GetDepotCapacity()) * 100;
            return (int)Math.Round(fUsedPercentage);
        }
        #endregion
        #region private methods

        /// <summary>
        /// True only when the spell is cached and every entry of its cast_cost is at most the held
        /// amount of that resource. A resource with no cached amount counts as unaffordable. A
        /// spell with an empty cast_cost is affordable, and the bIgnoreLearnedFlag argument plays
        /// no part in the result.
        /// </summary>
        private bool SpellResourcesAvailable(Enums.SpellTypes eSpell, bool bIgnoreLearnedFlag)
        {
            lock (m_clsyncRoot)
            {
                bool bResult = false;
                ServerCall.AcademyInterface.get_user_spells.SpellData spell;
                if (m_clSpells.TryGetValue(eSpell, out spell))
                {
                    bResult = true;
                    // Stops at the first cost that is not covered. Example: costs {gold 50, mana
                    // 10} with 100 gold and 5 mana ends false on the mana entry.
                    foreach (KeyValuePair<int, int> p in spell.cast_cost)
                    {
                        int iValue;
                        if (m_dictResources.TryGetValue((Enums.ResourceTypes)p.Key, out iValue))
                        {
                            bResult = (p.Value <= iValue);
                        }
                        else
                        {
                            bResult = false;
                        }
                        if (bResult == false)
                        {
                            break;
                        }
                    }
                }
                return bResult;
            }
        }

        /// <summary>
        /// Orders the seed list by the character_level in its plant constants, lowest first. Seeds
        /// with no constants go to the end.
        /// </summary>
        private void SortSeedIDs()
        {
            lock (m_clsyncRoot)
            {
                Comparison<Enums.ResourceTypes> comp = delegate(Enums.ResourceTypes typeLeft, Enums.ResourceTypes typeRight)
                {
                    // A seed missing from the constants compares as larger, so it is pushed behind
                    // every seed that has constants. When both are missing, the left one simply
                    // returns 1.
                    if (Instance.PlantConstants.ContainsKey((int) typeLeft) == false)
                    {
                        return 1;
                    }
                    if (Instance.PlantConstants.ContainsKey((int) typeRight) == false)
                    {
                        return -1;
                    }

                    ServerCall.GameGlobalInterface.get_const_data.PlantConstants plantLeft = Instance.PlantConstants[(int) typeLeft];
                    ServerCall.GameGlobalInterface.get_const_data.PlantConstants plantRight = Instance.PlantConstants[(int) typeRight];

                    // Equal levels compare as 0. Array.Sort is not a stable sort, so seeds of the
                    // same level can come out in any relative order.
                    if (plantLeft.character_level == plantRight.character_level)
                    {
                        return 0;
                    }
                    if (plantLeft.character_level < plantRight.character_level)
                    {
                        return -1;
                    }
                    return 1;
                };
                Array.Sort(m_eAllSeedIDs, comp);
            }

        }

        /// <summary>
        /// Returns the realms listed for a two-letter region code, copied into a new array. It
        /// returns null when realms were never collected or the region is not listed.
        /// </summary>
        public ServerCall.RealmInterface.get_all_realms.realm_info[] GetRealms(string strTwoLetterISO3166RegionName)
        {
            ServerCall.RealmInterface.get_all_realms.realm_info[] arRealms = null;
            if (m_clAllRealms != null)
            {
                List<ServerCall.RealmInterface.get_all_realms.realm_info> lstRealms;
                // The code is upper-cased before lookup, so "de" and "DE" find the same entry; the
                // stored keys must therefore be upper case.
                m_clAllRealms.realms.TryGetValue(strTwoLetterISO3166RegionName.ToUpper(), out lstRealms);
                if (lstRealms != null)
                {
                    int i = 0;
                    arRealms = new ServerCall.RealmInterface.get_all_realms.realm_info[lstRealms.Count];
                    foreach (ServerCall.RealmInterface.get_all_realms.realm_info r in lstRealms)
                    {
                        arRealms[i] = r;
                        i++;
                    }
                }
            }
            return arRealms;
        }

        /// <summary>
        /// Tries each start domain in order and keeps the first successful realm list. If every
        /// call fails, m_clAllRealms keeps its previous value, which may still be null.
        /// </summary>
        public void CollectAllRealms()
        {
            string strOldServerAddress = ServerCall.RPC.ServerAddress;
            string[] arInitialDomains = { "http://s1.realm-de.example", 
                                          "http://s1.realm-uk.example", 
                                          "http://s1.realm-fr.example",
                                          "http://s1.realm-com.example" };
            foreach (string strAddr in arInitialDomains)
            {
                // ServerCall.RPC.ServerAddress is global, so while this loop runs, any other
                // server call is sent to the domain being tried.
                ServerCall.RPC.ServerAddress = strAddr;
                ServerCall.RealmInterface.get_all_realms clAllRealms = new ServerCall.RealmInterface.get_all_realms();
                if (clAllRealms.CallFailed == false)
                {
                    m_clAllRealms = clAllRealms;
                    break;
                }
                else
                {
                    continue;
                }
            }
            // Puts back the address that was active before the loop, after success and after
            // failure alike.
            ServerCall.RPC.ServerAddress = strOldServerAddress;
        }

        /// <summary>
        /// True only when both the payment amount and the front garden item type id are nonzero.
        /// One of them set alone does not count.
        /// </summary>
        public bool IsFirstMobileLogin()
        {
            return ((m_sFirstMobileLoginData.m_iPaymentAmount != 0) && (m_sFirstMobileLoginData.m_iFrontGardenItemTypeID != 0));
        }

        /// <summary>
        /// Zeroes both fields, so IsFirstMobileLogin returns false until new data is assigned.
        /// </summary>
        public void ClearFirstMobileLoginData()
        {
            m_sFirstMobileLoginData.m_iPaymentAmount = 0;
            m_sFirstMobileLoginData.m_iFrontGardenItemTypeID = 0;
        }

        /// <summary>
        /// Shared access point used both by outside callers and inside this class, for example by
        /// GetSpellBonus, SpellAllowed and the sort comparer.
        /// </summary>
        public static CUser Instance
        {
            get
            {
                // The instance is created lazily on the first read; this check does not take
                // m_clsyncRoot.
                if (m_clInstance == null)
                {
                    m_clInstance = new CUser();
                }
                return m_clInstance;
            }
        }
        #endregion
    }
}
