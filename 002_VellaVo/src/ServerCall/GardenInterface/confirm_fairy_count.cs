/*
 * Server call GardenInterface.confirm_fairy_count with the fairy count as its only argument, sent
 * as text; DeserializeValueData gives the reply's value to RPC.Populate with this object as
 * target.
 */
namespace ServerCall.GardenInterface
{
	public class confirm_fairy_count : SingleReturnClassMethod
	{
		public long[] fairy_info;
		public int current_fairies;
		public float fairy_bonus;

		public confirm_fairy_count(int iFairyCount)
			: base("GardenInterface", "confirm_fairy_count", new string[] { iFairyCount.ToString() })
		{

		}

		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
		}
	}
}
