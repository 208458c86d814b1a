using System;

namespace PatientGateway
{
    /// <summary>
    /// Use for general THIN exceptions
    /// </summary>
    public class GatewayException : InvalidOperationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GatewayException"/> class
        /// </summary>
        public GatewayException( string message ) : base( message ) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="GatewayException"/> class
        /// </summary>
        public GatewayException( string message, Exception innerException ) : base( message, innerException ) { }
    }

    /// <summary>
    /// A request to the gateway's service failed before it gave an answer
    /// </summary>
    public class GatewayRequestException : GatewayException
    {
        public GatewayRequestException( string message, Exception innerException ) : base( message, innerException ) { }
    }

    /// <summary>
    /// inherits from InvalidOperationException
    /// used to throw meaningful exception when models does not transform correctly
    /// into service specific data contracts
    /// </summary>
    public class GatewayResponseException : InvalidOperationException
    {
        /// <summary>
        /// Gets model type description e.g. NonDrugAllergy, DrugAllergy, Smoking, PeakExpiratoryFlow
        /// BloodPressure, Height, Weight, TestResult, Immunisation, Problem, Diagnosis, Alcohol
        /// </summary>
        public string Context { get; private set; }

        /// <summary>
        /// gets more data for log messages about the wrong data caused by code mapping failed
        /// </summary>
        public string ExtendedDetail { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GatewayResponseException"/> class
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="extendedDetail">More data for the log messages</param>
        /// <param name="context">model type description e.g. NonDrugAllergy, DrugAllergy, Smoking, PeakExpiratoryFlow
        /// BloodPressure, Height, Weight, TestResult, Immunisation, Problem, Diagnosis, Alcohol</param>
        public GatewayResponseException( string message, string extendedDetail, string context )
            : base( message ) {
               ExtendedDetail = extendedDetail;
               Context = context;
            }
    }

    /// <summary>
    /// Use for the SOAP messages that are too large
    /// </summary>
    public class ReceivedMessageSizeException : GatewayException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReceivedMessageSizeException"/> class
        /// </summary>
        public ReceivedMessageSizeException( int maxMessageSizeMb, Exception innerException )
            : base( $"Recieved message size exceeds {maxMessageSizeMb}Mb", innerException ) { }
    }
}
