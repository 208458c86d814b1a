/*
 * Holds one per-period detail row of a patient protocol, tracking dates for paper survey
 * materials, consent and data entry. PatientProtocolsId and the PatientProtocols object both refer
 * to the parent, which lists this row in its PatientProtocols2550 set. Nothing here keeps the id
 * and the object in step.
 */
using System;

namespace InspireShared.SimsModels
{
    public class PatientProtocols2550
    {
        public int PatientProtocolsDetailId { get; set; }
        public int PatientProtocolsId { get; set; }
        public int Period { get; set; }
        public string SurveyAccessCode { get; set; }
        public DateTime? DateMaterialsSent { get; set; }
        public DateTime? DateSurveyReceived { get; set; }
        public DateTime? PaperConsentReceived { get; set; }
        public DateTime? DateDataEntry { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public DateTime? SurveyExpires { get; set; }

        public PatientProtocols PatientProtocols { get; set; }
    }
}
