/*
 * Server call ProfileInterface.get_assistant_info without arguments; the reply's value goes
 * through RPC.Populate into the six int fields of this object.
 */
namespace ServerCall.ProfileInterface
{
	public class get_assistant_info : SingleReturnClassMethod
	{
		public int min_duration;
		public int max_duration;
		public int assistant_duration;
		public int assistant_until;
		public int gold_per_hour;
		public int work_done;

		public get_assistant_info()
			: base("ProfileInterface", "get_assistant_info")
		{

		}

		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
		}
	}
}
