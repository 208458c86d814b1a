namespace PatientGateway
{
	/// <summary>
	/// A patient's alcohol intake.
	/// </summary>
	public interface IAlcohol : IObservation
	{
		 /// <summary>
		 /// Method of aquiring alcohol
		 /// </summary>
		 AlcoholStatus Status { get; }
		 /// <summary>
		 /// Amount (standard units) consumed in a week
		 /// </summary>
		 int AlcoholUnits { get; }
		 /// <summary>
		 /// Date the patient started drinking
		 /// </summary>
		 FlexibleDate Started { get; }
		 /// <summary>
		 /// Date the patient stopped drinking
		 /// </summary>
		 FlexibleDate Stopped { get; }
	}
}
