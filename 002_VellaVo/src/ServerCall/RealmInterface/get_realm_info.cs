/*
 * Sets up the parameterless RealmInterface get_realm_info call. DeserializeValueData hands the
 * text of result.value and this object to RPC.Populate, next to fields for realm names, server
 * status text, registered and active user counts, and users online.
 */
namespace ServerCall.RealmInterface
{
	public class get_realm_info : SingleReturnClassMethod
	{
		public get_realm_info()
            : base ("RealmInterface", "get_realm_info", new string[] { })
        {

        }

		public string realm_name;
		public string realm_short_name;
		public string server_status_title;
		public string server_status_text;
		
		public user_infos pingpong;
		public int users_online;
		public struct user_infos
		{
				public int registeredUsers;
				public int activeUsers30Days;
		}

		
		protected override void DeserializeValueData() {
			
			RPC.Populate((result.value).ToString(),this);
		}
	}
}
