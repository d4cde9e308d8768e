/*
 * Server call ResourcesInterface.get_resources for one resource group id, sent as text.
 * RPC.Populate fills resource_groups, a map from int keys to ResourceGroup, whose resources map
 * int keys to Resource amounts.
 */
using System.Collections.Generic;

namespace ServerCall.ResourcesInterface
{
	public class get_resources : SingleReturnClassMethod
	{
		public class ResourceGroup
		{
			public class Resource
			{
				public int amount;
			}

			public Dictionary<int, Resource> resources;
		}

		public Dictionary<int, ResourceGroup> resource_groups;

		public get_resources(int iResourceGroupID)
			: base("ResourcesInterface", "get_resources", new string[] { iResourceGroupID.ToString() })
		{

		}

		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
		}
	}
}
