/*
 * Sets up the RealmInterface get_current_version call with RPC.GetBuildID() as its only argument.
 * DeserializeValueData gives RPC.Populate m_strResponse rather than result.value.
 */
namespace ServerCall.RealmInterface
{
	public class get_current_version : CustomReturnClassMethod
	{
        public get_current_version()
            : base ("RealmInterface", "get_current_version", new string[] { RPC.GetBuildID() })
        {
        }

		public struct SResult
		{
			public string value;
		}

		public SResult result;

		protected override void DeserializeValueData() {
			
			RPC.Populate(m_strResponse, this);
		}

	}
}
