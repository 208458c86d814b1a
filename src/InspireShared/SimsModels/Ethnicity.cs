/*
 * Describes one ethnicity as a lookup row with description, gateway code, archive flag, sort order
 * and audit fields. It exposes the patient demographics and Possible2662Pt rows that refer to it.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public class Ethnicity
    {
        /// <summary>
        /// Both collections start as empty sets, so callers can add to or enumerate them without a
        /// null check.
        /// </summary>
        public Ethnicity()
        {
            PatientDemographic = new HashSet<PatientDemographic>();
            Possible2662Pt = new HashSet<Possible2662Pt>();
        }

        public int EthnicityId { get; set; }
        public string Description { get; set; }
        public string GatewayCode { get; set; }
        public bool MarkArchived { get; set; }
        public int SortOrder { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        public ICollection<PatientDemographic> PatientDemographic { get; set; }
        public ICollection<Possible2662Pt> Possible2662Pt { get; set; }
    }
}
