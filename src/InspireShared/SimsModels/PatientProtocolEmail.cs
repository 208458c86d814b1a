/*
 * Records one email tied to a patient protocol by PatientProtocolId alone, with no navigation
 * object. IsInitial, IsReminder and IsFinal are independent bools, so the type does not stop
 * several being true at once.
 */
using System;

namespace InspireShared.SimsModels
{
    public class PatientProtocolEmail
    {
        public int PatientProtocolEmailId { get; set; }
        public int PatientProtocolId { get; set; }
        public string Comments { get; set; }
        public int PercentComplete { get; set; }
        public bool IsInitial { get; set; }
        public bool IsReminder { get; set; }
        public bool IsFinal { get; set; }
        public bool IsSystemGenerated { get; set; }
        public DateTime DateSent { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public int Period { get; set; }
    }
}
