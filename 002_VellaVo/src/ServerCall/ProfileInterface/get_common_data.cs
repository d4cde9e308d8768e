/*
 * Server call ProfileInterface.get_common_data without arguments; the reply's value goes through
 * RPC.Populate into the level, name, id, experience and gender fields.
 */
namespace ServerCall.ProfileInterface
{
	public class get_common_data : SingleReturnClassMethod
	{
		public int character_level;
		public string profile_name;
		public string user_id;
		public int current_level_xp;
		public int xp_for_leveling;
		public int gender;

		public get_common_data()
			: base("ProfileInterface", "get_common_data")
		{

		}

		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
		}
	}
}
