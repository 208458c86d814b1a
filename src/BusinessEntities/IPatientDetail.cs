using System.Collections.Generic;

namespace PatientGateway
{
    /// <summary>
    /// Holds all the details about a patient
    /// </summary>
	public interface IPatientDetail
	{
		/// <summary>
		/// Patient description
		/// </summary>
		IPatient Patient { get; }

		/// <summary>
		/// All entries as IEntry
		/// </summary>
		IEnumerable<IEntry> AllEntries { get; }

		/// <summary>
		/// Encounters
		/// </summary>
		IEnumerable<IEncounter> Encounters { get;}

		/// <summary>
		/// Problems
		/// </summary>
		IEnumerable<IProblem> Problems { get;}

		/// <summary>
		/// Diagnoses
		/// </summary>
		IEnumerable<IDiagnosis> Diagnoses { get;}

		/// <summary>
		/// BloodPressures
		/// </summary>
		IEnumerable<IBloodPressure> BloodPressures { get;}

		/// <summary>
		/// Heights
		/// </summary>
		IEnumerable<IHeight> Heights { get;}

		/// <summary>
		/// Weights
		/// </summary>
		IEnumerable<IWeight> Weights { get; }

		/// <summary>
		/// PeakExpiratoryFlows
		/// </summary>
        IEnumerable<IPeakExpiratoryFlow> PeakExpiratoryFlows { get; }

        /// <summary>
        /// Smoking Entries
        /// </summary>
        IEnumerable<ISmoking> SmokingEntries { get; }

        /// <summary>
        /// Alcohol Entries
        /// </summary>
        IEnumerable<IAlcohol> AlcoholEntries { get; }

		/// <summary>
		/// NonDrugAllergies
		/// </summary>
		IEnumerable<INonDrugAllergy> NonDrugAllergies { get;}

		/// <summary>
		/// DrugAllergies
		/// </summary>
		IEnumerable<IDrugAllergy> DrugAllergies { get;}

		/// <summary>
		/// TestResults
		/// </summary>
		IEnumerable<ITestResult> TestResults { get;}

		/// <summary>
		/// Operations
		/// </summary>
		IEnumerable<IOperation> Operations { get;}

		/// <summary>
		/// Immunisations
		/// </summary>
		IEnumerable<IImmunisation> Immunisations { get;}

		/// <summary>
		/// Journal entries 
		/// </summary>
		IEnumerable<IJournalEntry> JournalEntries { get; }

        /// <summary>
        /// Acute prescriptions
        /// </summary>
        IEnumerable<IAcutePrescription> AcutePrescriptions { get; }

        /// <summary>
        /// Prescription issues
        /// </summary>
        IEnumerable<IPresciptionIssue> PrescriptionIssues { get; }

        /// <summary>
        /// Repeat prescriptions
        /// </summary>
        IEnumerable<IRepeatPrescription> RepeatPrescriptions { get; }

		/// <summary>
		/// The original response, as the string handed over by the service (normally XML)
		/// </summary>
		string OriginalXml { get; }
	}
}
