namespace PatientGateway
{
	/// <summary>
	/// Laterality definitions for open eMIS Blood Pressure entries
	/// <seealso cref = "IBloodPressure"/>
	/// </summary>
	public enum Laterality
	{
		/// <summary>
		/// Laterality has not been defined.
		/// </summary>
		Undefined,
		/// <summary>
		/// The entry is relevant to the left hand side of body.
		/// </summary>
		Left,
		/// <summary>
		/// The entry is relevant to the right hand side of body.
		/// </summary>
		Right,
		/// <summary>
		/// The entry is relevant in the center of body.
		/// </summary>
		Midline,
		/// <summary>
		/// The entry is relevant somewhere unknown about the body.
		/// </summary>
		Indeterminate,
		/// <summary>
		/// The entry is relevant overall to both sides the body.
		/// </summary>
		Bilateral,
		/// <summary>
		/// The entry is relevant somewhere else on the body.
		/// </summary>
		Other
	}
}
