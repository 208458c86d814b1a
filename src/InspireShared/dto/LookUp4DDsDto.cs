/*
 * One lookup entry: numeric ID, code and description text.
 */
namespace InspireShared.dto
{
    public class LookUp4DDsDto
    {
        public int LookUpId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
