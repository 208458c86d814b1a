/*
 * Holds one row as its own ID plus a PatientCaseId, with no other data or logic.
 */
namespace InspireShared.SimsModels
{
    /// <summary>
    /// Model for Study9819SubjectCounts
    /// </summary>
    public class Study9819SubjectCounts
    {
        public int Study9819SubjectCountsId { get; set; }
        public int PatientCaseId { get; set; }
        public Study9819SubjectCounts()
        {
        }
    }
}
