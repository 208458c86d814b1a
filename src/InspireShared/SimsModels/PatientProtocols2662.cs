/*
 * Holds one per-period detail row of a patient protocol covering survey access, gift card and
 * communication preferences, and completion tracking. It is listed in the parent's
 * PatientProtocols2662 set and refers back to the parent by both id and object.
 */
using System;

namespace InspireShared.SimsModels
{
    public class PatientProtocols2662
    {
        public int PatientProtocolsDetailId { get; set; }
        public int PatientProtocolsId { get; set; }
        public int Period { get; set; }
        public string SurveyAccessCode { get; set; }
        public string GiftCardPreference { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public string PreferredCommunication { get; set; }
        /// <summary>
        /// Nullable, and no range is enforced on the percent.
        /// </summary>
        public int? CompletedPercent { get; set; }
        public DateTime? CompletedDate { get; set; }
        public DateTime? AccessedDate { get; set; }
        public DateTime? SurveyExpires { get; set; }

        public PatientProtocols PatientProtocols { get; set; }
    }
}
