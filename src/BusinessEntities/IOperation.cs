namespace PatientGateway
{
    /// <summary>
    /// Operation or procedure entry
    /// </summary>
    public interface IOperation : IObservation
    {
    }
}
