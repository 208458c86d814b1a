namespace PatientGateway
{
	/// <summary>
	/// Problem entry
	/// </summary>
	public interface IProblem : IDiagnosis
	{
		/// <summary>
		/// Specialised name for problem
		/// </summary>
		string ProblemName { get; }

		/// <summary>
		/// Date problem ended
		/// </summary>
		FlexibleDate EndDate { get; }
	}
}
