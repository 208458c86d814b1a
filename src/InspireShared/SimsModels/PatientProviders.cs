/*
 * Links one patient case to one provider and adds flags that choose which outputs the provider
 * appears on, plus audit fields. The integer keys and the PatientCase and Providers references are
 * independent properties, so each pair must be set to match.
 */
using System;

namespace InspireShared.SimsModels
{
    public class PatientProviders
    {
        public int PatientProvidersId { get; set; }
        public int PatientCaseId { get; set; }
        public int ProvidersId { get; set; }
        /// <summary>
        /// Four separate include flags, all false by default; one provider link can be on several
        /// outputs at once.
        /// </summary>
        public bool IncludeOnGeneral { get; set; }
        public bool IncludeOnOncology { get; set; }
        public bool IncludeOnMailing { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public bool IncludeOnTreatment { get; set; }

        public PatientDemographic PatientCase { get; set; }
        public Providers Providers { get; set; }
    }
}
