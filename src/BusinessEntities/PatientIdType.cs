namespace PatientGateway
{
    /// <summary>
    /// Velos PAS Record Identifier type.
    /// </summary>
    public enum PatientIdType
    {
        /// <summary>
        /// The NHS number for the patient
        /// </summary>
        Nhs,
        /// <summary>
        /// The CHI number for the patient
        /// </summary>
        Chi
    }
}
