/*
 * Server call ProfileInterface.abort_assistant_work_mana, without arguments or return value.
 */
namespace ServerCall.ProfileInterface
{
	public class abort_assistant_work_mana : NoReturnValueMethod
	{
		public abort_assistant_work_mana()
			: base("ProfileInterface", "abort_assistant_work_mana")
		{

		}
	}
}
