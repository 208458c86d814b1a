/*
 * Tracks a candidate at one site before enrollment: eligibility with up to three ineligible
 * reasons, letters and up to six phone calls, whether contact succeeded, interest with up to two
 * no-interest reasons, and agreement to contact. Many answers are bool?, so null records an
 * unanswered question, which is kept apart from a no. Numbered groups (reasons 1 to 3, calls and
 * contacts 1 to 6) are parallel properties matched by the digit in their names. Only Site is a
 * typed reference; PatientCaseId is a bare optional key.
 */
using System;

namespace InspireShared.SimsModels
{
    public class PreRegistrations
    {
        public int PreRegistrationId { get; set; }
        public int SiteId { get; set; }
        /// <summary>
        /// CandidateId is required and reads 0 when unset, while ProtocolId is optional.
        /// </summary>
        public int CandidateId { get; set; }
        public int? ProtocolId { get; set; }
        /// <summary>
        /// Only a birth year is held here, not a full date of birth.
        /// </summary>
        public int? BirthYear { get; set; }
        public string Gender { get; set; }
        public int? EthnicityId { get; set; }
        public string Race { get; set; }
        public string ZipCode { get; set; }
        /// <summary>
        /// Has three states: true, false, or null when eligibility has not been set.
        /// </summary>
        public bool? Eligible { get; set; }
        /// <summary>
        /// Each reason id pairs with the Other text of the same number; for example,
        /// IneligibleReason2Id goes with IneligibleReason2Other.
        /// </summary>
        public int? IneligibleReason1Id { get; set; }
        public int? IneligibleReason2Id { get; set; }
        public int? IneligibleReason3Id { get; set; }
        public string IneligibleReason1Other { get; set; }
        public string IneligibleReason2Other { get; set; }
        public string IneligibleReason3Other { get; set; }
        public string IneligibleNotes { get; set; }
        public DateTime? InitialLetter { get; set; }
        public DateTime? FollowupLetter { get; set; }
        /// <summary>
        /// Dates of calls 1 to 6; PhoneCallNOther holds the text for the call with the same number.
        /// </summary>
        public DateTime? PhoneCall1 { get; set; }
        public DateTime? PhoneCall2 { get; set; }
        public DateTime? PhoneCall3 { get; set; }
        public DateTime? PhoneCall4 { get; set; }
        public DateTime? PhoneCall5 { get; set; }
        public DateTime? PhoneCall6 { get; set; }
        public string PhoneCall1Other { get; set; }
        public string PhoneCall2Other { get; set; }
        public string PhoneCall3Other { get; set; }
        public string PhoneCall4Other { get; set; }
        public string PhoneCall5Other { get; set; }
        public string PhoneCall6Other { get; set; }
        /// <summary>
        /// Nullable like Eligible, so null is different from false for both contact success and
        /// interest.
        /// </summary>
        public bool? ContactSuccessful { get; set; }
        public bool? StudyInterest { get; set; }
        public int? NoInterestReason1Id { get; set; }
        public int? NoInterestReason2Id { get; set; }
        public string NoInterestReason1Other { get; set; }
        public string NoInterestReason2Other { get; set; }
        public string NoInterestNotes { get; set; }
        public string Notes { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        /// <summary>
        /// More consent answers, also nullable; AgreeToContactDate is separate, and nothing here
        /// requires it to be set when AgreeToContact is true.
        /// </summary>
        public bool? ApproachForStudy { get; set; }
        public bool? AgreeToContact { get; set; }
        public DateTime? AgreeToContactDate { get; set; }
        /// <summary>
        /// Per-attempt contact details for slots 1 to 6, grouped by field rather than by slot,
        /// unlike the per-slot layout in PatientProtocols9819.
        /// </summary>
        public string Contact1TypeUsed { get; set; }
        public string Contact2TypeUsed { get; set; }
        public string Contact3TypeUsed { get; set; }
        public string Contact4TypeUsed { get; set; }
        public string Contact5TypeUsed { get; set; }
        public string Contact6TypeUsed { get; set; }
        public string Contact1Disposition { get; set; }
        public string Contact2Disposition { get; set; }
        public string Contact3Disposition { get; set; }
        public string Contact4Disposition { get; set; }
        public string Contact5Disposition { get; set; }
        public string Contact6Disposition { get; set; }
        public string Contact1VerifiedVm { get; set; }
        public string Contact2VerifiedVm { get; set; }
        public string Contact3VerifiedVm { get; set; }
        public string Contact4VerifiedVm { get; set; }
        public string Contact5VerifiedVm { get; set; }
        public string Contact6VerifiedVm { get; set; }
        public string Contact1CompletedBy { get; set; }
        public string Contact2CompletedBy { get; set; }
        public string Contact3CompletedBy { get; set; }
        public string Contact4CompletedBy { get; set; }
        public string Contact5CompletedBy { get; set; }
        public string Contact6CompletedBy { get; set; }
        /// <summary>
        /// Optional link to a patient case; null when no case is linked.
        /// </summary>
        public int? PatientCaseId { get; set; }

        public Site Site { get; set; }
    }
}
