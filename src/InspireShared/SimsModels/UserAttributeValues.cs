/*
 * Stores one attribute value for one case, keyed by AttributeId, with the value kept as a string
 * and a last-changed time.
 */
using System;

namespace InspireShared.SimsModels
{
    /// <summary>
    /// Model for UserAttributeValues
    /// </summary>
    public class UserAttributeValues
    {
        public int UserAttributeValueId { get; set; }
        /// <summary>
        /// Refers to an attribute by number only; no UserAttributes object is attached here.
        /// </summary>
        public int AttributeId { get; set; }
        public int CaseId { get; set; }
        public string Value { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public UserAttributeValues()
        {
        }
    }
}
