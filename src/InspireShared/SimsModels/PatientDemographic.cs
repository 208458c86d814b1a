/*
 * Represents one patient case and is the record the other patient classes point back to through
 * their PatientCaseId and PatientCase members. It carries identity, contact, guardian,
 * security-question and diagnosis fields as nullable ids and strings, references to lookup
 * records, and one collection per kind of child record. The constructor fills every collection
 * with an empty HashSet, so callers can add children or iterate without a null check unless later
 * code assigns null.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public partial class PatientDemographic
    {
        /// <summary>
        /// Because the sets start empty rather than null, a new patient reports a count of zero for
        /// each child kind, and a call such as patient.PatientComment.Add(comment) works straight
        /// away.
        /// </summary>
        public PatientDemographic()
        {
            IdentityTask = new HashSet<IdentityTask>();
            PatientAppointment = new HashSet<PatientAppointment>();
            PatientAppointmentStatus = new HashSet<PatientAppointmentStatus>();
            PatientCarePlanFacts = new HashSet<PatientCarePlanFacts>();
            PatientComment = new HashSet<PatientComment>();
            PatientComorbidities = new HashSet<PatientComorbidities>();
            PatientCorrespondence = new HashSet<PatientCorrespondence>();
            PatientFollowUpFacts = new HashSet<PatientFollowUpFacts>();
            PatientInterviews = new HashSet<PatientInterviews>();
            PatientMedicalHistory = new HashSet<PatientMedicalHistory>();
            PatientProtocols = new HashSet<PatientProtocols>();
            PatientProviders = new HashSet<PatientProviders>();
            PatientRace = new HashSet<PatientRace>();
            PatientTemplate = new HashSet<PatientTemplate>();
            PatientWellnessScreenings = new HashSet<PatientWellnessScreenings>();
        }

        /// <summary>
        /// Each child record stores this value in its own PatientCaseId. On a new instance it is 0
        /// until assigned.
        /// </summary>
        public int PatientCaseId { get; set; }
        /// <summary>
        /// PrimarySiteId is required while SecondarySiteId is nullable; both pair with the
        /// PrimarySite and SecondarySite references below, which point to Site.
        /// </summary>
        public int PrimarySiteId { get; set; }
        public int? SecondarySiteId { get; set; }
        /// <summary>
        /// HasGuardian is a plain bool independent of the Guardian fields, and nothing in this
        /// class clears or requires those fields according to it.
        /// </summary>
        public bool HasGuardian { get; set; }
        public string MedicalRecordNumber { get; set; }
        public string TempId { get; set; }
        public string Upn { get; set; }
        public string Ssn { get; set; }
        public string Gender { get; set; }
        public string FirstName { get; set; }
        public string PreferredName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public DateTime? DateOfDeath { get; set; }
        public int? EthnicityId { get; set; }
        public string MaidenName { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        /// <summary>
        /// StateId and NationId pair with State and Nation, while GuardianStateId and
        /// GuardianNationId pair with GuardianState and GuardianNation, so each lookup kind appears
        /// twice with different roles.
        /// </summary>
        public int? StateId { get; set; }
        public string ZipCode { get; set; }
        public int? NationId { get; set; }
        public string Phone { get; set; }
        public string PhoneWork { get; set; }
        public string PhoneCell { get; set; }
        public string EMailAddress { get; set; }
        public DateTime? DateReceived { get; set; }
        public string GuardianName { get; set; }
        public string GuardianRelationship { get; set; }
        public string GuardianAddress { get; set; }
        public string GuardianAddress2 { get; set; }
        public string GuardianCity { get; set; }
        public int? GuardianStateId { get; set; }
        public int? GuardianNationId { get; set; }
        public string GuardianZipCode { get; set; }
        public string GuardianPhone { get; set; }
        public string GuardianPhoneWork { get; set; }
        public string GuardianPhoneCell { get; set; }
        public string GuardianEmailAddress { get; set; }
        public string CompleteSurveyOnline { get; set; }
        /// <summary>
        /// Both ids point to SecurityQuestion through SecurityQuestionId1Navigation and
        /// SecurityQuestionId2Navigation, and the responses are kept as plain strings.
        /// </summary>
        public int? SecurityQuestionId1 { get; set; }
        public int? SecurityQuestionId2 { get; set; }
        public string SecurityQuestionResponse1 { get; set; }
        public string SecurityQuestionResponse2 { get; set; }
        /// <summary>
        /// MarkNew, MarkArchived and MarkDoNotContact are required bools and are false on a new
        /// instance.
        /// </summary>
        public bool MarkNew { get; set; }
        public bool MarkArchived { get; set; }
        public bool MarkDoNotContact { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        /// <summary>
        /// Dx1 and Dx2 each hold a level 1 id, a level 2 id and additional text, all optional. This
        /// class holds no collection of PatientDiagnosis records.
        /// </summary>
        public int? DiagnosisId { get; set; }
        public int? Dx1Level1Id { get; set; }
        public int? Dx1Level2Id { get; set; }
        public string Dx1Additional { get; set; }
        public int? Dx2Level1Id { get; set; }
        public int? Dx2Level2Id { get; set; }
        public string Dx2Additional { get; set; }
        public int? NotUsed { get; set; }
        public DateTime? PublishedToOrca { get; set; }
        public string Title { get; set; }
        public string Suffix { get; set; }
        public string Crid { get; set; }
        public string FirstNameCibmtr { get; set; }
        public string LastNameCibmtr { get; set; }
        public string RaceOther { get; set; }

        public Ethnicity Ethnicity { get; set; }
        public Nation GuardianNation { get; set; }
        public State GuardianState { get; set; }
        public Nation Nation { get; set; }
        public Site PrimarySite { get; set; }
        public Site SecondarySite { get; set; }
        public SecurityQuestion SecurityQuestionId1Navigation { get; set; }
        public SecurityQuestion SecurityQuestionId2Navigation { get; set; }
        public State State { get; set; }
        /// <summary>
        /// OkLeaveMessage is a nullable bool, so an unanswered null is kept apart from an explicit
        /// false.
        /// </summary>
        public bool? OkLeaveMessage { get; set; }
        public int? BestTimeContactId { get; set; }
        public int? PreferredContactMethodId { get; set; }
        public string RegistrationComments { get; set; }
        /// <summary>
        /// Each collection holds one kind of child record for this case. Adding a child does not
        /// set the child's PatientCaseId or PatientCase here.
        /// </summary>
        public ICollection<IdentityTask> IdentityTask { get; set; }
        public ICollection<PatientAppointment> PatientAppointment { get; set; }
        public ICollection<PatientAppointmentStatus> PatientAppointmentStatus { get; set; }
        public ICollection<PatientCarePlanFacts> PatientCarePlanFacts { get; set; }
        public ICollection<PatientComment> PatientComment { get; set; }
        public ICollection<PatientComorbidities> PatientComorbidities { get; set; }
        public ICollection<PatientCorrespondence> PatientCorrespondence { get; set; }
        public ICollection<PatientFollowUpFacts> PatientFollowUpFacts { get; set; }
        public ICollection<PatientInterviews> PatientInterviews { get; set; }
        public ICollection<PatientMedicalHistory> PatientMedicalHistory { get; set; }
        public ICollection<PatientProtocols> PatientProtocols { get; set; }
        public ICollection<PatientProviders> PatientProviders { get; set; }
        public ICollection<PatientRace> PatientRace { get; set; }
        public ICollection<PatientTemplate> PatientTemplate { get; set; }
        public ICollection<PatientWellnessScreenings> PatientWellnessScreenings { get; set; }
    }
}
