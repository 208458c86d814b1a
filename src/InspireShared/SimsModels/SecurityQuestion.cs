/*
 * Holds one security question with its sort order, archive flag and audit fields, plus six
 * collections of records that point back to it. The collections cover three record types, two for
 * each, split by the Id1 and Id2 suffixes.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public class SecurityQuestion
    {
        /// <summary>
        /// All six collections start as empty HashSets, so they can be added to or counted without
        /// a null check; a setter can still replace any of them later.
        /// </summary>
        public SecurityQuestion()
        {
            PatientDemographicSecurityQuestionId1Navigation = new HashSet<PatientDemographic>();
            PatientDemographicSecurityQuestionId2Navigation = new HashSet<PatientDemographic>();
            PatientInterviewsSecurityQuestionId1Navigation = new HashSet<PatientInterviews>();
            PatientInterviewsSecurityQuestionId2Navigation = new HashSet<PatientInterviews>();
            Possible2662PtSecurityQuestionId1Navigation = new HashSet<Possible2662Pt>();
            Possible2662PtSecurityQuestionId2Navigation = new HashSet<Possible2662Pt>();
        }

        public int SecurityQuestionId { get; set; }
        public string Description { get; set; }
        public int SortOrder { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// The Id1 and Id2 collections are separate instances, so a record added to one is not in
        /// the other unless it is added there too.
        /// </summary>
        public ICollection<PatientDemographic> PatientDemographicSecurityQuestionId1Navigation { get; set; }
        public ICollection<PatientDemographic> PatientDemographicSecurityQuestionId2Navigation { get; set; }
        public ICollection<PatientInterviews> PatientInterviewsSecurityQuestionId1Navigation { get; set; }
        public ICollection<PatientInterviews> PatientInterviewsSecurityQuestionId2Navigation { get; set; }
        public ICollection<Possible2662Pt> Possible2662PtSecurityQuestionId1Navigation { get; set; }
        public ICollection<Possible2662Pt> Possible2662PtSecurityQuestionId2Navigation { get; set; }
    }
}
