/*
 * Records follow-up status for a patient case, keyed by PatientCaseId and linked back through
 * PatientCase. Unlike most sibling records, its MarkArchived and other flags are nullable bools,
 * so readers must handle null separately from false.
 */
using System;

namespace InspireShared.SimsModels
{
    public partial class PatientAppointmentStatus
    {
        public int PatientAppointmentStatusId { get; set; }
        public int PatientCaseId { get; set; }
        public DateTime? DateFollowup { get; set; }
        public bool? MarkDueDateFollowupOther { get; set; }
        public bool? MarkNoFollowupAppointment { get; set; }
        public bool? MarkArchived { get; set; }
        public string Comments { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public bool? ReferralSch { get; set; }
        public string MrnSch { get; set; }
        public DateTime? LastVisitSch { get; set; }
        public DateTime? ReferralDateSch { get; set; }
        public DateTime? DateDueForTelnovo { get; set; }
        public string FollowUpTesting { get; set; }
        public string StatusPlan { get; set; }
        /// <summary>
        /// TransitionMaterials is typed as a nullable date, not a flag or text, so only a date or
        /// null can be stored in it.
        /// </summary>
        public DateTime? TransitionMaterials { get; set; }
        public string ReferralSchactionForm { get; set; }
        public string SchsummaryActionForm { get; set; }

        public PatientDemographic PatientCase { get; set; }
    }
}
