/*
 * Carries a case ID, user name and token, with the token's expiry as an int.
 */
namespace InspireShared.dto
{
    public class CognitosDto
    {
        public string CaseId { get; set; }
        public string UserName { get; set; }
        public string InspireToken { get; set; }
        public int TokenExpires { get; set; }

        public CognitosDto()
        {
        }
    }
}
