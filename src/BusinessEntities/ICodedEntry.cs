namespace PatientGateway
{
	/// <summary>
	/// A Read Coded entry for use with classification systems such as
	/// Read-Coded Clinical Terms Version 3
	/// </summary>
	public interface ICodedEntry : IEntry
	{
		/// <summary>
		/// ReadCodedItem
		/// </summary>
		ReadCodedItem ReadCode { get; }
	}
}
