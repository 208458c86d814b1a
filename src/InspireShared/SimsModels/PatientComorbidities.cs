/*
 * Links a patient case to one comorbidity entry through ComorbiditiesId, with an optional event
 * date, past and current behavior text, an archive flag and audit fields.
 */
using System;

namespace InspireShared.SimsModels
{
    public partial class PatientComorbidities
    {
        public int PatientComorbiditiesId { get; set; }
        public int PatientCaseId { get; set; }
        public int ComorbiditiesId { get; set; }
        /// <summary>
        /// EventDatePrecision is a required int kept beside the nullable EventDate and the
        /// Estimated flag, and no code here interprets the integer.
        /// </summary>
        public int EventDatePrecision { get; set; }
        public DateTime? EventDate { get; set; }
        public bool Estimated { get; set; }
        public string Comments { get; set; }
        public string PastBehavior { get; set; }
        public string CurrentBehavior { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        public Comorbidities Comorbidities { get; set; }
        public PatientDemographic PatientCase { get; set; }
    }
}
