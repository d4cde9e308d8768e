namespace ServerCall
{
    /// <summary>
    /// Defines a method call whose derived class deserializes the raw
    /// response itself
    /// </summary>
    public abstract class CustomReturnClassMethod : MethodCall
    {
        /// <summary>
        /// Deserializes the response data into the derived class
        /// </summary>
        protected abstract void DeserializeValueData();

        /// <summary>
        /// Constructs an empty method call
        /// </summary>
        public CustomReturnClassMethod()
        {
        }

        /// <summary>
        /// Constructs a new method call, connects and calls the method, and
        /// deserializes the response if the call succeeded
        /// </summary>
        /// <param name="strInterface">The server interface name</param>
        /// <param name="strMethod">The server method name</param>
        /// <param name="parameters">The method parameters</param>
        public CustomReturnClassMethod(string strInterface, string strMethod, params string[] parameters)
            : base(strInterface, strMethod, parameters)
        {
            // Skip deserializing when the base call timed out or failed, so the derived fields
            // keep their initial values.
            if (!m_bConnectionTimeOut && !m_bCallFailed)
            {
                // This virtual call runs inside the base constructor, so derived field
                // initializers have run but derived constructor bodies have not.
                DeserializeValueData();
            }
        }
    }
}
