using System.Linq;

namespace ServerCall.UserInterface
{    
    /// <summary>
    /// Defines the login class 
    /// </summary>
    public class login : SingleReturnClassMethod
    {
        /// <summary>
        /// Defines the data that needs deserializing with the returned result,
        /// this data is defined in the nested SFirstMobileLoginData struct.
        /// </summary>
        public SFirstMobileLoginData mobile_first_login;
                      
                       
        /// <summary>
        /// Constructs a new login object. Calls the base MethodCall
        /// constructor to connect and call the method, deserializes the
        /// data recieved from the RPC response (if any)
        /// </summary>
        /// <param name="strUsername">The displayname or Twitter username</param>
        /// <param name="strPasswordHash">The hash of the user's password</param>  
        public login(string strUsername, string strPasswordHash)
            : base("UserInterface", "login", new string[3] { RPC.GetBuildID(), strUsername, strPasswordHash })
        {
        }
                
        /// <summary>
        /// Checks if the response contains valid data, and calls populate if it does
        /// </summary>
        protected override void DeserializeValueData()
        {
            // Populate gets the value part of the result as text. mobile_first_login is a struct,
            // so it is never null and reads zeros when the response carries no such data.
            RPC.Populate(result.value.ToString(), this);
        }
        
        /// <summary>
        /// Struct for the login data
        /// </summary>
        public struct SFirstMobileLoginData
        {
            /// <summary>
            /// Both members are ints, so an unfilled one reads 0.
            /// </summary>
            public int payment_amount;
            public int frontgarden_item_type_id;
        }
    }
    

}
