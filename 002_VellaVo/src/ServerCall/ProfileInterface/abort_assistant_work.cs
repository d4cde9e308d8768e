/*
 * Server call ProfileInterface.abort_assistant_work, without arguments or return value.
 */
namespace ServerCall.ProfileInterface
{
	public class abort_assistant_work : NoReturnValueMethod
	{
		public abort_assistant_work()
			: base("ProfileInterface", "abort_assistant_work")
		{

		}
	}
}
