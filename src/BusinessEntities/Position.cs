namespace PatientGateway
{
	/// <summary>
	/// Position definitions for open eMIS Blood Pressure entries
	/// 	<seealso cref="IBloodPressure"/>
	/// </summary>
	public enum Position
	{
		/// <summary>
		/// Position has not been defined.
		/// </summary>
		Undefined,
		/// <summary>
		/// The patient is sitting down.
		/// </summary>
		Sitting,
		/// <summary>
		/// The patient is lying down.
		/// </summary>
		Lying,
		/// <summary>
		/// The patient is standing.
		/// </summary>
		Standing,
		/// <summary>
		/// The patient is standing in some other fashion not described here.
		/// </summary>
		Other
	}
}
