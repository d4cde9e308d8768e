/*
 * Base for server calls whose result holds an array. Once the base constructor has run the call, a
 * subclass decodes the elements, but only if the call succeeded.
 */
using Android.Util;

namespace ServerCall
{
	public abstract class ArrayReturnClassMethod : MethodCall
	{
		public class ArrayValue : NoValue
		{
			public object[] value;
		}

		public ArrayValue result;

		public ArrayReturnClassMethod()
		{

		}

		public ArrayReturnClassMethod(string strInterface, string strMethod, params string[] parameters)
			: base(strInterface, strMethod, parameters)
		{
			if ((m_bConnectionTimeOut == false) && (m_bCallFailed == false) && (result != null) && (result.IsValidDBCall() == true))
			{
				// The subclass receives the element count, which is 0 for an empty array. This
				// runs inside the constructor, before any subclass constructor body.
				DeserializeValueData(result.value.Length);
			}
		}

		protected abstract void DeserializeValueData(int iNumElements);
	}
}
