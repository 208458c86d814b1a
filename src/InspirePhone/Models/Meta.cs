/*
 * Version id and last-updated time, in PascalCase unlike the nested lower-case Meta classes.
 */
using System;
namespace InspirePhone.Models
{
    public class Meta
    {
        public Meta()
        {
        }

        public string VersionId { get; set; }
        public DateTime LastUpdated { get; set; }
    }
}
