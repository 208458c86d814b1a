namespace PatientGateway
{
    /// <summary>
    /// An EncounterEntryRead contains the data associated with a clinical encounter with a patient
    /// </summary>
	public interface IEncounter : ICodedEntry
	{
		/// <summary>Read code begin mapped to a holding character - we need to think about all possible types e.g. telephone, home visit etc</summary>
		string EncounterType {get; }
		/// <summary>Date and time of start of encounter</summary>
		FlexibleDate StartTime { get; }
		/// <summary>Date and time of end of encounter</summary>
		FlexibleDate EndTime { get; }
	}
}
