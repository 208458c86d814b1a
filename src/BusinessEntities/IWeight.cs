namespace PatientGateway
{
    /// <summary>
    /// Weight Entry
    /// </summary>
    public interface IWeight : IObservation
    {
        /// <summary>
        /// Weight in kg.
        /// </summary>
        double Weight { get; }
        /// <summary>
        /// Gets the body mass index value.
        /// </summary>            
        /// <returns> BMI</returns>
        double BodyMassIndex { get; }
    }
}
