/*
 * Links an item by MhapItemsId and a set by SetsId to a report detail through
 * InspireReportDetailsId, under its own ID.
 */
namespace InspireShared.SimsModels
{
    public class MhapItemLinks
    {
        #region Public Properties

        public int ID { get; set; }

        public int SetsId { get; set; }

        public int MhapItemsId { get; set; }

        public int InspireReportDetailsId { get; set; }
        #endregion
    }
}
