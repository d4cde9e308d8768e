/*
 * Loads the game's constant tables in one server call and reshapes two of them. The plant table
 * arrives as comma-separated rows whose first row names the columns. The bonus table arrives as
 * comma-separated rows read by fixed position. DeserializeValueData first lets RPC.Populate fill
 * bonus and plants, then builds plantConstants keyed by resource type id and m_arBonusData from
 * every bonus row after the first.
 */
using System.Collections.Generic;
using System.Globalization;
using VellaVo;
using ServerCall.GameGlobalInterface;

namespace ServerCall.GameGlobalInterface
{
	public class get_const_data : SingleReturnClassMethod
	{
		public List<string> bonus;
		public Dictionary<int, PlantConstants> plantConstants;
		
		public Plants plants;
		
		/// <summary>
		/// Excluded from JSON so Populate leaves it alone; it is built afterwards from bonus and
		/// stays null when bonus is empty.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public BonusData[] m_arBonusData;
		
		
		public get_const_data()
			: base ("GameGlobalInterface", "get_const_data", new string[]{""})
		{
		}
		
		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
			
			plantConstants = new Dictionary<int, PlantConstants>();
			
			// get column index for every data
			var dictDataToColumnIndex = new Dictionary<string, int>();
			// Row 0 is the header, so "zone_type_id,resource_type_id" maps zone_type_id to 0 and
			// resource_type_id to 1. PlantConstants then finds each value by name whatever the
			// column order. An empty list makes this index throw.
			var arTitleData = plants.list[0].Split(',');
			for (int i = 0; i < arTitleData.Length; ++i)
			{
				dictDataToColumnIndex[arTitleData[i]] = i;
			}
			
			for (int i = 1; i < plants.list.Count; ++i)
			{
				var clNewEntry = new PlantConstants(plants.list[i], dictDataToColumnIndex);
				
				// Add throws on a repeated resource_type_id instead of keeping either row.
				plantConstants.Add(clNewEntry.resource_type_id, clNewEntry);
			}
			
			if (bonus.Count > 0)
			{
				// Entry 0 is skipped like the plant header, so the array holds one fewer element
				// than bonus, and a single-entry list gives an empty array.
				m_arBonusData = new BonusData[bonus.Count - 1];
				for (int i = 1; i < bonus.Count; ++i)
				{
					m_arBonusData[i - 1] = new BonusData(bonus[i]);
				}
			}
		}
		
		public class Plants
		{
			public List<string> list;
			public float fairy_bonus;
			public Growth_duration_factors growth_duration_factors;
		}
		
		public class Growth_duration_factors
		{
			public float global;
			public float water;
			public float water_mana;
			public float transformation;
		}
		
		
		public class PlantConstants
		{
			public int resource_type_id;
			public int harvest_resource_type_id;
			public int zone_type_id;
			public int seed_costs;
			public int character_level;
			public int growth_duration;
			public int harvest_amount;
			public int harvest_seeds;
			public int harvest_xp;
			public int season_flag;
			public int source_flag;
			public int amount;
			
			/// <summary>
			/// Takes one data row. A column name missing from the header throws
			/// KeyNotFoundException, and a non-integer cell throws from int.Parse. Extra columns
			/// are ignored.
			/// </summary>
			public PlantConstants(string strJson, Dictionary<string, int> dictDataToColumnIndex)
			{
				var arData = strJson.Split(',');
				
				resource_type_id = int.Parse(arData[dictDataToColumnIndex["resource_type_id"]]);
				harvest_resource_type_id = int.Parse(arData[dictDataToColumnIndex["harvest_resource_type_id"]]);
				zone_type_id = int.Parse(arData[dictDataToColumnIndex["zone_type_id"]]);
				seed_costs = int.Parse(arData[dictDataToColumnIndex["seed_costs"]]);
				character_level = int.Parse(arData[dictDataToColumnIndex["character_level"]]);
				amount = int.Parse(arData[dictDataToColumnIndex["amount"]]);
				harvest_amount = int.Parse(arData[dictDataToColumnIndex["harvest_amount"]]);
				harvest_seeds = int.Parse(arData[dictDataToColumnIndex["harvest_seeds"]]);
				harvest_xp = int.Parse(arData[dictDataToColumnIndex["harvest_xp"]]);
				season_flag = int.Parse(arData[dictDataToColumnIndex["season_flag"]]);
				source_flag = int.Parse(arData[dictDataToColumnIndex["source_flag"]]);
				growth_duration = int.Parse(arData[dictDataToColumnIndex["growth_duration"]]);
			}
		}
		
		public class BonusData
		{
			public enum EColumns
			{
				BUILDING_TYPE_ID,
				BONUS,
				BONUS_FACTOR,
				MAX_LEVEL,
				MAX_ART_LEVEL,
				ART_LEVELS
			};
			
			public int m_iBuildingTypeID;
			public int m_iBonus;
			public float m_fBonusFactor;
			public int m_iMaxLevel;
			public int m_iMaxArtLevel;
			public int m_iArtLevels;
			
			/// <summary>
			/// Unlike PlantConstants, columns are read by fixed position in EColumns order, so the
			/// row layout must match the enum.
			/// </summary>
			public BonusData(string strJson)
			{
				string[] arData = strJson.Split(',');
				
				m_iBuildingTypeID = int.Parse(arData[(int)EColumns.BUILDING_TYPE_ID]);
				m_iBonus = int.Parse(arData[(int)EColumns.BONUS]);
				// The en-us number format makes "1.5" parse as 1.5 even when the device culture
				// uses a comma as decimal separator.
				m_fBonusFactor = float.Parse(arData[(int)EColumns.BONUS_FACTOR], global::System.Globalization.CultureInfo.GetCultureInfo("en-us").NumberFormat);
				m_iMaxLevel = int.Parse(arData[(int)EColumns.MAX_LEVEL]);
				m_iMaxArtLevel = int.Parse(arData[(int)EColumns.MAX_ART_LEVEL]);
				m_iArtLevels = int.Parse(arData[(int)EColumns.ART_LEVELS]);
			}
		}
		
		
		
	}
	
	
}
