namespace PatientGateway
{
    /// <summary>
    /// Acute (one-off) prescription
    /// </summary>
    public interface IAcutePrescription : IPrescription
    {
    }
}
