using System;
using System.Threading;

namespace ServerCall.CommServerEventInterface
{          
    /// <summary>
    /// Defines the send_event class
    /// </summary>
    public class send_event : NoReturnValueMethod
    {
        /// <summary>
        /// Defines a delegate type for a callback to call when gathering 
        /// offline send_event's on mobile applications
        /// </summary>
        /// <param name="clSendEvent">The send_event object</param>    
        public delegate void GatherSendEventCB(send_event clSendEvent);
        
        /// <summary>
        /// Callback to gather offline send_event's on mobile applications
        /// </summary>
        private GatherSendEventCB GatherSendEvent;

        /// <summary>
        /// Set only by the retry constructor; the constructor that takes just the JSON passes it to
        /// the base call and leaves this null.
        /// </summary>
        private string m_strJsonEvent;
                                                
        /// <summary>
        /// Constructs a new send_event object with an event Json. Calls the 
        /// `MethodCall` constructor with sendEvent method for implmentation
        /// </summary>
        /// <param name="strEventJson">The event data as Json</param>
        public send_event(string strEventJson) : base("CommServerEventInterface",
            "send_event", new string[1] { strEventJson }) { }


        /// <summary>
        /// Constructur used by the spawned thread if a connection cannot be made
        /// at the time of request. Stores the callback in `GatherSendEvent` and
        /// starts re-calling the method immediately
        /// </summary>
        /// <param name="dGatherSendEvent">The callback to notify that the method is ready</param>
        /// <param name="strJsonEvent">The data to reconstruct the method for retrying</param>
        public send_event(GatherSendEventCB dGatherSendEvent, string strJsonEvent)
        {
            // DoCalling reads both the callback and the JSON, so both are stored before
            // StartCalling.
            GatherSendEvent = dGatherSendEvent;
            m_strJsonEvent = strJsonEvent;            
            StartCalling();
        }
        

        /// <summary>
        /// Thread spawned to call the method ready for the online connection
        /// </summary>
        /// <param name="stateInfo">Required parameter as it's a thread method</param>
        public override void DoCalling(Object stateInfo)
        {
            // The retry is a new send_event built through the connecting constructor, so it goes
            // through the normal base call with the stored JSON.
            send_event oSendEvent = new send_event(m_strJsonEvent);

            // With no callback, the new object is still built but nobody is handed it.
            if(GatherSendEvent != null)
            {
                GatherSendEvent(oSendEvent);
            }
        }
    }
}
