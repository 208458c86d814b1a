/*
 * Describes one medication by generic name, class and category, with optional dose risk threshold,
 * dose units and notes, plus archive and audit fields. It also has an optional
 * DoxorubicinEquivalent value and an optional IsGvhdmedication flag. It exposes its MedNames
 * entries and the patient medication therapies that use it.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public class Medications
    {
        /// <summary>
        /// Both collections start as empty sets, so names and therapies can be added or enumerated
        /// without a null check.
        /// </summary>
        public Medications()
        {
            MedNames = new HashSet<MedNames>();
            PatientMedicationTherapies = new HashSet<PatientMedicationTherapies>();
        }

        public int MedicationsId { get; set; }
        public string GenericName { get; set; }
        public string MedClass { get; set; }
        public string MedCategory { get; set; }
        /// <summary>
        /// The nullable decimal and units ID let a medication have no threshold and no unit set.
        /// </summary>
        public decimal? DoseRiskThreshold { get; set; }
        public int? DoseUnitsId { get; set; }
        public string Notes { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public decimal? DoxorubicinEquivalent { get; set; }
        /// <summary>
        /// Being a nullable bool, this has three states: true, false, or not set.
        /// </summary>
        public bool? IsGvhdmedication { get; set; }

        public ICollection<MedNames> MedNames { get; set; }
        public ICollection<PatientMedicationTherapies> PatientMedicationTherapies { get; set; }
    }
}
