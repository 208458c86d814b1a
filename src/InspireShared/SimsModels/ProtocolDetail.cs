/*
 * Holds one versioned entry under a protocol: its type, description, control name, display flags,
 * email body and survey link, with references to its Protocol and ProtocolType.
 */
using System;

namespace InspireShared.SimsModels
{
    public class ProtocolDetail
    {
        public int ProtocolDetailId { get; set; }
        public int ProtocolId { get; set; }
        public int ProtocolTypeId { get; set; }
        /// <summary>
        /// Version is a plain int; nothing here keeps it unique within one ProtocolId.
        /// </summary>
        public int Version { get; set; }
        public string Description { get; set; }
        public string ControlName { get; set; }
        public bool ShowEmail { get; set; }
        public bool ShowSummaryResult { get; set; }
        public bool ShowSummaryDetail { get; set; }
        public string EmailBody { get; set; }
        public string SurveyLink { get; set; }
        public bool MarkArchived { get; set; }
        /// <summary>
        /// MarkReoccuring is a flag independent of MarkArchived; both default to false.
        /// </summary>
        public bool MarkReoccuring { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        public Protocol Protocol { get; set; }
        public ProtocolType ProtocolType { get; set; }
    }
}
