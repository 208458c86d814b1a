/*
 * Records when a named table was last updated, with one ID, name and timestamp per row.
 */
using System;

namespace InspireShared.SimsModels
{
    /// <summary>
    /// Model for TableUpdates
    /// </summary>
    public class TableUpdates
    {
        public int ID { get; set; }
        public string TableName { get; set; }
        /// <summary>
        /// Is DateTime.MinValue when never set.
        /// </summary>
        public DateTime LastUpdated { get; set; }
        public TableUpdates()
        {
        }
    }
}
