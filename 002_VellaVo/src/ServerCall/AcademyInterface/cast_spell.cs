/*
 * Sends a garden spell cast to the server and keeps the local resource counts in step with it. A
 * caller builds the object with a spell type, target tiles and a callback, and StartCalling leads
 * to DoCalling. DoCalling makes a second instance through the parameter-array constructor, which
 * deducts the cast cost before the outcome is known and, when the call succeeds, adds the gains
 * read from the response. On timeout or failure DoCalling refunds the same cost from the shared
 * parameter array, shows an error box and may raise OnCastSpellFailed.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VellaVo;
using static VellaVo.Enums;
using GameStates;

namespace ServerCall.AcademyInterface
{
	public class cast_spell : SingleReturnClassMethod
	{
		public cast_spell.GardenMap garden_map;
		
		public cast_spell.GardenMap garden_data;
		
		public cast_spell.Zone zone_data;
		/// <summary>
		/// Plant amounts keyed by resource type id; UpdateResources truncates the float values to
		/// whole units when it applies them.
		/// </summary>
		public Dictionary<int, float> added_plants;
		public Dictionary<int, int> add_resources;
		
		public int added_xp;
		public int added_mana;
		/// <summary>
		/// Not read from the JSON; UpdateResources adds the truncated plant amounts here.
		/// </summary>
		[JsonIgnore]
		public int m_iAddedSeeds;
		/// <summary>
		/// Not read from the JSON; UpdateResources sets it to the MIRAGIE amount from
		/// add_resources, if that key is present.
		/// </summary>
		[JsonIgnore]
		public int m_iAddedMiragie;
		public int affected_tiles;
		public int unwither_costs;
		private GatherCastSpellCB GatherCastSpell;
		private SyncGardenCB SyncGarden;
		private SpellTypes m_eType;
		private string[] m_arParams;
		/// <summary>
		/// -1 on both axes means the cast was not built from a single tile, and then
		/// OnCastSpellFailed is not raised.
		/// </summary>
		[JsonIgnore]
		public int m_iTileX = -1;
		[JsonIgnore]
		public int m_iTileY = -1;
		
		public cast_spell(params string[] parameters) : 
				base("AcademyInterface", "cast_spell", parameters)
		{
			// Must be set before ConsumeResources, whose seed branch reads the target and the seed
			// type from this array.
			m_arParams = parameters;
			
			SpellTypes eSpellType = ((SpellTypes)int.Parse( parameters[(int)Params.SPELL] ));
			
			// The cost is deducted before the outcome is checked; DoCalling refunds it if the call
			// fails.
			ConsumeResources( eSpellType, false );
			
			if( ConnectionTimeOut == false && CallFailed == false )
			{
				UpdateResources();
			}
		}
		
		protected override void DeserializeValueData()
		{
			var strJSONString = result.value.ToString();
			// Json.NET cannot fill a dictionary from a JSON array, so an empty add_resources array
			// is rewritten as an empty object; only this exact spacing is matched.
			strJSONString = strJSONString.Replace("\"add_resources\": []","\"add_resources\": {}");
			
			RPC.Populate(strJSONString, this);
		}
		
		public delegate void GatherCastSpellCB( cast_spell clCastSpell );

		public delegate void SyncGardenCB();
		public delegate void OnCastSpellFailedEvent(int iTileX, int iTileY);
		
		public static event OnCastSpellFailedEvent OnCastSpellFailed;
		
		public cast_spell( GatherCastSpellCB dGatherCastSpell, SpellTypes eType, string strTargetTiles, int iParam = -1)
		{
			GatherCastSpell = dGatherCastSpell;
			SyncGarden = null;
			m_eType = eType;
			// Sized by Params.COUNT (3 slots) and indexed by the Params values.
			m_arParams = new string[(int)Params.COUNT];
			m_arParams[(int)Params.SPELL] = (( int )eType).ToString();
			m_arParams[(int)Params.TARGET] = strTargetTiles;
			m_arParams[(int)Params.PARAM] = iParam.ToString();
			
			StartCalling();
		}
		
		public cast_spell( GatherCastSpellCB dGatherCastSpell, SpellTypes eType, int iTileX, int iTileY, int iParam = -1)
		{
			GatherCastSpell = dGatherCastSpell;
			SyncGarden = null;
			m_eType = eType;
			m_iTileX = iTileX;
			m_iTileY = iTileY;
			m_arParams = new string[(int)Params.COUNT];
			m_arParams[(int)Params.SPELL] = (( int )eType).ToString();
			// A single tile becomes a JSON array of pairs, so tile 3,4 becomes [[3,4]], which
			// ConsumeResources counts as one tile.
			m_arParams[(int)Params.TARGET] = string.Format( "[[{0},{1}]]", iTileX, iTileY );
			m_arParams[(int)Params.PARAM] = iParam.ToString();
			
			StartCalling();
		}

		
		/// <summary>
		/// GatherCastSpell stays null here, so only SyncGarden runs, and only on success.
		/// </summary>
		public cast_spell( SyncGardenCB dSyncGarden, SpellTypes eType, int iTileX, int iTileY, int iParam = -1)
		{
			SyncGarden = dSyncGarden;
			m_eType = eType;
			m_iTileX = iTileX;
			m_iTileY = iTileY;
			m_arParams = new string[(int)Params.COUNT];
			m_arParams[(int)Params.SPELL] = (( int )eType).ToString();
			m_arParams[(int)Params.TARGET] = string.Format( "[[{0},{1}]]", iTileX, iTileY );
			m_arParams[(int)Params.PARAM] = iParam.ToString();
			
			StartCalling();
		}

		
		public cast_spell( SyncGardenCB dSyncGarden, SpellTypes eType, string strTargetTiles, int iParam = -1)
		{
			SyncGarden = dSyncGarden;
			m_eType = eType;
			m_arParams = new string[(int)Params.COUNT];
			m_arParams[(int)Params.SPELL] = (( int )eType).ToString();
			m_arParams[(int)Params.TARGET] = strTargetTiles;
			m_arParams[(int)Params.PARAM] = iParam.ToString();
			
			StartCalling();
		}

		
		public override void DoCalling( object stateInfo )
		{
			// The inner instance performs the server call and the local deduction, and it shares
			// this object's parameter array.
			cast_spell clCastSpell = new cast_spell(m_arParams);
			
			if ( clCastSpell.ConnectionTimeOut == true || clCastSpell.CallFailed == true )
			{
				// The refund uses the same type and parameters, so it reverses exactly what the
				// inner constructor deducted.
				ConsumeResources(m_eType, true);
				if( clCastSpell.ConnectionTimeOut == true )
				{
					StateManager.DisplayConnectionTimeoutMsgBox(false);
				}
				else if( clCastSpell.CallFailed == true )
				{
					StateManager.DisplayServerCallErrorMsgBox(false);
				}
				if( OnCastSpellFailed != null && m_iTileX != -1 && m_iTileY != -1 )
				{
					OnCastSpellFailed(m_iTileX, m_iTileY);
				}
			}
			else
			{
				if( SyncGarden != null )
				{
					SyncGarden();
				}
			}
			
			// Runs on success and on failure alike, so the callback has to check ConnectionTimeOut
			// and CallFailed on the instance it receives.
			if ( GatherCastSpell != null )
			{
				GatherCastSpell( clCastSpell );
			}
		}
		
		private void UpdateResources()
		{
			// add_resources and XP are applied only inside this check, so a response without
			// added_plants changes nothing.
			if( added_plants != null )
			{
				foreach( int iPlantType in added_plants.Keys )
				{
					CUser.Instance[(ResourceTypes)iPlantType] += (int)added_plants[iPlantType];
					m_iAddedSeeds += (int)added_plants[iPlantType];
					if( iPlantType == (int)ResourceTypes.LUMERIUM )
					{
						// Example: added_plants {LUMERIUM: 3.0} with added_mana 5 raises LUMERIUM
						// by 8 and m_iAddedSeeds by 3.
						CUser.Instance[ResourceTypes.LUMERIUM] += added_mana;
					}
				}
				
				if( add_resources != null )
				{
					foreach( int iResourceType in add_resources.Keys )
					{
						CUser.Instance[(ResourceTypes)iResourceType] += add_resources[iResourceType];
						if( iResourceType == (int)ResourceTypes.MIRAGIE )
						{
							m_iAddedMiragie = add_resources[iResourceType];
						}
					}
				}
				
				CUser.Instance[ResourceTypes.XP] += added_xp;
			}
		}
		
		private void ConsumeResources( SpellTypes eSpellType, bool bRevert )
		{
			// With no spell data for this type, the method returns before the seed adjustment too.
			if( CUser.Instance[eSpellType] == null )
			{
				return;
			}
			
			Dictionary<int, int> dictCastCost = CUser.Instance[eSpellType].cast_cost;
			if( dictCastCost != null )
			{
				if( bRevert )
				{
					foreach( KeyValuePair<int, int> kvCost in dictCastCost )
					{
						CUser.Instance[(ResourceTypes)kvCost.Key] += kvCost.Value;
					}
				}
				else
				{
					foreach( KeyValuePair<int, int> kvCost in dictCastCost )
					{
						CUser.Instance[(ResourceTypes)kvCost.Key] -= kvCost.Value;
					}
				}
			}
			
			// Seed spells also use one seed of the PARAM type per target tile, so a target of
			// [[1,2],[3,4]] deducts or refunds 2.
			if( eSpellType == SpellTypes.SPELL_SEED && m_arParams != null )
			{
				JArray arTargetTiles = JArray.Parse( m_arParams[(int)Params.TARGET] );
				ResourceTypes eSeedType = (ResourceTypes)int.Parse( m_arParams[(int)Params.PARAM] );
				int iNumTiles = arTargetTiles.Count;
				if( bRevert )
				{
					CUser.Instance[eSeedType] += iNumTiles;
				}
				else
				{
					CUser.Instance[eSeedType] -= iNumTiles;
				}
			}
		}
		
		/// <summary>
		/// tiles[0] is not a tile: tile data starts at index 1, so counts and lookups are offset by
		/// one.
		/// </summary>
		public class GardenMap
		{
			public int yard_id;
			public string[] tiles;
			
			public int GetNumTiles()
			{
				if(tiles == null)
				{
					throw new Exception("Tiles array is null!");
				}
				return tiles.Length - 1;
			}
			
			public string GetTileData(int iTileIndex)
			{
				if(tiles == null || iTileIndex > tiles.Length)
				{
					throw new Exception("Tiles array is null or tile index!");
				}
				return tiles[1+iTileIndex];
			}
			
			public string GetTileData(int iTileX, int iTileY)
			{
				if(tiles == null)
				{
					throw new Exception("Tiles array is null!");
				}
				
				// A map with a single tile returns that tile for any coordinates.
				if( GetNumTiles() == 1 )
				{
					return tiles[1];
				}
							
				// 81 entries after the first means a 9-wide grid; any other count is read as 8
				// wide.
				bool bLargeTile = ((tiles.Length - 1) == 81);

				int index = 0;
				if( !bLargeTile )
				{
					// Row-major with x as the row: x 2, y 3 gives 1+16+3 = 20 on the 8-wide grid
					// and 1+18+3 = 22 on the 9-wide grid.
					index = 1+iTileX*8 + iTileY;
				}
				else
				{
					index = 1+iTileX*9 + iTileY;
				}
				return tiles[index];
			}
		}
		
		public class Zone
		{
			public int zone_type_id;
			public int level;
			public int remaining_time;
		}
		
		/// <summary>
		/// Slot indexes of the parameter array sent to the server; COUNT is the array's length.
		/// </summary>
		private enum Params
		{
			SPELL,
			TARGET,
			PARAM,
			COUNT
		}
	}
}
