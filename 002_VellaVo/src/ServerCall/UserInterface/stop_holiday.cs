namespace ServerCall.UserInterface
{        
    /// <summary>
    /// Defines the stop_holiday class 
    /// </summary>
    public class stop_holiday : NoReturnValueMethod
    {

        /// <summary>
        /// Constructs a new stop_holiday object, calls the constructor for
        /// MethodCall to connect
        /// </summary>
        public stop_holiday() : base("UserInterface", "stop_holiday", new string[] { }) { }
    }
}
