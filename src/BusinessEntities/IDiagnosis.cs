namespace PatientGateway
{
    /// <summary>
    /// Diagnosis entry
    /// </summary>
    public interface IDiagnosis : IObservation
    {
    }
}
