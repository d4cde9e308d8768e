/*
 * A server call that only reports status, with nothing to decode afterwards.
 */
namespace ServerCall
{
	public class NoReturnValueMethod : MethodCall
	{
		public NoValue result;

		public NoReturnValueMethod()
		{

		}

		public NoReturnValueMethod(string strInterface, string strMethod, params string[] parameters)
			: base(strInterface, strMethod, parameters)
		{
		}
	}
}
