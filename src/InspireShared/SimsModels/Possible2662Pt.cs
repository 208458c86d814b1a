/*
 * Holds one person's contact details, demographics, security-question answers and communication
 * preferences, together with an AddedToPtDemo flag and optional AssociatedCaseId and CandidateId
 * links. Ethnicity, primary site, state and both security questions can also be reached through
 * typed references.
 */
using System;

namespace InspireShared.SimsModels
{
    public class Possible2662Pt
    {
        public int Id { get; set; }
        public int PrimarySiteId { get; set; }
        public string Gender { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public int? EthnicityId { get; set; }
        public string Race { get; set; }
        public string Phone { get; set; }
        public string EMailAddress { get; set; }
        /// <summary>
        /// There are two question ids, each with its own reference and response:
        /// SecurityQuestionId1 goes with SecurityQuestionResponse1 and
        /// SecurityQuestionId1Navigation, and the 2 fields form the same set.
        /// </summary>
        public int? SecurityQuestionId1 { get; set; }
        public int? SecurityQuestionId2 { get; set; }
        public string SecurityQuestionResponse1 { get; set; }
        public string SecurityQuestionResponse2 { get; set; }
        public string GiftCard { get; set; }
        public string PreferredCommunication { get; set; }
        public bool AddedToPtDemo { get; set; }
        public bool MarkArchived { get; set; }
        /// <summary>
        /// Unlike most rows in this namespace, there is no CreatedBy field, only CreatedDate and
        /// the modified pair.
        /// </summary>
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public string ZipCode { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        /// <summary>
        /// Optional, so it can be null; the State reference stays null unless it is assigned.
        /// </summary>
        public int? StateId { get; set; }
        public int? AssociatedCaseId { get; set; }
        public int? CandidateId { get; set; }

        public Ethnicity Ethnicity { get; set; }
        public Site PrimarySite { get; set; }
        public SecurityQuestion SecurityQuestionId1Navigation { get; set; }
        public SecurityQuestion SecurityQuestionId2Navigation { get; set; }
        public State State { get; set; }
    }
}
