/*
 * Holds one typed free-text comment on a patient case: CommentTypeId and PatientCaseId are integer
 * keys kept beside the CommentType and PatientCase references, plus an archive flag and audit
 * fields.
 */
using System;

namespace InspireShared.SimsModels
{
    public partial class PatientComment
    {
        public int PatientCommentId { get; set; }
        public int PatientCaseId { get; set; }
        public int CommentTypeId { get; set; }
        public bool MarkArchived { get; set; }
        public string Comments { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        public CommentType CommentType { get; set; }
        public PatientDemographic PatientCase { get; set; }
    }
}
