// IMedication.cs

namespace PatientGateway
{
    /// <summary>
    /// Medication Summary description.
    /// </summary>
    public interface IMedication : IEntry
    {
		/// <summary>Entry Tag of parent, e.g. a current repeat of a past repeat - must not be a null reference</summary>
		string ParentTag { get; }

		/// <summary>Drug details</summary>
		DrugCodedItem Drug { get; }

		/// <summary>Form e.g. tablet / capsule - must not be a null reference</summary>
		string Form { get; }

		/// <summary>Strength qualifier e.g. dispersible - must not be a null reference</summary>
		string Strength { get; }

		/// <summary>Dosage e.g. one three times a day - must not be a null reference</summary>
		string Dosage { get; }

		/// <summary>Quantity issued e.g. '56' - optional, 0 if missing</summary>
		double Quantity { get; }

		/// <summary>Drug source e.g. 'CP' - must not be a null reference</summary>
		string DrugSource { get; }

		/// <summary>Was this drug/action administered by the practice?</summary>
		bool PracticeAdministered { get; }

		/// <summary>Is this drug part of the currently known medication summary?</summary>
		bool InPractice { get; }

		/// <summary>Request for informaion to be regarded as private by clinical app</summary>
		bool Private { get; }

        /// <summary>
        /// Used to identify the EncounterId associated with medication (clinical context data)
        /// </summary>
        string EncounterId { get; }
    }
}
