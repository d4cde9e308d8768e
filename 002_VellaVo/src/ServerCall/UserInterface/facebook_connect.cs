namespace ServerCall.UserInterface
{        
    /// <summary>
    /// Defines the facebook_connect class
    /// </summary>
    public class facebook_connect : SingleReturnClassMethod
    {
        /// <summary>
        /// Constructs a new class that calls the facebook_connect PHP
        /// function on the server, when supplied a username, password
        /// and facebook userid. Passes the response to deserialise via 
        /// the base constructor call to `MethodCall`
        /// </summary>
        /// <param name="strUsername">The username</param>
        /// <param name="strPassword">The password</param>
        /// <param name="strFacebookUserID">The Facebook User ID</param>
        public facebook_connect(string strUsername, string strPassword, string strFacebookUserID)
            : base("UserInterface", "facebook_connect", new string[4] { RPC.GetBuildID(), 
                                                                        strUsername, strPassword, 
                                                                           strFacebookUserID })
        {
        }

        /// <summary>
        /// Checks if the response contains valid data, and calls populate if it does
        /// </summary>
        protected override void DeserializeValueData()
        {
            // Only the value part of the result is handed to Populate, as text, not the whole
            // response. result.value must be non-null here or ToString throws, so this relies on
            // the success check before it is called.
            RPC.Populate(result.value.ToString(), this);
        }
    }    
}
