/*
 * Describes one correspondence type as a lookup row with code, description, sort order, reserved
 * and archive flags and audit fields. It exposes the patient correspondence of that type as a
 * collection.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public class CorrespondenceType
    {
        /// <summary>
        /// The collection starts as an empty set, so callers can add to or enumerate it without a
        /// null check.
        /// </summary>
        public CorrespondenceType()
        {
            PatientCorrespondence = new HashSet<PatientCorrespondence>();
        }

        public int CorrespondenceTypeId { get; set; }
        public string CorrespondenceTypeCode { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Kept as a per-type bool, so each correspondence type carries its own setting.
        /// </summary>
        public bool TriggerSqlEmail { get; set; }
        public int SortOrder { get; set; }
        public bool MarkReserved { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        public ICollection<PatientCorrespondence> PatientCorrespondence { get; set; }
    }
}
