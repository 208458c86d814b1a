/*
 * Describes one comment type as a lookup row with code, description, sort order, archive flag and
 * audit fields. It exposes the patient comments and patient correspondence that refer to it as
 * navigation collections.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public class CommentType
    {
        /// <summary>
        /// Both collections start as empty sets, so code can add to or enumerate them without
        /// checking for null first.
        /// </summary>
        public CommentType()
        {
            PatientComment = new HashSet<PatientComment>();
            PatientCorrespondence = new HashSet<PatientCorrespondence>();
        }

        public int CommentTypeId { get; set; }
        public string CommentTypeCode { get; set; }
        public string Description { get; set; }
        public int SortOrder { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        public ICollection<PatientComment> PatientComment { get; set; }
        public ICollection<PatientCorrespondence> PatientCorrespondence { get; set; }
    }
}
