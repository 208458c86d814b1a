// DrugArgs.cs

namespace PatientGateway
{

    /// <summary>
    /// Helper struct that bundles drug parameters.
    /// </summary>
    public struct DrugArgs
    {
        #region Public Data Members
        /// <summary>
        /// Form of open eMIS Drug entry
        /// </summary>
        public string Form { get; set; }
        /// <summary>
        /// Dosage of open eMIS Drug entry
        /// </summary>
        public string Dosage { get; set; }
        /// <summary>
        /// Quantity of open eMIS Drug entry
        /// </summary>
        public double Quantity { get; set; }
        #endregion
    }

}
