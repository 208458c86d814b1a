namespace PatientGateway
{
	/// <summary>
	/// ISmoking Summary description.
	/// </summary>
	public interface ISmoking : IObservation
	{
		/// <summary>
		/// Indicates whether someone smokes or not
		/// </summary>
		SmokingStatus Status { get; }

		/// <summary>
		/// Indicates how much and what they smoke
		/// </summary>
		SmokingType Smokes { get; }

		/// <summary>
		/// more specific amount of cigarates calibrated to a day
		/// </summary>      
		int Amount { get; }

		/// <summary>
		/// Reason for passive smoking
		/// </summary>
		string PassiveReason { get; }

		/// <summary>
		/// Date the patient started smoking
		/// </summary>
		FlexibleDate Started { get; }

		/// <summary>
		/// Date the patient stopped smoking
		/// </summary>
		FlexibleDate Stopped { get; }
	}
}
