namespace PatientGateway
{
    /// <summary>
    /// Height Entry
    /// </summary>
    public interface IHeight : IObservation, ICodedEntry, IEntry
    {
        /// <summary>
        /// Height in meters.
        /// </summary>
        double Height { get; }
    }
}
