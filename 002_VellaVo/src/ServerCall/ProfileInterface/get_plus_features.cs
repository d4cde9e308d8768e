/*
 * Server call ProfileInterface.get_plus_features without arguments; RPC.Populate fills
 * active_accounts, a map from int keys to SActiveAccount entries that each hold one until value.
 */
using System.Collections.Generic;

namespace ServerCall.ProfileInterface
{
	public class get_plus_features : SingleReturnClassMethod
	{
		public struct SActiveAccount
		{
			public int until;
		}

		public Dictionary<int, SActiveAccount> active_accounts;

		public get_plus_features()
			: base("ProfileInterface", "get_plus_features")
		{

		}

		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
		}
	}
}
