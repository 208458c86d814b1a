#define TRACE
using System.Diagnostics;



namespace PatientGateway
{
    /// <summary>
    /// Provides a EventLogger to log events to the Event log
    /// </summary>
    public class Logging
    {
        /// <summary>
        /// Handles writing trace events and messages to a log or to a custom location. This class is used by the TraceSources class when
        /// writing events to the trace log. To configure this as a listener, use the configuration section and specify the name of the log to use.
        /// If the log does not exist, it will be created.
        /// </summary>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="message"> Message or description </param>
        /// <param name="messageCode">The ID of the event.</param>
        public static void EventLogger( TraceEventType eventType, string message, int messageCode )
        {
           

            //Create the TraceSource object
            var myTraceSource = new TraceSource( "MHFTraceSource" );

            //Write event to trace output
            myTraceSource.TraceEvent( eventType, messageCode, message );
   
        }
    }
}
