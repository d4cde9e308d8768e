/*
 * Server call ProfileInterface.get_time_to_next_ad_playback without arguments; RPC.Populate fills
 * its four fields from the reply's value.
 */
namespace ServerCall.ProfileInterface
{
	public class get_time_to_next_ad_playback : SingleReturnClassMethod
	{
		public int next_pb;
		public float grow_bonus;
		public float grow_bonus_reduced;
		public int interval;

		public get_time_to_next_ad_playback()
			: base("ProfileInterface", "get_time_to_next_ad_playback")
		{

		}

		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
		}
	}
}
