/*
 * Waters the village tree. On success, it fills in the tree level and each inhabitant's id, xp and
 * lumerium from the returned value.
 */
namespace ServerCall.VillageTreeInterface
{
	public class water_tree : SingleReturnClassMethod
	{
		public struct SInhabitant
		{
			public int id;
			public int xp;
			public int lumerium;
		}

		public SInhabitant[] inhabitant_list;
		public int tree_level;

		public water_tree()
			: base("VillageTreeInterface", "water_tree")
		{

		}

		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
		}
	}
}
