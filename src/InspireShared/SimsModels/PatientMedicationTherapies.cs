/*
 * Holds one medication therapy entry attached to a patient diagnosis as plain settable properties
 * without logic. PatientDiagnosisId and MedicationsId are stored alongside the PatientDiagnosis
 * and Medications objects, and nothing here keeps each id matched to its object.
 */
using System;

namespace InspireShared.SimsModels
{
    //PatientMedicationTherapies
    public class PatientMedicationTherapies
    {
        public int PatientMedicationTherapiesId { get; set; }
        public int PatientDiagnosisId { get; set; }
        public int? MedicationsId { get; set; }
        public string RegimenName { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? StopDate { get; set; }
        /// <summary>
        /// TotalDose, UnitOfMeasureId and DoseEstimationId are non-nullable, so an unset record
        /// reads as 0 rather than as missing.
        /// </summary>
        public decimal TotalDose { get; set; }
        public int UnitOfMeasureId { get; set; }
        public int DoseEstimationId { get; set; }
        public int? RouteId { get; set; }
        public string Notes { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public int? StartDatePrecision { get; set; }
        public int? StopDatePrecision { get; set; }
        public string InvestigationalName { get; set; }
        public string Cycles { get; set; }
        public int? MedicationIntentId { get; set; }
        public decimal? WeightInKilos { get; set; }
        public decimal? HeightInCentimeters { get; set; }
        /// <summary>
        /// Stored as given; no code in this class computes it from the weight, height or dose
        /// fields.
        /// </summary>
        public decimal? CalculatedDoxoEquivalent { get; set; }

        public Medications Medications { get; set; }
        public PatientDiagnosis PatientDiagnosis { get; set; }
    }
}
