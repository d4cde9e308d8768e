/*
 * Server call ProfileInterface.collect_assistant_gold without arguments; RPC.Populate fills
 * gold_collected from the reply's value.
 */
namespace ServerCall.ProfileInterface
{
	public class collect_assistant_gold : SingleReturnClassMethod
	{
		public int gold_collected;

		public collect_assistant_gold()
			: base("ProfileInterface", "collect_assistant_gold")
		{

		}

		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
		}
	}
}
