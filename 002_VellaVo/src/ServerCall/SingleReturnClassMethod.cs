/*
 * NoValue carries the status returned by a call. SingleReturnClassMethod lets a subclass decode
 * its one value only when the call connected, did not fail, produced a result and reported OK.
 */
namespace ServerCall
{
	public class NoValue
	{
		/// <summary>
		/// Defaults to error, so a result whose status never gets filled in counts as invalid.
		/// </summary>
		public VellaVo.Enums.ResultCodes result_code = VellaVo.Enums.ResultCodes.RESULT_CODE_ERROR;
		public VellaVo.Enums.ErrorCodes error_code;

		public bool IsValidDBCall()
		{
			return result_code == VellaVo.Enums.ResultCodes.RESULT_CODE_OK;
		}
	}

	public abstract class SingleReturnClassMethod : MethodCall
	{
		public class SingleValue : NoValue
		{
			public object value;
		}

		public SingleValue result;

		public SingleReturnClassMethod()
		{

		}

		public SingleReturnClassMethod(string strInterface, string strMethod, params string[] parameters)
			: base(strInterface, strMethod, parameters)
		{
			if((m_bConnectionTimeOut == false) && (m_bCallFailed == false) && (result != null) && (result.IsValidDBCall() == true))
			{
				DeserializeValueData(); 
			}
		}

		protected abstract void DeserializeValueData();
	}
}
