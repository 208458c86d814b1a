namespace PatientGateway
{
	/// <summary>
	/// What status does the patient have on Clinical Tree
	/// </summary>
	public enum AlcoholStatus
	{
		/// <summary>
		/// Alcohol status has not been determined
		/// </summary>
		Undefined,
		/// <summary>
		/// Patient drinks
		/// </summary>
		Drinker,
		/// <summary>
		/// Patient used to drink
		/// </summary>
		ExDrinker,
		/// <summary>
        /// Patient does not drink
		/// </summary>
		TeeTotaller
	}
}
