namespace PatientGateway
{
	/// <summary>
	/// How certain is the allergy classification.
	/// </summary>
	public enum AllergyCertainty
	{
		/// <summary>
		/// This has not been determined.
		/// </summary>
		Undefined,
		/// <summary>
		/// There is a 25% chance of the cause.
		/// </summary>
		Tentative,
		/// <summary>
		/// There is a 50% chance the cause.
		/// </summary>
		Unlikely,
		/// <summary>
		/// The cause is one of multiple possibilities.
		/// </summary>
		Possible,
		/// <summary>
		/// The condition is likely to be the cause.
		/// </summary>
		Likely,
		/// <summary>
		/// The condition is definitely the cause.
		/// </summary>
		Certain,
		/// <summary>
		/// No other causes have been determined.
		/// </summary>
		Absolute
	}

	/// <summary>
	/// What type was the allergy.
	/// </summary>
	public enum AllergyReaction
	{
		/// <summary>
		/// This has not been determined.
		/// </summary>
		Undefined,
		/// <summary>
		/// There was an allergy
		/// </summary>
		Allergy,
		/// <summary>
		/// There was no allergy but there were adverse effects
		/// </summary>
		AdverseEffect,
		/// <summary>
		/// There was an intolerance to something
		/// </summary>
		Intolerance
	};

	/// <summary>
	/// How severe was the condition.
	/// </summary>
	public enum AllergySeverity
	{
		/// <summary>
		/// Severity has not been determined.
		/// </summary>
		Undefined,
		/// <summary>
		/// It was minimal.
		/// </summary>
		Minimal,
		/// <summary>
		/// It was mild.
		/// </summary>
		Mild,
		/// <summary>
		/// It was moderate.
		/// </summary>
		Moderate,
		/// <summary>
		/// There are implications that internal organs were affected but no imminent danger.
		/// </summary>
		Severe,
		/// <summary>
		/// Immediate risk to health.
		/// </summary>
		VerySevere,
		/// <summary>
		/// In most cases can cause death.
		/// </summary>
		PotentiallyFatal
    }
}
