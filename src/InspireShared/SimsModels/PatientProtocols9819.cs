/*
 * Holds one period of survey tracking for a patient protocol record: the access code, completion
 * and mailing dates, and up to six numbered contact attempts. It only carries data; nothing here
 * reads or changes it, so the code that fills or saves it decides which fields matter. Each
 * contact attempt is spread over same-numbered properties (Contact1DateTime through
 * Contact1Response, and so on up to 6), so code that walks the attempts must name six sets of
 * properties instead of looping. The PatientProtocols reference and the integer PatientProtocolsId
 * are separate properties, and setting one does not update the other.
 */
using System;

namespace InspireShared.SimsModels
{
    public class PatientProtocols9819
    {
        /// <summary>
        /// Row identifier; as a non-nullable int it reads 0 until something assigns it.
        /// </summary>
        public int PatientProtocolsDetailId { get; set; }
        public int PatientProtocolsId { get; set; }
        /// <summary>
        /// Period number for this row; the class sets no range, and a newly built object holds 0.
        /// </summary>
        public int Period { get; set; }
        public string SurveyAccessCode { get; set; }
        public string GiftCardPreference { get; set; }
        /// <summary>
        /// Archiving is a flag: archived rows keep every field, and this class does no filtering on
        /// it.
        /// </summary>
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue rather than null, unlike the
        /// nullable dates further down.
        /// </summary>
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public string PreferredCommunication { get; set; }
        /// <summary>
        /// Null means no completion figure was recorded, which is not the same as 0; the type sets
        /// no upper bound.
        /// </summary>
        public int? CompletedPercent { get; set; }
        public DateTime? CompletedDate { get; set; }
        public DateTime? AccessedDate { get; set; }
        public DateTime? DateMaterialsSent { get; set; }
        public DateTime? DateSurveyReceived { get; set; }
        public DateTime? PaperConsentReceived { get; set; }
        public DateTime? DateDataEntry { get; set; }
        public DateTime? SurveyExpires { get; set; }
        /// <summary>
        /// First of six contact-attempt slots; slot N's data is every property prefixed ContactN,
        /// including the StaffInitials, Topic, ResponseDate and Response groups declared further
        /// down.
        /// </summary>
        public DateTime? Contact1DateTime { get; set; }
        public string Contact1TypeUsed { get; set; }
        public string Contact1Disposition { get; set; }
        public string Contact1VerifiedVm { get; set; }
        public string Contact1Notes { get; set; }
        public string Contact1CompletedBy { get; set; }
        public DateTime? Contact2DateTime { get; set; }
        public string Contact2TypeUsed { get; set; }
        public string Contact2Disposition { get; set; }
        public string Contact2VerifiedVm { get; set; }
        public string Contact2Notes { get; set; }
        public string Contact2CompletedBy { get; set; }
        public DateTime? Contact3DateTime { get; set; }
        public string Contact3TypeUsed { get; set; }
        public string Contact3Disposition { get; set; }
        public string Contact3VerifiedVm { get; set; }
        public string Contact3Notes { get; set; }
        public string Contact3CompletedBy { get; set; }
        public DateTime? Contact4DateTime { get; set; }
        public string Contact4TypeUsed { get; set; }
        public string Contact4Disposition { get; set; }
        public string Contact4VerifiedVm { get; set; }
        public string Contact4Notes { get; set; }
        public string Contact4CompletedBy { get; set; }
        public DateTime? Contact5DateTime { get; set; }
        public string Contact5TypeUsed { get; set; }
        public string Contact5Disposition { get; set; }
        public string Contact5VerifiedVm { get; set; }
        public string Contact5Notes { get; set; }
        public string Contact5CompletedBy { get; set; }
        public DateTime? Contact6DateTime { get; set; }
        public string Contact6TypeUsed { get; set; }
        public string Contact6Disposition { get; set; }
        public string Contact6VerifiedVm { get; set; }
        public string Contact6Notes { get; set; }
        public string Contact6CompletedBy { get; set; }
        /// <summary>
        /// Initials for slots 1 to 6 are grouped here instead of beside each slot's other fields;
        /// match them to a slot by the digit in the name.
        /// </summary>
        public string Contact1StaffInitials { get; set; }
        public string Contact2StaffInitials { get; set; }
        public string Contact3StaffInitials { get; set; }
        public string Contact4StaffInitials { get; set; }
        public string Contact5StaffInitials { get; set; }
        public string Contact6StaffInitials { get; set; }
        public string Contact1Topic { get; set; }
        public string Contact2Topic { get; set; }
        public string Contact3Topic { get; set; }
        public string Contact4Topic { get; set; }
        public string Contact5Topic { get; set; }
        public string Contact6Topic { get; set; }
        public DateTime? Contact1ResponseDate { get; set; }
        public DateTime? Contact2ResponseDate { get; set; }
        public DateTime? Contact3ResponseDate { get; set; }
        public DateTime? Contact4ResponseDate { get; set; }
        public DateTime? Contact5ResponseDate { get; set; }
        public DateTime? Contact6ResponseDate { get; set; }
        public string Contact1Response { get; set; }
        public string Contact2Response { get; set; }
        public string Contact3Response { get; set; }
        public string Contact4Response { get; set; }
        public string Contact5Response { get; set; }
        public string Contact6Response { get; set; }
        /// <summary>
        /// A single contact type for the whole row, separate from the per-slot ContactNTypeUsed
        /// values.
        /// </summary>
        public string ContactType { get; set; }
        public DateTime? PeriodStartDate { get; set; }
        public DateTime? SurveyStartDate { get; set; }

        /// <summary>
        /// Related PatientProtocols object; it is null until assigned and is not kept in step with
        /// PatientProtocolsId by this class.
        /// </summary>
        public PatientProtocols PatientProtocols { get; set; }
    }
}
