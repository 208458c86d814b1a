/*
 * Defines a study protocol with its code, phase, period count, paper and online options and
 * display flags. It also holds collections of patient assignments, periods and per-site entries,
 * each created as an empty set.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public class Protocols
    {
        public Protocols()
        {
            // All three collections are created empty so they can be added to right away, but each
            // public setter can still replace them, including with null.
            PatientProtocols = new HashSet<PatientProtocols>();
            ProtocolPeriod = new HashSet<ProtocolPeriod>();
            ProtocolsBySite = new HashSet<ProtocolsBySite>();
        }

        public int ProtocolsId { get; set; }
        public string Code { get; set; }
        public int Phase { get; set; }
        /// <summary>
        /// Periods is a stored count; this class does not work it out from the ProtocolPeriod
        /// collection, so the two can differ.
        /// </summary>
        public int Periods { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// These are independent flags, so both can be true or both can be false.
        /// </summary>
        public bool CanDoByPaper { get; set; }
        public bool CanDoOnline { get; set; }
        /// <summary>
        /// The same three Show flags as ProtocolDetail, kept separately on each class.
        /// </summary>
        public bool ShowEmail { get; set; }
        public bool ShowSummaryResult { get; set; }
        public bool ShowSummaryDetail { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        public ICollection<PatientProtocols> PatientProtocols { get; set; }
        public ICollection<ProtocolPeriod> ProtocolPeriod { get; set; }
        public ICollection<ProtocolsBySite> ProtocolsBySite { get; set; }
    }
}
