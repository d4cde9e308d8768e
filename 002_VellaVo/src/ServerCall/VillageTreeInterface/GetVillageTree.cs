/*
 * Fetches the village tree's state. On success, the single returned value is turned back into a
 * string and populated onto this object's public fields.
 */
namespace ServerCall.VillageTreeInterface
{
    public class get_village_tree : SingleReturnClassMethod
	{
		public string last_water_username;
		public int phase_until;
		public long last_water_time;
		public int watered_in_this_phase;
		public int growth_bonus;
		public int max_growth_bonus;
		public int water_power_up_until;
		public int xp_for_watering;
		public int xp_for_max_watering;
		public int mana_for_watering;
		public int mana_for_max_watering;

		public get_village_tree()
			: base("VillageTreeInterface", "get_village_tree")
		{

		}

		protected override void DeserializeValueData()
		{
			// Runs during the base constructor, after status checks passed, so result is non-null
			// here.
			RPC.Populate(result.value.ToString(), this);
		}
	}
}
