/*
 * Records a Cognitos entry tied to a patient case, with an archive flag and creation time. Its
 * first and last login times stay null until they are set.
 */
using System;

namespace InspireShared.SimsModels
{
    public class Cognitos
    {
        public int CognitoId { get; set; }
        public string CognitoName { get; set; }
        public int PatientCaseId { get; set; }
        public bool MarkArchived { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? FirstLoginDate { get; set; }
        public DateTime? LastLoginDate { get; set; }
    }
}
