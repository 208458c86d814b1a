/*
 * Holds one entry under a diagnosis, linked by PatientDiagnosisId and the PatientDiagnosis
 * reference rather than directly to a patient case, with lookup ids, free-text Other fields, flags
 * and audit data.
 */
using System;

namespace InspireShared.SimsModels
{
    public partial class PatientHct
    {
        public int PatientHctId { get; set; }
        public int PatientDiagnosisId { get; set; }
        public DateTime? TransDate { get; set; }
        /// <summary>
        /// TransDatePrecision is a required int and Estimated a required bool, both kept beside the
        /// nullable TransDate; no code here reads them together.
        /// </summary>
        public int TransDatePrecision { get; set; }
        public bool Estimated { get; set; }
        public int? CenterId { get; set; }
        public string CenterOther { get; set; }
        public int? TransTypeId { get; set; }
        public string TransTypeOther { get; set; }
        public int? CellSourceId { get; set; }
        public string CellSourceOther { get; set; }
        public int? IntensityId { get; set; }
        public bool IsAcuteGvhd { get; set; }
        public bool IsChronicGvhd { get; set; }
        /// <summary>
        /// ChronicGvhdIds is a string, so several codes are stored as text. IsAcuteGvhd,
        /// IsChronicGvhd and OnActiveGvhd are independent bools with no rule tying them to the
        /// Other text or ChronicDateDiagnosed.
        /// </summary>
        public string ChronicGvhdIds { get; set; }
        public string ChronicGvhdOther { get; set; }
        public bool OnActiveGvhd { get; set; }
        public string ActiveGvhdOther { get; set; }
        public string Complications { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public DateTime? ChronicDateDiagnosed { get; set; }

        public PatientDiagnosis PatientDiagnosis { get; set; }
    }
}
