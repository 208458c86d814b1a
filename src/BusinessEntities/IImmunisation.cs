namespace PatientGateway
{
	/// <summary>
	/// A immunisation observation - this is a coded entry - see ICodedEntry.ReadCode
	/// </summary>
	public interface IImmunisation : IObservation
	{
		/// <summary>Which immunisation e.g. 'Yellow Fever' - must not be a null reference</summary>
		string Immunisation { get; }

		/// <summary>Stage of e.g. vaccination - must not be a null reference</summary>
		string Stage { get; }

		/// <summary>Status of immunistaion - must not be a null reference</summary>
		string Status { get; }

		/// <summary>Mehtod used e.g. shot, spray - must not be a null reference</summary>
		string Method { get; }

		/// <summary>Site of administration e.g. left arm - must not be a null reference</summary>
		string Site { get; }

		/// <summary>Reason of e.g. patient request - must not be a null reference</summary>
		string Reason { get; }

		/// <summary>Source of information e.g. child health - must not be a null reference</summary>
		string Source { get; }

		/// <summary>Batch number of drug e.g. the brand - must not be a null reference</summary>
		string Batch { get; }
	}
}
