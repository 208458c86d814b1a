/*
 * Stores care plan facts for a patient case. Histories, treatment, provider lists and
 * recommendations are all plain strings, so this class enforces no structure or length on them.
 */
using System;

namespace InspireShared.SimsModels
{
    public partial class PatientCarePlanFacts
    {
        public int PatientCarePlanFactsId { get; set; }
        public int PatientCaseId { get; set; }
        public string HistoryPast { get; set; }
        public string HistoryFamily { get; set; }
        public string CancerTreatment { get; set; }
        public string ProvidersGeneral { get; set; }
        public string ProvidersOncology { get; set; }
        public string Recommendations { get; set; }
        public string SpecificRecommendations { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        /// <summary>
        /// DateOfService is nullable while CreatedDate and LastModifiedDate are not, so a record
        /// may exist without a service date.
        /// </summary>
        public DateTime? DateOfService { get; set; }
        public string ProvidersMailing { get; set; }
        public string ProvidersTreatment { get; set; }

        public PatientDemographic PatientCase { get; set; }
    }
}
