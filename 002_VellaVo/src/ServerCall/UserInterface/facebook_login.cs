namespace ServerCall.UserInterface
{
    /// <summary>
    /// Defines the facebook_login class
    /// </summary>
    public class facebook_login : SingleReturnClassMethod
    {
        /// <summary>
        /// Constructs a new class that calls the facebook_login PHP
        /// function on the server, when supplied a Facebook User ID
        /// and access token. Passes the response to deserialise via 
        /// the base constructor call to `MethodCall`
        /// </summary>
        /// <param name="strFacebookUserID">The Facebook User ID</param>
        /// <param name="strFacebookAccessToken">Facebook OAuth token</param>
        public facebook_login(string strFacebookUserID, string strFacebookAccessToken)
            : base("UserInterface", "facebook_login", new string[3] { RPC.GetBuildID(), 
                                                                        strFacebookUserID, 
                                                                        strFacebookAccessToken })
        {
        }

        /// <summary>
        /// Checks if the response contains valid data, and calls populate if it does
        /// </summary>
        protected override void DeserializeValueData()
        {
            // As with facebook_connect, Populate gets the value part of the result as text and
            // fills this object from it; a null result.value would make ToString throw.
            RPC.Populate(result.value.ToString(), this);
        }
    }
}
