/*
 * Holds one batch summary record: its ID, a subject line, an HTML body and when it was created.
 */
using System;

namespace InspireShared.SimsModels
{
    public class BatchSummary
    {
        public int BatchSummaryId { get; set; }
        public string SubjectText { get; set; }
        public string BodyHtml { get; set; }
        public DateTime Created { get; set; }
    }
}
