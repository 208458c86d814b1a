/*
 * Holds one scheduled appointment for a patient case as plain settable properties. Integer ids for
 * the case, status and optional status reason sit beside object references to those same records,
 * and no code here keeps an id and its reference in step.
 */
using System;

namespace InspireShared.SimsModels
{
    public partial class PatientAppointment
    {
        public int PatientAppointmentId { get; set; }
        public int PatientCaseId { get; set; }
        public int AppointmentStatusId { get; set; }
        public int? AppointmentStatusReasonId { get; set; }
        public DateTime DateScheduled { get; set; }
        /// <summary>
        /// Confirm and cancel dates are nullable while MarkConfirmed and MarkCancelled are plain
        /// bools, and nothing here ties a flag to its date.
        /// </summary>
        public DateTime? DateConfirmed { get; set; }
        public DateTime? DateCancelled { get; set; }
        public string Comments { get; set; }
        public bool MarkConfirmed { get; set; }
        public bool MarkCancelled { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        public AppointmentStatus AppointmentStatus { get; set; }
        public AppointmentStatusReason AppointmentStatusReason { get; set; }
        public PatientDemographic PatientCase { get; set; }
    }
}
