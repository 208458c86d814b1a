/*
 * Holds one care plan recommendation with type, title, details, sort order and site. It also keeps
 * sex applicability flags, notes, an archive flag and created and modified audit fields.
 */
using System;

namespace InspireShared.SimsModels
{
    public class CarePlanRecommendations
    {
        public int CarePlanRecommendationsId { get; set; }
        public int RecommendationType { get; set; }
        public string Title { get; set; }
        public string Details { get; set; }
        public int SortOrder { get; set; }
        /// <summary>
        /// The two sex flags are separate, so a recommendation can be marked for both, either or
        /// neither.
        /// </summary>
        public bool IsForFemales { get; set; }
        public bool IsForMales { get; set; }
        public string Notes { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public int RecommendationSite { get; set; }
    }
}
