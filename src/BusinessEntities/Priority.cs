namespace PatientGateway
{
	/// <summary>
	/// Values of <see cref="IObservation.Priority"/> with a meaning of their own
	/// </summary>
	public static class Priority
	{
		/// <summary>
		/// No priority has been given (priorities run 1 to 9)
		/// </summary>
		public const int NotSet = 0;
	}
}
