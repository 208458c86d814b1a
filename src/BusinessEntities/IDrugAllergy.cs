namespace PatientGateway
{
    /// <summary>
    /// Record of an adverse reaction to a drug
    /// </summary>
    public interface IDrugAllergy : IAllergy
    {
        /// <summary>
        /// Drug : Lookup can be a recordable id (Read Code) ,drug reference or a disease/finding
        /// </summary>
        DrugCodedItem Drug { get; }
    }
}
