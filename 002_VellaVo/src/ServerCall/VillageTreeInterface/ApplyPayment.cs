/*
 * Calls apply_payment on VillageTreeInterface with no parameters and reads only the status.
 */
namespace ServerCall.VillageTreeInterface
{
	public class apply_payment : NoReturnValueMethod
	{
		public apply_payment()
			: base("VillageTreeInterface", "apply_payment")
		{

		}
	}
}
