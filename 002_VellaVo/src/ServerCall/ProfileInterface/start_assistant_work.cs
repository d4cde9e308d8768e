/*
 * Server call ProfileInterface.start_assistant_work with the duration in seconds as its only
 * argument, sent as text; it returns no value.
 */
namespace ServerCall.ProfileInterface
{
	public class start_assistant_work : NoReturnValueMethod
	{
		public start_assistant_work(int iDurationInSeconds)
			: base("ProfileInterface", "start_assistant_work", new string[] { iDurationInSeconds.ToString() })
		{

		}
	}
}
