/*
 * Runs a server call through the base constructor and, when it returns a usable array result,
 * passes the element count to a subclass to decode, turning any decoding error into a failed call.
 */
using System;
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
				// data that cannot be read fails the call, also on an asynchronous call's worker thread
				try
				{
					// A null value array throws here, so it also marks the call as failed.
					DeserializeValueData(result.value.Length);
				}
				catch (Exception)
				{
					m_bCallFailed = true;
				}
			}
		}

		protected abstract void DeserializeValueData(int iNumElements);
	}
}
