/*
 * Holds a patient's enrollment in one protocol, covering consent, withdrawal, reminders, study
 * status, screening scores and audit fields, all as plain settable properties. It links to the
 * patient case and the protocol through both ids and objects. It also owns five collections of
 * per-period detail rows, one per detail class, and each row points back through its own
 * PatientProtocolsId and navigation property. The constructor's only job is to start those
 * collections empty.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public class PatientProtocols
    {
        /// <summary>
        /// Starting each collection as an empty HashSet lets callers add or enumerate detail rows
        /// on a new instance without a null check; the public setters can still replace a set with
        /// null or another collection.
        /// </summary>
        public PatientProtocols()
        {
            // The detail classes do not override Equals or GetHashCode, so these sets compare by
            // reference: adding the same object twice keeps one, while two distinct objects with
            // equal ids are both kept.
            PatientProtocols2550 = new HashSet<PatientProtocols2550>();
            PatientProtocols2591 = new HashSet<PatientProtocols2591>();
            PatientProtocols2662 = new HashSet<PatientProtocols2662>();
            PatientProtocols9161 = new HashSet<PatientProtocols9161>();
            PatientProtocols9819 = new HashSet<PatientProtocols9819>();
        }

        public int PatientProtocolsId { get; set; }
        public int PatientCaseId { get; set; }
        public int ProtocolsId { get; set; }
        /// <summary>
        /// CurrentPeriod is a plain int with no bounds here; each detail row carries its own
        /// Period, and nothing in this class checks that the two agree.
        /// </summary>
        public int CurrentPeriod { get; set; }
        public bool? HaveConsent { get; set; }
        public DateTime? ConsentUpdated { get; set; }
        public DateTime? OriginalConsent { get; set; }
        public bool DoByPaper { get; set; }
        public bool DoOnline { get; set; }
        public bool StopReminderEmails { get; set; }
        public bool StopReminderCalls { get; set; }
        public bool MarkArchived { get; set; }
        /// <summary>
        /// MarkWithdrawn and the WithdrawnBy, WithdrawnDate, WithdrawnReason and WithdrawnPeriodId
        /// fields are set independently, so a record can be flagged withdrawn while those details
        /// stay null.
        /// </summary>
        public bool MarkWithdrawn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        /// <summary>
        /// Unlike the interview record, these security question ids have no navigation objects, so
        /// only the ids are carried.
        /// </summary>
        public int? SecurityQuestionId1 { get; set; }
        public int? SecurityQuestionId2 { get; set; }
        public string SecurityQuestionResponse1 { get; set; }
        public string SecurityQuestionResponse2 { get; set; }
        public string WithdrawnBy { get; set; }
        public DateTime? WithdrawnDate { get; set; }
        public DateTime? EmailTrigger { get; set; }
        public int? StudyGroupId { get; set; }
        /// <summary>
        /// Each booster has a nullable date and a nullable done flag; a null flag means not
        /// recorded, which is distinct from false.
        /// </summary>
        public DateTime? Booster1Date { get; set; }
        public bool? Booster1Done { get; set; }
        public DateTime? Booster2Date { get; set; }
        public bool? Booster2Done { get; set; }
        public bool? FirstAppointmentDone { get; set; }
        public bool? Deviation { get; set; }
        public string DeviationNotes { get; set; }
        public string FirstAppointmentClinicNote { get; set; }
        public string FirstAppointmentActionForm { get; set; }
        public string Booster1FollowUpActionForm { get; set; }
        public string Booster2FollowUpActionForm { get; set; }
        public string StudySubjectId { get; set; }
        public bool? T1complete { get; set; }
        public int? InspireStudyStatusId { get; set; }
        public string EnrollmentNotes { get; set; }
        public DateTime? NoContactDate { get; set; }
        public DateTime? TsscpmailDate { get; set; }
        public string WithdrawnReason { get; set; }
        public int? WithdrawnPeriodId { get; set; }
        public int? InspireEndStudyStatus { get; set; }
        public string InspireEndStudyComment { get; set; }
        public int? StudyArmId { get; set; }
        public DateTime? SentToDmdate { get; set; }
        public DateTime? ReceivedFromDmdate { get; set; }
        public DateTime? RandomizationStatusDate { get; set; }
        public string RandomizationNotes { get; set; }
        public bool? OkLeaveMessage { get; set; }
        public string InspireStudyStatusComment { get; set; }
        public bool? StopPromoEmail { get; set; }
        public int? BestTimeContactId { get; set; }
        public int? PreferredContactMethodId { get; set; }
        public string RegistrationComments { get; set; }
        public int? Phq8totalScore { get; set; }
        public decimal? HcusecondCancerScore { get; set; }
        public decimal? HcucardioScore { get; set; }
        public bool? EnglishProficient { get; set; }
        public bool? NoInternetAccess { get; set; }
        public bool? IncompleteMedHistory { get; set; }
        public bool? TxFor2ndCancerWithSx { get; set; }
        public bool? InRemissionAtStudyEntry { get; set; }
        public bool? NewInvasiveCancerAfterHct { get; set; }
        public bool? MedIssuesPreventCompliance { get; set; }
        public decimal? Ctxdscore { get; set; }
        public DateTime? RedcapLastTransplant { get; set; }
        /// <summary>
        /// Non-nullable, so a record built without setting it has 0 copies.
        /// </summary>
        public int NoOfCarePlanCopies { get; set; }
        public DateTime? Registered { get; set; }
        public bool? AgreesToPrivacyAndUse { get; set; }
        public bool? ContactFutureStudies { get; set; }
        public int? Redcap_BoneDensity { get; set; }
        public int? TotalSmokedYears { get; set; }
        public int? TobaccoProducts { get; set; }

        public PatientDemographic PatientCase { get; set; }
        public Protocols Protocols { get; set; }
        public ICollection<PatientProtocols2550> PatientProtocols2550 { get; set; }
        public ICollection<PatientProtocols2591> PatientProtocols2591 { get; set; }
        public ICollection<PatientProtocols2662> PatientProtocols2662 { get; set; }
        public ICollection<PatientProtocols9161> PatientProtocols9161 { get; set; }
        public ICollection<PatientProtocols9819> PatientProtocols9819 { get; set; }
    }
}
