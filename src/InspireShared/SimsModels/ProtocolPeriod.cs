/*
 * Defines one numbered period of a Protocols entry: an optional length in days, a survey URL root,
 * and subject and body texts for the initial, reminder and final emails. It also holds a
 * GizmoCodes collection that the constructor creates empty.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public class ProtocolPeriod
    {
        public ProtocolPeriod()
        {
            // Starting as an empty HashSet means the collection is not null right after
            // construction, though the public setter can replace it.
            GizmoCodes = new HashSet<GizmoCodes>();
        }

        public int ProtocolPeriodId { get; set; }
        public int ProtocolsId { get; set; }
        public int Period { get; set; }
        /// <summary>
        /// Null means no length is set, which is different from 0.
        /// </summary>
        public int? DurationDays { get; set; }
        public string Description { get; set; }
        public string SurveyUrlRoot { get; set; }
        /// <summary>
        /// Three subject and body pairs, one for each email stage: initial, reminder and final.
        /// </summary>
        public string InitialEmailSubject { get; set; }
        public string InitialEmailBody { get; set; }
        public string ReminderEmailSubject { get; set; }
        public string ReminderEmailBody { get; set; }
        public string FinalEmailSubject { get; set; }
        public string FinalEmailBody { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        public Protocols Protocols { get; set; }
        public ICollection<GizmoCodes> GizmoCodes { get; set; }
    }
}
