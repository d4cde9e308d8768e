using System.Linq;

namespace ServerCall.UserInterface
{        
    /// <summary>
    /// Defines the get_holiday_left class
    /// </summary>
    public class get_holiday_left : SingleReturnClassMethod
    {
        /// <summary>
        /// Initialises the variables with default values
        /// </summary>
        public int max_holiday = 0;
        public int holiday_days_taken = 0;
        public int holiday_active = 0;
        public int current_holiday_end_in = 0;
        public int current_holiday_days = 0;
        

        /// <summary>
        /// Constructs a new get_holiday_left object. Calls the base MethodCall
        /// constructor to connect and call the method, deserializes the
        /// data recieved from the RPC response (if any)
        /// </summary>
        public get_holiday_left()
            : base("UserInterface", "get_holiday_left", new string[] { })
        {
        }

        /// <summary>
        /// Checks if the response contains valid data, and calls populate if it does
        /// </summary>
        protected override void DeserializeValueData()
        {
            // Populate gets the value part of the result and fills the five int fields above.
            // Unlike the login calls, this call sends an empty parameter list with no build ID.
            RPC.Populate(result.value.ToString(), this);
        }

    }
    
}
