/*
 * Holds one per-period detail row of a patient protocol with an access code and the patient's
 * research-interest answer. The parent's PatientProtocols2591 set holds these rows, and each row
 * refers back through both PatientProtocolsId and the PatientProtocols object.
 */
using System;

namespace InspireShared.SimsModels
{
    public class PatientProtocols2591
    {
        public int PatientProtocolsDetailId { get; set; }
        public int PatientProtocolsId { get; set; }
        public int Period { get; set; }
        public string SurveyAccessCode { get; set; }
        public bool? IsPatientInterestedResearch { get; set; }
        public string PatientInterestIfNo { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public DateTime? SurveyExpires { get; set; }

        public PatientProtocols PatientProtocols { get; set; }
    }
}
