namespace PatientGateway
{
	/// <summary>
	/// What status does the patient have on Clinical Tree
	/// </summary>
	public enum SmokingStatus
	{
		/// <summary>
		/// Smoking status has not been determined
		/// </summary>
		Undefined,
		/// <summary>
		/// Patient smokes
		/// </summary>
		Smoker,
		/// <summary>
		/// Patient used smoke
		/// </summary>
		ExSmoker,
		/// <summary>
        /// Patient has never smoked
		/// </summary>
		NeverSmoked
	}
}
