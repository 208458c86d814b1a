/*
 * Logs one usage event: the case, the source, an optional path and the creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace InspireShared.SimsModels
{
    /// <summary>
    /// Model for UsageTracking
    /// </summary>
    public class UsageTracking
    {
        public int Id { get; set; }

        /// <summary>
        /// Required marks CaseId and Source for validators that read data annotations; Path has no
        /// such mark and may be null.
        /// </summary>
        [Required]
        public string CaseId { get; set; }

        [Required]
        public string Source { get; set; }

        public string Path { get; set; }

        public DateTime Created { get; set; }

        public UsageTracking()
        {
        }
    }
}
