/*
 * Describes one state within a nation, with gateway code, archive flag, audit fields and an
 * optional sort order, plus collections of records that refer to it.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public class State
    {
        /// <summary>
        /// Starts the three collections as empty HashSets so they are not null after construction,
        /// while Nation stays null until assigned.
        /// </summary>
        public State()
        {
            PatientDemographicGuardianState = new HashSet<PatientDemographic>();
            PatientDemographicState = new HashSet<PatientDemographic>();
            Possible2662Pt = new HashSet<Possible2662Pt>();
        }

        public int StateId { get; set; }
        public int NationId { get; set; }
        public string GatewayCode { get; set; }
        public string Description { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public int? SortOrder { get; set; }

        public Nation Nation { get; set; }
        /// <summary>
        /// PatientDemographic records appear in two separate sets, one named for the guardian state
        /// and one for the state itself.
        /// </summary>
        public ICollection<PatientDemographic> PatientDemographicGuardianState { get; set; }
        public ICollection<PatientDemographic> PatientDemographicState { get; set; }
        public ICollection<Possible2662Pt> Possible2662Pt { get; set; }
    }
}
