/*
 * Holds one parent-child pairing as two integer IDs plus its own ID, with no object references.
 */
namespace InspireShared.SimsModels
{
    /// <summary>
    /// Model for SetsParentChild
    /// </summary>
    public class SetsParentChild
    {
        public int ID { get; set; }
        public int ParentID { get; set; }
        public int ChildID { get; set; }
        public SetsParentChild()
        {
        }
    }
}
