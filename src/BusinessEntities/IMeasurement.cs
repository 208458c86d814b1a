namespace PatientGateway
{
    /// <summary>
    /// Record of a Blood test, allows blood tests to be captured and reviewed
    /// </summary>
    public interface IMeasurement : IObservation
    {
        /// <summary>
        /// Test name. CT test names are description part of read code e.g. Read code 42I6 is Serum urate uratase/PAP method, Test name is "Serum urate uratase/PAP method"
        /// Remark: UI can use TestType property to get standard Test Names.
        /// </summary>
        string Measure { get; }

        /// <summary>
        /// Test qualifier,  e.g. Absent, Present, Negative, Positive, Trace
        /// Remark: UI can use this property in addition to Label to determine and display the result of a test to a user.
        /// </summary>
        string Qualifier { get; }

        /// <summary>
        /// Test value e.g. 6
        /// </summary>
        double Value { get; }

        /// <summary>
        /// Test results status. 
        /// </summary>
        bool Abnormal { get; }
	}
}
