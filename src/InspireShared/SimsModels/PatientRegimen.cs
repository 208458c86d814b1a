/*
 * Records one systemic treatment regimen under a diagnosis: dates, height and weight, the regimen
 * text, a clinical-trial flag and three coded outcome fields. Each coded field can also be reached
 * through a typed reference.
 */
using System;

namespace InspireShared.SimsModels
{
    public class PatientRegimen
    {
        public int PatientRegimenId { get; set; }
        public int PatientDiagnosisId { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset start or completion reads as DateTime.MinValue;
        /// a single DateEstimated flag sits beside them instead of one flag per date.
        /// </summary>
        public DateTime DateStarted { get; set; }
        public DateTime DateCompleted { get; set; }
        public bool DateEstimated { get; set; }
        public bool DoseReduction { get; set; }
        /// <summary>
        /// Height and weight are whole numbers, and the type carries no unit; 0 is the unset value.
        /// </summary>
        public int PatientHeight { get; set; }
        public int PatientWeight { get; set; }
        public string Regimen { get; set; }
        public bool OnClinicalTrial { get; set; }
        /// <summary>
        /// Each of these three ids has a matching reference property below; setting the id does not
        /// fill the reference, and setting the reference does not fill the id.
        /// </summary>
        public int TreatmentSystemicStoppedId { get; set; }
        public int TreatmentSystemicStatusId { get; set; }
        public int TreatmentRegimenSideEffectsId { get; set; }
        public string Complications { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        public TreatmentRegimenSideEffects TreatmentRegimenSideEffects { get; set; }
        public TreatmentSystemicStatus TreatmentSystemicStatus { get; set; }
        public TreatmentSystemicStopped TreatmentSystemicStopped { get; set; }
    }
}
