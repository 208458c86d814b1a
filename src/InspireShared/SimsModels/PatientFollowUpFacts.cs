/*
 * Holds one follow-up test row for a patient case. LastDone, Frequency and NextDue are strings, so
 * no date arithmetic or validation happens in this class.
 */
using System;

namespace InspireShared.SimsModels
{
    public partial class PatientFollowUpFacts
    {
        public int PatientFollowUpFactsId { get; set; }
        public int PatientCaseId { get; set; }
        public string Test { get; set; }
        public string LastDone { get; set; }
        public string Frequency { get; set; }
        public string Contact { get; set; }
        public string NextDue { get; set; }
        /// <summary>
        /// SortOrder is a required int for ordering a case's rows, and it is 0 on a new instance
        /// until set.
        /// </summary>
        public int SortOrder { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public bool? NeedToMap { get; set; }

        public PatientDemographic PatientCase { get; set; }
    }
}
