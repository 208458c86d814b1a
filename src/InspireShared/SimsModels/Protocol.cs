/*
 * Describes a protocol by code and description, with optional media and two child collections that
 * the constructor creates as empty sets.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public class Protocol
    {
        public Protocol()
        {
            // Because both collections start as empty HashSets, callers can add without checking
            // for null; ProtocolDetail defines no equality of its own, so adding the same instance
            // twice keeps a single entry.
            ProtocolDetail = new HashSet<ProtocolDetail>();
            ProtocolDetailEmailType = new HashSet<ProtocolDetailEmailType>();
        }

        public int ProtocolId { get; set; }
        public int? ProtocolMediaId { get; set; }
        public string ProtocolCode { get; set; }
        public string Description { get; set; }
        public bool SccaassignmentOnly { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        public ProtocolMedia ProtocolMedia { get; set; }
        public ICollection<ProtocolDetail> ProtocolDetail { get; set; }
        public ICollection<ProtocolDetailEmailType> ProtocolDetailEmailType { get; set; }
    }
}
