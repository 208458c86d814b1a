// AllergyArgs.cs

namespace PatientGateway
{

    /// <summary>
    /// Helper struct that bundles allergy parameters
    /// </summary>
    public struct AllergyArgs
    {
        #region Public Data Members
        /// <summary>
        /// Reaction of open eMIS Allergy entry
        /// </summary>
        public AllergyReaction Reaction { get; set; }
        /// <summary>
        /// Severity of open eMIS Allergy entry
        /// </summary>
        public AllergySeverity Severity { get; set; }
        /// <summary>
        /// Certainty of open eMIS Allergy entry
        /// </summary>
        public AllergyCertainty Certainty { get; set; }
        #endregion
    }

}
