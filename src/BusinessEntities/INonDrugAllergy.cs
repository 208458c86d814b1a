namespace PatientGateway
{
    /// <summary>
    /// Record of an adverse reaction to a substance other than a drug
    /// </summary>
    public interface INonDrugAllergy : IAllergy
    {
    }
}
