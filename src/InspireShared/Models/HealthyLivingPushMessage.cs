/*
 * Carries a case ID, a sets ID and a last-modified timestamp.
 */
using System;

namespace InspireShared.Models
{
    public class HealthyLivingPushMessage
    {
        public int CaseId { get; set; }
        public int SetsId { get; set; }
        public DateTime LastModifiedDate { get; set; }
    }
}
