/*
 * Token response whose fields keep their lower-case JSON spelling, including an error string next
 * to the token values.
 */
namespace InspirePhone.Models
{
    public class HutchIdToken
    {
        public string access_token { get; set; }
        public int expires_in { get; set; }
        public string token_type { get; set; }
        public string error { get; set; }
    }
}
