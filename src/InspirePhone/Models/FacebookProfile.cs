/*
 * Profile data in which the first_name and last_name JSON keys map to FirstName and LastName
 * through JsonProperty. The other properties rely on Newtonsoft's default name matching.
 */
using Newtonsoft.Json;

namespace InspirePhone.Models
{
    public class FacebookProfile
    {
        public string Id { get; set; }
        public string Birthday { get; set; }
        public string Email { get; set; }
        [JsonProperty("first_name")]
        public string FirstName { get; set; }
        public string Gender { get; set; }
        [JsonProperty("last_name")]
        public string LastName { get; set; }
        public string Name { get; set; }
        public bool Verified { get; set; }
    }
}
