namespace PatientGateway
{
    /// <summary>
    /// Deals with Blood Pressure readings measured in mmHg
    /// </summary>
    public interface IBloodPressure : IObservation
    {
        /// <summary>
        /// Systolic - maximum pressure during the contraction of heart, optional - non-zero value required if read code doesn't define blood pressure entry type
        /// </summary>
        int Systolic { get; }

        /// <summary>
        /// Diastolic - minimum pressure during the contraction of heart, optional - non-zero value required if read code doesn't define blood pressure entry type
        /// </summary>
        int Diastolic { get; }

		/// <summary>
		/// Laterality, optional, default value is Laterality.Undefined
		/// </summary>
		Laterality Laterality { get; }

		/// <summary>
		/// Position, optional, default value is Position.Undefined
		/// </summary>
		Position Position { get; }
	}
}
