namespace ServerCall.UserInterface
{        
    /// <summary>
    /// Defines the logout class
    /// </summary>
    public class logout : NoReturnValueMethod
    {
        /// <summary>
        /// Constructs a new logout object, calls the constructor for MethodCall
        /// which will connect and make the call
        /// </summary>
        public logout() : base("UserInterface", "logout", new string[] { }) { }
    }
}
