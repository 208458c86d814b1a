namespace PatientGateway
{
    /// <summary>
    /// PeakExpiratoryFlow Summary description.
    /// </summary>
    public interface IPeakExpiratoryFlow : IMeasurement
    {
        /// <summary>
        /// How the peak flow was measured
        /// </summary>
        string DeviceType { get; }
    }
}
