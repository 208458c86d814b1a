namespace PatientGateway
{
    /// <summary>
    /// This model contains properties generic to all prescription (electronic or non electronic)
    /// </summary>
    public interface IPrescription : IMedication
    {
        /// <summary>
        /// Date prescription was printed
        /// </summary>
        FlexibleDate PrintDate { get; }

        /// <summary>
        /// GP name
        /// </summary>
        string SigningGp { get; }

        /// <summary>
        /// Manufacturer
        /// </summary>
        string Manufacturer { get; }

        /// <summary>
        /// Batch number
        /// </summary>
        string Batch { get; }
    }
}
