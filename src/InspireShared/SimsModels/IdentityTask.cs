/*
 * Records a task for a user with a target date, optional completion date and task text. It can
 * link to a protocol and a patient case, and carries a task type, archive flag and audit fields.
 */
using System;

namespace InspireShared.SimsModels
{
    public class IdentityTask
    {
        public int IdentityTaskId { get; set; }
        public string UserName { get; set; }
        public DateTime TargetDate { get; set; }
        /// <summary>
        /// A null CompletedDate leaves the task with no completion time recorded.
        /// </summary>
        public DateTime? CompletedDate { get; set; }
        public int? ProtocolsId { get; set; }
        public int? PatientCaseId { get; set; }
        public string Task { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public int? TaskType { get; set; }

        /// <summary>
        /// The navigation is typed PatientDemographic and pairs with the nullable PatientCaseId, so
        /// it can be absent.
        /// </summary>
        public PatientDemographic PatientCase { get; set; }
    }
}
