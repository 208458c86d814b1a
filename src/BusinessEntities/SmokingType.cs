namespace PatientGateway
{
	/// <summary>
	/// What smoking type is the patient indulging in heavens forbid...mmm ciggarettes
	/// </summary>
	public enum SmokingType
	{
		/// <summary>
		/// Smoking type
		/// </summary>
		Undefined,
		/// <summary>
		/// Patient smokes cigars
		/// </summary>
		Cigar,
		/// <summary>
		/// Patient smokes cigarettes
		/// </summary>
		Cigarette,
		/// <summary>
		/// patient smokes tobacco
		/// </summary>
		Tobacco,
		/// <summary>
		/// Patient smokes passively
		/// </summary>
		Passive
	}
}
