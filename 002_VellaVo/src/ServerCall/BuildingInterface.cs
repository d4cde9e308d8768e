/*
 * Wraps the server's BuildingInterface calls as one class per remote method. Each constructor
 * turns its integer arguments into strings and passes them, with the interface and method names,
 * to a base call class. get_building and get_unused_buildings also override DeserializeValueData
 * to copy the returned value into their own fields. For dictionary results, the base runs that
 * override only after a call that neither timed out nor failed.
 */
using System.Collections.Generic;

namespace ServerCall.BuildingInterface
{
	public class build_or_upgrade : NoReturnValueMethod
	{
		public build_or_upgrade(int iBuildingTypeID,
		                        int iBuildingPositionID)
			: base ("BuildingInterface", "build_or_upgrade", new string[]{iBuildingTypeID.ToString(),
													iBuildingPositionID.ToString()})
		{
		}
	}
	
	
	public class instant_upgrade : NoReturnValueMethod
	{
		public instant_upgrade(int iBuildingTypeID)
			: base ("BuildingInterface", "instant_upgrade", new string[]{iBuildingTypeID.ToString()})
		{
		}
	}
	
	
	public class cancel_build : NoReturnValueMethod
	{
		public cancel_build(int iBuildingTypeID)
			: base ("BuildingInterface", "cancel_build", new string[]{iBuildingTypeID.ToString()})
		{
		}
	}
	
	
	/// <summary>
	/// RPC.Populate writes the returned value onto these public fields, so they keep their defaults
	/// until DeserializeValueData has run.
	/// </summary>
	public class get_building : SingleReturnClassMethod
	{
		public int empty;
		public int building_position_id;
		public long construction_complete;
		public int current_upgrade_duration;
		public int current_upgrade_costs;
		public int level;
		public int current_bonus;
		public int next_bonus;
		public int upgrade_possible;
		
		public get_building(int iYardID, int iBuildingTypeID)
			: base ("BuildingInterface", "get_building", new string[]{iYardID.ToString(),
													iBuildingTypeID.ToString()})
		{
		}
		
		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
		}
	}
	
	public class get_unused_buildings : DictionaryReturnClassMethod
	{
		public Dictionary<int, UnusedBuildingData> m_clUnusedBuildingsData;
		
		public get_unused_buildings()
			: base ("BuildingInterface", "get_unused_buildings", new string[]{})
		{
		}
		
		protected override void DeserializeValueData()
		{
			m_clUnusedBuildingsData = new Dictionary<int, UnusedBuildingData>();
			
			// Each entry of the int-keyed result is turned back into text and populated into its
			// own UnusedBuildingData under the same key. An empty result gives an empty
			// dictionary, not null.
			foreach (var clPair in result.value)
			{
				var clUnusedBuilding = new UnusedBuildingData();
				RPC.Populate(clPair.Value.ToString(), clUnusedBuilding);
				
				m_clUnusedBuildingsData[clPair.Key] = clUnusedBuilding;
			}
		}
		
		public class UnusedBuildingData
		{
			public int costs;
			public int time;
		}
	}
	
	public class swap_building_positions : NoReturnValueMethod
	{
		public swap_building_positions(int iFirstBuildingTypeID,
		                               int iSecondBuildingTypeID)
			: base ("BuildingInterface", "swap_building_positions",
				new string[]{iFirstBuildingTypeID.ToString(),
								iSecondBuildingTypeID.ToString()})
		{
		}
	}
}
