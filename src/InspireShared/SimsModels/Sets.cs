/*
 * Plain record for a named set with a title, an optional sort order and an IsActive flag held as a
 * string.
 */
namespace InspireShared.SimsModels
{
    /// <summary>
    /// Model for Sets
    /// </summary>
    public class Sets
    {
        public int ID { get; set; }
        public string SetName { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Nullable, so an unset order is null rather than 0.
        /// </summary>
        public int? SortOrder { get; set; }
        public string IsActive { get; set; }
        public Sets()
        {
        }
    }
}
