namespace PatientGateway
{
    /// <summary>
    /// Observation interface.
    /// </summary>
    public interface IObservation : ICodedEntry
    {
        /// <summary>
        /// Observation category can be for example profile, risk status, problem, consultation... 
        /// Remark: For UI and sorting & filtering purpose only,
        /// </summary>
        string Category { get; }

        /// <summary>
        /// Observation descriptive text
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Indicates this entry is marked as no longer current.
        /// This does not apply to prescriptions, where #Privte instead applies.
        /// </summary>
        bool InPractice { get; }

		/// <summary>
		/// Request for informaion to be regarded as private by clinical app
		/// </summary>
		bool Private { get; }

        /// <summary>
        /// Priority of observation
        /// </summary>
        int Priority { get; set; }

        /// <summary>
        /// How does this observation appear in the context of all
        /// other observations in this episode of care? 
        /// </summary>
        Episodicity Episode { get; set; }

        /// <summary>
        /// Used to identify the EncounterId associated with an observation (clinical context data)
        /// </summary>
        string EncounterId { get; }
    }
}
