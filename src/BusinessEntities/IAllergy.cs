namespace PatientGateway
{
    /// <summary>
    /// Summary description for allergy related to all substances except drugs
    /// </summary>
    public interface IAllergy : IObservation
    {
		/// <summary>
		/// Reaction of Open eMIS Allergy entry.
		/// </summary>
		AllergyReaction Reaction { get; }
		/// <summary>
		/// Severity of open eMIS Allergy entry.
		/// </summary>
		AllergySeverity Severity { get; }
		/// <summary>
		/// Certainty of open eMIS Allergy entry.
		/// </summary>
		AllergyCertainty Certainty { get; }
		/// <summary>
        /// Read Codes coded items relevant to Allergy such as substance, causative agent, manifestation
		/// </summary>
        ReadCodedItem ReactionReadCode { get; }
    }
}
