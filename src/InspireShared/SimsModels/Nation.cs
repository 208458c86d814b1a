/*
 * Describes one nation with gateway code, description, archive flag and audit fields. It exposes
 * the states belonging to it and two separate sets of patient demographics that point to it.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public class Nation
    {
        /// <summary>
        /// All three collections start as empty sets, so each can be added to or enumerated without
        /// a null check.
        /// </summary>
        public Nation()
        {
            PatientDemographicGuardianNation = new HashSet<PatientDemographic>();
            PatientDemographicNation = new HashSet<PatientDemographic>();
            State = new HashSet<State>();
        }

        public int NationId { get; set; }
        public string GatewayCode { get; set; }
        public string Description { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// Two collections of the same type keep two distinct relationships apart: demographics
        /// that reference this nation for the guardian and those that reference it directly.
        /// </summary>
        public ICollection<PatientDemographic> PatientDemographicGuardianNation { get; set; }
        public ICollection<PatientDemographic> PatientDemographicNation { get; set; }
        public ICollection<State> State { get; set; }
    }
}
