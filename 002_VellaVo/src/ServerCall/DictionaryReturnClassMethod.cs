using System.Collections.Generic;

namespace ServerCall
{
	/// <summary>
	/// A RPC method call with a dictionary as return value. Actual call is executed during instantiation.
	/// </summary>
	public abstract class DictionaryReturnClassMethod : MethodCall
	{
		public DictionaryValue result;
		
		public class DictionaryValue : NoValue
		{
			public Dictionary<int, object> value;
		}
		
		protected abstract void DeserializeValueData();
		
		/// <summary>
		/// This constructor makes no call, and result stays null.
		/// </summary>
		public DictionaryReturnClassMethod()
		{
		}
		
		public DictionaryReturnClassMethod(string strInterface, string strMethod, params string[] parameters)
			: base(strInterface, strMethod, parameters)
		{
			// Deserialization runs only after a successful and valid call. Otherwise the derived
			// fields keep their defaults.
			if (!m_bConnectionTimeOut && !m_bCallFailed && result != null && result.IsValidDBCall())
			{
				DeserializeValueData();
			}
		}
	}
}
