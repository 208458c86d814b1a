/*
 * Defines one attribute by ID, name and description; UserAttributeValues carries a matching
 * AttributeId field.
 */
namespace InspireShared.SimsModels
{
    /// <summary>
    /// Model for UserAttributes
    /// </summary>
    public class UserAttributes
    {
        public int AttributeId { get; set; }
        public string AttributeName { get; set; }
        public string AttributeDescription { get; set; }
        public UserAttributes()
        {
        }
    }
}
