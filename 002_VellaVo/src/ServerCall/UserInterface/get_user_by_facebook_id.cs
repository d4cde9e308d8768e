namespace ServerCall.UserInterface
{
    /// <summary>
    /// Defines the get_user_by_facebook_id class
    /// </summary>
    public class get_user_by_facebook_id : CustomReturnClassMethod
    {      
        /// <summary>
        /// Defines the result data to be populated in the deserialization 
        /// process
        /// </summary>
        public SResult result = new SResult();

        /// <summary>
        /// Constructs a new class that calls the get_user_by_facebook_id PHP
        /// function on the server, when supplied a facebook userid.
        /// Passes the response to deserialise via 
        /// the base constructor call to `MethodCall`
        /// </summary>
        /// <param name="strFacebookUserID">The Facebook User ID</param>
        public get_user_by_facebook_id(string strFacebookUserID) : base("UserInterface", "get_user_by_facebook_id",
            new string[2] { RPC.GetBuildID(), strFacebookUserID }) { }

        /// <summary>
        /// Checks if the response contains valid data, and calls populate if it does
        /// </summary>
        protected override void DeserializeValueData()
        {
            // Unlike the other user calls, the whole raw response is populated into this object,
            // not result.value text. The result field initializer has already run before the base
            // constructor reaches this.
            RPC.Populate(m_strResponse, this);
        }

        /// <summary>
        /// Struct for the result data
        /// </summary>
        public struct SResult
        {
           /// <summary>
           /// The only member filled; as an int it reads 0 if nothing sets it.
           /// </summary>
           public int value;
        }
    }    
}
