/*
 * Records one piece of correspondence for a patient case. It carries required type and
 * comment-type ids, an optional protocol id, a required Period, and bool flags for initial,
 * reminder, final and system-generated items.
 */
using System;

namespace InspireShared.SimsModels
{
    public partial class PatientCorrespondence
    {
        public int PatientCorrespondenceId { get; set; }
        public int PatientCaseId { get; set; }
        public int? PatientProtocolId { get; set; }
        public int CorrespondenceTypeId { get; set; }
        public int CommentTypeId { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// Each of the four Is flags is an independent bool, so nothing here stops several being
        /// true at once.
        /// </summary>
        public bool IsInitial { get; set; }
        public bool IsReminder { get; set; }
        public bool IsFinal { get; set; }
        public bool IsSystemGenerated { get; set; }
        public DateTime? DateGenerated { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public int Period { get; set; }

        public CommentType CommentType { get; set; }
        public CorrespondenceType CorrespondenceType { get; set; }
        public PatientDemographic PatientCase { get; set; }
    }
}
