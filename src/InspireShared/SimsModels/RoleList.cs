/*
 * Describes one role entry, linked to its RoleType and to the IdentityUserRole records that use
 * it, with archive flag, sort order and audit fields.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    /// <summary>
    /// Model for RoleList
    /// </summary>
    public class RoleList
    {
        /// <summary>
        /// Starts IdentityUserRole as an empty HashSet so it is not null right after construction;
        /// adding an item already present leaves the set unchanged.
        /// </summary>
        public RoleList()
        {
            IdentityUserRole = new HashSet<IdentityUserRole>();
        }

        public int RoleListId { get; set; }
        public int RoleTypeId { get; set; }
        public string RoleCode { get; set; }
        public string Description { get; set; }
        public bool MarkArchived { get; set; }
        public int SortOrder { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        public RoleType RoleType { get; set; }
        public ICollection<IdentityUserRole> IdentityUserRole { get; set; }
    }
}
