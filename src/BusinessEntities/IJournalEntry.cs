namespace PatientGateway
{
    /// <summary>
    /// Journal entry holding a measured value
    /// </summary>
    public interface IJournalEntry : IMeasurement
    {
    }
}
