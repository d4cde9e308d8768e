/*
 * Sets up the parameterless RealmInterface get_all_realms call. DeserializeValueData hands the
 * text of result.value and this object to RPC.Populate, and realms maps string keys to lists of
 * name and url entries.
 */
using System.Collections.Generic;

namespace ServerCall.RealmInterface
{
	public class get_all_realms : SingleReturnClassMethod
	{
        public get_all_realms()
            : base ("RealmInterface", "get_all_realms", new string[] { })
        {

            
        }

		
		public Dictionary<string, List<realm_info>> realms;
		public class realm_info
		{
				public string name;
				public string url;
		}

		
		
		protected override void DeserializeValueData() 
		{	
			RPC.Populate((result.value).ToString(),this);
		}
	}
}
